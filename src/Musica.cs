/*
 * Keeps a single music object alive across scene loads. The first instance persists, and any later
 * copy destroys its own GameObject in Awake.
 */
using UnityEngine;

public class Musica : MonoBehaviour
{

    private static Musica instance = null;
    
    public static Musica Instance{
        get{
            return instance;
        }
    }

    private void Awake(){
        if(instance != null && instance != this) {
            Destroy(this.gameObject);
        } else {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

}
