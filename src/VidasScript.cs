/*
 * Tracks the player's lives in static fields that other scripts can read. It takes one life per
 * enemy collision or bullet trigger and sets a death flag when the count reaches zero. After each
 * hit, a one-second window counted down in FixedUpdate ignores further hits.
 */
using UnityEngine;

public class VidasScript : MonoBehaviour
{
    bool bleeding = false;
    float bleedTimer;
    float bleedCD = 1;
    public AudioSource audioSource;
    public AudioClip sonidoDolor;

    public static int cantidadVidas = 3;

    public static bool moriste = false;

    void Start()
    {
        // Static values survive scene reloads, so Start resets them to 3 and false.
        cantidadVidas = 3;
        moriste = false;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag == "Enemy" && !bleeding)
        {
            audioSource.clip = sonidoDolor;
            audioSource.Play();
            cantidadVidas--;
            bleeding = true;
            bleedTimer = bleedCD;
            Debug.Log("Te quedan " + cantidadVidas);
            if (cantidadVidas == 0)
            {
                moriste = true;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Bullet" && !bleeding)
        {
            audioSource.clip = sonidoDolor;
            audioSource.Play();
            cantidadVidas--;
            bleeding = true;
            bleedTimer = bleedCD;
            Debug.Log("Te quedan " + cantidadVidas);
            if (cantidadVidas == 0)
            {
                moriste = true;
            }
        }
    }

    private void FixedUpdate()
    {
        // A hit sets the timer to 1, and hits stay blocked until the timer has run down to zero or
        // below, about one second later.
        if (bleeding)
        {
            if (bleedTimer > 0)
            {
                bleedTimer -= Time.deltaTime;
            }
            else
            {
                bleeding = false;
            }
        }
    }

}
