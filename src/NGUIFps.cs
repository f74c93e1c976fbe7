using UnityEngine;

public class NGUIFps : MonoBehaviour {
	public float updateInterval = 0.5F;
	public UILabel uiLabel;
	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval

	// Use this for initialization
	void Start()
	{
		// Replaces any label assigned in the inspector with the one on this object.
		uiLabel = GetComponent<UILabel>();
	}

	// Update is called every frame
	void Update()
	{
    }
}
