using UnityEngine;

/// <summary>
/// Two-point LineRenderer. The points are re-applied every frame, so a SetPoints call takes effect
/// on the next Update.
/// </summary>
public class Line : MonoBehaviour 
{
	Vector3 p0;
	Vector3 p1;
	
	LineRenderer _lineRenderer;
	// Use this for initialization
	void Start () 
	{
		_lineRenderer = GetComponent<LineRenderer>();
		if(!_lineRenderer)
		{
			Debug.Log("LineRenderer is NULL");
		}
	}
	
	/// <summary>
	/// Safe to call before Start; this only stores the points.
	/// </summary>
	public void SetPoints(Vector3 s, Vector3 e)
	{
		p0 = s;
		p1 = e;
	}
	
	// Update is called once per frame
	void Update () 
	{
		_lineRenderer.SetPosition(0, p0);
		_lineRenderer.SetPosition(1, p1);
	}
}
