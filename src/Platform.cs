/*
 * Snaps this object onto target once it comes within minDistance of it.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{
    public Transform target;
    const float minDistance = 0.2f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
	    // Comparing squared lengths avoids a square root: the 0.2 limit becomes 0.04.
	    if ((this.transform.position - target.transform.position).sqrMagnitude <= minDistance * minDistance)
	    {
	        Debug.Log("Made it!");
	        this.transform.position = target.transform.position;
	    }
    }
}
