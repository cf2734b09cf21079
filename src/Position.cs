/*
 * Adjusts this object's sprite sorting order each frame, so it draws in front of or behind the
 * mouse or any cat standing close by in the same column. The mouse and cat references are read
 * once from the camera's Controls at Start.
 */
using UnityEngine;

public class Position : MonoBehaviour {
    public SpriteRenderer sprRender;
    public GameObject mouse;
    public GameObject dizzy;
    public GameObject kitty;
    public GameObject katty;
    public GameObject fraidy;

    void Start() {
        sprRender = gameObject.GetComponent<SpriteRenderer>();
        mouse = Camera.main.GetComponent<Controls> ().mouse;
        dizzy = Camera.main.GetComponent<Controls> ().dizzy;
        kitty = Camera.main.GetComponent<Controls> ().kitty;
        katty = Camera.main.GetComponent<Controls> ().katty;
        fraidy = Camera.main.GetComponent<Controls> ().fraidy;
    }

    void Update() {
        // Applies only when the x values match within floating-point tolerance and the two are
        // less than 0.32 units apart. If this object is no more than 0.05 above the actor it gets
        // order 3, otherwise 1. For example, this object at y=0.1 with the mouse at y=0 gets order
        // 1.
        if (Mathf.Approximately (transform.position.x, mouse.transform.position.x) == true && Vector2.Distance (transform.position, mouse.transform.position) < 0.32f) {
            if (transform.position.y <= mouse.transform.position.y + 0.05f) {
                sprRender.sortingOrder = 3;
            }
            if (transform.position.y > mouse.transform.position.y + 0.05f) {
                sprRender.sortingOrder = 1;
            }
        }
        // Cats use orders 4 and 2 instead of 3 and 1. The checks run in sequence and each match
        // overwrites the last, so when the mouse and a cat both qualify in one frame, the later
        // cat check decides. Without any match the previous order stays.
        if (Mathf.Approximately(transform.position.x, fraidy.transform.position.x) == true && Vector2.Distance(transform.position, fraidy.transform.position) < 0.32f)
        {
            if (transform.position.y <= fraidy.transform.position.y + 0.05f)
            {
                sprRender.sortingOrder = 4;
            }
            if (transform.position.y > fraidy.transform.position.y + 0.05f)
            {
                sprRender.sortingOrder = 2;
            }
        }
        if (Mathf.Approximately(transform.position.x, dizzy.transform.position.x) == true && Vector2.Distance(transform.position, dizzy.transform.position) < 0.32f)
        {
            if (transform.position.y <= dizzy.transform.position.y + 0.05f)
            {
                sprRender.sortingOrder = 4;
            }
            if (transform.position.y > dizzy.transform.position.y + 0.05f)
            {
                sprRender.sortingOrder = 2;
            }
        }
        if (Mathf.Approximately(transform.position.x, kitty.transform.position.x) == true && Vector2.Distance(transform.position, kitty.transform.position) < 0.32f)
        {
            if (transform.position.y <= kitty.transform.position.y + 0.05f)
            {
                sprRender.sortingOrder = 4;
            }
            if (transform.position.y > kitty.transform.position.y + 0.05f)
            {
                sprRender.sortingOrder = 2;
            }
        }
        if (Mathf.Approximately(transform.position.x, katty.transform.position.x) == true && Vector2.Distance(transform.position, katty.transform.position) < 0.32f)
        {
            if (transform.position.y <= katty.transform.position.y + 0.05f)
            {
                sprRender.sortingOrder = 4;
            }
            if (transform.position.y > katty.transform.position.y + 0.05f)
            {
                sprRender.sortingOrder = 2;
            }
        }
    }
}
