/*
 * Map brick button: clicking asks MapManager to place its building when UseDefault is on; holding
 * it turns 3D off until release and always ends delete mode.
 */
using UnityEngine;

public class BrickProperty : MonoBehaviour {

	public string buildingID;
	public int side;
	public int[] row;
	public int[] column;

	void Awake()
	{
		row = new int[side * side];
		column = new int[side * side];
	}

	void OnClick()
	{
		if (MapManager.instance.UseDefault)
		{
			MapManager.instance.InitBrick(buildingID, side);
		}
	}

	void OnPress(bool pressed)
	{
		if (pressed)
		{
			MapManager.instance.SetEnable3D(false);
		}
		else
		{
			MapManager.instance.SetEnable3D(true);		
		}
		MapManager.instance.DeleteMode = false;
	}
}
