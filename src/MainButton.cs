/*
 * Drives one tab button of the main menu's bottom bar between a highlighted "on" look and a dimmed
 * "off" look by swapping sprites, the label font, arrow visibility and the relative size and
 * offset of its own and its picture's layout components. Awake caches those components, Start
 * resets the state with InitButton, and a caller switching tabs calls ButtonOn on the chosen tab
 * and ButtonOff on the others, passing the chosen tab's position.
 */
using UnityEngine;

public class MainButton : MonoBehaviour
{
	/// <summary>
	/// Tracks the highlighted state; ButtonOn checks it so that highlighting an already highlighted
	/// tab does nothing.
	/// </summary>
	bool isButtonOn = false;
	public UISprite buttonPic;
	public UISprite buttonBg;
	public bool isPlayButton = false;
	public string picName;
	public GameObject leftArrow;
	public GameObject rightArrow;
	public Vector2 onAnchor;
	public Vector2 leftAnchor;
	public Vector2 rightAnchor;
	public Vector2 onStretch;
	public Vector2 offStretch;
	public Vector2 onPicAnchor;
	public Vector2 offPicAnchor;
	public Vector2 onPicStretch;
	public Vector2 offPicStretch;
	public int index;
	public UILabel lbButtonName;
	public UIFont outlineblueFont;
	public UIFont outlineyellowFont;

	UIAnchor anchor;
	UIStretch stretch;
	UIAnchor picAnchor;
	UIStretch picStretch;

	// Use this for initialization
	void Awake()
	{
		// This object and buttonPic must both carry a UIAnchor and a UIStretch, because ButtonOn
		// and ButtonOff write to all four without null checks.
		anchor = GetComponent<UIAnchor>();
		stretch = GetComponent<UIStretch>();
		picAnchor = buttonPic.GetComponent<UIAnchor>();
		picStretch = buttonPic.GetComponent<UIStretch>();
	}

	void Start()
	{
		InitButton();
	}

	public void InitButton()
	{
		// The play button starts counted as on with its arrows shown, and the others start off;
		// sprites and layout are left as they are.
		isButtonOn = isPlayButton;
		if (leftArrow)
		{
			leftArrow.SetActiveRecursively(isPlayButton);
		}
		if (rightArrow)
		{
			rightArrow.SetActiveRecursively(isPlayButton);
		}
	}

	public void ButtonOn()
	{
		if (!isButtonOn)
		{
			isButtonOn = true;
			// The sprite suffix is inverted for the play button: other buttons show picName + "2"
			// when on and picName when off, while the play button does the reverse.
			if (!isPlayButton)
			{
				buttonPic.spriteName = picName + "2";
			}
			else
			{
				buttonPic.spriteName = picName;
			}
			if (leftArrow)
			{
				leftArrow.SetActiveRecursively(true);
			}
			if (rightArrow)
			{
				rightArrow.SetActiveRecursively(true);
			}
			buttonBg.spriteName = "mainbuttoy";
			lbButtonName.bitmapFont = outlineyellowFont;
			stretch.relativeSize = onStretch;
			anchor.relativeOffset = onAnchor;
			picStretch.relativeSize = onPicStretch;
			picAnchor.relativeOffset = onPicAnchor;
		}
	}

	public void ButtonOff(int index)
	{
		isButtonOn = false;
		if (!isPlayButton)
		{
			buttonPic.spriteName = picName;
		}
		else
		{
			buttonPic.spriteName = picName + "2";
		}
		if (leftArrow)
		{
			leftArrow.SetActiveRecursively(false);
		}
		if (rightArrow)
		{
			rightArrow.SetActiveRecursively(false);
		}
		buttonBg.spriteName = "mainbutton";
		lbButtonName.bitmapFont = outlineblueFont;
		stretch.relativeSize = offStretch;
		picStretch.relativeSize = offPicStretch;
		picAnchor.relativeOffset = offPicAnchor;

		// The parameter shadows the field: the field is this button's position and the parameter
		// is the selected tab's. With tab 2 selected, a button at 0 takes leftAnchor and one at 3
		// takes rightAnchor; an equal value also takes rightAnchor.
		if (this.index < index)
		{
			anchor.relativeOffset = leftAnchor;
		}
		else
		{
			anchor.relativeOffset = rightAnchor;
		}
	}
}
