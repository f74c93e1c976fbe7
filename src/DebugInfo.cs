using UnityEngine;
using Random = UnityEngine.Random;

public class DebugInfo : MonoBehaviour
{
	private GameManager gm;
	private Ball[] balls;
	private Deadline deadline;
	
	private float currentSpeed;
	private float failedSpeed;
	
	private static float _uiSize = 1.0f;
	private static int _fontSize = 14;
	
	void Start()
	{
		// The ball array is taken once here. Update reads entry 0 when there is a GameManager, so
		// at least one ball must exist from the first frame.
		gm = FindObjectOfType(typeof(GameManager)) as GameManager;
		if (gm != null) {
			balls = gm.GetBalls ();
		}

		deadline = FindObjectOfType(typeof(Deadline)) as Deadline;
		// Expects a Deadline in the scene and records the speed of each lost ball through its
		// event.
		deadline.BallOutHandler += new System.EventHandler<Deadline.BallInfoEventArgs>(this.OnBallOut);
	}
	
	void Update()
	{
		if (balls != null)
			currentSpeed = balls[0].ballSpeed;
	}
	
	void OnDestroy()
	{
		if (deadline != null)
			deadline.BallOutHandler -= this.OnBallOut;
	}
	
	void OnGUI()
	{
		GUI.skin.textField.fontSize = _fontSize;
		GUI.skin.button.fontSize = _fontSize;
		// The box scales with _uiSize: 250 by 70 at 1.0.
		GUI.TextField(new Rect(0, 0, 250 * _uiSize, 70 * _uiSize), "Debug Info\n" +
			"Current ball speed:" + currentSpeed +
			"\nLast failed speed:" + failedSpeed + "\n");
	}
	
	public void OnBallOut(object sender, Deadline.BallInfoEventArgs e)
    {
		Debug.Log ("OnBallOut...");
		failedSpeed = e.speed;
    }
}
