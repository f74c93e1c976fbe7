/*
 * Sets up a UIStretch on the same object, adding one if needed, in Both style. It either sizes the
 * element to a fixed design size scaled from a 480x800 reference screen or copies a given
 * relativeSize and container. Awake applies this once. The Scale setter applies it again whenever
 * the mode changes.
 */
using UnityEngine;

public class UIStretcher : MonoBehaviour
{
    public Camera uiCamera;
    public bool runOnlyOnce;
    /// <summary>
    /// The design size in reference-screen pixels, used only when scale is on.
    /// </summary>
    public int width;
    public int height;

    public enum ScaleType
    {
        Width,
        Height,
        Min,
        Both,
    }

    private bool scale = true;

	public bool Scale
	{
		get{return scale;}
		set{
			scale = value;
			Set();
		}
	}

	public ScaleType scaleType = ScaleType.Min;	//比例方式

    public int origScreenWidth = 480;		//屏幕宽
    public int origScreenHeight = 800;		//屏幕高

    public UIStretch uiStretch;
    public Vector2 relativeSize;            //相对大小
    public GameObject container;

    void Awake()
    {
        // Overrides any values set in the inspector, so the reference screen is always 480x800.
        origScreenWidth = 480;
        origScreenHeight = 800;

        Set();
        // runOnlyOnce is also passed to the UIStretch inside Set.
        if (runOnlyOnce)
            enabled = false;

    }



    void Set()
    {
        uiStretch = gameObject.GetComponent<UIStretch>();
        if (uiStretch == null)
        {
            uiStretch = gameObject.AddComponent<UIStretch>();
        }
        uiStretch.uiCamera = uiCamera;
        uiStretch.style = UIStretch.Style.Both;

        uiStretch.runOnlyOnce = runOnlyOnce;

        // In scaled mode the container is cleared, so the size is relative to the screen through
        // uiCamera.
        if (scale)
        {
            uiStretch.relativeSize = GetRelativeSize();
            uiStretch.container = null;
        }
        else
        {
            uiStretch.relativeSize = relativeSize;
            uiStretch.container = container;
        }
    }

    Vector2 GetRelativeSize()
    {
        float realWidth = 0;
        float realHeight = 0;

        float scaleX = (Screen.width * 1f) / origScreenWidth;
        float scaleY = (Screen.height * 1f) / origScreenHeight;

        // Min is resolved into Width or Height and written back to scaleType, so later calls keep
        // that axis even after the screen changes. Equal ratios choose Height.
        if (scaleType == ScaleType.Min)
        {
            bool isX = scaleX < scaleY;
            if (isX)
            {
                scaleType = ScaleType.Width;
            }
            else
            {
                scaleType = ScaleType.Height;
            }
        }
        switch (scaleType)
        {
            // The width keeps its reference ratio, and the height grows by the same factor as the
            // width. For a 480x1600 screen, scaleX is 1, so a 240x400 element gives (0.5, 0.25).
            case ScaleType.Width:
                realWidth = width * 1f / origScreenWidth;
                realHeight = height * scaleX / Screen.height;
                break;
            case ScaleType.Height:
                // For a 960x1280 screen, scaleY is 1.6, so a 200x100 element gives (200*1.6/960,
                // 100/800), which is about (0.333, 0.125).
                realWidth = width * scaleY / Screen.width;
                realHeight = height * 1f / origScreenHeight;
                break;
            case ScaleType.Min:
            case ScaleType.Both:
            default:
                // Both scales each axis by its own reference ratio, so the aspect ratio follows
                // the screen.
                realWidth = width * 1f / origScreenWidth;
                realHeight = height * 1f / origScreenHeight;
                break;
        }

        return new Vector2(realWidth, realHeight);
    }
}
