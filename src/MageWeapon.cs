/*
 * Makes a mage fire aimed bullets on a fixed cycle. Each cycle plays the cast sound, raises the
 * mage's disparando animator flag and, half a second later, spawns a MageBullet aimed at the
 * Player object. Update runs the cycle using the attacking flag and attackTimer.
 */
using UnityEngine;

public class MageWeapon : MonoBehaviour
{
    public GameObject MageBulletGO;
    public GameObject mage;

    private Animator animator;
    public AudioSource audioSource;
    public AudioClip sonidoBola;

    private bool attacking = false;

    private float attackTimer = 0;
    public float attackCD = 2.5f;

    void Awake()
    {
        animator = mage.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

        

        if (!attacking)
        {
            audioSource.clip = this.sonidoBola;
            audioSource.Play();
            animator.SetBool("disparando", true);

            Invoke("FireEnemyBullet", 0.5f);

            attackTimer = attackCD;

            attacking = true;
        }
        else
        {
            if (attackTimer > 0)
            {
                // The flag is cleared on the frame after it was set, so it stays true for only one
                // frame per cycle.
                animator.SetBool("disparando", false);
                attackTimer -= Time.deltaTime;
            }
            else
            {
                // The next frame starts a new cycle, so with attackCD 2.5 a cast begins roughly
                // every 2.5 seconds.
                attacking = false;
            }
        }
    }

    void FireEnemyBullet()
    {
        // The player is found by name, not tag, and no bullet spawns if it is missing. The aim
        // uses the player's position at spawn time, half a second after the sound.
        GameObject player = GameObject.Find("Player");
        if (player != null)
        {
            GameObject bullet = GameObject.Instantiate(MageBulletGO);
            bullet.transform.position = transform.position;
            Vector2 direction = player.transform.position - transform.position;
            bullet.GetComponent<MageBullet>().SetDirection(direction);
        }
    }
}
