/*
 * Positions one of the mouse's move arrows. While it is the mouse's turn and the maze's turn is
 * over, an arrow resting exactly at (5, 0, -1) jumps onto the mouse and slides one tile (0.64
 * units) in its flagged direction, if the mouse's path that way is open. The stay arrow does not
 * slide and plays a sound instead. When the slide ends, the arrow's collider turns on so Controls
 * can detect clicks on it. Controls starts Blink on every arrow after a wrong click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArrowScript : MonoBehaviour
{
    public bool up;
    public bool down;
    public bool left;
    public bool right;
    public bool stay;
    public GameObject mouse;

    /// <summary>
    /// Disabled in Start and again in Appear, and enabled only once the slide reaches endPos, so
    /// the click raycast in Controls finds the arrow only when it is at rest beside the mouse.
    /// </summary>
    BoxCollider2D collBox;

    Vector3 startPos;
    public Vector3 endPos;
    float startTime;

    public bool startMove = false;

    public Transform mouseSign;

    public AudioSource audioSource;

    // Use this for initialization
    void Start () {
        collBox = gameObject.GetComponent<BoxCollider2D>();

        collBox.enabled = false;
    }

	public void Appear () {
        collBox.enabled = false;

        transform.position = new Vector3(mouse.transform.position.x,
                                        mouse.transform.position.y, -1);
        // startPos and startTime have to be set together with startMove, because Update's lerp
        // measures from them.
        startPos = transform.position;
        startTime = Time.time;
        // If several direction flags are set, the last matching branch decides endPos.
        if (up == true) endPos = new Vector3(mouse.transform.position.x,
                                            mouse.transform.position.y + 0.64f, -1);
        if (down == true) endPos = new Vector3(mouse.transform.position.x,
                                            mouse.transform.position.y - 0.64f, -1);
        if (left == true) endPos = new Vector3(mouse.transform.position.x - 0.64f,
                                            mouse.transform.position.y, -1);
        if (right == true) endPos = new Vector3(mouse.transform.position.x + 0.64f,
                                            mouse.transform.position.y, -1);
        if (stay == true)
        {
            endPos = new Vector3(mouse.transform.position.x,
                                mouse.transform.position.y, -1);
            audioSource.Play();
        }

        startMove = true;

        // Controls hides this sign again on every frame that is not the mouse's turn.
        mouseSign.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update () {
        if (startMove == true)
        {
            if (transform.position != endPos)
            {
                // A speed of 8 finishes the slide in 1/8 s. For example, 0.0625 s after Appear the
                // factor is 0.5, so the arrow is 0.32 units out. Vector3.Lerp clamps the factor at
                // 1, so the position ends equal to endPos and the else branch then runs.
                float lerp = (Time.time - startTime) * 8;
                transform.position = Vector3.Lerp(startPos, endPos, lerp);
            }
            else
            {
                collBox.enabled = true;
                startMove = false;
            }
        }
        if(Camera.main.GetComponent<Controls>().mazeTurn == false
            && Camera.main.GetComponent<Controls>().mouseTurn == true)
        {
            // Appear fires only while the arrow sits at (5, 0, -1). Once it has moved to the
            // mouse, these checks fail. Waiting for the mouse's startMove to be false keeps arrows
            // from appearing while the mouse is still sliding.
            if (up == true
            && mouse.GetComponent<MouseScript>().pathUp == true
            && mouse.GetComponent<MouseScript>().startMove == false
            && transform.position == new Vector3(5, 0, -1)) Appear();
            if (down == true
            && mouse.GetComponent<MouseScript>().pathDown == true
            && mouse.GetComponent<MouseScript>().startMove == false
            && transform.position == new Vector3(5, 0, -1)) Appear();
            if (left == true
            && mouse.GetComponent<MouseScript>().pathLeft == true
            && mouse.GetComponent<MouseScript>().startMove == false
            && transform.position == new Vector3(5, 0, -1)) Appear();
            if (right == true
            && mouse.GetComponent<MouseScript>().pathRight == true
            && mouse.GetComponent<MouseScript>().startMove == false
            && transform.position == new Vector3(5, 0, -1)) Appear();
            if(stay == true
            && mouse.GetComponent<MouseScript>().startMove == false
            && transform.position == new Vector3(5, 0, -1))
            {
                // The stay arrow appears only if at least one direction is open.
                if (mouse.GetComponent<MouseScript>().pathUp == true
                    || mouse.GetComponent<MouseScript>().pathDown == true
                    || mouse.GetComponent<MouseScript>().pathLeft == true
                    || mouse.GetComponent<MouseScript>().pathRight == true) Appear();
            }
        }
    }

    public IEnumerator Blink()
    {
        int xTimes = 0;

        // Two flashes of 0.1 s white then 0.1 s clear, 0.4 s in total.
        while (xTimes < 2)
        {
            GetComponent<SpriteRenderer>().color = Color.white;
            yield return new WaitForSeconds(0.1f);
            GetComponent<SpriteRenderer>().color = Color.clear;
            yield return new WaitForSeconds(0.1f);

            xTimes++;
        }
        if(xTimes >= 2)
        {
            // The arrow ends visible, and clearing isBlinking lets Controls start a new buzz and
            // blink.
            GetComponent<SpriteRenderer>().color = Color.white;
            Camera.main.GetComponent<Controls>().isBlinking = false;
        }
    }
}
