/*
 * Sizes an object to a width-by-height grid of unit cells centred on the origin, and draws that
 * grid either as blue editor gizmos or as spawned line objects. Start scales the transform by
 * width/10 and height/10. OnDrawGizmos and DrawGrids use the same endpoint formulas, so the gizmo
 * grid and the spawned lines match. The gizmo pass also draws the main camera's forward ray up to
 * whatever it hits.
 */
using UnityEngine;

public class GridMap : MonoBehaviour 
{
	public int m_mapWidth;
	public int m_mapHeight;
	public GameObject lineObject;
	private void OnDrawGizmos()
	{
        Gizmos.color = Color.blue;
		// Width 4 gives five lines, at x = -2, -1, 0, 1 and 2; y 0.01 keeps them just above y = 0.
		for (int i = 0; i <= m_mapWidth; i++)
        {
        	Gizmos.DrawLine(new Vector3(i - m_mapWidth / 2f, 0.01f, -(m_mapHeight / 2f)), new Vector3(i - m_mapWidth / 2f, 0.01f, m_mapHeight / 2f));
        }
        for (int j = 0; j <= m_mapHeight; j++)
        {
        	Gizmos.DrawLine(new Vector3(-(m_mapWidth / 2f), 0.01f, j - m_mapHeight / 2f), new Vector3(m_mapWidth / 2f, 0.01f, j - m_mapHeight / 2f));
        }
        // Rayを可視化
        Gizmos.color = Color.red;
        Ray ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward);
        RaycastHit hit;
        if(Physics.Raycast(ray, out hit, Mathf.Infinity))
        {
            Gizmos.DrawLine(ray.origin, hit.point);
        }
	}
	
	void DrawGrids()
	{
		Vector3 start,end;
		for (int i = 0; i <= m_mapWidth; i++)
        {
			start = new Vector3(i - m_mapWidth / 2f, 0.01f, -(m_mapHeight / 2f));
			end = new Vector3(i - m_mapWidth / 2f, 0.01f, m_mapHeight / 2f);
			// Each copy sits at its segment's midpoint, gets its endpoints through Line.SetPoints,
			// and becomes a child of this object.
			GameObject lineInstance = Instantiate(lineObject,(start + end) / 2, lineObject.transform.rotation) as GameObject;
			lineInstance.GetComponent<Line>().SetPoints(start, end);
			lineInstance.transform.parent = transform;
        }
        for (int j = 0; j <= m_mapHeight; j++)
        {
            start = new Vector3(-(m_mapWidth / 2f), 0.01f, j - m_mapHeight / 2f);
			end = new Vector3(m_mapWidth / 2f, 0.01f, j - m_mapHeight / 2f);
			GameObject lineInstance = Instantiate(lineObject,(start + end) / 2, lineObject.transform.rotation) as GameObject;
			lineInstance.GetComponent<Line>().SetPoints(start, end);
			lineInstance.transform.parent = transform;
        }
	}
	// Use this for initialization
	void Start ()
	{
		float scale1 = m_mapWidth / 10f;
		float scale2 = m_mapHeight / 10f;
		gameObject.transform.localScale = new Vector3(scale1, 1, scale2);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Q))
		{
		}
	}
}
