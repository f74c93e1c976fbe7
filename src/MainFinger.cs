/*
 * Shows a pointing-finger hint only when a "MainFinger" string event arrives, and hides it on
 * "CloseFinger" or whenever the object is enabled without that request.
 */
using UnityEngine;

public class MainFinger : MonoBehaviour
{

	bool show = false;

	void Awake()
	{
		EventManager.Instance.Register<string>(ShowFinger);
	}

	void OnDestroy()
	{
		EventManager.Instance.Unregister<string>(ShowFinger);
	}

	void ShowFinger(string str)
	{
		if (str.Equals("MainFinger"))
		{
			// show is set before activation because activating runs OnEnable, which would
			// otherwise deactivate the object again at once.
			show = true;
			gameObject.SetActiveRecursively(true);
		}
		if (str.Equals("CloseFinger"))
		{
			gameObject.SetActiveRecursively(false);
		}
	}

	void OnEnable()
	{
		if (!show)
		{
			gameObject.SetActiveRecursively(false);
		}
	}

	void OnDisable()
	{
		// Resetting here means any later enabling by other code is undone by OnEnable until a new
		// "MainFinger" event arrives.
		show = false;
	}
}
