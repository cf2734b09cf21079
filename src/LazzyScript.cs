/*
 * Keeps a piece in place until the mouse is beside it in a straight line along an open path, then
 * lunges onto it. Trigger stays copy the open directions of the tile underneath; Update arms the
 * lunge. While the lunge runs, it disables the other pieces, meows once and tweens onto the mouse,
 * clearing GameValues.win on arrival.
 */
using System;
using UnityEngine;

[Serializable]
public class LazzyScript : MonoBehaviour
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
	public AudioSource audioSource;
	public AudioClip meowaudio;
	private bool end;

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

	public void Update()
	{
		// Same column: a mouse above with up open, or below with down open, at most 0.65 away
		// (about one tile) arms the lunge; the startMove test keeps the first startPos and
		// startTime.
		if (Mathf.Approximately(transform.position.x, mouse.transform.position.x))
		{
			if (pathUp)
				if (!(transform.position.y >= mouse.transform.position.y))
					if (!(Vector2.Distance(transform.position, mouse.transform.position) > 0.65f))
						if (!startMove)
						{
							startPos = transform.position;
							endPos = mouse.transform.position;
							startTime = Time.time;
							startMove = true;
						}
			if (pathDown)
				if (!(transform.position.y <= mouse.transform.position.y))
					if (!(Vector2.Distance(transform.position, mouse.transform.position) > 0.65f))
						if (!startMove)
						{
							startPos = transform.position;
							endPos = mouse.transform.position;
							startTime = Time.time;
							startMove = true;
						}
		}
		if (Mathf.Approximately(transform.position.y, mouse.transform.position.y))
		{
			if (pathLeft)
				if (!(transform.position.x <= mouse.transform.position.x))
					if (!(Vector2.Distance(transform.position, mouse.transform.position) > 0.65f))
						if (!startMove)
						{
							startPos = transform.position;
							endPos = mouse.transform.position;
							startTime = Time.time;
							startMove = true;
						}
			if (pathRight)
				if (!(transform.position.x >= mouse.transform.position.x))
					if (!(Vector2.Distance(transform.position, mouse.transform.position) > 0.65f))
						if (!startMove)
						{
							startPos = transform.position;
							endPos = mouse.transform.position;
							startTime = Time.time;
							startMove = true;
						}
		}
		// This runs every frame of the lunge, so attackTurn stays set and the other scripts stay
		// off.
		if (startMove)
		{
			Camera.main.GetComponent<Controls>().attackTurn = true;
			Camera.main.GetComponent<Controls>().fraidy.GetComponent<FraidyScript>()
				.enabled = false;
			Camera.main.GetComponent<Controls>().kitty.GetComponent<KittyScript>()
				.enabled = false;
			Camera.main.GetComponent<Controls>().katty.GetComponent<KattyScript>()
				.enabled = false;
			Camera.main.GetComponent<Controls>().dizzy.GetComponent<DizzyScript>()
				.enabled = false;
			// end is never cleared, so the meow plays once per component.
			if (!end)
			{
				audioSource.PlayOneShot(meowaudio, 1f);
				end = true;
			}
			if (transform.position != endPos)
			{
				// Grows by 4 per second, so arrival takes a quarter second; endPos is re-read each
				// frame so the lunge follows the mouse, while startPos stays fixed.
				float t = (Time.time - startTime) * 4f;
				endPos = mouse.transform.position;
				transform.position = Vector3.Lerp(
					startPos,
					endPos,
					t
				);
			}
			else
			{
				GameValues.win = false;
				startMove = false;
			}
		}
	}
}
