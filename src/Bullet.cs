/*
 * Player shot that moves horizontally in the direction set by mirandoDerecha and flips its sprite
 * through scale. It is destroyed when it leaves the camera view or hits any trigger not tagged
 * Player.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody2D))]
public class Bullet : MonoBehaviour
{

	public bool mirandoDerecha;
    public Vector3 initialScale;

    public float speed = 0.01f;

    void FixedUpdate()
    {
        Vector2 position = transform.position;

        if(mirandoDerecha ) {
            transform.localScale = new Vector2(1, 1);
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so speed is measured in units
            // per second.
            transform.position = new Vector2(position.x + speed * Time.deltaTime, position.y);
        } else {
            transform.localScale = new Vector2(-1, 1);
            transform.position = new Vector3(position.x - speed * Time.deltaTime, position.y);
        }
    }
	
	void OnTriggerEnter2D (Collider2D other) {
		if(other.gameObject.tag != "Player") {
			Destroy(this.gameObject);
		}
	}

	void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
