using UnityEngine;
using LitJson;
using System.IO;

public class SaveJson<T> : MonoBehaviour 
{
	/// <summary>
	/// A null value writes nothing. Any existing file is overwritten, and the target folder must
	/// already exist.
	/// </summary>
	public static void SaveToJsonFile(T list, string filename)
	{
		if(list == null)
		{
			return;
		}
		
		//Serialize 进行序列化
	  	var data = JsonMapper.ToJson(list);
		Debug.Log(data);
		if(data == null)
		{
			return;
		}
		
	  	using (StreamWriter sr = new StreamWriter(filename))
		{
		   //write info
			sr.Write(data); 
		}
	}
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
