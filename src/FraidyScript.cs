/*
 * Moves a piece across a grid of 0.64-unit tiles by picking the open neighbour tile farthest from
 * the mouse object, and hands turns back through the Controls component on the main camera. The
 * trigger callbacks copy the open directions from the tile underneath. Update raycasts in each
 * open direction and scores that neighbour by its distance to the mouse, with 0.1 marking a
 * closed, missing or cheese tile. FraidyMove turns those scores into a target held in nextTile.
 * Once startTime and startMove are set, Update slides the piece there. Landing on the mouse starts
 * the attack turn and disables the piece scripts.
 */
using UnityEngine;

[System.Serializable]
public class FraidyScript : MonoBehaviour 
{

	public GameObject mouse;

	public bool pathUp;
	public bool pathDown;
	public bool pathRight;
	public bool pathLeft;

	/// <summary>
	/// Per-direction scores: the neighbour tile's distance to the mouse, or 0.1 when that way is
	/// closed, so a larger score is a safer step.
	/// </summary>
	private float distUp;
	private float distDown;
	private float distRight;
	private float distLeft;

	/// <summary>
	/// Starts false; each flip negates localScale.x to mirror the sprite, and this flag stops a
	/// second flip in the same direction.
	/// </summary>
	private bool facingRight;



	/// <summary>
	/// Written only by FraidyMove, so FraidyMove must run before startMove is set or the slide
	/// starts from a stale point.
	/// </summary>
	private Vector3 startPos;
	public Vector3 nextPos;
	public float startTime;
	public bool startMove;
	public GameObject nextTile;



    public virtual void Start()
    {

		// Parking nextTile on the piece marks it idle, because the slide in Update ends when the
		// two positions match.
		nextTile.transform.position = transform.position;
        nextPos = transform.position;

    }



    public virtual void OnTriggerStay2D( Collider2D coll )
    {
        // Only happens if the tileObject is checking path values.
        if ( coll.gameObject.tag == "Tile" ) {

		    // Refreshes the open directions every frame the piece overlaps a tile, so Update
		    // raycasts only where the tile allows a move.
		    pathUp = coll.GetComponent<TileValues>().pathUp;
            pathDown = coll.GetComponent<TileValues>().pathDown;
            pathRight = coll.GetComponent<TileValues>().pathRight;
            pathLeft = coll.GetComponent<TileValues>().pathLeft;
        }
    }



    public virtual void OnTriggerEnter2D( Collider2D coll )
    {
        // Only happens if the tileObject is checking path values.
        if ( coll.gameObject.tag == "Tile" ) {

		    // Same copy on first contact, so the flags match the new tile from the frame the piece
		    // arrives.
		    pathUp = coll.GetComponent<TileValues>().pathUp;
            pathDown = coll.GetComponent<TileValues>().pathDown;
            pathRight = coll.GetComponent<TileValues>().pathRight;
            pathLeft = coll.GetComponent<TileValues>().pathLeft;
        }
    }



	public virtual void FraidyMove()
	{

		// Resetting the target first means that if no direction wins, nextTile stays on the piece
		// and a later slide covers no distance.
		nextTile.transform.position = transform.position;

		// A direction wins only if its score is strictly greater than all three others. For
		// example, up 2.1, down 0.1, left 1.5 and right 1.9 picks up. Two equal top scores leave
		// no winner.
		if ( !( ( distUp <= distDown ) || ( distUp <= distLeft ) || ( distUp <= distRight ) ) ) {

			startPos = transform.position;
			nextTile.transform.position = new Vector3(transform.position.x, transform.position.y + 0.64f, 0);
			nextPos = nextTile.transform.position;

		}


		if ( !( ( distDown <= distUp ) || ( distDown <= distLeft ) || ( distDown <= distRight ) ) ) {

			startPos = transform.position;
			nextTile.transform.position = new Vector3(transform.position.x, transform.position.y - 0.64f, 0);
			nextPos = nextTile.transform.position;

		}


		if ( !( ( distRight <= distUp ) || ( distRight <= distDown ) || ( distRight <= distLeft ) ) ) {

			startPos = transform.position;
			nextTile.transform.position = new Vector3(transform.position.x + 0.64f, transform.position.y, 0);
			nextPos = nextTile.transform.position;

			if ( !facingRight ) {
				 
				Vector3 LocalScale = transform.localScale;
				LocalScale.x = -1 * transform.localScale.x;
				transform.localScale = LocalScale;
				facingRight = true; 

			}

		}


		if ( !( ( distLeft <= distUp ) || ( distLeft <= distDown ) || ( distLeft <= distRight ) ) ) {

			startPos = transform.position;
			nextTile.transform.position = new Vector3(transform.position.x - 0.64f, transform.position.y, 0);
			nextPos = nextTile.transform.position;

			if ( facingRight == true ) {

				Vector3 LocalScale = transform.localScale;
				LocalScale.x = -1 * transform.localScale.x;
				transform.localScale = LocalScale;
				facingRight = false;

			}

		}


		// All four scores are exactly 0.1 only when every way is closed, missing or cheese. Exact
		// equality holds because 0.1f is assigned, not computed. With no slide running, the turn
		// ends at once.
		if ( ( distUp == 0.1f ) && ( distDown == 0.1f ) && ( distLeft == 0.1f ) && ( distRight == 0.1f ) && ( Camera.main.GetComponent<Controls>().fraidyTurn == true )
		    && ( startMove == false ) ) {

			Camera.main.GetComponent<Controls>().fraidyTurn = false;

		}


		// Also ends the turn when the tile opens no direction, while it is still this piece's turn
		// and not the mouse's.
		if ( ( pathUp == false ) && ( pathDown == false ) && ( pathRight == false ) && ( pathLeft == false ) && ( Camera.main.GetComponent<Controls>().mouseTurn == false )
		    && ( Camera.main.GetComponent<Controls>().fraidyTurn == true ) ) {

			Camera.main.GetComponent<Controls>().fraidyTurn = false;

		}

	}



	public virtual void Update()
	{

		RaycastHit2D hit = new RaycastHit2D();

		// Fraidy distance to moving directions
		if ( pathUp == true ) {

			// The 1 << 10 mask limits hits to physics layer 10. The ray starts 0.33 from the
			// centre, just past half of the 0.64 step, toward the neighbour.
			hit = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 0.33f), new Vector2(0, 0.1f), Mathf.Infinity, 1 << 10);

			if ( hit.collider != null ) {

				if ( hit.collider.tag == "Tile" ) {

					if ( !hit.collider.GetComponent<TileValues>().cheese ) {

						// The Random.Range offset shifts the up score by up to 0.1 either way, so
						// exact ties with up become unlikely.
						distUp = Vector2.Distance(hit.collider.transform.position, mouse.transform.position) + Random.Range(-0.1f, 0.1f);

					}

					else { distUp = 0.1f; }

				}

			}

			else { distUp = 0.1f; }

		}

		else { distUp = 0.1f; }


		if ( pathDown == true ) {

			hit = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y - 0.33f), new Vector2(0, -0.1f), Mathf.Infinity, 1 << 10);

			if ( hit.collider != null ) {

				if ( hit.collider.tag == "Tile" ) {

					if ( !hit.collider.GetComponent<TileValues>().cheese ) {

						distDown = Vector2.Distance(hit.collider.transform.position, mouse.transform.position);

					}

					else { distDown = 0.1f; }

				}

			}

			else { distDown = 0.1f; }

		}

		else { distDown = 0.1f; }


		if ( pathLeft == true ) {

			hit = Physics2D.Raycast(new Vector2(transform.position.x - 0.33f, transform.position.y), new Vector2(-0.1f, 0), Mathf.Infinity, 1 << 10);

			if ( hit.collider != null ) {

				if ( hit.collider.tag == "Tile" ) {

					if ( !hit.collider.GetComponent<TileValues>().cheese ) {

						distLeft = Vector2.Distance(hit.collider.transform.position, mouse.transform.position);

					}

					else { distLeft = 0.1f; }

				}

			}

			else { distLeft = 0.1f; }

		}

		else { distLeft = 0.1f; }


		if ( pathRight == true ) {

			hit = Physics2D.Raycast(new Vector2(transform.position.x + 0.33f, transform.position.y), new Vector2(0.1f, 0), Mathf.Infinity, 1 << 10);

			if ( hit.collider != null ) {

				if ( hit.collider.tag == "Tile" ) {

					if ( !hit.collider.GetComponent<TileValues>().cheese ) {

						distRight = Vector2.Distance(hit.collider.transform.position, mouse.transform.position) + Random.Range(-0.1f, 0.1f);

					}

					else { distRight = 0.1f; }

				}

			}

			else { distRight = 0.1f; }

		}

		else { distRight = 0.1f; }


		if ( startMove == true ) {

			// Lerp clamps distCovered to 1, so a step takes half a second. Unity's Vector3
			// comparison allows a small tolerance, so the slide stops once the piece lands on
			// nextTile.
			if ( transform.position != nextTile.transform.position ) {

	            // Distance moved = time * speed.
	            float distCovered = (Time.time - startTime) * 2;

	            // Set our position as a fraction of the distance between the markers.
	            transform.position = Vector3.Lerp(startPos, nextTile.transform.position, distCovered);

				if ( !CatSound.playAudio ) { CatSound.playAudio = true; }

			}

			else { 

				// At the target: clear the slide, park nextTile on the piece again and end this
				// piece's turn.
				startMove = false; 
				nextTile.transform.position = transform.position;
				Camera.main.GetComponent<Controls>().fraidyTurn = false;

			}

		}


		// When the mouse is on the same row and within 0.65 (one 0.64 step plus slack) on an open
		// side, the sprite turns to face it. Approximately absorbs float drift in y.
		if ( Mathf.Approximately(transform.position.y, mouse.transform.position.y) ) {

			if ( pathLeft == true ) {

				if ( ( transform.position.x > mouse.transform.position.x ) && ( Vector3.Distance(transform.position, mouse.transform.position) <= 0.65f )
				    && ( facingRight == true ) ) {

						Vector3 LocalScale = transform.localScale;
						LocalScale.x = -1 * transform.localScale.x;
						transform.localScale = LocalScale;
						facingRight = false;

				}

			}

			if ( pathRight == true ) {

				if ( ( transform.position.x < mouse.transform.position.x ) && ( Vector3.Distance(transform.position, mouse.transform.position) <= 0.65f )
				    && ( facingRight == false ) ) {

						Vector3 LocalScale = transform.localScale;
						LocalScale.x = -1 * transform.localScale.x;
						transform.localScale = LocalScale;
						facingRight = true;

				}

			}

		}



		// Fraidy catch the mouse
		if ( transform.position == mouse.transform.position ) {


			// Positions match within Unity's tolerance, so the mouse is caught. Disabling every
			// piece script, this one included, stops further Update calls.
			Camera.main.GetComponent<Controls>().attackTurn = true;


			Camera.main.GetComponent<Controls>().katty.GetComponent<KattyScript>().enabled = false;
      		Camera.main.GetComponent<Controls>().dizzy.GetComponent<DizzyScript>().enabled = false;
      		Camera.main.GetComponent<Controls>().kitty.GetComponent<KittyScript>().enabled = false;
      		GetComponent<FraidyScript>().enabled = false;

		}


	}

}
