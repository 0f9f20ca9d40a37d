/*
 * Patrolling enemy that walks along its local right and turns around at ledges. Once the Player
 * enters its trigger, it also pushes horizontally toward the player at double speed. The trigger
 * callbacks keep enemySpotted up to date.
 */
using UnityEngine;

public class Enemy2Controller : MonoBehaviour {

	public float speed;
	public Transform groundDetection;

    private GameObject player;

    private Transform target;
    private bool movingRight = true;

    private bool enemySpotted = false;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            enemySpotted = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
            enemySpotted = false;
        Debug.Log(gameObject.name + "Se fue, no esta");
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (enemySpotted)
        {
            // The enemy keeps its own y, so the chase is horizontal only. With speed 3, this adds
            // 6 units per second on top of the patrol walk.
            transform.position = Vector2.MoveTowards(transform.position, new Vector2(target.position.x, transform.position.y), speed * 2 * Time.deltaTime);
        }
            
    }

    void Start () {
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();

	}
	
	// Update is called once per frame
	void Update () {
		// Local right follows the y rotation set below, so after a 180 degree turn the enemy walks
		// left.
		transform.Translate(Vector2.right * speed * Time.deltaTime);

		RaycastHit2D groundInfo = Physics2D.Raycast(groundDetection.position, Vector2.down, 0.5f);
		RaycastHit2D wallInfo = Physics2D.Raycast(groundDetection.position, Vector2.left, 0f);

		if (!groundInfo.collider || wallInfo.collider) {
            // While the player is spotted, the enemy does not turn around at edges.
            if (!enemySpotted) {
                if (movingRight) {
                    transform.eulerAngles = new Vector3(0, -180, 0);
                    movingRight = false;
                }
                else {
                    transform.eulerAngles = new Vector3(0, 0, 0);
                    movingRight = true;
                }
            }
		}
	}
}
