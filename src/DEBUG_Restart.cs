/*
 * Debug helper: pressing R teleports the assigned player back to where it stood when the scene
 * started. Only the position is reset.
 */
using UnityEngine;

public class DEBUG_Restart : MonoBehaviour
{

    public GameObject player;
    private Vector2 posicionInicial;
    // Start is called before the first frame update
    void Start()
    {
        posicionInicial = player.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.R))
            player.transform.position = posicionInicial; 
    }
}
