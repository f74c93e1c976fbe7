/*
 * Lets a touch pick an object in a separate 3D view and drag it. camera3D renders into a
 * screen-sized RenderTexture shown on this object's UITexture. A press maps the touch into
 * camera3D's screen space, raycasts, keeps the collider it hits as the target and turns off
 * mainCamera's gesture recognizers. Each drag then raycasts from mainCamera at the stored touch
 * and moves the target to the hit point on "Plane". Releasing clears the target and turns the
 * gestures back on.
 */
using UnityEngine;

public class DragBrick : MonoBehaviour
{
    public Camera camera3D;
    public Camera mainCamera;
    public GameObject plane;

    private UITexture _uiTexture;

    private RenderTexture _rt;

    private bool hasTarget = false;

    private GameObject target;

    int mTouchID = int.MinValue;
	
	// Use this for initialization
	void Start ()
	{
        _uiTexture = gameObject.GetComponent<UITexture>();

        // The texture matches the screen size and has a 24-bit depth buffer. OnDestroy releases
        // it.
        _rt = new RenderTexture(Screen.width,Screen.height,24);
        _uiTexture.mainTexture = _rt;

        camera3D.targetTexture = _rt;

	}
	
	// Update is called once per frame
	void Update ()
	{
	}

    void OnDestroy()
    {
        if (_rt)
        {
            _rt.Release();
        }
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {

            // The widget's screen position is the reference point that Cam2DTo3D measures the
            // touch from.
            Vector2 pos = UICamera.currentCamera.WorldToScreenPoint(transform.position);
            Vector3 dragpos = Cam2DTo3D(UICamera.currentTouch.pos,pos,Screen.width,Screen.height);

            Ray ray = camera3D.ScreenPointToRay(dragpos);//屏幕点到3D世界中
            RaycastHit hitInfo;
            if (Physics.Raycast(ray, out hitInfo, 100.0f))
            {
                hasTarget = true;
                mTouchID = UICamera.currentTouchID;
                target = hitInfo.collider.gameObject;

                Brick brick = target.GetComponent<Brick>();
                if (brick)
                {
                }
            }

            // Gestures are turned off on every press, even when the ray hits nothing.
            SetEnable3D(false);
        }

        if (!pressed)
        {
            hasTarget = false;
            SetEnable3D(true);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (hasTarget)
        {
			// workaround for NGUI TouchMove is same position when draging
			Vector2 pos = UICamera.GetTouch(mTouchID).pos;

			Debug.Log (pos);

            // The drag ray comes from mainCamera rather than camera3D, at the touch position
            // recorded for mTouchID.
            Ray ray = mainCamera.ScreenPointToRay(new Vector3(pos.x, pos.y, 0));//屏幕点到3D世界中

            RaycastHit hitInfo;
            if (Physics.Raycast(ray, out hitInfo, 100.0f))
            {
                // Only a hit on a collider named "Plane" moves the target. Hits on anything else
                // leave it where it was.
                if (hitInfo.collider.name == "Plane")
                {
                    target.transform.position = hitInfo.point;
                }
            }
        }
    }
    /// <summary>
    /// Offsets the touch from the reference point, divides by width and height, adds 0.5 and scales
    /// to the screen. With width 1000, touch x 700 and reference x 500: 200/1000 + 0.5 = 0.7, so x
    /// is 700 on a 1000-wide screen. The reference point itself lands at the screen centre.
    /// </summary>
    Vector3 Cam2DTo3D(Vector3 pos2D,Vector3 bottomLeft,float width,float height)
    {
        float xOffset = pos2D.x - bottomLeft.x;
        float yOffset = pos2D.y - bottomLeft.y;

        return new Vector2((xOffset / width + 0.5f) * Screen.width, (yOffset / height + 0.5f) * Screen.height);
    }

    /// <summary>
    /// Turns the GestureRecognizer components on mainCamera on or off.
    /// </summary>
    void SetEnable3D(bool enable)
    {
        var gestureRecognizers = new System.Collections.Generic.List<GestureRecognizer>(mainCamera.GetComponents<GestureRecognizer>());
        for (int i = 0; i < gestureRecognizers.Capacity; i++)
        {
            gestureRecognizers[i].enabled = enable;
        }
    }
}
