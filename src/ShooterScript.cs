/*
 * Fires a bullet from a spawn point while Space is held, at most once per cooldown, playing a
 * sound and passing the player's facing and this object's scale to the bullet.
 */
using UnityEngine;

public class ShooterScript : MonoBehaviour
{
    public GameObject zonaDisparo;
    public GameObject bulletPrefab;
    bool attacking;
    public AudioSource audioSource;
    public AudioClip sonidoFlecha;

    float attackTimer = 0f;
    float attackCD = 1f;

    // Start is called before the first frame update
    void Start()
    {
        attacking = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Holding Space fires again as soon as the one-second cooldown ends.
        if (Input.GetKey(KeyCode.Space) && !attacking)
        {
            attacking = true;
            audioSource.clip = sonidoFlecha;
            audioSource.Play();
            attackTimer = attackCD;
            var bullet = Instantiate(bulletPrefab, zonaDisparo.transform.position, zonaDisparo.transform.rotation);
            bullet.GetComponent<Bullet>().mirandoDerecha = PlayerBeta.mirandoDerecha;
            bullet.GetComponent<Bullet>().initialScale = this.transform.localScale;
        }

        // The flag clears on the first frame the timer is at or below zero, so shots come roughly
        // attackCD seconds apart.
        if (attacking)
        {
            if (attackTimer > 0)
            {
                attackTimer -= Time.deltaTime;
            }
            else
            {
                attacking = false;
            }
        }
    }
}
