/*
 * Enemy projectile that stays still until SetDirection aims it. It then travels in a straight line
 * at 10 units per second until it leaves the camera view or touches any trigger not tagged Enemy.
 */
using UnityEngine;

public class MageBullet : MonoBehaviour
{

    private float speed;
    private Vector2 _direction;
    private bool isReady;
    void Awake()
    {
        speed = 10f;
        isReady = false;
    }

    public void SetDirection(Vector2 direction)
    {
        // Normalizing keeps the speed independent of distance: an aim of (3,4) becomes (0.6,0.8),
        // which moves the bullet 6 and 8 units per second.
        _direction = direction.normalized;

        isReady = true;
        Debug.Log(_direction);

        transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
    }

    void Update()
    {
        if (isReady) {
            Vector2 position = transform.position;

            position += _direction * speed * Time.deltaTime;

            transform.position = position;
        }
    }

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag != "Enemy") {
            Destroy(gameObject);
        }
       
    }
}
