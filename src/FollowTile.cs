/*
 * During the maze turn, parents this object to the layer-10 tile beneath it so it moves with that
 * tile when tiles slide. At all other times it is unparented.
 */
using UnityEngine;

public class FollowTile : MonoBehaviour {
	public LayerMask layerMask;

	public void Start () {
		layerMask = 1 << 10;
	}

	// Update is called once per frame
	void Update () {			
	if(Camera.main.GetComponent<Controls>().mazeTurn == true && Camera.main.GetComponent<Controls>().mouseTurn == false) {
		RaycastHit2D hit = Physics2D.Raycast (gameObject.transform.position, Vector2.zero, 1f, layerMask);
			if (hit.collider != null && hit.collider.tag == "Tile")
                transform.parent = hit.collider.gameObject.transform;
	} else
            transform.parent = null;
	}
}
