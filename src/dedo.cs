/*
 * Animates a short demonstration of a tile, a mouse and an arrow sliding one step to the right.
 * action holds the stage: 0 idle, 1 tile and mouse moving together, 2 arrow moving, 3 mouse moving
 * alone; startMove must also be true for Update to animate. tileMovement starts stage 1, which
 * hands over to stage 2 on arrival, and mouseMovement starts stage 3. Start and OnEnable put every
 * piece back at its starting layout.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class dedo : MonoBehaviour {

	float startTime;
	bool startMove;

	Vector3 endPos;
	Vector3 startPos;

	/// <summary>
	/// Stage code read by Update; see the stages it checks.
	/// </summary>
	int action;

	float distCovered;

	public Transform tile, mouse, arrow, stay;

	// Use this for initialization
	public void Start () {

		arrow.GetComponent<SpriteRenderer>().color = Color.clear;
		stay.GetComponent<SpriteRenderer>().color = Color.clear;

		// The tile starts at x -0.64 with the mouse on it and the arrow one 0.64 step to the
		// mouse's right, so re-enabling restarts the demonstration from the same layout.
		float a = -0.64f; 
		Vector3 posA = tile.transform.position;
		posA.x = a;
		tile.transform.position = posA;

		mouse.transform.position = tile.transform.position;

		float b = mouse.transform.position.x + 0.64f;
		Vector3 posB = arrow.transform.position;
		posB.x = b;
		arrow.transform.position = posB;

		action = 0;

	}

	public void OnEnable () {

		arrow.GetComponent<SpriteRenderer>().color = Color.clear;
		stay.GetComponent<SpriteRenderer>().color = Color.clear;

		float a = -0.64f; 
		Vector3 posA = tile.transform.position;
		posA.x = a;
		tile.transform.position = posA;

		mouse.transform.position = tile.transform.position;

		float b = mouse.transform.position.x + 0.64f;
		Vector3 posB = arrow.transform.position;
		posB.x = b;
		arrow.transform.position = posB;

		action = 0;
	}

	public void tileMovement () {

		endPos = new Vector3 (tile.transform.position.x + 0.64f,tile.transform.position.y,0);
		startPos = tile.transform.position;
		startTime = Time.time;
		startMove = true;
		action = 1;
				
	}

	public void mouseMovement () {
		
		endPos = new Vector3 (mouse.transform.position.x + 0.64f,mouse.transform.position.y,0);
		arrow.GetComponent<SpriteRenderer>().color = Color.clear;
		stay.GetComponent<SpriteRenderer>().color = Color.clear;
		startPos = mouse.transform.position;
		startTime = Time.time;
		startMove = true;
		action = 3;
				
	}

	public void resetMovement() {

		// Steps the tile back 0.64 from wherever it is now rather than to a fixed x; setting
		// action to 0 stops Update moving anything.
		float a = tile.transform.position.x - 0.64f; 
		Vector3 posA = tile.transform.position;
		posA.x = a;
		tile.transform.position = posA;

		mouse.transform.position = tile.transform.position;

		float b = mouse.transform.position.x + 0.64f;
		Vector3 posB = arrow.transform.position;
		posB.x = b;
		arrow.transform.position = posB;

		action = 0;
		
	}
	
	public void Update () {

		if (startMove && action == 1) {

		// The Lerp parameter is seconds elapsed times 2, clamped to 1 by Vector3.Lerp, so the move
		// takes 0.5 s; after 0.25 s the tile is halfway, and at 1 it lands exactly on endPos,
		// which ends the stage.
		distCovered = (Time.time - startTime) * 2;
		tile.transform.position = Vector3.Lerp(startPos, endPos, distCovered);
		mouse.transform.position = tile.transform.position;

			if(tile.transform.position == endPos) {
				action = 2;
				startTime = Time.time;
				arrow.GetComponent<SpriteRenderer>().color = Color.white;
				stay.GetComponent<SpriteRenderer>().color = Color.white;
				// The arrow's target is taken from its own current position, one 0.64 step to the
				// right.
				endPos = new Vector3 (arrow.transform.position.x + 0.64f,arrow.transform.position.y,0);
				startPos = arrow.transform.position;
			}

		}

		if (startMove && action == 2) {

			// A factor of 8 makes the arrow's move take 0.125 s.
			distCovered = (Time.time - startTime) * 8;
			arrow.transform.position = Vector3.Lerp (startPos, endPos, distCovered);

			if (arrow.transform.position == endPos) startMove = false;
		}

		if (startMove && action == 3) {

			// The mouse alone moves one step in 0.5 s, at the same rate as stage 1.
			distCovered = (Time.time - startTime) * 2;
			mouse.transform.position = Vector3.Lerp(startPos, endPos, distCovered);

			if(mouse.transform.position == endPos) startMove = false;

		}

    }
}
