/*
 * Moves this cat one tile at a time, choosing at random. While its turn flag in Controls is set,
 * Update scores each open direction every frame. A neighbouring tile without cheese gets a random
 * value between -1 and 1, and anything else gets 10. DizzyMove then aims nextTile at the strictly
 * lowest score, using open directions read from the tile under the cat by its trigger. Finishing a
 * slide ends the cat's turn. Reaching the mouse's position starts the attack and disables all cat
 * scripts.
 */
using UnityEngine;

public class DizzyScript : MonoBehaviour
{
    public GameObject mouse;

	public bool pathUp;
	public bool pathDown;
	public bool pathRight;
	public bool pathLeft;

	public float distUp;
	public float distDown;
	public float distRight;
	public float distLeft;

	Vector3 startPos;
	Vector3 nextPos;
	public float startTime;

	public bool startMove = false;

	/// <summary>
	/// The target square. The slide in Update heads for its current position, and the object is put
	/// back on the cat when the cat is idle.
	/// </summary>
	public GameObject nextTile;

	// Use this for initialization
	void Start () {
        nextTile.transform.position = transform.position;
		nextPos = transform.position;
	}

	void OnTriggerStay2D (Collider2D coll)
	{
		// Re-read while the cat touches a tile, so the open paths come from the tile currently
		// under it.
		if(coll.gameObject.tag == "Tile") {
			pathUp = coll.GetComponent<TileValues>().pathUp;
			pathDown = coll.GetComponent<TileValues>().pathDown;
			pathRight = coll.GetComponent<TileValues>().pathRight;
			pathLeft = coll.GetComponent<TileValues>().pathLeft;
		}
	}

	public void DizzyMove ()
	{
		// Reset first, so that if no direction wins, the target stays on the cat.
		nextTile.transform.position = transform.position;
		// The comparisons are strict, so a tie picks nothing, and four scores of 10 pick nothing
		// either. For example, scores of up 0.3, down -0.7, left 10 and right 10 pick down, one
		// tile 0.64 below.
		if(distUp < distDown && distUp < distLeft && distUp < distRight)
		{
			startPos = transform.position;
			nextTile.transform.position = new Vector3 (transform.position.x, transform.position.y + 0.64f, 0);
			nextPos = nextTile.transform.position;
		}
		if (distDown < distUp && distDown < distLeft && distDown < distRight)
		{
			startPos = transform.position;
			nextTile.transform.position = new Vector3 (transform.position.x, transform.position.y - 0.64f, 0);
			nextPos = nextTile.transform.position;
		}
		if (distRight < distUp && distRight < distDown && distRight < distLeft)
		{
			startPos = transform.position;
			nextTile.transform.position = new Vector3 (transform.position.x + 0.64f, transform.position.y, 0);
			nextPos = nextTile.transform.position;
		}
		if (distLeft < distUp && distLeft < distDown && distLeft < distRight)
		{
			startPos = transform.position;
			nextTile.transform.position = new Vector3 (transform.position.x - 0.64f, transform.position.y, 0);
			nextPos = nextTile.transform.position;
		}
		// All four scores at 10 means there is no free neighbour, so the turn is given back,
		// provided no slide is under way.
		if(distUp == 10 && distDown == 10 && distLeft == 10 && distRight == 10 && 
            Camera.main.GetComponent<Controls>().dizzyTurn == true && startMove == false) 
		    Camera.main.GetComponent<Controls>().dizzyTurn = false;
		// A tile with no open paths also ends the cat's turn, as long as it is not the mouse's
		// turn.
		if(pathUp == false && pathDown == false && pathRight == false && pathLeft == false
			&& Camera.main.GetComponent<Controls>().mouseTurn == false && Camera.main.GetComponent<Controls>().dizzyTurn == true)
			Camera.main.GetComponent<Controls>().dizzyTurn = false;
	}

	// Update is called once per frame
	void Update () {
		// Scores are redrawn every frame during the turn, so DizzyMove uses whatever was drawn on
		// the latest frame.
		if (Camera.main.GetComponent<Controls>().dizzyTurn == true) {				
			RaycastHit2D hit = new RaycastHit2D();
			if (pathUp == true) {
				// The ray starts 0.33 units out, about half a tile, so it hits the neighbouring
				// tile and not the one under the cat; only layer 10, the tiles', is hit, so a cat
				// or the mouse there does not hide the tile.
				hit = Physics2D.Raycast (new Vector2 (transform.position.x, transform.position.y + 0.33f), new Vector2 (0, 0.1f), Mathf.Infinity, 1 << 10);
				if (hit.collider != null) {
					if (hit.collider.tag == "Tile") {
						// A cheese tile scores 10, the same as a wall. Since 10 is above any
						// random score, the cat never picks a square with cheese on it.
						if (hit.collider.GetComponent<TileValues> ().cheese == false)
							distUp = Random.Range (-1f, 1f);
						else
							distUp = 10;
					}
				} else
					distUp = 10;
			} else
				distUp = 10;
			if (pathDown == true) {
				hit = Physics2D.Raycast (new Vector2 (transform.position.x, transform.position.y - 0.33f), new Vector2 (0, -0.1f), Mathf.Infinity, 1 << 10);
				if (hit.collider != null) {
					if (hit.collider.tag == "Tile") {
						if (hit.collider.GetComponent<TileValues> ().cheese == false)
							distDown = Random.Range (-1f, 1f);
						else
							distDown = 10;
					}
				} else
					distDown = 10;
			} else
				distDown = 10;
			if (pathLeft == true) {
				hit = Physics2D.Raycast (new Vector2 (transform.position.x - 0.33f, transform.position.y), new Vector2 (-0.1f, 0), Mathf.Infinity, 1 << 10);
				if (hit.collider != null) {
					if (hit.collider.tag == "Tile") {
						if (hit.collider.GetComponent<TileValues> ().cheese == false)
							distLeft = Random.Range (-1f, 1f);
						else
							distLeft = 10;
					}
				} else
					distLeft = 10;
			} else
				distLeft = 10;
			if (pathRight == true) {
				hit = Physics2D.Raycast (new Vector2 (transform.position.x + 0.33f, transform.position.y), new Vector2 (0.1f, 0), Mathf.Infinity, 1 << 10);
				if (hit.collider != null) {
					if (hit.collider.tag == "Tile") {
						if (hit.collider.GetComponent<TileValues> ().cheese == false)
							distRight = Random.Range (-1f, 1f);
						else
							distRight = 10;
					}
				} else
					distRight = 10;
			} else
				distRight = 10;
		}
		if (startMove == true) {
			if (transform.position != nextTile.transform.position) {
				// A speed of 2 takes 0.5 s per tile: after 0.25 s the cat is 0.32 units along.
				// DizzyMove sets only startPos and the target, so startMove and startTime have to
				// be set before this slide runs.
				float lerp = (Time.time - startTime) * 2;
				transform.position = Vector3.Lerp (startPos, nextTile.transform.position, lerp);
			    // Requests the shared cat sound on each frame of the slide. CatSound skips the
			    // request if the sound is already playing.
			    if (CatSound.playAudio == false) CatSound.playAudio = true;
            } else {
				// Arrival ends both the slide and the cat's turn. Once every cat's flag is false,
				// Controls gives the turn back to the maze.
				startMove = false;
				nextTile.transform.position = transform.position;
				Camera.main.GetComponent<Controls>().dizzyTurn = false;
			}
		}
		// Vector3 equality is approximate, so a cat stopping on the mouse's square counts as a
		// catch. The other three cat scripts and this one are then disabled so none of them moves
		// again.
		if (transform.position == mouse.transform.position) {
			Camera.main.GetComponent<Controls>().attackTurn = true;
			Camera.main.GetComponent<Controls>().fraidy.GetComponent<FraidyScript>().enabled = false;
			Camera.main.GetComponent<Controls>().kitty.GetComponent<KittyScript>().enabled = false;
			Camera.main.GetComponent<Controls>().katty.GetComponent<KattyScript>().enabled = false;
			GetComponent<DizzyScript>().enabled = false;
		}
	}
}
