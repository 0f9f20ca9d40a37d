/*
 * Fades to black over 2 into the scene named by exit when the Player-tagged object enters this
 * trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Exit : MonoBehaviour
{
    public string exit;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Initiate.Fade(exit, Color.black, 2f);

        }
    }
}
