/*
 * Holds arrays of meshes for bricks, towers, bases, base planes and low objects, and picks one
 * from an object's hit points, with index 0 used at full health. GetInstance finds the scene's
 * MeshManager on its first call and caches it for later calls.
 */
using UnityEngine;
using MyDebuger;

public class MeshManager : MonoBehaviour 
{
	private static MeshManager _instance;
	
	public MeshFilter[] brickMeshFilters;
	
	public MeshFilter[] towerMeshFilters;
	
	public MeshFilter[] baseMeshFilters;
	
	public MeshFilter[] planeMeshFilters;
	
	public MeshFilter[] lowMeshFilters;
	
	public MeshFilter cubeMesh;
	
	public static MeshManager GetInstance()
	{
		if(!_instance)
		{
			_instance = FindObjectOfType(typeof(MeshManager)) as MeshManager;
			if (!_instance)
				Debuger.LogError("Get EffectPool instance failed!");
		}
		return _instance;
	}
	
	public MeshFilter GetBrickMeshFilter(float hp, float maxHp)
	{
		int meshCount = brickMeshFilters.Length;
		// The index grows as hit points fall. With 4 meshes and max 100, hp 60 gives floor(1.6) =
		// 1. Hp 0 gives 4, clamped to the last mesh, and hp above max gives a negative index,
		// clamped to the first.
		int index = Mathf.FloorToInt((maxHp - hp) * meshCount/maxHp);
		if (index >= meshCount)
			return brickMeshFilters[meshCount - 1];
		else if (index < 0)
			return brickMeshFilters[0];
		else
			return brickMeshFilters[index];	
	}
	
	public MeshFilter GetLowMeshFilter(float hp, float maxHp)
	{
		int meshCount = lowMeshFilters.Length;
		// Same staging rule as GetBrickMeshFilter, applied to lowMeshFilters.
		int index = Mathf.FloorToInt((maxHp - hp) * meshCount/maxHp);
		if (index >= meshCount)
			return lowMeshFilters[meshCount - 1];
		else if (index < 0)
			return lowMeshFilters[0];
		else
			return lowMeshFilters[index];	
	}
	
	public MeshFilter GetTowerMeshFilter(float hp, float maxHp)
	{
		int meshCount = towerMeshFilters.Length;
		int index = Mathf.FloorToInt((maxHp - hp) * meshCount/maxHp);
		if (index >= meshCount)
			return towerMeshFilters[meshCount - 1];
		else if (index < 0)
			return towerMeshFilters[0];
		else
			return towerMeshFilters[index];	
	}
	
	public MeshFilter GetBaseMeshFilter(float hp, float maxHp)
	{
		int meshCount = baseMeshFilters.Length;
		int index = Mathf.FloorToInt((maxHp - hp) * meshCount/maxHp);
		if (index >= meshCount)
			return baseMeshFilters[meshCount - 1];
		else if (index < 0)
			return baseMeshFilters[0];
		else
			return baseMeshFilters[index];	
	}
	
	public MeshFilter GetBasePlaneMeshFilter(float hp, float maxHp)
	{
		int meshCount = planeMeshFilters.Length;
		int index = Mathf.FloorToInt((maxHp - hp) * meshCount/maxHp);
		if (index >= meshCount)
			return planeMeshFilters[meshCount - 1];
		else if (index < 0)
			return planeMeshFilters[0];
		else
			return planeMeshFilters[index];	
	}
	
}
