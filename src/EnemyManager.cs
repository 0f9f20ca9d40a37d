/*
 * Keeps the doors object active until no Enemy-tagged objects remain, then deactivates it once to
 * open the way. LateUpdate counts enemies every frame, and doorsOpen prevents the doors from being
 * opened again.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour {
	
	public GameObject doors;
	private bool doorsOpen = false;

	// Use this for initialization
	void Start () {
		if (doors != null) {
			doors.SetActive (!doorsOpen);
		}
	}
	
	// Update is called once per frame
	void LateUpdate () {
		GameObject[] enemies;
		enemies = GameObject.FindGameObjectsWithTag ("Enemy");
		Debug.Log ("Enemies: " + enemies.Length);

		if (enemies.Length <= 0 & !doorsOpen) {
			doorsOpen = true;
			OpenDoors ();
		}
	}

	void OpenDoors() {
		//doors opening
		if (doors != null) {
			doors.SetActive (!doorsOpen);
		}

		Debug.Log ("Open ze doors!");
	}



}
