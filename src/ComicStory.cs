/*
 * Runs the comic intro by gliding this object through six panel positions and then fading into the
 * tutorial scene. Start makes the first Next call, and each later call moves to the next position.
 * The seventh call starts the fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ComicStory : MonoBehaviour
{

    public Transform pos1;
    public Transform pos2;
    public Transform pos3;
    public Transform pos4;
    public Transform pos5;
    public Transform pos6;

    /// <summary>
    /// This value is passed to MoveToCoroutine as a duration in seconds, so larger values make each
    /// glide slower.
    /// </summary>
    [Range(0.0f, 1.0f)]
    public float speed;

    private int counter = 0;
    // Start is called before the first frame update
    void Start()
    {
        Next();
    }

    public void Next()
    {
        switch (counter)
        {
            case 0:
                StartCoroutine(MoveToCoroutine(transform, pos1.position, speed));
                break;
            case 1:
                StartCoroutine(MoveToCoroutine(transform, pos2.position, speed));
                break;
            case 2:
                StartCoroutine(MoveToCoroutine(transform, pos3.position, speed));
                break;
            case 3:
                StartCoroutine(MoveToCoroutine(transform, pos4.position, speed));
                break;
            case 4:
                StartCoroutine(MoveToCoroutine(transform, pos5.position, speed));
                break;
            case 5:
                StartCoroutine(MoveToCoroutine(transform, pos6.position, speed));
                break;
            case 6:
                Initiate.Fade("Scenes/Floors/Tutorial", Color.black, 2f);
                break;
        }
        // The counter keeps rising past 6, so any further call matches no case and does nothing.
        counter++;
    }

    public IEnumerator MoveToCoroutine(Transform targ, Vector3 pos, float dur)
    {
        float t = 0;
        Vector3 start = targ.position;
        var delta = pos - start;
        while (t < dur) {
            t += Time.deltaTime;
            // The glide is linear: with dur 0.5, the object is halfway after 0.25 seconds. A dur
            // of 0 skips the loop and jumps straight to pos.
            targ.position = start + delta * t / dur;
            yield return null;
        }
        // Snaps to the exact target, because the last loop step can push t past dur and overshoot.
        targ.position = pos;
    }
}
