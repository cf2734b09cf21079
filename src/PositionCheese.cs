/*
 * Uses the same column-based sorting, against the mouse only: within 0.32 units in the same
 * column, this sprite takes order 3 unless it is more than 0.05 units above the mouse, in which
 * case it takes order 1.
 */
using UnityEngine;

public class PositionCheese : MonoBehaviour {
    public SpriteRenderer sprRender;
    public GameObject mouse;

    void Start() {
        sprRender = gameObject.GetComponent<SpriteRenderer>();
        mouse = Camera.main.GetComponent<Controls> ().mouse;
    }

    void Update() {
        if (Mathf.Approximately (transform.position.x, mouse.transform.position.x) == true && Vector2.Distance (transform.position, mouse.transform.position) < 0.32f) {
            if (transform.position.y <= mouse.transform.position.y + 0.05f) {
                sprRender.sortingOrder = 3;
            }
            if (transform.position.y > mouse.transform.position.y + 0.05f) {
                sprRender.sortingOrder = 1;
            }
        }
    }
}
