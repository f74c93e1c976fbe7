/*
 * Maps building IDs to Inspector-configured prefab pairs, one for the world and one for the UI,
 * plus a recycle-bin prefab. Both lookups scan brickPrefabs in order and return the first entry
 * whose buildingID matches, or null when none does.
 */
using UnityEngine;
using System.Collections.Generic;

public class BrickPrefabs : MonoBehaviour
{
	public List<BrickPrefab> brickPrefabs;
    public GameObject recycleBinPrefab;

    [System.Serializable]
    public class BrickPrefab
    {
        public string buildingID;
        public GameObject go;
        public GameObject uiGo;
    }

    public GameObject GetBrickPrefab(string buildingID)
    {
        for (int i = 0; i < brickPrefabs.Count; i++)
        {
            if (brickPrefabs[i].buildingID.Equals(buildingID))
            {
                return brickPrefabs[i].go;
            }
        }
        return null;
    }

    public GameObject GetUIBrickPrefab(string buildingID)
    {
        for (int i = 0; i < brickPrefabs.Count; i++)
        {
            if (brickPrefabs[i].buildingID.Equals(buildingID))
            {
                return brickPrefabs[i].uiGo;
            }
        }
        return null;
    }

    public GameObject GetRecycleBinPrefab()
    {
        return recycleBinPrefab;
    }
}
