/*
 * Fades a full-screen GUITexture to clear when the scene opens, and to black before loading build
 * index 1. Update drives whichever phase is active; calling FadeToBlack from outside sets
 * sceneEnding and starts the exit fade.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScreenFader : MonoBehaviour {

    public float fadeSpeed = 1.5f;
    private bool sceneStarting = true;
    private bool sceneEnding = false;

    void Awake() {
        GetComponent<GUITexture>().pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
    }

    void Update() {
        if (sceneStarting)
            StartScene();
        if (sceneEnding)
            EndScene();
    }

    public void FadeToClear() {
        // Each call moves the color fadeSpeed times deltaTime of the remaining way. At 60 fps with
        // 1.5 that is about 2.5 percent per frame, slowing as the color nears its target.
        GetComponent<GUITexture>().color = Color.Lerp (GetComponent<GUITexture>().color, Color.clear, fadeSpeed * Time.deltaTime);
    }

    public void FadeToBlack() {
        if (sceneEnding == false) {
            sceneEnding = true;
        }
        GetComponent<GUITexture>().color = Color.Lerp (GetComponent<GUITexture>().color, Color.black, fadeSpeed * Time.deltaTime);
    }

    public void StartScene() {
        FadeToClear();
        // The eased fade never exactly reaches zero, so it is cut off at 0.05 here and at 0.95 in
        // EndScene.
        if (GetComponent<GUITexture>().color.a <= 0.05f) {
            GetComponent<GUITexture> ().color = Color.clear;
            GetComponent<GUITexture>().enabled = false;
            sceneStarting = false;
        }
    }

    public void EndScene() {
        // Ending stops a fade-in still running, so the two fades do not hold the screen half dark.
        sceneStarting = false;
        GetComponent<GUITexture>().enabled = true;
        FadeToBlack();
        if (GetComponent<GUITexture>().color.a >= 0.95f) {
            SceneManager.LoadScene(1);
        }
    }
}
