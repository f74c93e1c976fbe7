/*
 * Holds the map name that ShotCamera uses for its snapshot file.
 */
using UnityEngine;

public class GmMap : MonoBehaviour {

	public string mapName = "map";
}
