using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps per-brick-type stock counts for the editor.
/// </summary>
public class BricksStorage : MonoBehaviour {

	[System.Serializable]
	public class BrickNum{
		public string buildingID;
		public int num;
	};

	public List<BrickNum> brickNums;

	private bool isLimited = false;
	private bool isEditorMode = true;

	public bool IsEditorMode{
		get{
			return isEditorMode;
		}
		
		set{
			isEditorMode = value;
		}
	}

	public bool IsBuildable(string buildingID){
		// do not need max
		if(!isLimited){
			return true;
		}
		
		// do not need to check the num
		if(!isEditorMode){
			return true;
		}
		
		for(int i = 0; i < brickNums.Count; i++){
			if(brickNums[i].buildingID == buildingID){
				// The first entry that matches the id decides. An id with no entry can never be
				// built.
				return brickNums[i].num > 0;
			}
		}
		return false;
	}

	public void BuildBrick(string buildingID){
		// do not need max
		if(!isLimited){
			return;
		}
		
		// do not need to check the num
		if(!isEditorMode){
			return;
		}
		
		for(int i = 0; i < brickNums.Count; i++){
			if(brickNums[i].buildingID == buildingID){
				// Every entry with the id is changed, not just the first, unlike IsBuildable.
				brickNums[i].num--;
			}
		}
	}

	public void RecycleBrick(string buildingID){
		// do not need max
		if(!isLimited){
			return;
		}
		
		// do not need to check the num
		if(!isEditorMode){
			return;
		}
		
		for(int i = 0; i < brickNums.Count; i++){
			if(brickNums[i].buildingID == buildingID){
				brickNums[i].num++;
			}
		}
	}
}
