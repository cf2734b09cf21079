/*
 * Drives a chasing piece that steps one 0.64-unit tile at a time toward the object in mouse.
 * Trigger callbacks copy the open directions of the current tile from TileValues. Update raycasts
 * into each open direction, scores the tile hit by its distance to the mouse, tweens any step
 * under way and checks for a catch. KittyMove turns those scores into a target on nextTile and
 * mirrors the sprite to face the move. It also releases kittyTurn on Controls when no step is
 * possible. Update tweens only after startMove and startTime have been set, and neither is set in
 * this file.
 */
using System;
using UnityEngine;

[Serializable]
public class KittyScript : MonoBehaviour
{
	public GameObject mouse;
	public bool pathUp;
	public bool pathDown;
	public bool pathRight;
	public bool pathLeft;
	/// <summary>
	/// Per-direction scores from Update: the neighbour's distance to the mouse, or 10 for a shut,
	/// empty or blocked way; lower means closer.
	/// </summary>
	public float distUp;
	public float distDown;
	public float distRight;
	public float distLeft;
	/// <summary>
	/// Tracks which way the mirrored sprite faces; it must flip exactly when localScale.x is
	/// negated, or the two drift apart.
	/// </summary>
	private bool facingRight;
	private Vector3 startPos;
	private Vector3 nextPos;
	/// <summary>
	/// Start time of the current step, used by Update as the origin of the tween fraction.
	/// </summary>
	public float startTime;
	public bool startMove;
	/// <summary>
	/// Target marker for a step; when the piece sits on it, Update treats the step as finished.
	/// </summary>
	public GameObject nextTile;

	public void Start()
	{
		// Placing nextTile on the piece leaves no step pending at start.
		nextTile.transform.position = transform.position;
		nextPos = transform.position;
	}

	/// <summary>
	/// Both trigger callbacks copy the same flags, so they stay current with the tile being
	/// overlapped.
	/// </summary>
	public void OnTriggerStay2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Tile")
		{
			pathUp = coll.GetComponent<TileValues>().pathUp;
			pathDown = coll.GetComponent<TileValues>().pathDown;
			pathRight = coll.GetComponent<TileValues>().pathRight;
			pathLeft = coll.GetComponent<TileValues>().pathLeft;
		}
	}

	public void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Tile")
		{
			pathUp = coll.GetComponent<TileValues>().pathUp;
			pathDown = coll.GetComponent<TileValues>().pathDown;
			pathRight = coll.GetComponent<TileValues>().pathRight;
			pathLeft = coll.GetComponent<TileValues>().pathLeft;
		}
	}

	public void KittyMove()
	{
		// Reset first, so that if every comparison below fails, the piece keeps its place.
		nextTile.transform.position = transform.position;

		// Each block needs its score strictly below the other three, so no more than one runs; a
		// tie for the lowest leaves nextTile on the piece. Example: up 0.9, down 1.5, left 10,
		// right 10 picks up, so nextTile goes to y + 0.64.
		if (distUp < distDown)
			if (distUp < distLeft)
				if (distUp < distRight)
				{
					startPos = transform.position;
					nextTile.transform.position = new Vector3(
						transform.position.x,
						transform.position.y + 0.64f,
						0f
					);
					nextPos = nextTile.transform.position;
				}
		if (distDown < distUp)
			if (distDown < distLeft)
				if (distDown < distRight)
				{
					startPos = transform.position;
					nextTile.transform.position = new Vector3(
						transform.position.x,
						transform.position.y - 0.64f,
						0f
					);
					nextPos = nextTile.transform.position;
				}
		if (distRight < distUp)
			if (distRight < distDown)
				if (distRight < distLeft)
				{
					startPos = transform.position;
					nextTile.transform.position = new Vector3(
						transform.position.x + 0.64f,
						transform.position.y,
						0f
					);
					nextPos = nextTile.transform.position;

					if (!facingRight)
					{
						// Negating localScale.x mirrors the sprite in place; doing it only on a
						// change of facing keeps it from flipping back on every step.
						transform.localScale = new Vector3(
							-1f * transform.localScale.x,
							transform.localScale.y,
							transform.localScale.z
						);
						facingRight = true;
					}
				}
		if (distLeft < distUp)
			if (distLeft < distDown)
				if (distLeft < distRight)
				{
					startPos = transform.position;
					nextTile.transform.position = new Vector3(
						transform.position.x - 0.64f,
						transform.position.y,
						0f
					);
					nextPos = nextTile.transform.position;

					if (facingRight)
					{
						transform.localScale = new Vector3(
							-1f * transform.localScale.x,
							transform.localScale.y,
							transform.localScale.z
						);
						facingRight = false;
					}
				}
		// With all four scores at 10 there is nowhere to step, so the turn is released unless a
		// step is still being tweened.
		if (distUp == 10f)
			if (distDown == 10f)
				if (distLeft == 10f)
					if (distRight == 10f)
						if (Camera.main.GetComponent<Controls>().kittyTurn == true)
							if (!startMove)
								Camera.main.GetComponent<Controls>()
									.kittyTurn = false;
		// A tile with no exits ends the turn too, unless it is the mouse's turn.
		if (!pathUp)
			if (!pathDown)
				if (!pathRight)
					if (!pathLeft)
						if (!Camera.main.GetComponent<Controls>().mouseTurn)
							if (Camera.main.GetComponent<Controls>().kittyTurn == true)
								Camera.main.GetComponent<Controls>()
									.kittyTurn = false;
	}

	public void Update()
	{
		RaycastHit2D raycastHit2D = default(RaycastHit2D);
		// Every open way is scored each frame, so KattyMove always reads scores from the latest
		// frame.
		if (pathUp)
		{
			// Starting the ray 0.33 out skips the cat's own tile so the neighbour is hit; only
			// layer 10, the tiles', is hit, so a cat or the mouse there does not hide the tile.
			raycastHit2D = Physics2D.Raycast(
				new Vector2(transform.position.x, transform.position.y + 0.33f),
				new Vector2(0f, 0.1f),
				Mathf.Infinity,
				1 << 10
			);
			if (raycastHit2D.collider != null)
			{
				if (raycastHit2D.collider.tag == "Tile")
				{
					// A score of 10 is kept only for a tile that is both a dead end and holds
					// cheese; up and right also add up to 0.1 of random noise.
					if (!raycastHit2D.collider.GetComponent<TileValues>().deadEnd
						|| !raycastHit2D.collider.GetComponent<TileValues>().cheese)
						distUp =
							Vector2.Distance(raycastHit2D.collider.transform.position, mouse.transform.position)
							+ UnityEngine.Random.Range(-0.1f, 0.1f);
					else
						distUp = 10f;
				}
			}
			else
			{
				// No tile along the ray is treated like a shut path.
				distUp = 10f;
			}
		}
		else
		{
			distUp = 10f;
		}
		if (pathDown)
		{
			raycastHit2D = Physics2D.Raycast(
				new Vector2(transform.position.x, transform.position.y - 0.33f),
				new Vector2(0f, -0.1f),
				Mathf.Infinity,
				1 << 10
			);
			if (raycastHit2D.collider != null)
			{
				if (raycastHit2D.collider.tag == "Tile")
				{
					if (!raycastHit2D.collider.GetComponent<TileValues>().deadEnd
						|| !raycastHit2D.collider.GetComponent<TileValues>().cheese)
						distDown = Vector2.Distance(
							raycastHit2D.collider.transform.position,
							mouse.transform.position
						);
					else
						distDown = 10f;
				}
			}
			else
			{
				distDown = 10f;
			}
		}
		else
		{
			distDown = 10f;
		}
		if (pathLeft)
		{
			raycastHit2D = Physics2D.Raycast(
				new Vector2(transform.position.x - 0.33f, transform.position.y),
				new Vector2(-0.1f, 0f),
				Mathf.Infinity,
				1 << 10
			);
			if (raycastHit2D.collider != null)
			{
				if (raycastHit2D.collider.tag == "Tile")
				{
					if (!raycastHit2D.collider.GetComponent<TileValues>().deadEnd
						|| !raycastHit2D.collider.GetComponent<TileValues>().cheese)
						distLeft = Vector2.Distance(
							raycastHit2D.collider.transform.position,
							mouse.transform.position
						);
					else
						distLeft = 10f;
				}
			}
			else
			{
				distLeft = 10f;
			}
		}
		else
		{
			distLeft = 10f;
		}
		if (pathRight)
		{
			raycastHit2D = Physics2D.Raycast(
				new Vector2(transform.position.x + 0.33f, transform.position.y),
				new Vector2(0.1f, 0f),
				Mathf.Infinity,
				1 << 10
			);
			if (raycastHit2D.collider != null)
			{
				if (raycastHit2D.collider.tag == "Tile")
				{
					if (!raycastHit2D.collider.GetComponent<TileValues>().deadEnd
						|| !raycastHit2D.collider.GetComponent<TileValues>().cheese)
						distRight =
							Vector2.Distance(raycastHit2D.collider.transform.position, mouse.transform.position)
							+ UnityEngine.Random.Range(-0.1f, 0.1f);
					else
						distRight = 10f;
				}
			}
			else
			{
				distRight = 10f;
			}
		}
		else
		{
			distRight = 10f;
		}
		// Strict comparisons in KittyMove let an exact tie stop both tied directions from winning;
		// jittering a tied down score by up to 0.1 separates them.
		if (distDown != 10f)
			if (distDown == distLeft || distDown == distRight || distDown == distUp)
				distDown += UnityEngine.Random.Range(-0.1f, 0.1f);
		if (startMove)
		{
			if (transform.position != nextTile.transform.position)
			{
				// The fraction rises 2 per second, so a step lasts half a second; Lerp clamps at 1
				// and so ends on nextTile exactly, which lets the else branch run.
				float t = (Time.time - startTime) * 2f;
				transform.position = Vector3.Lerp(
					startPos,
					nextTile.transform.position,
					t
				);
				// Raises the static CatSound.playAudio flag while a step runs, if it is down.
				if (!CatSound.playAudio)
					CatSound.playAudio = true;
			}
			else
			{
				// Step done: clear the move, park the marker and hand back kittyTurn.
				startMove = false;
				nextTile.transform.position = transform.position;
				Camera.main.GetComponent<Controls>().kittyTurn = false;
			}
		}
		// Mouse on the same row, at most 0.65 away (about one tile) and the way toward it open:
		// mirror to face it.
		if (Mathf.Approximately(transform.position.y, mouse.transform.position.y))
		{
			if (pathLeft)
				if (!(transform.position.x <= mouse.transform.position.x))
					if (!(Vector3.Distance(transform.position, mouse.transform.position) > 0.65f))
						if (facingRight)
						{
							transform.localScale = new Vector3(
								-1f * transform.localScale.x,
								transform.localScale.y,
								transform.localScale.z
							);
							facingRight = false;
						}
			if (pathRight)
				if (!(transform.position.x >= mouse.transform.position.x))
					if (!(Vector3.Distance(transform.position, mouse.transform.position) > 0.65f))
						if (!facingRight)
						{
							transform.localScale = new Vector3(
								-1f * transform.localScale.x,
								transform.localScale.y,
								transform.localScale.z
							);
							facingRight = true;
						}
		}
		// An exact landing on the mouse starts the attack: attackTurn is set, and the
		// FraidyScript, KattyScript and DizzyScript on the objects Controls holds are disabled, as
		// is this component, so their Update calls stop.
		if (transform.position == mouse.transform.position)
		{
			Camera.main.GetComponent<Controls>().attackTurn = true;
			Camera.main.GetComponent<Controls>().fraidy.GetComponent<FraidyScript>()
				.enabled = false;
			Camera.main.GetComponent<Controls>().katty.GetComponent<KattyScript>()
				.enabled = false;
			Camera.main.GetComponent<Controls>().dizzy.GetComponent<DizzyScript>()
				.enabled = false;
			GetComponent<KittyScript>().enabled = false;
		}
	}
}
