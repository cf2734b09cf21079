/*
 * Slides a tile into the neighboring empty slot, moves the slot marker to where the tile was, and
 * then gives every actor its turn through the camera's Controls flags. Blink flashes the tile to
 * show that it can move.
 */
using UnityEngine;
using System.Collections;

public class TileMovement : MonoBehaviour {
	public Transform slot; 
	private Vector3 startPos;
	private Vector3 endPos;
	private float startTime;
    private bool startMove = false;
    private AudioClip woodpopAudio;
    private AudioSource audioSource;
    private bool end;

    void Start () {
        slot = Camera.main.GetComponent<Maze>().slot;
        woodpopAudio = Camera.main.GetComponent<Controls>().woodpopAudio;
        audioSource = GetComponent<AudioSource>();
    }

	/// <summary>
	/// Starts only when no slide is running and the slot is within 0.65 units, which limits a move
	/// to the adjacent slot.
	/// </summary>
	public void tileMovement() {
        if (startMove == false) {
            if (Vector3.Distance (transform.position, slot.position) <= 0.65f) {
                startPos = transform.position;
                endPos = slot.position;
                startTime = Time.time;
                startMove = true;
                Camera.main.GetComponent<Controls>().isMoving = true;
            }
        }
    }

    void Update() {
        if (startMove == true) {
            float animTime = (Time.time - startTime) * 2;
            // MoveTowards from startPos by animTime units covers 2 units per second, so a
            // 0.64-unit step lands at about 0.32 s. The pop sound plays once on arrival.
            transform.position = Vector3.MoveTowards(startPos, endPos, animTime);
            if (transform.position == slot.position && animTime < 1.6f && end == false) {
                audioSource.PlayOneShot(woodpopAudio, 1);
                end = true;
            }
            // The wait until animTime passes 1.6, about 0.8 s after the start, is a pause before
            // the slot moves and the turns are handed out.
            if (transform.position == slot.position && animTime > 1.6f)
            {
                slot.transform.position = startPos;
                startMove = false;
                end = false;
                Camera.main.GetComponent<Controls>().isMoving = false;
                Camera.main.GetComponent<Controls>().fraidyTurn = true;
                Camera.main.GetComponent<Controls>().kittyTurn = true;
                Camera.main.GetComponent<Controls>().kattyTurn = true;
                Camera.main.GetComponent<Controls>().dizzyTurn = true;
                Camera.main.GetComponent<Controls>().mouseTurn = true;
                Camera.main.GetComponent<Controls>().isMoving = false;
            }
        }
    }

    /// <summary>
    /// Flashes between white and orange twice, 0.1 s each, about 0.4 s in all, and only then clears
    /// isBlinking. A locked or distant tile returns at once, leaving its color and isBlinking
    /// unchanged.
    /// </summary>
    public IEnumerator Blink() {
        int xTimes = 0;
        if (Vector2.Distance(transform.position, slot.transform.position) <= 0.65f){
            if (GetComponent<TileValues>().locked == false) {
                while (xTimes < 2) {
                    GetComponent<SpriteRenderer>().color = Color.white;
                    yield return new WaitForSeconds(.1f);
                    GetComponent<SpriteRenderer>().color = new Color(1f, 0.73f, 0f);
                    yield return new WaitForSeconds(.1f);
                    xTimes++;
                }
            }
        }

        if (xTimes >= 2) {
            GetComponent<SpriteRenderer>().color = Color.white;
            Camera.main.GetComponent<Controls>().isBlinking = false;
        }
    }
}
