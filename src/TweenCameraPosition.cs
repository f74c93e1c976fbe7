/*
 * Moves a camera in units of its box collider's size, with the sign flipped. A tween value of 1 on
 * x shifts the camera left by one full collider width. The camera's z is never changed.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/Tween/Tween Camera Position")]
public class TweenCameraPosition : UITweener
{

    public Camera mCamera;
    public BoxCollider mBoxCollider;
    public Vector3 from;
    public Vector3 to;

    /// <summary>
    /// 目标相机的变化
    /// </summary>
    public Vector3 offset
    {
        get
        {
            if (mCamera != null)
                return new Vector3(-mCamera.transform.localPosition.x / mBoxCollider.size.x, -mCamera.transform.localPosition.y / mBoxCollider.size.y, mCamera.transform.localPosition.z);

            return Vector3.zero;
        }

        set
        {
            if (mCamera != null)
                mCamera.transform.localPosition = new Vector3((-value.x * mBoxCollider.size.x), (-value.y * mBoxCollider.size.y), mCamera.transform.localPosition.z);
        }
    }

    void Awake()
    {
        mCamera = GetComponent<Camera>();
        mBoxCollider = GetComponent<BoxCollider>();
    }

    protected override void OnUpdate(float factor, bool isFinished) { offset = from * (1f - factor) + to * factor; }
}
