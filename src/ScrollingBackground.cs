/*
 * Scrolls the material's texture sideways at 0.1 UV units per second; Start overwrites any speed
 * set in the inspector.
 */
using UnityEngine;

public class ScrollingBackground : MonoBehaviour {
    public Vector2 UVOffset;
    public float speed;

    void Start() {
        speed = .1f;
    }

    void Update() {
		UVOffset = new Vector2(Time.time * speed, 0);
		GetComponent<Renderer>().material.mainTextureOffset = UVOffset;
    }
}
