/*
 * Moves a game object one 0.64-unit grid step at a time, only along the paths the tile beneath it
 * allows. OnTriggerStay2D keeps the four path flags in step with whichever overlapping object is
 * tagged "Tile". catMove picks a random open direction and sets a target, then Update slides
 * toward it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CatScript : MonoBehaviour
{
	public GameObject mouse;

	public bool pathUp;

	public bool pathDown;

	public bool pathRight;

	public bool pathLeft;

	private Vector3 startPos;

	private Vector3 endPos;

	private float startTime;

	private bool startMove;

	private int direction;

	public virtual void Start()
	{
	}

	public virtual void OnTriggerStay2D(Collider2D coll)
	{
		if (coll.gameObject.tag != "Tile")
		{
			return;
		}
		pathUp = coll.GetComponent<TileValues>().pathUp;
		pathDown = coll.GetComponent<TileValues>().pathDown;
		pathRight = coll.GetComponent<TileValues>().pathRight;
		pathLeft = coll.GetComponent<TileValues>().pathLeft;
	}

	public virtual void catMove()
	{
		startPos = transform.position;
		startTime = Time.time;
		direction = UnityEngine.Random.Range(0, 4);
		// Each blocked direction gets only one reroll, and the new roll is not checked again, so
		// it may still be blocked. In that case no branch below matches and no new target is set.
		if (!pathUp && direction == 0)
		{
			direction = UnityEngine.Random.Range(0, 4);
		}
		if (!pathDown && direction == 1)
		{
			direction = UnityEngine.Random.Range(0, 4);
		}
		if (!pathLeft && direction == 2)
		{
			direction = UnityEngine.Random.Range(0, 4);
		}
		if (!pathRight && direction == 3)
		{
			direction = UnityEngine.Random.Range(0, 4);
		}
		if (pathUp && direction == 0)
		{
			endPos = new Vector3(transform.position.x, transform.position.y + 0.64f, 0f);
			startMove = true;
		}
		if (pathDown && direction == 1)
		{
			endPos = new Vector3(transform.position.x, transform.position.y - 0.64f, 0f);
			startMove = true;
		}
		if (pathLeft && direction == 2)
		{
			endPos = new Vector3(transform.position.x - 0.64f, transform.position.y, 0f);
			startMove = true;
		}
		if (pathRight && direction == 3)
		{
			endPos = new Vector3(transform.position.x + 0.64f, transform.position.y, 0f);
			startMove = true;
		}
	}

	public virtual void Update()
	{
		if (startMove)
		{
			// The move ends once the object sits exactly on the target. It also ends if the stored
			// target is more than one tile away from the start.
			if (Vector3.Distance(startPos, endPos) > 0.64f || Vector3.Distance(transform.position, endPos) == 0f)
			{
				startMove = false;
			}
			else
			{
				// The factor 2 makes lerp reach 1 after 0.5 s. Lerp clamps at 1, so the object
				// lands exactly on endPos and the next frame stops it.
				float lerp = (Time.time - startTime) * 2f;
				transform.position = Vector3.Lerp(startPos, endPos, lerp);
			}
		}
	}
}
