/*
 * Moves this enemy straight toward the Player-tagged object on every physics step by setting its
 * transform directly.
 */
using UnityEngine;

public class enemigo_rojo : MonoBehaviour
{
    private GameObject player;
    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        // This is looked up only once, so a Player-tagged object must exist when the scene starts.
        player = GameObject.FindGameObjectWithTag("Player");
    }

    private void FixedUpdate()
    {
        transform.position = Vector2.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);
    }

}
