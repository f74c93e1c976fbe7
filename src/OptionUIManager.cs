/*
 * Backs the options panel: three on/off buttons for music, notifications and sound effects, and a
 * name input. Each click toggles its button and copies the new state into GameContext; OnEnable
 * reloads the buttons from GameContext every time the panel is shown, so they always match the
 * stored settings. Save copies the input text into both the name label and
 * GameContext.author_name.
 */
using jalriNor;
using jalriNor.Unity;
using jalriNor.UI;
using jalriNor.Excel;
using UnityEngine;


public class OptionUIManager : MonoBehaviour
{
	public ButtonOnOff btnMusic;
	public ButtonOnOff btnNotification;
	public ButtonOnOff btnSfx;
	public UIInput inputField;
	public UILabel lbName;


	// Use this for initialization
	void Start()
	{
		SingletonScript<UIActionHandler>.Instance.onHandleAction += OnHandleAction;
		inputField.value = GameContext.Instance.author_name;
		lbName.text = GameContext.Instance.author_name;
	}

	void OnDestroy()
	{
		if (SingletonScript<UIActionHandler>.Instance)
		{
			SingletonScript<UIActionHandler>.Instance.onHandleAction -= OnHandleAction;
		}
	}

	bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
	{
		// Clicks are routed by the clicked GameObject's name; any other name does nothing, and the
		// method always returns true.
		switch (uiEvent.gameObject.name)
		{
			case "option_musicpanel":
				// The button is toggled first so IsButtonOn already holds the new state when it is
				// stored.
				btnMusic.ClickButton();
				GameContext.Instance.setting_music = btnMusic.IsButtonOn;
				break;
			case "option_notificationpanel":
				btnNotification.ClickButton();
				GameContext.Instance.setting_notify = btnNotification.IsButtonOn;
				break;
			case "option_sfxpanel":
				btnSfx.ClickButton();
				GameContext.Instance.setting_sound = btnSfx.IsButtonOn;
				break;
		}
		return true;
	}
	void OnEnable()
	{
		btnMusic.InitButton(GameContext.Instance.setting_music);
		btnNotification.InitButton(GameContext.Instance.setting_notify);
		btnSfx.InitButton(GameContext.Instance.setting_sound);
	}

	public void Save()
	{
		// The label and stored name take the input's current value; an empty input stores an empty
		// name.
		lbName.text = inputField.value;
		GameContext.Instance.author_name = inputField.value;
	}
}
