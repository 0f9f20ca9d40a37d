/*
 * Melee attack: holding Space enables attackCollider and plays the sword sound and attack
 * animation for 0.3 seconds, then disables the collider. Awake adds and sets up its own
 * Animaciones helper.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
    Animaciones animaciones;
    Animator animator;

    public BoxCollider2D attackCollider;

    private bool attacking = false;

    private float attackTimer = 0;
    private float attackCD = 0.3f;

    public AudioSource audioSource;
    public AudioClip sonidoEspada;

    void Awake()
    {
        animator = this.GetComponent<Animator>();

        // The helper is added at runtime and set as Green, so that Attack raises the atacando
        // flag.
        animaciones = this.gameObject.AddComponent<Animaciones>();
        animaciones.SetAnimator(animator, Switcher.PlayerColor.Green);
        attackCollider.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKey(KeyCode.Space) && !attacking)
        {
            attackCollider.enabled = true;

            attacking = true;

            attackTimer = attackCD;

            animaciones.Attack();
            audioSource.clip = this.sonidoEspada;
            audioSource.Play();
        }

        if (attacking)
        {
            if (attackTimer > 0)
            {
                attackTimer -= Time.deltaTime;
            }
            else
            {
                // The attack ends when the timer runs out, so holding Space starts a new swing
                // right afterwards.
                attacking = false;
                attackCollider.enabled = false;
            }
        }
    }
}
