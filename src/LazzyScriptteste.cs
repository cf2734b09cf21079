/*
 * Moves this chaser onto the mouse when the mouse is in the next cell along an open side of the
 * tile under it. OnTriggerStay2D keeps the four path flags matched to that tile. Update checks
 * alignment, direction and distance, then slides the chaser onto the mouse. While it moves, it
 * sets attackTurn and turns off the other four chaser scripts, and on arrival it sets
 * GameValues.win to false.
 */
using UnityEngine;

public class LazzyScriptteste : MonoBehaviour {
	public GameObject mouse;
	public bool pathUp,pathDown,pathRight,pathLeft;
	public Animator anim;
	private Vector3 startPos;
	private Vector3 endPos;
	private float startTime;
	private bool startMove;
	public AudioSource audioSource;
	public AudioSource ronronarAudio;
	public AudioClip meowaudio;
	private bool end;
	
	public void Start (){
		if(GameValues.difficulty >= 2)ronronarAudio.Play();
	}
	
	/// <summary>
	/// This runs on every physics step while the chaser overlaps a collider, so the flags follow
	/// the current tile; colliders not tagged "Tile" leave them unchanged.
	/// </summary>
	public void OnTriggerStay2D (Collider2D coll){
		if(coll.gameObject.tag == "Tile"){
			pathUp = coll.GetComponent<TileValues>().pathUp;
			pathDown = coll.GetComponent<TileValues>().pathDown;
			pathRight = coll.GetComponent<TileValues>().pathRight;
			pathLeft = coll.GetComponent<TileValues>().pathLeft;
		}
	}
	
	public void Update (){
		// This checks for the same column within float tolerance. The 0.65 cap lets only the
		// adjacent cell, 0.64 away, start a move, and !startMove keeps a running move from
		// restarting.
		if(Mathf.Approximately(transform.position.x, mouse.transform.position.x)){
			if(pathUp)if(!(transform.position.y >= mouse.transform.position.y) && !(Vector3.Distance(transform.position, mouse.transform.position) > 0.65f) && !startMove ){
				startPos = transform.position;
				endPos = mouse.transform.position;
				startTime = Time.time;
				startMove = true;
				anim.Play("LazzyR");
			}
			if(pathDown)if(!(transform.position.y <= mouse.transform.position.y) && !(Vector3.Distance(transform.position, mouse.transform.position) > 0.65f) && !startMove ){
				startPos = transform.position;
				endPos = mouse.transform.position;
				startTime = Time.time;
				startMove = true;
				anim.Play("LazzyL");
			}
		}
		// This checks for the same row; pathLeft needs the mouse strictly to the left, pathRight
		// strictly to the right.
		if(Mathf.Approximately(transform.position.y, mouse.transform.position.y)){
			if(pathLeft)if(!(transform.position.x <= mouse.transform.position.x) && !(Vector3.Distance(transform.position, mouse.transform.position) > 0.65f) && !startMove ){
				startPos = transform.position;
				endPos = mouse.transform.position;
				startTime = Time.time;
				startMove = true;
				anim.Play("LazzyL");
			}
			if(pathRight)if(!(transform.position.x >= mouse.transform.position.x) && !(Vector3.Distance(transform.position, mouse.transform.position) > 0.65f) && !startMove ){
				startPos = transform.position;
				endPos = mouse.transform.position;
				startTime = Time.time;
				startMove = true;
				anim.Play("LazzyR");
			}
		}
		float progress;
		if(startMove){
			if(ronronarAudio.isPlaying)ronronarAudio.Stop();
			Camera.main.GetComponent<Controls>().attackTurn = true;
			Camera.main.GetComponent<Controls>().fraidy.GetComponent<FraidyScript>().enabled = false;
			Camera.main.GetComponent<Controls>().kitty.GetComponent<KittyScript>().enabled = false;
			Camera.main.GetComponent<Controls>().katty.GetComponent<KattyScript>().enabled = false;
			Camera.main.GetComponent<Controls>().dizzy.GetComponent<DizzyScript>().enabled = false;
			// end is never cleared, so the meow plays only on this object's first move.
			if(!end){
				audioSource.PlayOneShot(meowaudio,1f);
				end = true;
			}
			if(transform.position != endPos){
				// Lerp clamps progress at 1, so the move ends 0.25 s after it starts; at 0.1 s the
				// chaser is 40% of the way there. endPos is read again every frame, so the chaser
				// follows a mouse that is still moving.
				progress = (Time.time - startTime) * 4;
				endPos = mouse.transform.position;
				transform.position = Vector3.Lerp(startPos, endPos,progress);
			} else {
				// This branch is reached once Vector3 equality, which has a small tolerance, finds
				// the chaser on the mouse.
				GameValues.win = false;
				startMove = false;
			}
		}
	}
}
