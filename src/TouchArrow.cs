using UnityEngine;
using System.Collections;
using jalriNor;
using jalriNor.Cs;
using jalriNor.Unity;
using MyDebuger;

/// <summary>
/// Lets the player aim an arrow by dragging sideways and fires the ball on release. The isLocked
/// check comes first in OnPress and Update, so gm is not used until UnLockTap has set it.
/// </summary>
public class TouchArrow : MonoBehaviour
{
	public GameObject gameArrow;
	public ResultPage resultPage;
	public Camera mainCamera;
	private GameManager gm;
	
	/// <summary>
	/// Set on an accepted press. A release fires only if this is set, so a release with no accepted
	/// press does nothing.
	/// </summary>
	private bool touchDown = false;
	
	private float time = 0;
	
	private bool isLocked = true;
	
	// Use this for initialization
	void Start ()
	{
		SingletonScript<Handler>.Instance.HandleDelay(UnLockTap, 2, true);
		SingletonScript<Handler>.Instance.HandleDelay(ShowArrow, 3, true);
		
		_animation = mainCamera.GetComponent<Animation>();
	}
	
	void UnLockTap()
	{
		isLocked = false;
		
		if(Singleton<GameContext>.Instance.tutorialstep == 4)
			SingletonScript<TutorialGame>.Instance.ShowTutorialFinger();
		
		gm = GameManager.GetInstance();
	}
	
	void ShowArrow()
	{
		if(!gm.IsBallFired())
		{
			gameArrow.SetActiveRecursively(true);
		}
		
		StartCoroutine(PositionArrow());
	}
	
	IEnumerator PositionArrow()
	{
		
		do
		{MyDebuger.Debuger.Log("position");
			Vector3 pos = mainCamera.WorldToScreenPoint(new Vector3(0, .62f, -17.9f));
			// The fraction of screen height where a fixed world point appears. For example, y 600
			// on a 1200 screen gives 0.5, so the arrow's y becomes (0.5 - .5) * 800 = 0.
			float anchorY = pos.y / Screen.height;
			gameArrow.transform.position = new Vector3(gameArrow.transform.position.x,
				(anchorY - .5f) * 800,
				gameArrow.transform.position.z);
			
			UIAnchor uiAnchor = gameArrow.transform.GetChild(0).GetComponent<UIAnchor>();
			uiAnchor.relativeOffset.y = anchorY;
			
			yield return null;
		}
		while(_animation.isPlaying || animationTime < 5);
	}
	
	void OnPress(bool pressed)
	{
		if(isLocked || resultPage.IsPageShow() || gm.IsBallFired())
			return;
		
		if(SingletonScript<TutorialGame>.Instance.goFinger.active)
			SingletonScript<TutorialGame>.Instance.CloseFinger();
		
		if(pressed)
			touchDown = true;
		else
		{
			if(!touchDown)
				return;
			
			gameArrow.SetActiveRecursively(false);
			
			float angle = gameArrow.transform.localEulerAngles.z;
			if(angle > 180)
				angle -= 360;
			angle += 90;
			// The angle is folded into -180..180 and then shifted by 90, so an unrotated arrow
			// gives (cos 90°, 0, sin 90°) = (0, 0, 1), straight along +z.
			Vector3 direction = new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), 0, Mathf.Sin(angle * Mathf.Deg2Rad));
			gm.StartGame(direction);
			
			touchDown = false;
		}
	}
	
	void OnDrag(Vector2 delta)
	{
		float angle = gameArrow.transform.localEulerAngles.z;
		if(angle > 180)
			angle -= 360;
		
		// Rotation toward a side is allowed only while the angle is inside ±50, so a single large
		// drag step can overshoot the limit.
		if((angle > -50 && delta.x > 0) || (angle < 50 && delta.x < 0))
		{
			// Each 200 pixels of drag to the right turns the arrow -50 degrees.
			float z = -delta.x / 200 * 50;
			gameArrow.transform.localEulerAngles += new Vector3(0, 0, z);
		}
	}
	
	public void Reset()
	{
		gameArrow.SetActiveRecursively(true);
		touchDown = false;
		time = 0;
		// Subtracting the current z brings the roll back to zero and leaves x and y unchanged.
		gameArrow.transform.localEulerAngles -= new Vector3(0, 0, gameArrow.transform.localEulerAngles.z);
	}
	
	private float animationTime;
	private Animation _animation;
	// Update is called once per frame
	void Update () {
		// Counts even while locked, so the loop condition in PositionArrow keeps advancing.
		animationTime += Time.deltaTime;
		
		if(isLocked || resultPage.IsPageShow() || gm.IsBallFired() || touchDown
			|| SingletonScript<TutorialGame>.Instance.goFinger.active)
			return;
		
		time += Time.deltaTime;
		// After more than 5 units of idle aiming, the hint is shown and the timer starts again.
		if(time > 5)
		{
			SingletonScript<TutorialGame>.Instance.ShowFingerArrow();
			time = 0;
		}
	}
}
