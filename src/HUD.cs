/*
 * Keeps the HUD's character and lives images in step with game state. It polls
 * Switcher.currentPlayer and VidasScript.cantidadVidas on each physics step and swaps a sprite
 * only when a value changes. The cached starting values are blue and 3, so the images placed in
 * the scene must already show those.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HUD : MonoBehaviour
{
    public Sprite blue, green, red;
    public Sprite oneLife, twoLife, threeLife;

    public GameObject selected1;
    public GameObject lifes1;

    Image selected;
    Image lifes;

    int currentLifes = 3;
    string currentChar = "blue";

    void Start()
    {
        // Both referenced objects must carry an Image component.
        selected = selected1.GetComponent<Image>();
        lifes = lifes1.GetComponent<Image>();
    }

    void FixedUpdate()
    {
        if(Switcher.currentPlayer != currentChar)
        {
            currentChar = Switcher.currentPlayer;
            switch (currentChar)
            {
                case "blue":
                    Debug.Log(1);
                    selected.sprite = blue;
                    break;
                case "green":
                    Debug.Log(2);
                    selected.sprite = green;
                    break;
                case "red":
                    Debug.Log(3);
                    selected.sprite = red;
                    break;
                default:
                    Debug.Log("Pero qué mierda hacés???");
                    break;
            }
        }
        
        if(VidasScript.cantidadVidas != currentLifes)
        {
            currentLifes = VidasScript.cantidadVidas;
            // A lives count outside 1 to 3 clears the image; dropping from 3 to 2 shows twoLife.
            switch (currentLifes)
            {
                case 1:
                    lifes.sprite = oneLife;
                    break;
                case 2:
                    lifes.sprite = twoLife;
                    break;
                case 3:
                    lifes.sprite = threeLife;
                    break;
                default:
                    Debug.Log("Pero qué mierda hacés???");
                    lifes.sprite = null;
                    break;
            }
        }
    } 
}
