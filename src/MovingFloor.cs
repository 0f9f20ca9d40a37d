/*
 * Moves a platform back and forth between its starting position and the current position of
 * toObject, at speed units per second. The reached flag records which end it is heading for.
 */
using UnityEngine;

public class MovingFloor : MonoBehaviour
{
    public GameObject toObject;
    private Vector3 origPoint;

    public float speed;
    private float distance;

    private bool reached = false;


    public void Start()
    {
        origPoint = transform.position;
    }

    public void Update()
    {
        if (!reached)
        {
            distance = Vector3.Distance(transform.position, toObject.transform.position);
            // Being within 0.1 units counts as arrival; on that frame the platform only flips
            // reached and does not move.
            if (distance > .1)
            {
                move(transform.position, toObject.transform.position);
            }
            else {
                reached = true;
            }
        }
        else {
            distance = Vector3.Distance(transform.position, origPoint);
            if (distance > .1)
            {
                move(transform.position, origPoint);
            }
            else {
                reached = false;
            }
        }
    }

    private void move(Vector3 pos, Vector3 towards)
    {
        transform.position = Vector3.MoveTowards(pos, towards, speed * Time.deltaTime);
    }
}
