/*
 * Builds a quad mesh of width by height and drives a ripple shader. While the left mouse button is
 * held, a raycast hit is turned into 0–1 coordinates on the quad and sent as _StartPos, which
 * restarts the wave timer. Each frame, _MoveTime gets the elapsed time, or 1000 once maxTime has
 * passed.
 */
using UnityEngine;
using jalriNor.Unity;


public class MyWaveTexture : MonoBehaviour
{
    public float width = 1f;
    public float height = 1f;

	// Use this for initialization
	void Start () {
        
        float halfWidth = width / 2;
        float halfHight = height / 2;
        Vector3[] verts = new Vector3[] 
        { 
              new Vector3(-halfWidth, -halfHight, 0) 
            , new Vector3(halfWidth, -halfHight, 0)
            , new Vector3(halfWidth, halfHight, 0)
            , new Vector3(-halfWidth, halfHight, 0)
        };

        Vector2[] uv = new Vector2[] 
        { 
              new Vector2(0, 0) 
            , new Vector2(1, 0)
            , new Vector2(1, 1)
            , new Vector2(0, 1)
        };

        // Two triangles, 0-2-1 and 0-3-2, cover the quad.
        int[] trisArray = new int[6] 
        { 
             0, 
            2, 
            1, 
            0, 
            3, 
            2 
        };


        Mesh mesh = new Mesh();
        GetComponent<MeshFilter>().mesh = mesh;
        mesh.vertices = verts;
        mesh.uv = uv;
        mesh.triangles = trisArray;

        // The collider shares the same mesh so raycasts can hit the quad.
        GetComponent<MeshCollider>().sharedMesh = mesh;
        // Starting 100 seconds in the past makes the first frame exceed maxTime, so no wave plays
        // until a click.
        waveStartTime = Time.time - 100;

	}

    public float maxTime = 0.12f;
    private Vector3 startPos = new Vector3(0, 0, 0);

    private float waveStartTime;

	// Update is called once per frame
	void Update () {
        if( Input.GetMouseButton(0) )
        {            
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                HitTxture(hit.point);
            }
        }

        float curTime = Time.time - waveStartTime;
        if (curTime > maxTime)
            curTime = 1000;
        renderer.material.SetFloat("_MoveTime", curTime);
	}

    private void HitTxture(Vector3 point)
    {
        Vector3 pos = transform.worldToLocalMatrix.MultiplyPoint(point);
        // The local position is normalised by size: width 2 and local x 0.5 give 0.75.
        startPos.x = pos.x / width + 0.5f ;
        startPos.y = pos.y / height + 0.5f  ;
        startPos.z = 0;
        MyDebuger.Debuger.Log(pos + " : " + startPos);
        renderer.material.SetVector("_StartPos", startPos);
        waveStartTime = Time.time;
    }
}
