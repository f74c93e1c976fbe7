/*
 * Tweens a zoom factor, the reciprocal of the camera's orthographic size, so the interpolation is
 * linear in zoom rather than in size.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/Tween/Tween Camera Scale")]
public class TweenCameraScale : UITweener
{
    public Camera mCamera;
    public float from;
    public float to;

    /// <summary>
    /// 目标相机缩放的比例
    /// </summary>
    public float offset
    {
        get
        {
            if (mCamera != null)
                return mCamera.orthographicSize > 0 ? 1 / mCamera.orthographicSize : 0;

            return 0;
        }

        set
        {
            if (mCamera != null)
                mCamera.orthographicSize = value > 0 ? 1 / value : 0;
        }
    }

    void Awake()
    {
        mCamera = GetComponent<Camera>();
    }

    protected override void OnUpdate(float factor, bool isFinished) { offset = from * (1f - factor) + to * factor; }
}
