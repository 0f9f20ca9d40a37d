/*
 * Escape toggles a pause screen. Pause shows pauseMenuUI and stops time, while Resume hides it and
 * restores time. The static GameIsPaused flag records the current state, and Reset and QuitGame
 * only write a log message.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{

	public static bool GameIsPaused = false;

	public GameObject pauseMenuUI;

	// Use this for initialization
	void Start(){
		// Makes every scene start unpaused with the menu hidden.
		Resume ();
	}
	
	// Update is called once per frame
	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)){
			if(GameIsPaused){
				Resume ();
			} else {
				Pause ();
			}
		}
	}

	public void Resume(){
		pauseMenuUI.SetActive (false);
		Time.timeScale = 1f;
		GameIsPaused = false;
	}

	public void Pause(){
		pauseMenuUI.SetActive (true);
		Time.timeScale = 0f;
		GameIsPaused = true;
	}

	public void Reset(){
		Debug.Log ("Reset level...");
	}

	public void QuitGame(){
		Debug.Log ("Saliendo del juego...");
	}
}
