/*
 * Builds one random round on a grid of 4 columns and 6 rows, with cells 0.64 apart. It picks a
 * start corner for the mouse and one of two corner-tile layouts, then places the mouse, the
 * cheese, the screws and the chasers that the difficulty allows, and calls irisOpen on the iris.
 * Next it puts tile prefabs on every cell except a slot beside the mouse start, and in gameMode it
 * scatters cheese pieces. The slot must be set before the tile and cheese loops read it, and the
 * chasers must be placed before their nextTile is synced.
 */
using UnityEngine;

public class Maze : MonoBehaviour {
	public GameObject mouse;
	public GameObject cheese;
	public GameObject cheesePiece;
	public GameObject fraidy,kitty,katty,dizzy,lazzy;
	public Transform iris;
	/// <summary>
	/// Start overwrites this with GameValues.difficulty, so a value set in the inspector has no
	/// effect.
	/// </summary>
	public int difficulty;
	public Transform tileU;
	public Transform tileD;
	public Transform tileL;
	public Transform tileR;
	public Transform tileUD;
	public Transform tileLR;
	public Transform tileUL;
	public Transform tileUR;
	public Transform tileDL;
	public Transform tileDR;
	public Transform tileUDL;
	public Transform tileUDR;
	public Transform tileULR;
	public Transform tileDLR;
	public Transform tileUDLR;
	/// <summary>
	/// This is the edge cell beside the mouse start that gets no tile; Start sets it, and both
	/// filling loops read it.
	/// </summary>
	public Transform slot;
	public Transform screws;
	
	public void Start (){
		difficulty = GameValues.difficulty;
		// Integer Random.Range excludes its upper bound, so corner is 0 to 3 and layout is 0 or 1.
		// Columns sit at x 0.32, 0.96, 1.6 and 2.24, and rows run from y 2.24 down to -0.96.
		int corner = Random.Range(0,4);
		int layout = Random.Range(0,2);
		// Corner 0 starts the mouse at the top left. Outside gameMode, the cheese goes to the
		// opposite corner with screws on it from difficulty 1, and each chaser is placed one level
		// later than in gameMode. Units that are not placed keep their scene positions.
		if(corner == 0 ){
			mouse.transform.position = new Vector2(0.32f,2.24f);
			if(!GameValues.gameMode){
				cheese.transform.position = new Vector2(2.24f,-0.96f);
				if(difficulty >= 1)Instantiate(screws,new Vector3(2.24f,-0.96f,0),Quaternion.identity);
				if(difficulty >= 7)Instantiate(screws,new Vector3(0.32f,2.24f,0),Quaternion.identity);
				if(difficulty >= 2)fraidy.transform.position = new Vector2(1.6f,0.96f);
				if(difficulty >= 3)lazzy.transform.position = new Vector2(0.96f,0.32f);
				// x picks any column and y is 0.32 or -0.32. When that lands on lazzy's cell, the
				// next line moves dizzy down to -0.32, even at difficulties where neither was
				// placed.
				if(difficulty >= 4)dizzy.transform.position = new Vector2(0.32f + Random.Range(0,4) * 0.64f, 0.32f - Random.Range(0,2) * 0.64f);
				if(dizzy.transform.position == lazzy.transform.position)dizzy.transform.position = new Vector2(dizzy.transform.position.x,dizzy.transform.position.y - 0.64f);
				if(difficulty >= 5)kitty.transform.position = new Vector2(2.24f,2.24f);
				if(difficulty >= 6)katty.transform.position = new Vector2(0.32f,-0.96f);
			} else {
				if(difficulty >= 6)Instantiate(screws,new Vector3(0.32f,2.24f,0),Quaternion.identity);
				if(difficulty >= 7)Instantiate(screws,new Vector2(0.32f + Random.Range(0,4) * 0.64f,-0.96f + Random.Range(0,3) * 0.64f),Quaternion.identity);
				if(difficulty >= 1)fraidy.transform.position = new Vector2(1.6f,0.96f);
				if(difficulty >= 2)lazzy.transform.position = new Vector2(0.96f,0.32f);
				if(difficulty >= 3)dizzy.transform.position = new Vector2(0.32f + Random.Range(0,4) * 0.64f, 0.32f - Random.Range(0,2) * 0.64f);
				if(dizzy.transform.position == lazzy.transform.position)dizzy.transform.position = new Vector2(dizzy.transform.position.x,dizzy.transform.position.y - 0.64f);
				if(difficulty >= 4)kitty.transform.position = new Vector2(2.24f,2.24f);
				if(difficulty >= 5)katty.transform.position = new Vector2(0.32f,-0.96f);
			}
			iris.transform.position = mouse.transform.position;
			iris.GetComponent<Iris>().irisOpen();
		}
		// Corners 1 to 3 repeat this pattern from the other corners, with fraidy and lazzy on
		// mirrored cells.
		if(corner == 1 ){
			mouse.transform.position = new Vector2(2.24f,2.24f);
			if(!GameValues.gameMode){
				cheese.transform.position = new Vector2(0.32f,-0.96f);
				if(difficulty >= 1)Instantiate(screws,new Vector3(0.32f,-0.96f,0),Quaternion.identity);
				if(difficulty >= 7)Instantiate(screws,new Vector3(2.24f,2.24f,0),Quaternion.identity);
				if(difficulty >= 2)fraidy.transform.position = new Vector2(0.96f,0.96f);
				if(difficulty >= 3)lazzy.transform.position = new Vector2(1.6f,0.32f);
				if(difficulty >= 4)dizzy.transform.position = new Vector2(0.32f + Random.Range(0,4) * 0.64f, 0.32f - Random.Range(0,2) * 0.64f);
				if(dizzy.transform.position == lazzy.transform.position)dizzy.transform.position = new Vector2(dizzy.transform.position.x,dizzy.transform.position.y - 0.64f);
				if(difficulty >= 5)kitty.transform.position = new Vector2(0.32f,2.24f);
				if(difficulty >= 6)katty.transform.position = new Vector2(2.24f,-0.96f);
			} else {
				if(difficulty >= 6)Instantiate(screws,new Vector3(2.24f,2.24f,0),Quaternion.identity);
				if(difficulty >= 7)Instantiate(screws,new Vector3(0.32f + Random.Range(0,4) * 0.64f,-0.96f + Random.Range(0,3) * 0.64f,0),Quaternion.identity);
				if(difficulty >= 1)fraidy.transform.position = new Vector2(0.96f,0.96f);
				if(difficulty >= 2)lazzy.transform.position = new Vector2(1.6f,0.32f);
				if(difficulty >= 3)dizzy.transform.position = new Vector2(0.32f + Random.Range(0,4) * 0.64f, 0.32f - Random.Range(0,2) * 0.64f);
				if(dizzy.transform.position == lazzy.transform.position)dizzy.transform.position = new Vector2(dizzy.transform.position.x,dizzy.transform.position.y - 0.64f);
				if(difficulty >= 4)kitty.transform.position = new Vector2(0.32f,2.24f);
				if(difficulty >= 5)katty.transform.position = new Vector2(2.24f,-0.96f);
			}
			iris.transform.position = mouse.transform.position;
			iris.GetComponent<Iris>().irisOpen();
		}
		if(corner == 2 ){
			mouse.transform.position = new Vector2(0.32f,-0.96f);
			if(!GameValues.gameMode){
				cheese.transform.position = new Vector2(2.24f,2.24f);
				if(difficulty >= 1)Instantiate(screws,new Vector3(2.24f,2.24f,0),Quaternion.identity);
				if(difficulty >= 7)Instantiate(screws,new Vector3(0.32f,-0.96f,0),Quaternion.identity);
				if(difficulty >= 2)fraidy.transform.position = new Vector2(1.6f,0.32f);
				if(difficulty >= 3)lazzy.transform.position = new Vector2(0.96f,0.96f);
				// When the mouse starts at the bottom, dizzy sits on row y 1.6 while lazzy is at y
				// 0.96, so they cannot share a cell.
				if(difficulty >= 4)dizzy.transform.position = new Vector2(0.32f + Random.Range(0,4) * 0.64f, 1.6f);
				if(difficulty >= 5)kitty.transform.position = new Vector2(2.24f,-0.96f);
				if(difficulty >= 6)katty.transform.position = new Vector2(0.32f,2.24f);
			} else {
				if(difficulty >= 6)Instantiate(screws,new Vector3(0.32f,-0.96f,0),Quaternion.identity);
				// Here the random screws land in the top three rows (y 2.24, 1.6 or 0.96).
				if(difficulty >= 7)Instantiate(screws,new Vector3(0.32f + Random.Range(0,4) * 0.64f,2.24f - Random.Range(0,3) * 0.64f,0),Quaternion.identity);
				if(difficulty >= 1)fraidy.transform.position = new Vector2(1.6f,0.32f);
				if(difficulty >= 2)lazzy.transform.position = new Vector2(0.96f,0.96f);
				if(difficulty >= 3)dizzy.transform.position = new Vector2(0.32f + Random.Range(0,4) * 0.64f, 1.6f);
				if(difficulty >= 4)kitty.transform.position = new Vector2(2.24f,-0.96f);
				if(difficulty >= 5)katty.transform.position = new Vector2(0.32f,2.24f);
			}
			iris.transform.position = mouse.transform.position;
			iris.GetComponent<Iris>().irisOpen();
		}
		if(corner == 3 ){
			mouse.transform.position = new Vector2(2.24f,-0.96f);
			if(!GameValues.gameMode){
				cheese.transform.position = new Vector2(0.32f,2.24f);
				if(difficulty >= 1)Instantiate(screws,new Vector3(0.32f,2.24f,0),Quaternion.identity);
				if(difficulty >= 7)Instantiate(screws,new Vector3(2.24f,-0.96f,0),Quaternion.identity);
				if(difficulty >= 2)fraidy.transform.position = new Vector2(0.96f,0.32f);
				if(difficulty >= 3)lazzy.transform.position = new Vector2(1.6f,0.96f);
				if(difficulty >= 4)dizzy.transform.position = new Vector2(0.32f + Random.Range(0,4) * 0.64f, 1.6f);
				if(difficulty >= 5)kitty.transform.position = new Vector2(0.32f,-0.96f);
				if(difficulty >= 6)katty.transform.position = new Vector2(2.24f,2.24f);
			} else {
				if(difficulty >= 6)Instantiate(screws,new Vector3(2.24f,-0.96f,0),Quaternion.identity);
				if(difficulty >= 7)Instantiate(screws,new Vector3(0.32f + Random.Range(0,4) * 0.64f,2.24f - Random.Range(0,3) * 0.64f,0),Quaternion.identity);
				if(difficulty >= 1)fraidy.transform.position = new Vector2(0.96f,0.32f);
				if(difficulty >= 2)lazzy.transform.position = new Vector2(1.6f,0.96f);
				if(difficulty >= 3)dizzy.transform.position = new Vector2(0.32f + Random.Range(0,4) * 0.64f, 1.6f);
				if(difficulty >= 4)kitty.transform.position = new Vector2(0.32f,-0.96f);
				if(difficulty >= 5)katty.transform.position = new Vector2(2.24f,2.24f);
			}
			iris.transform.position = mouse.transform.position;
			iris.GetComponent<Iris>().irisOpen();
		}
		// The slot is the corner's neighbour on the side named by that corner's prefab; in layout
		// 0 a top-left start with tileD puts the slot below, at (0.32, 1.6). The cast to Vector3
		// gives z 0, and == tolerates float error, so exactly one check matches.
		if(layout == 0 ){
			Instantiate(tileD,new Vector3(0.32f,2.24f,0), Quaternion.identity);
			Instantiate(tileL,new Vector3(2.24f,2.24f,0), Quaternion.identity);
			Instantiate(tileR,new Vector3(0.32f,-0.96f,0), Quaternion.identity);
			Instantiate(tileU,new Vector3(2.24f,-0.96f,0), Quaternion.identity);
			if(mouse.transform.position == (Vector3)new Vector2(0.32f,2.24f))slot.transform.position = new Vector2(mouse.transform.position.x,mouse.transform.position.y - 0.64f);
			if(mouse.transform.position == (Vector3)new Vector2(2.24f,2.24f))slot.transform.position = new Vector2(mouse.transform.position.x - 0.64f,mouse.transform.position.y);
			if(mouse.transform.position == (Vector3)new Vector2(0.32f,-0.96f))slot.transform.position = new Vector2(mouse.transform.position.x + 0.64f,mouse.transform.position.y);
			if(mouse.transform.position == (Vector3)new Vector2(2.24f,-0.96f))slot.transform.position = new Vector2(mouse.transform.position.x,mouse.transform.position.y + 0.64f);
		} else {
			Instantiate(tileR,new Vector3(0.32f,2.24f,0), Quaternion.identity);
			Instantiate(tileD,new Vector3(2.24f,2.24f,0), Quaternion.identity);
			Instantiate(tileU,new Vector3(0.32f,-0.96f,0), Quaternion.identity);
			Instantiate(tileL,new Vector3(2.24f,-0.96f,0), Quaternion.identity);
			if(mouse.transform.position == (Vector3)new Vector2(0.32f,2.24f))slot.transform.position = new Vector2(mouse.transform.position.x + 0.64f,mouse.transform.position.y);
			if(mouse.transform.position == (Vector3)new Vector2(2.24f,2.24f))slot.transform.position = new Vector2(mouse.transform.position.x,mouse.transform.position.y - 0.64f);
			if(mouse.transform.position == (Vector3)new Vector2(0.32f,-0.96f))slot.transform.position = new Vector2(mouse.transform.position.x,mouse.transform.position.y + 0.64f);
			if(mouse.transform.position == (Vector3)new Vector2(2.24f,-0.96f))slot.transform.position = new Vector2(mouse.transform.position.x - 0.64f,mouse.transform.position.y);
		}
		// Each edge set holds only prefabs whose name lacks the letter of the outward side; for
		// example, topTiles has no U and leftTiles has no L. Interior cells draw from all the
		// prefabs with two or more letters.
		Transform[] anyTiles = new Transform[]{tileUD,tileLR,tileUL,tileUR,tileDL,tileDR,tileUDL,tileUDR,tileULR,tileDLR,tileUDLR};
		Transform[] topTiles = new Transform[]{tileLR,tileDL,tileDR,tileDLR};
		Transform[] bottomTiles = new Transform[]{tileLR,tileUL,tileUR,tileULR};
		Transform[] leftTiles = new Transform[]{tileUD,tileUR,tileDR,tileUDR};
		Transform[] rightTiles = new Transform[]{tileUD,tileUL,tileDL,tileUDL};
		int step;
		// With the corners done, this fills the other 20 cells. Steps 1 and 2 fill the middle of
		// the top and bottom rows. Steps 1 to 4 fill rows 1 to 4 of both side columns and of the
		// two inner columns.
		for(step = 1; step < 5; step ++ ){
			if(step <= 2){
				// The slot is always an edge cell next to a corner, so only the edge placements
				// test for it, and that cell stays empty.
				if(new Vector3(0.32f + step * 0.64f,2.24f,0) != slot.transform.position )Instantiate(topTiles[Random.Range(0,topTiles.Length)],new Vector3(0.32f + step * 0.64f,2.24f,0),Quaternion.identity);
				if(new Vector3(0.32f + step * 0.64f,-0.96f,0) != slot.transform.position )Instantiate(bottomTiles[Random.Range(0,bottomTiles.Length)],new Vector3(0.32f + step * 0.64f,-0.96f,0),Quaternion.identity);
			}
			if(step <= 4){
				if(new Vector3(0.32f,2.24f - step * 0.64f,0) != slot.transform.position )Instantiate(leftTiles[Random.Range(0,leftTiles.Length)],new Vector3(0.32f,2.24f - step * 0.64f,0),Quaternion.identity);
				if(new Vector3(2.24f,2.24f - step * 0.64f,0) != slot.transform.position )Instantiate(rightTiles[Random.Range(0,rightTiles.Length)],new Vector3(2.24f,2.24f - step * 0.64f,0),Quaternion.identity);
				Instantiate(anyTiles[Random.Range(0,anyTiles.Length)],new Vector3(0.96f,2.24f - step * 0.64f,0),Quaternion.identity);
				Instantiate(anyTiles[Random.Range(0,anyTiles.Length)],new Vector3(1.6f,2.24f - step * 0.64f,0),Quaternion.identity);
			}
		}
		int row,col;
		// Places one cheesePiece per cell of the 24, except the slot, the mouse start and lazzy's
		// cell; that gives 21 pieces when all three are different cells.
		if(GameValues.gameMode){
			row = 0;
			for(; row < 6; row ++ ){
				col = 0;
				for(; col < 4; col ++ )if(new Vector3(0.32f + col * 0.64f,2.24f - row * 0.64f,0) != slot.transform.position && new Vector3(0.32f + col * 0.64f,2.24f - row * 0.64f,0) != mouse.transform.position && new Vector3(0.32f + col * 0.64f,2.24f - row * 0.64f,0) != lazzy.transform.position)Instantiate(cheesePiece,new Vector3(0.32f + col * 0.64f,2.24f - row * 0.64f,0),Quaternion.identity);
			}
		}
		// This runs after all placement, so each chaser's nextTile starts on its own cell,
		// including chasers left at their scene positions.
		fraidy.GetComponent<FraidyScript>().nextTile.transform.position = fraidy.transform.position;
		dizzy.GetComponent<DizzyScript>().nextTile.transform.position = dizzy.transform.position;
		kitty.GetComponent<KittyScript>().nextTile.transform.position = kitty.transform.position;
		katty.GetComponent<KattyScript>().nextTile.transform.position = katty.transform.position;
	}
}
