using UnityEngine;

public class ShotScript : MonoBehaviour

{
    public int damage = 1;
    public bool isEnemyShot = false;
    // Start is called before the first frame update
    void Start()
    {
        // Shots that never hit anything are removed after 20 seconds.
        Destroy(gameObject, 20f);
    }

}
