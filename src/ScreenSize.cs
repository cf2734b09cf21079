/*
 * In portrait, scales the camera's half-height so the visible half-width stays 1.44 units.
 */
using UnityEngine;

public class ScreenSize : MonoBehaviour {
    void Start() {
        if (Screen.width < Screen.height) {
            GetComponent<Camera>().orthographicSize = 1.44f * Screen.height / Screen.width;
        } 
    }
}
