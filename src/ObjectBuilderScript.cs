/*
 * Lays tiles one after another from prefab references. Each public method spawns one prefab at
 * this object's own position, then steps that position by spawnPoint, so a chain of calls places
 * tiles in a row. The builder's transform is the only cursor the methods share, so the order of
 * the calls decides where each tile lands.
 */
using UnityEngine;

public class ObjectBuilderScript : MonoBehaviour {

	public GameObject straight;
	public GameObject left90;
	public GameObject right90;
	public GameObject left45;
	public GameObject right45;
	public GameObject leftRight45;
	public GameObject leftRight90;
	public GameObject finish;
	public GameObject failed;

	/// <summary>
	/// This step is added to x and y after every spawn, and z is reset to 0 rather than offset.
	/// With the builder at (0, 0) and spawnPoint (2, 1), three calls place tiles at (0, 0), (2, 1)
	/// and (4, 2).
	/// </summary>
	public Vector3 spawnPoint;

	/// <summary>
	/// Holds only the most recently spawned tile, since each call overwrites it.
	/// </summary>
	private GameObject myTile;

	public void Straight(){
		// This method gives the tile the builder's own rotation, while every other method here
		// uses Quaternion.identity.
		myTile = Instantiate (straight, transform.position, transform.rotation);
		transform.position = new Vector3 (transform.position.x + spawnPoint.x, 
			transform.position.y + spawnPoint.y, 0);
	}

	public void Right90(){
		myTile = Instantiate (right90, transform.position, Quaternion.identity);
		transform.position = new Vector3 (transform.position.x + spawnPoint.x,
			transform.position.y + spawnPoint.y, 0);
	}

	public void Left90(){
		myTile = Instantiate (left90, transform.position, Quaternion.identity);
		transform.position = new Vector3 (transform.position.x + spawnPoint.x,
			transform.position.y + spawnPoint.y, 0);
	}

	public void Left45(){
		myTile = Instantiate (left45, transform.position, Quaternion.identity);
		transform.position = new Vector3 (transform.position.x + spawnPoint.x,
			transform.position.y + spawnPoint.y, 0);
	}

	public void Right45(){
		myTile = Instantiate (right45, transform.position, Quaternion.identity);
		transform.position = new Vector3 (transform.position.x + spawnPoint.x,
			transform.position.y + spawnPoint.y, 0);
	}

	public void LeftRight90(){
		myTile = Instantiate (leftRight90, transform.position, Quaternion.identity);
		transform.position = new Vector3 (transform.position.x + spawnPoint.x,
			transform.position.y + spawnPoint.y, 0);
	}

	public void LeftRight45(){
		myTile = Instantiate (leftRight45, transform.position, Quaternion.identity);
		transform.position = new Vector3 (transform.position.x + spawnPoint.x,
			transform.position.y + spawnPoint.y, 0);
	}

	public void finishTile(){
		myTile = Instantiate (finish, transform.position, Quaternion.identity);
		transform.position = new Vector3 (transform.position.x + spawnPoint.x,
			transform.position.y + spawnPoint.y, 0);
	}

	public void failedTile(){
		// Same spawn-then-step pattern, so this tile also moves the cursor on.
		myTile = Instantiate (failed,transform.position, Quaternion.identity);
		transform.position = new Vector3 (transform.position.x + spawnPoint.x,
			transform.position.y + spawnPoint.y, 0);
	}

}
