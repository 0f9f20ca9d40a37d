/*
 * Loads the Tutorial scene when this object touches a trigger tagged puerta.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuPrincipal : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.tag == "puerta") {
            SceneManager.LoadScene("Tutorial");
        }
    }
}
