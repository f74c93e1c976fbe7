/*
 * Keeps a pool of reusable effect objects, one stack per object name, found through a scene-wide
 * singleton. Store parks an object under the pool as an inactive child, and New pops a parked
 * object by name and reactivates it at the given pose, or instantiates the prefab when none is
 * parked. Objects made by New only join the pool once they are passed to Store.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectPool: MonoBehaviour
{
		private static EffectPool _instance;
		public Material[] hitMaterials;
		public Material[] fogMaterials;
		public Material[] skillMaterials;
		public Material[] skillItemMaterials;
		public GameObject ShadowPiece;
		public GameObject[] BallEffects;
		public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Stack<GameObject>> dic 
		= new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Stack<GameObject>> ();
		
		/// <summary>
		/// Searches the scene only while no instance is cached; if none exists it logs an error and
		/// returns null, so callers get null rather than an exception.
		/// </summary>
		public static EffectPool GetInstance ()
		{
				if (!_instance) {
						_instance = FindObjectOfType (typeof(EffectPool)) as EffectPool;
						if (!_instance) {
								Debug.LogError ("Get EffectPool instance failed!");
						}
				}
				return _instance;
		}
		
		//reuse Effect From Pool
		public GameObject New (string key, GameObject obj, Vector3 position, Quaternion rotation)
		{
				
				GameObject target;
				
				// Instantiate names clones "<prefab>(Clone)", and Store keys by the object's
				// current name, so this suffix makes New find objects that Store parked from an
				// earlier Instantiate.
				string goName = key + "(Clone)";
				//从池者"复制"新生对象:
				if (dic.ContainsKey (goName) && dic [goName].Count > 0) {
						Stack<GameObject> stack = dic [goName];
						target = stack.Pop ();
						
						target.transform.position = position;
						target.transform.rotation = rotation;
						
						target.SetActiveRecursively (true);
				} else {
						target = Instantiate (obj, position, rotation) as GameObject;		
				}
				
				return target;
		}

public GameObject smashCollider;
public GameObject smashBall;
public GameObject flashEffect;
public GameObject splitEffect; 
		public GameObject bombBall; 
		public GameObject bombEffect; 
		/// <summary>
		/// The key is the object's name at the time it is stored, so renaming an object after
		/// creation puts it in a stack that New will never look up.
		/// </summary>
		public GameObject Store (GameObject go)
		{
				string key = go.name;
				if (!dic.ContainsKey (key)) {
						dic [key] = new Stack<GameObject> ();
				}
				dic [key].Push (go);
				go.transform.parent = transform;//入池对象成为池的子对象
				go.SetActiveRecursively (false);
				return go;
		}

		void OnDestroy ()
		{
				
		}

}
