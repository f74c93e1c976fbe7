/*
 * Moves an indicator object onto the grid cell under the mouse, tints it red when the left button
 * goes down and green when it is released. Start replaces the indicator field with a hidden clone,
 * so every later call acts on the clone. Each LateUpdate casts a ray from the mouse. A hit on a
 * collider named "GridMap" is turned into the ground object's local frame and snapped to cells,
 * with GetWorldScale supplying the ground's cell count.
 */
using UnityEngine;

public class GridTest : MonoBehaviour 
{
	public GameObject indicator = null;
	public GameObject ground;
	float _gridSize = 1.0f;

	public GameObject BrickSample;
	// Use this for initialisation
	void Start () 
	{
		Vector3 vec = indicator.transform.position;
		vec.y = 0.02f;
		indicator = Instantiate(indicator, vec, indicator.transform.rotation) as GameObject;
		
		if(indicator != null)
		{
			indicator.active = false;
		}
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		SetIndicator(Input.mousePosition);
		if(Input.GetMouseButtonDown(0))
		{
			if(indicator.renderer)
			{
				indicator.renderer.material.color = Color.red;
			}
		}
		if( Input.GetMouseButtonUp(0))
		{
			if(indicator.renderer)
			{
				indicator.renderer.material.color = Color.green;
			}
		}
	}
	
	void SetIndicator(Vector3 mousePos)
	{
		Ray ray = Camera.main.ScreenPointToRay(mousePos);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, Mathf.Infinity))
		{
			if(hit.collider.name == "GridMap")
			{
				Transform thisTransform = ground.transform;
				
	        	// Scale times 10 is the cell count along an axis, and % 2 gives its parity: 0 for
	        	// an even count, 1 for an odd one.
	        	float offsetX = (GetWorldScale(thisTransform).x*10) / _gridSize % 2;
		        float offsetZ = (GetWorldScale(thisTransform).z*10) / _gridSize % 2;
		        
		        Quaternion hitrot = Quaternion.LookRotation(hit.point - thisTransform.position);
		        float hitDist = Vector3.Distance(hit.point, thisTransform.position);
		        
		        // Local X and Z come from the hit's distance and its bearing relative to the
		        // ground's own yaw.
		        float hitX = Mathf.Sin((hitrot.eulerAngles.y - thisTransform.rotation.eulerAngles.y) * Mathf.Deg2Rad ) * hitDist;
		        float hitZ = Mathf.Cos((hitrot.eulerAngles.y - thisTransform.rotation.eulerAngles.y) * Mathf.Deg2Rad ) * hitDist;
		        
		        float SignX = (hitX/Mathf.Abs(hitX));
		        float SignZ = (hitZ/Mathf.Abs(hitZ));
		        
		        float DifX = Mathf.Round((hitX + ((offsetX - 1) * ( SignX * _gridSize/ 2)))/_gridSize);
		        float DifZ = Mathf.Round((hitZ + ((offsetZ - 1) * ( SignZ * _gridSize/ 2)))/_gridSize);
		        
	        	float OfSetDifX = -(offsetX - 1) * SignX * _gridSize/ 2 ;
		        float OfSetDifZ = -(offsetZ - 1) * SignZ * _gridSize/ 2 ;
		        
		        Vector3 newDif = thisTransform.TransformDirection(new Vector3(DifX, 0f, DifZ) * _gridSize);
		        newDif += thisTransform.TransformDirection(new Vector3(OfSetDifX, 0f, OfSetDifZ));
		        
		        Vector3 newPosition = newDif + thisTransform.position;
		        // Take the ground at the origin, unrotated, and a hit at x 2.3. With an even
		        // count, DifX = Round(1.8) = 2 and OfSetDifX = 0.5, so x = 2.5 - 0.5 = 2.0, a cell
		        // corner. With an odd count the same hit gives 1.5.
		        newPosition.x -= _gridSize / 2;
		        newPosition.y = 0.02f;
		        newPosition.z -= _gridSize / 2;
		        
				indicator.transform.position = newPosition;
				indicator.transform.rotation = thisTransform.rotation;
				indicator.active = true;
			}
	    }
	}
	
	public Vector3 GetWorldScale(Transform t)
	{
		Vector3 ws = t.localScale;
		// Multiplies the local scales all the way up the parent chain.
		for (Transform p = t.parent; p != null; p = p.parent){
			ws = Vector3.Scale(ws, p.localScale);
		}
		return ws;
	}
}
