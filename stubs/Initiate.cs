// Stand-in for the Initiate fade helper (outside code): it draws nothing, logs the fade and, after
// that many seconds of game time, loads the scene through SceneManager.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Initiate
{
    public static void Fade(string scene, Color color, float seconds)
    {
        Debug.Log("Fade to " + scene + " in " + color + " over " + seconds + " s");
        var fader = new GameObject("Fader").AddComponent<Fader>();
        fader.scene = scene;
        fader.Invoke("Load", seconds);
    }

    class Fader : MonoBehaviour
    {
        public string scene;

        void Load() => SceneManager.LoadScene(scene);
    }
}
