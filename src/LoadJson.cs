/*
 * Reads a whole text file and maps its JSON to T with LitJson. It returns default(T), which is
 * null for reference types, when the file is missing or empty.
 */
using UnityEngine;
using LitJson;
using System.IO;

public class LoadJson<T> : MonoBehaviour 
{
	
	public static T LoadJsonFromFile(string filename)
	{
		if (!File.Exists(filename))
		{
			
			return default(T);
		}
		else
		{
			using (StreamReader sr = new StreamReader(filename))
			{
				var info = sr.ReadToEnd(); 
				
				if (info.Length > 0) 
				{
					return JsonMapper.ToObject<T>(info);
				}
				else
					return default(T);
			}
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
