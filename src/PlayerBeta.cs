/*
 * Moves a 2D player with physics forces from horizontal input, allows one jump per landing,
 * mirrors the object toward the direction of travel and rides moving platforms by parenting to
 * them. Jump and speed values are stored per color in a table. Switcher calls NotifyChange after
 * each form swap, which loads those values and binds the sprite, animator and animation helper of
 * the newly spawned child. The facing direction is kept in a static flag that ShooterScript reads
 * when firing.
 */
using System.Collections.Generic;
using UnityEngine;
using static Switcher;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Switcher))]
public class PlayerBeta : MonoBehaviour


{


    public AudioSource audioSource;
    public AudioClip Sonidosalto;
    public AudioClip sonidoAterriza;

    public float jumpVelocity;
    public float speed;
    /// <summary>
    /// Static, so it is shared by every instance; ShooterScript copies it into each bullet it
    /// spawns.
    /// </summary>
    public static bool mirandoDerecha = true;
    private Rigidbody2D rb;
    private SpriteRenderer sprite;
    private Animaciones animaciones;
    private Animator animator;
    private bool canJump;

    /// <summary>
    /// For each color, index 0 is the jump impulse and index 1 is the horizontal force multiplier:
    /// Blue gets 17 and 20, while Red and Green get 12 and 16.
    /// </summary>
    private Dictionary<PlayerColor, float[]> typeData;

    void Awake()
    {
        typeData = new Dictionary<PlayerColor, float[]>();
        typeData[PlayerColor.Red] = new float[] { 12, 16 };
        typeData[PlayerColor.Green] = new float[] { 12, 16 };
        typeData[PlayerColor.Blue] = new float[] { 17, 20 };
    }


    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        canJump = true;
    }

    private void FixedUpdate()
    {

        float move = Input.GetAxis("Horizontal");
        Vector2 velocity = new Vector2(move, 0);

        rb.AddForce(velocity * speed);

        // Negating the x scale mirrors the object. With scale x at 1 and input -0.5 it becomes -1,
        // and the sign check stops it flipping back on every step.
        if (move < 0 && transform.localScale.x > 0)
        {
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        }
        if (move < 0)
        {
            mirandoDerecha = false;
            animaciones.Run();
        }
        if (move > 0 && transform.localScale.x < 0)
        {
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        }
        if (move > 0)
        {
            mirandoDerecha = true;
            animaciones.Run();
        }
        if (move == 0) animaciones.Stand();

        if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
        {
            // Only one impulse is applied per landing. Holding the key does nothing more until a
            // platform collision sets canJump again.
            if (canJump)
            {
                rb.AddForce(Vector2.up * jumpVelocity, ForceMode2D.Impulse);
                canJump = false;
                audioSource.clip = Sonidosalto;
                audioSource.Play();
            }

        }

    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("plataforma") || other.gameObject.CompareTag("platforma_moving"))
        {
            audioSource.clip = sonidoAterriza;
            audioSource.Play();
            canJump = true;
        }
    }
    public void NotifyChange()
    {
        Switcher currentSwitcher = GetComponent<Switcher>();
        GameObject currentPlayer = currentSwitcher.Player;
        PlayerColor pc = currentSwitcher.PlayerType;

        // This reads the table filled in Awake, and Switcher first calls it from its Start, which
        // runs after every Awake, so the table exists by then.
        float[] mods = typeData[pc];
        speed = mods[1];
        jumpVelocity = mods[0];
        sprite = currentPlayer.GetComponent<SpriteRenderer>();
        animator = currentPlayer.GetComponent<Animator>();
        // A new animation helper goes on each new child, and FixedUpdate's Run and Stand calls
        // then use it.
        animaciones = currentPlayer.AddComponent<Animaciones>();
        animaciones.SetAnimator(animator, pc);
    }

    void OnCollisionStay2D(Collision2D collisionInfo)
    {
        if(collisionInfo.gameObject.CompareTag("platforma_moving"))
        {
            // Parenting to the moving platform carries the player along with it; OnCollisionExit2D
            // clears the parent again.
            transform.parent = collisionInfo.gameObject.transform;
        }
    }

    void OnCollisionExit2D(Collision2D collisionInfo)
    {
        if (collisionInfo.gameObject.CompareTag("platforma_moving"))
        {
            transform.parent = null;
        }
    }

}
