/*
 * Pause and game-over menu: holding Escape, or the death flag from VidasScript, shows pauseMenu
 * and stops time. The button handlers resume play, quit, or restart the tutorial.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuPausa : MonoBehaviour
{
    public GameObject pauseMenu;
    public GameObject button;
    // Start is called before the first frame update
    void Start()
    {
        pauseMenu.SetActive(false);
    }

    void FixedUpdate()
    {
        if(Input.GetKey(KeyCode.Escape))
        {
            if(!pauseMenu.activeSelf) pauseMenu.SetActive(true);
            Time.timeScale = 0;
        }

        if(VidasScript.moriste){
            // On death the button object is hidden, so the menu appears without it.
            button.SetActive(false);
            pauseMenu.SetActive(true);
            Time.timeScale = 0;
        }
    }

    public void Reanudar()
    {
        pauseMenu.SetActive(false);
        Time.timeScale = 1;
    }

    public void Salir()
    {
        Time.timeScale = 1;
        Application.Quit();
    }

    public void Reintentar()
    {
        // Time.timeScale persists across scene loads, so it must be restored before reloading.
        Time.timeScale = 1;
        pauseMenu.SetActive(false);
        SceneManager.LoadScene("Tutorial");
    }
}
