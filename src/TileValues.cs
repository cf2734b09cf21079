/*
 * Tracks what is on a maze tile from 2D trigger contacts and, each frame, tests each side this
 * tile is open on for a usable path to the neighbouring tile. The trigger callbacks set occupied,
 * cheese and locked from the tag of the touching object. Update casts a short ray out of each open
 * side and sets the matching path flag from the neighbour's state. A path counts only when the
 * neighbour is open on the facing side and not occupied.
 */
using UnityEngine;


public class TileValues : MonoBehaviour {

	/// <summary>
	/// up, down, left and right mark the sides this tile is open on; the path flags are derived
	/// from them in Update.
	/// </summary>
	public bool up, 
	            down, 
	            left, 
	            right, 
	            occupied,
	            cheese,
	 			deadEnd,
	            locked,
				pathUp, 
	            pathDown,
	            pathRight,
	            pathLeft;

	public void OnTriggerEnter2D(Collider2D coll) {

		// Only occupied is ever cleared here, in OnTriggerExit2D; cheese and locked stay true once
		// set.
		if (coll.gameObject.tag == "Cat") occupied = true;
		if (coll.gameObject.tag == "Cheese") cheese = true;
		if (coll.gameObject.tag == "Screws") locked = true;
		
	}

	/// <summary>
	/// Re-asserting every physics step sets occupied back to true if one cat exits while another
	/// still overlaps.
	/// </summary>
	public void OnTriggerStay2D(Collider2D coll) {
	
		if (coll.gameObject.tag == "Cat") occupied = true;
		if (coll.gameObject.tag == "Cheese") cheese = true;
		if (coll.gameObject.tag == "Screws") locked = true;
	
	}

	public void OnTriggerExit2D(Collider2D coll) {

		if (coll.gameObject.tag == "Cat") occupied = false;

	}

	// Update is called once per frame
	public void Update () {

		RaycastHit2D hit = new RaycastHit2D ();

		if (up) {
			
			// The ray starts 0.33 units from the centre and runs 0.1, so it only detects a
			// collider between 0.33 and 0.43 units above the tile.
			hit = Physics2D.Raycast (new Vector2 (transform.position.x, transform.position.y + 0.33f), transform.up, 0.1f);

			if (hit.collider != null) {

				// A path up needs the neighbour to be open downward and unoccupied; a hit on a
				// collider not tagged Tile leaves pathUp at its previous value, as does a false up
				// flag.
				if (hit.collider.tag == "Tile") if (hit.collider.gameObject.GetComponent<TileValues> ().down && !hit.collider.gameObject.GetComponent<TileValues>().occupied) pathUp = true; else pathUp = false;

			} else pathUp = false;

		}

		if (down) {

			hit = Physics2D.Raycast (new Vector2 (transform.position.x, transform.position.y - 0.33f), -transform.up, 0.1f);

			if (hit.collider != null) {
                
				// Mirrors the up check: the tile below must be open upward.
				if (hit.collider.tag == "Tile") if (hit.collider.gameObject.GetComponent<TileValues> ().up && !hit.collider.gameObject.GetComponent<TileValues>().occupied) pathDown = true; else pathDown = false;

                  } else pathDown = false;

		}

		if (left) {

			hit = Physics2D.Raycast (new Vector2 (transform.position.x - 0.33f, transform.position.y), -transform.right, 0.1f);

			if (hit.collider != null) {

				// Mirrors the up check: the tile to the left must be open to the right.
				if (hit.collider.tag == "Tile") if (hit.collider.gameObject.GetComponent<TileValues> ().right && !hit.collider.gameObject.GetComponent<TileValues>().occupied) pathLeft = true; else pathLeft = false;

                  } else pathLeft = false;

		}

		if (right) {

			hit = Physics2D.Raycast (new Vector2 (transform.position.x + 0.33f, transform.position.y), transform.right, 0.1f);

			if (hit.collider != null) {

				// Mirrors the up check: the tile to the right must be open to the left.
				if (hit.collider.tag == "Tile") if (hit.collider.gameObject.GetComponent<TileValues> ().left && !hit.collider.gameObject.GetComponent<TileValues>().occupied) pathRight = true; else pathRight = false;

			} else pathRight = false;

		}

	}
}
