/*
 * Adds extra gravity so that falls are faster, and so that a jump is cut short once W is released
 * while the body is still rising.
 */
using UnityEngine;

public class BetterJump : MonoBehaviour
{
    public float fallMultiplier;
    public float lowJumpMultiplier;

    private Rigidbody2D rb;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        if (rb.velocity.y < 0) {
            // With gravity at -9.81 and fallMultiplier 2.5, this adds -14.7 to the vertical
            // velocity per second on top of normal gravity.
            rb.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime;

        } else if (rb.velocity.y > 0 && !Input.GetKey(KeyCode.W)) {
            rb.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1) * Time.deltaTime;
        }
    }
}
