/*
 * Drives the player's mouse piece during a turn. A tile trigger supplies which directions are
 * open, MouseMove or MouseStay starts the mouse's action, and Update slides the mouse toward
 * endPos, then ends its turn by clearing mouseTurn on the camera's Controls. Each action also runs
 * the Cats coroutine, so the four cats move as part of the same turn. When gameMode is false,
 * reaching the cheese's position sets GameValues.win and plays the victory animation.
 */
using UnityEngine;
using System.Collections;

public class MouseScript : MonoBehaviour {
    public GameObject arrowUp;
    public GameObject arrowDown;
    public GameObject arrowLeft;
    public GameObject arrowRight;
    public GameObject stay;
    public GameObject cheese;
    public bool pathUp;
    public bool pathDown;
    public bool pathRight;
    public bool pathLeft;
    private Vector3 startPos;
    public Vector3 endPos;
    private float startTime;
    public bool startMove;
    public float nextActionTime;
    public Animator anim;
    public AudioSource audioSource;
    public AudioClip woopwoopaudio;
    public AudioClip fimaudio;
    private bool end;

    /// <summary>
    /// Runs every physics step while overlapping, so the path flags track the tile the mouse
    /// currently touches, and a cheese piece is removed as soon as the mouse reaches it.
    /// </summary>
    void OnTriggerStay2D(Collider2D coll) {
        if (coll.gameObject.tag == "Tile") {
            pathUp = coll.GetComponent<TileValues> ().pathUp;
            pathDown = coll.GetComponent<TileValues>().pathDown;
            pathRight = coll.GetComponent<TileValues>().pathRight;
            pathLeft = coll.GetComponent<TileValues>().pathLeft;
        }
        if (coll.gameObject.tag == "CheesePiece") {
            Destroy(coll.gameObject);
        }
    }

    /// <summary>
    /// endPos must be set before this is called; startPos and startTime anchor the interpolation
    /// that Update runs once startMove is true.
    /// </summary>
    public void MouseMove() {
        audioSource.PlayOneShot(woopwoopaudio, 0.5f);
        startPos = transform.position;
        startTime = Time.time;
        StartCoroutine(Cats());
        startMove = true;
    }

    /// <summary>
    /// Passes the turn: it hides the buttons, lets the cats move and ends the mouse's turn without
    /// moving it.
    /// </summary>
    public void MouseStay() {
        // Arrows off the screen
        arrowUp.transform.position = new Vector3 (5, 0, -1);
        arrowDown.transform.position = new Vector3 (5, 0, -1);
        arrowLeft.transform.position = new Vector3 (5, 0, -1);
        arrowRight.transform.position = new Vector3 (5, 0, -1);
        stay.transform.position = new Vector3 (5, 0, -1);
        StartCoroutine (Cats ());
        Camera.main.GetComponent<Controls> ().mouseTurn = false;
    }
   
    void Update() {
        if (startMove == true) {
            // Arrows off the screen
            arrowUp.transform.position = new Vector3 (5, 0, -1);
            arrowDown.transform.position = new Vector3 (5, 0, -1);
            arrowLeft.transform.position = new Vector3 (5, 0, -1);
            arrowRight.transform.position = new Vector3 (5, 0, -1);
            stay.transform.position = new Vector3 (5, 0, -1);
            // Movement
            if (transform.position != endPos) {
                // Doubling elapsed time makes the slide last half a second: at 0.25 s the mouse is
                // halfway, and from 0.5 s Lerp clamps to endPos, so the equality check above then
                // holds.
                float animTime = (Time.time - startTime) * 2;
                transform.position = Vector3.Lerp(startPos, endPos, animTime);
            } else {
                startMove = false;
                Camera.main.GetComponent<Controls> ().mouseTurn = false;
            }
        }
        // Behavior if stuck and can only press stay button
        if (!pathUp && !pathDown && !pathLeft && !pathRight && Camera.main.GetComponent<Controls>().mouseTurn == true)
        {
            // With no open direction the turn is passed automatically, as MouseStay does, but
            // without moving the buttons.
            StartCoroutine(Cats());
            Camera.main.GetComponent<Controls>().mouseTurn = false;
        }
        if (GameValues.gameMode == false) {
            if (transform.position == cheese.transform.position) {
                // The end flag plays the finishing sound only once, while the animation and the
                // win flags are set again every frame the mouse sits on the cheese.
                if (end == false) {
                    audioSource.PlayOneShot (fimaudio, 0.3f);
                    end = true;
                }
                anim.Play ("victory");
                Camera.main.GetComponent<Controls> ().attackTurn = true;
                GameValues.win = true;
            }
        }
    } 

    /// <summary>
    /// Calls each cat's Move method 0.2 s apart, in the order fraidy, kitty, katty, dizzy. It then
    /// gives all four the same startTime, so their slides begin together about 0.6 s after the
    /// coroutine starts.
    /// </summary>
    IEnumerator Cats () {
        Camera.main.GetComponent<Controls> ().fraidy.GetComponent<FraidyScript> ().FraidyMove ();
        yield return new WaitForSeconds (0.2f);
        Camera.main.GetComponent<Controls> ().kitty.GetComponent<KittyScript> ().KittyMove ();
        yield return new WaitForSeconds (0.2f);
        Camera.main.GetComponent<Controls> ().katty.GetComponent<KattyScript> ().KattyMove ();
        yield return new WaitForSeconds (0.2f);
        Camera.main.GetComponent<Controls> ().dizzy.GetComponent<DizzyScript> ().DizzyMove ();
        Camera.main.GetComponent<Controls> ().dizzy.GetComponent<DizzyScript> ().startTime = Time.time;
        Camera.main.GetComponent<Controls> ().dizzy.GetComponent<DizzyScript> ().startMove = true;
        Camera.main.GetComponent<Controls> ().katty.GetComponent<KattyScript> ().startTime = Time.time;
        Camera.main.GetComponent<Controls> ().katty.GetComponent<KattyScript> ().startMove = true;
        Camera.main.GetComponent<Controls> ().kitty.GetComponent<KittyScript> ().startTime = Time.time;
        Camera.main.GetComponent<Controls> ().kitty.GetComponent<KittyScript> ().startMove = true;
        Camera.main.GetComponent<Controls> ().fraidy.GetComponent<FraidyScript> ().startTime = Time.time;
        Camera.main.GetComponent<Controls> ().fraidy.GetComponent<FraidyScript> ().startMove = true;
    }
}
