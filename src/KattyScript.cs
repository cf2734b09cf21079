/*
 * Moves a chasing piece one 0.64-unit tile at a time toward the object in mouse, stepping to
 * whichever neighbouring tile lies nearest it. The trigger callbacks copy the open directions of
 * the tile underneath from TileValues. Each frame Update raycasts along every open direction,
 * scores the tile hit, tweens any step in progress and checks for a catch. KattyMove reads those
 * scores to place nextTile and set the facing clip, and it gives the turn back on Controls when no
 * step is possible. It does not set startMove or startTime, and Update needs both before it
 * tweens.
 */
using System;
using UnityEngine;

[Serializable]
public class KattyScript : MonoBehaviour
{
	public GameObject mouse;
	public bool pathUp;
	public bool pathDown;
	public bool pathRight;
	public bool pathLeft;
	/// <summary>
	/// Scores written by Update: the neighbouring tile's distance to the mouse, or 10 when that way
	/// is shut, empty or blocked; KattyMove takes the smallest.
	/// </summary>
	public float distUp;
	public float distDown;
	public float distRight;
	public float distLeft;
	private bool facingRight;
	public Animator anim;
	private Vector3 startPos;
	private Vector3 nextPos;
	/// <summary>
	/// Moment the current step began; Update derives the tween fraction from it, so a stale value
	/// makes the step jump straight to its end.
	/// </summary>
	public float startTime;
	public bool startMove;
	/// <summary>
	/// Marker placed on the target tile; the cat counts as idle whenever it sits on the marker's
	/// position.
	/// </summary>
	public GameObject nextTile;

	public void Start()
	{
		// Parking nextTile on the cat means no step is pending until KattyMove moves it.
		nextTile.transform.position = transform.position;
		nextPos = transform.position;
		anim = GetComponent<Animator>();
	}

	/// <summary>
	/// Entering and staying both refresh the flags, so they follow whatever tile the cat's trigger
	/// currently overlaps.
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

	public void KattyMove()
	{
		// Reset first, so that if no direction wins, nextTile stays on the cat and no step is set
		// up.
		nextTile.transform.position = transform.position;

		// A direction wins only when it is strictly below all three others, so at most one of
		// these blocks runs, and an exact tie for the lowest score picks none. Example: up 1.2,
		// down 10, left 0.8, right 10 picks left, and nextTile goes to x - 0.64.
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

					// The clip is replayed only when the facing changes.
					if (!facingRight)
					{
						anim.Play("KattyR");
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
						anim.Play("KattyL");
						facingRight = false;
					}
				}
		// Every score at 10 means nowhere to go, so the turn is handed back unless a step is still
		// running.
		if (distUp == 10f)
			if (distDown == 10f)
				if (distLeft == 10f)
					if (distRight == 10f)
						if (Camera.main.GetComponent<Controls>().kattyTurn == true)
							if (!startMove)
								Camera.main.GetComponent<Controls>()
									.kattyTurn = false;
		// A tile with no open path also ends the turn, but only while it is not the mouse's turn.
		if (!pathUp)
			if (!pathDown)
				if (!pathRight)
					if (!pathLeft)
						if (!Camera.main.GetComponent<Controls>().mouseTurn)
							if (Camera.main.GetComponent<Controls>().kattyTurn == true)
								Camera.main.GetComponent<Controls>()
									.kattyTurn = false;
	}

	public void Update()
	{
		RaycastHit2D raycastHit2D = default(RaycastHit2D);
		if (pathUp)
		{
			// The ray starts 0.33 units out, roughly half a tile, so it clears the cat's own tile
			// and hits the neighbour; only layer 10, the tiles', is hit, so a cat or the mouse
			// there does not hide the tile.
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
					// The tile scores 10 only when it is both a dead end and holds cheese; any
					// other tile gets its distance to the mouse, with up to 0.1 of noise added in
					// the up and right branches.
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
				// A ray that hits nothing counts as a shut path.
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
		// KattyMove compares strictly, so a down score exactly equal to another would let neither
		// of them win; a jitter of up to 0.1 breaks that tie.
		if (distDown != 10f)
			if (distDown == distLeft || distDown == distRight || distDown == distUp)
				distDown += UnityEngine.Random.Range(-0.1f, 0.1f);
		if (startMove)
		{
			if (transform.position != nextTile.transform.position)
			{
				// The fraction grows by 2 per second, so a step takes half a second; Vector3.Lerp
				// clamps it at 1 and lands on nextTile, which ends the step through the equality
				// test above.
				float t = (Time.time - startTime) * 2f;
				transform.position = Vector3.Lerp(
					startPos,
					nextTile.transform.position,
					t
				);
				if (!CatSound.playAudio)
					CatSound.playAudio = true;
			}
			else
			{
				// Arrival: clear the move, park nextTile again and end the turn on Controls.
				startMove = false;
				nextTile.transform.position = transform.position;
				Camera.main.GetComponent<Controls>().kattyTurn = false;
			}
		}
		// When the mouse is on the same row, at most 0.65 away (just over one tile) and the path
		// toward it is open, the cat turns to face it.
		if (Mathf.Approximately(transform.position.y, mouse.transform.position.y))
		{
			if (pathLeft)
				if (!(transform.position.x <= mouse.transform.position.x))
					if (!(Vector3.Distance(transform.position, mouse.transform.position) > 0.65f))
						if (facingRight)
						{
							anim.Play("KattyL");
							facingRight = false;
						}
			if (pathRight)
				if (!(transform.position.x >= mouse.transform.position.x))
					if (!(Vector3.Distance(transform.position, mouse.transform.position) > 0.65f))
						if (!facingRight)
						{
							anim.Play("KattyR");
							facingRight = true;
						}
		}
		// Reaching the mouse's exact position starts the attack: attackTurn is set, and the
		// FraidyScript, KittyScript and DizzyScript on the objects Controls holds are disabled
		// along with this one, which stops their Update calls.
		if (transform.position == mouse.transform.position)
		{
			Camera.main.GetComponent<Controls>().attackTurn = true;
			Camera.main.GetComponent<Controls>().fraidy.GetComponent<FraidyScript>()
				.enabled = false;
			Camera.main.GetComponent<Controls>().kitty.GetComponent<KittyScript>()
				.enabled = false;
			Camera.main.GetComponent<Controls>().dizzy.GetComponent<DizzyScript>()
				.enabled = false;
			GetComponent<KattyScript>().enabled = false;
		}
	}
}
