/*
 * Empty behaviour with only Unity's default Start and Update stubs, so it adds no logic.
 */
using UnityEngine;

public class MoveScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
