/*
 * Destroys whatever object enters this object's 3D trigger collider.
 */
using UnityEngine;

public class CleanBullet : MonoBehaviour
{
    void OnTriggerEnter(Collider other) {

        Destroy(other.gameObject);
    }
}
