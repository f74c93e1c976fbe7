/*
 * Captures a placed brick's buildingID and the world position of its GameObject, stored as
 * doubles.
 */
using UnityEngine;

public class BrickData {
	public string id;
	public double x;
	public double y;
	public double z;
	
	public BrickData(BrickProperty brick){
		id = brick.buildingID;
		x = brick.gameObject.transform.position.x;
		y = brick.gameObject.transform.position.y;
		z = brick.gameObject.transform.position.z;
		
		
	}
}
