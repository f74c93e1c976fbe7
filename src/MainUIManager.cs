/*
 * Runs the main menu scene: bottom-bar tabs with their content panels, the challenge, make-level
 * and scan-level screens, and overlays such as the shop, ball info, skill info, reward, scan and
 * exit panels. Button clicks reach OnHandleAction through UIActionHandler and are routed by the
 * clicked GameObject's name; string events through EventManager trigger CloseExit and ShowSpecial.
 * currentPanel holds the active tab panel, currentLevelPanel the open level screen, and backToBall
 * records that the shop was opened from the ball screen. ClickBack and the Escape key in Update
 * walk these states in a fixed priority order to decide what closes next. Start shows the main
 * view at once and calls InitPanel after a delay, which hides every panel and then opens one
 * chosen from the daily bonus, the scene parameter or a pending special sale.
 */
using System.Collections.Generic;
using jalriNor;
using jalriNor.Unity;
using jalriNor.Unity.Scenes;
using jalriNor.UI;
using jalriNor.Excel;
using UnityEngine;
using System;


public class MainUIManager : SingletonScript<MainUIManager>
{
	public List<GameObject> Tabs;
	public GameObject TopBar;
	public GameObject BottomBar;
	public GameObject Bg;
	/// <summary>
	/// Proportional size and vertical offset for tabs; initTabs applies the normal_ values.
	/// </summary>
	float normal_width = 0.1825726f;
	float normal_height = 0.8072289f;
	float select_width = 0.2842324f;
	float select_height = 0.9036145f;

	float normal_y = 0.5f;
	float select_y = 0.5481928f;
	/// <summary>
	/// Index 2 is the play tab, matching ShowMain's ChangeToPanel(panelPlay, 2).
	/// </summary>
	int currentTabIndex = 2;

	public GameObject panelPlay;
	public GameObject panelShop;
	public GameObject panelBall;

	public GameObject panelMainMenu;

	public GameObject panelDaily;

	GameObject currentPanel;
	GameObject currentTab;

	/// <summary>
	/// Set in InitPanel when WSTimer.loginPlatTime is zero or less; while true the daily bonus
	/// panel is not opened automatically.
	/// </summary>
	bool isHacker = false;
	/// <summary>
	/// Set by BallToShop and cleared by ShopToBall and the add-ball action; while set, going back
	/// from the shop returns to the ball screen instead of the main view.
	/// </summary>
	bool backToBall = false;

	/// <summary>
	/// Seconds accumulated by Update toward the next "DailyRed" post.
	/// </summary>
	float time = 0;

	// Use this for initialization
	void Start()
	{
		SingletonScript<UIActionHandler>.Instance.onHandleAction += OnHandleAction;
		ShowMain();
		
		SingletonScript<SoundManager>.Instance.PlayMusic(SoundURL.BGM_MAINPAGE);

		// InitPanel runs after a delay argument of 1 rather than straight away, so the panels are
		// hidden and the startup panel chosen after ShowMain has already shown the play tab.
		SingletonScript<Handler>.Instance.HandleDelay (InitPanel, 1, true);

        // Tutorial steps are normalised in order. On a first run the "tutorial" item count goes
        // from 0 to 1 and is saved, leaving the step unchanged; on later runs a player still at
        // step 1 jumps to 13. Steps 11 and 12 become 13 and start the "new_bee" special, and
        // anything below 4 is reset to 1. Example: a returning player at step 3 ends at 1, and one
        // at 12 ends at 13 with the special started.
        ItemInfo tutorialitem = GameController.GetInstance().GlobalModel.GetItemInfo("tutorial");
        if (tutorialitem.count == 0)
        {
            tutorialitem.count = 1;
            GameController.GetInstance().GlobalModel.model.InsertOrUpdate<ItemInfo>(tutorialitem);
        }
        else if (GameContext.Instance.tutorialstep == 1)
        {
            GameContext.Instance.tutorialstep = 13;
        }
		if (GameContext.Instance.tutorialstep > 10 && GameContext.Instance.tutorialstep < 13)
		{
			GameContext.Instance.tutorialstep = 13;
			DataMamager.Instance.StartSpecial("new_bee");
		}
		if (GameContext.Instance.tutorialstep < 4)
		{
			GameContext.Instance.tutorialstep = 1;
		}

		EventManager.Instance.Register<string>(CloseExit);

		EventManager.Instance.Register<string>(ShowSpecial);
	}

	/// <summary>
	/// Hides every secondary panel, then opens at most one startup view. The daily bonus takes
	/// precedence and returns early; otherwise the scene parameter can open a level screen or the
	/// ball factory, and a pending special sale can open the shop.
	/// </summary>
	public void InitPanel()
	{
        panelBall.SetActiveRecursively(false);
        panelBallInfo.SetActiveRecursively(false);
        panelSkillInfo.SetActiveRecursively(false);
        panelChallenge.SetActiveRecursively(false);
        panelDaily.SetActiveRecursively(false);
        panelLevelInfo.SetActiveRecursively(false);
        panelMakeLevel.SetActiveRecursively(false);
        panelOption.SetActiveRecursively(false);
        panelReward.SetActiveRecursively(false);
        panelScanLevel.SetActiveRecursively(false);
        panelShop.SetActiveRecursively(false);
		panelScan.SetActiveRecursively(false);
		panelExit.SetActiveRecursively(false);
		// A special panel still open at this point keeps the back button so ClickBack can close
		// it.
		if (panelSpecial.active)
		{
			btnBack.SetActiveRecursively(true);
		}
		
		isHacker = WSTimer.loginPlatTime <= 0;
		// The daily panel opens only when all four conditions hold: the showdaily flag, tutorial
		// past step 10, loginPlatTime above zero and a bonus available. showdaily is then cleared
		// so it opens once per flag.
		if(GameContext.Instance.showdaily && GameContext.Instance.tutorialstep > 10 && !isHacker && DataMamager.Instance.HasDailyBonus())
		{
			ChangeToPanel(panelDaily, 0);
			GameContext.Instance.showdaily = false;
			return;
		}

        // The scene parameter tells which screen to return to when coming back from another scene;
        // a null or unmatched value leaves the play tab from ShowMain.
        MySceneParam param = SceneManager.Instance.GetSceneParam(SceneManager.Instance.GetCurrentSceneName()) as MySceneParam;
        if (param != null)
        {
            switch (param.LevelParam)
            {
                case "make_level":
                    CloseMain();
                    panelMakeLevel.SetActiveRecursively(true);
                    panelLevelMenu.SetActiveRecursively(true);
                    currentLevelPanel = panelMakeLevel;
                    ShowBottomBar(false);
                    break;
                case "challenge":
                    CloseMain();
                    panelChallenge.SetActiveRecursively(true);
                    panelLevelMenu.SetActiveRecursively(true);
                    currentLevelPanel = panelChallenge;
                    ShowBottomBar(false);
					loadChallengeMap.HideButtons();
                    break;
                case "scan_level":
                    CloseMain();
                    panelScanLevel.SetActiveRecursively(true);
                    panelLevelMenu.SetActiveRecursively(true);
                    currentLevelPanel = panelScanLevel;
                    ShowBottomBar(false);
                    break;
                case "produce":
                    ChangeToPanel(panelBall, 1);
                    // Ball levels count from 1 while btnBalls is zero-based, so level 1 selects
                    // btnBalls[0].
                    int index = BallUtils.GetCurBallLevel() - 1;
                    SingletonScript<BallFactoryUI>.Instance.btnBalls[index].Select(gameObject, this);
                    break;
            }
        }
		// A special sale flagged by LoadingPanel opens the shop's special list and is cleared so
		// it shows once.
		if (SingletonScript<LoadingPanel>.Instance.showSpecial)
		{
			ShowShop();
			specialItems.ShowSpecialList();
			SingletonScript<LoadingPanel>.Instance.showSpecial = false;
			DoodlePlatform.HideFeatureview();
			// Seven more hide calls with delay arguments 3 through 9 keep the feature view hidden
			// while the shop stays open; each checks panelShop.active when it runs.
			for (int i = 3; i < 10; i++)
			{
				SingletonScript<Handler>.Instance.HandleDelay(() =>
				{
					if (panelShop.active)
					{
						DoodlePlatform.HideFeatureview();
					}
				}, i, true);
			}
		}
	}

	void OnDestroy()
	{
		// Each singleton is checked before use because it may already be destroyed when this
		// object is torn down.
		if (SingletonScript<UIActionHandler>.Instance)
		{
			SingletonScript<UIActionHandler>.Instance.onHandleAction -= OnHandleAction;
		}
		if (SingletonScript<SoundManager>.Instance)
		{
			SingletonScript<SoundManager>.Instance.StopMusic(SoundURL.BGM_MAINPAGE);
		}

		EventManager.Instance.Unregister<string>(CloseExit);

		EventManager.Instance.Unregister<string>(ShowSpecial);
	}

	/// <summary>
	/// Listens for the "fullScreenClosed" event and closes the exit panel only if it is still
	/// showing.
	/// </summary>
	void CloseExit(string str)
	{
		if (panelExit.active && str.Equals("fullScreenClosed"))
		{
			panelExit.SetActiveRecursively(false);
			DoodlePlatform.ShowFeatureviewRect(11);
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		time += Time.deltaTime;
		// Posts "DailyRed" about every five seconds. Resetting to 0 drops the excess, so with 5.02
		// seconds gathered the next post again waits a full five seconds.
		if (time > 5)
		{
			EventManager.Instance.Post<string>("DailyRed");
			time = 0;
		}

		// Escape closes the top layer in order: scan panel, small full-screen ad, then ClickBack
		// while the back button shows, otherwise closing or opening the exit panel. An active
		// tutorial blocks both ClickBack and opening the exit panel.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (panelScan.active)
			{
				DoodlePlatform.ShowFeatureviewRect(11);
				panelScan.SetActiveRecursively(false);
			}
			else if (DoodlePlatform.IsFullScreenSmallIsShowing())
			{
				DoodlePlatform.HideAds();
			}
			else
			{
				if (btnBack.active)
				{
					if (Tutorial.Instance.gameObject.active)
					{
						return;
					}
					ClickBack();
				}
				else
				{
					if(panelExit.active)
					{
						DoodlePlatform.HideExitAds();
						panelExit.SetActiveRecursively(false);
						DoodlePlatform.ShowFeatureviewRect(11);
					}
					else
					{
						if (Tutorial.Instance.gameObject.active)
						{
							return;
						}
						// The exit panel's button and title move to different vertical offsets
						// depending on whether an exit ad is shown alongside.
						if (DoodlePlatform.IsFullScreenSmallIsReady())
						{
							DoodlePlatform.ShowExitAds();
							panelExit.transform.Find("exit_panel_button").GetComponent<UIAnchor>().relativeOffset.y = 0.13f;
							panelExit.transform.Find("exit_panel_title").GetComponent<UIAnchor>().relativeOffset.y = 0.86f;
						}
						else
						{
							panelExit.transform.Find("exit_panel_button").GetComponent<UIAnchor>().relativeOffset.y = 0.35f;
							panelExit.transform.Find("exit_panel_title").GetComponent<UIAnchor>().relativeOffset.y = 0.6f;
						}
						DoodlePlatform.HideFeatureview();
						panelExit.SetActiveRecursively(true);
					}
				}
			}
		}
	}
    
	/// <summary>
	/// Closes one layer per call, checking overlays from top to bottom and returning after the
	/// first match. The shop branch has no return, so after closing the shop the level-info,
	/// ball-info and skill-info checks still run. With nothing open, it hides the level and tab
	/// panels and restores the main view with its bottom bar.
	/// </summary>
	void ClickBack()
    {
		if (panelReward.active)
		{
			panelReward.SetActiveRecursively(false);
			return;
		}
		// Checked before the plain shop case so a shop opened from the ball screen leads back
		// there.
		if (panelShop.active && backToBall)
		{
			ShopToBall();
			return;
		}
		if (panelSpecial.active)
		{
			panelSpecial.SetActiveRecursively(false);
			btnBack.SetActiveRecursively(false);
			DoodlePlatform.ShowFeatureviewRect(11);
			return;
		}
		if (panelShop && panelShop.active)
		{
			DoodlePlatform.ShowFeatureviewRect(11);
			panelShop.SetActiveRecursively(false);
		}
        if (panelLevelInfo && panelLevelInfo.active)
        {
            CloseLevelInfo();
			panelLevelInfo.SetActiveRecursively(false);
            return;
        }
        if (panelBallInfo && panelBallInfo.active)
        {
            CloseBallInfo();
            return;
        }
		if (panelSkillInfo && panelSkillInfo.active)
		{
			CloseSkillInfo();
			return;
		}
		// From the ball tab, back goes to the challenge screen and reopens its level info rather
		// than the main view.
		if (panelBall.active)
		{
			CloseMain();
			panelChallenge.SetActiveRecursively(true);
			panelLevelMenu.SetActiveRecursively(true);
			currentLevelPanel = panelChallenge;
			ShowBottomBar(false);
			loadChallengeMap.HideButtons();
			panelLevelInfo.GetComponent<LevelInfo>().ShowLevelInfo();
			return;
		}
        if (currentLevelPanel != null)
        {
            currentLevelPanel.SetActiveRecursively(false);
        }
        if (currentPanel != null)
        {
            currentPanel.SetActiveRecursively(false);
        }
        ShowMain();
        ShowBottomBar(true);
    }

	/// <summary>
	/// Routes every click by the clicked GameObject's name; unmatched names do nothing. It always
	/// returns true.
	/// </summary>
	bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
	{
		switch (uiEvent.gameObject.name)
		{
			// The four main tab buttons pass indices 0 to 3 to ChangeToPanel, which highlights
			// that tab and moves the others left or right of it.
			case "main_page_shopbutton":
				ChangeToPanel(panelDaily, 0);
                FlurryLogger.Instance.btn_Play("Bonus");
				EventManager.Instance.Post<string>("CloseFinger");
				break;
			case "main_page_ballbutton":
				ChangeToPanel(panelBall, 1);
                FlurryLogger.Instance.btn_Play("Ball");
				EventManager.Instance.Post<string>("CloseFinger");
				break;
			case "main_page_playbutton":
				ChangeToPanel(panelPlay, 2);
                FlurryLogger.Instance.btn_Play("Play");
				EventManager.Instance.Post<string>("CloseFinger");
				break;
			case "main_page_optionbutton":
				ChangeToPanel(panelOption, 3);
                FlurryLogger.Instance.btn_Play("Option");
				EventManager.Instance.Post<string>("CloseFinger");
				break;
			case "option_closebutton":
				panelOption.SetActiveRecursively(false);
				ShowMain();
				break;
			case "main_page_moregamebutton":
				GameContext.Instance.showmoregame = false;
				DoodlePlatform.MoreGames();
				FlurryLogger.Instance.btn_Play("MoreGame");
				EventManager.Instance.Post(GameContext.Instance);
				EventManager.Instance.Post<string>("CloseFinger");
				break;
			// Opening the challenge screen is the tutorial's step 1 to 2 transition.
			case "main_page_challenge":
				CloseMain();
                if (GameContext.Instance.tutorialstep == 1)
                {
					GameContext.Instance.tutorialstep = 2;
                    Tutorial.Instance.ShowTutorialBtn(2);
                }
				panelChallenge.SetActiveRecursively(true);
                panelLevelMenu.SetActiveRecursively(true);
                currentLevelPanel = panelChallenge;
                ShowBottomBar(false);
                FlurryLogger.Instance.btn_Play("Challenge");
				loadChallengeMap.HideButtons();
				break;
            case "main_page_make_levelbutton":
                FlurryLogger.Instance.btn_Play("MakeLevel");
                // Make-level and scan-level open only on devices reported as high or mid level;
                // otherwise a notice is shown.
                if (!SysInfoManager.IsSysLevelHighOrMid)
                {
                    LoadingPanel.Instance.floatNotify.ShowFloatNotify("Coming soon!");
                }
                else
                {
                    CloseMain();
                    panelMakeLevel.SetActiveRecursively(true);
                    panelLevelMenu.SetActiveRecursively(true);
                    currentLevelPanel = panelMakeLevel;
                    ShowBottomBar(false);
                }
                break;
            case "main_page_levelbutton":
                FlurryLogger.Instance.btn_Play("ScanLevel");
                if (!SysInfoManager.IsSysLevelHighOrMid)
                {
                    LoadingPanel.Instance.floatNotify.ShowFloatNotify("Coming soon!");
                }
                else
                {
                    CloseMain();
                    panelScanLevel.SetActiveRecursively(true);
                    panelLevelMenu.SetActiveRecursively(true);
                    currentLevelPanel = panelScanLevel;
                    ShowBottomBar(false);
                }
                break;
            // currentLevelPanel must already be set by one of the level screens, since it is used
            // without a null check.
            case "level_backbutton":
                currentLevelPanel.SetActiveRecursively(false);
                panelLevelMenu.SetActiveRecursively(false);
                ShowMain();
                ShowBottomBar(true);
                break;
			case "main_page_backbutton":
				ClickBack();
				break;
            case "make_level_addbutton":
                SceneManager.Instance.SetSceneParam("MapEditor", new MySceneParam("MapEditor"));
                SceneManager.Instance.LoadLevelAsync("MapEditor", null, null, null, null);
                break;
            // Closes every overlay and returns to the ball tab through CloseBallInfo; at tutorial
            // step 10 this advances to 11.
            case "main_page_addbutton_ball":
                if (GameContext.Instance.tutorialstep == 10)
                {
                    GameContext.Instance.tutorialstep = 11;
                    Tutorial.Instance.ShowTutorialBall();
                }
                panelBallInfo.SetActiveRecursively(false);
                panelSkillInfo.SetActiveRecursively(false);
				panelSpecial.SetActiveRecursively(false);
				panelShop.SetActiveRecursively(false);
				panelChallenge.SetActiveRecursively(false);
				panelLevelInfo.SetActiveRecursively(false);
				panelMakeLevel.SetActiveRecursively(false);
				panelReward.SetActiveRecursively(false);
                backToBall = false;
                CloseBallInfo();
                FlurryLogger.Instance.btn_Play("AddBall");
                break;
            case "main_page_addbutton_gem":
                ShowShop();
                FlurryLogger.Instance.btn_Play("AddGem");
                break;
			case "main_page_special":
				ShowShop();
				GameContext.Instance.showspecialbox = false;
				EventManager.Instance.Post<string>("SpecialRed");
                FlurryLogger.Instance.btn_Play("LTO");
				specialItems.ShowSpecialList();
				break;
            case "ball2_info":
                // At tutorial step 11 the info button is ignored so the tutorial flow is not
                // interrupted.
                if (GameContext.Instance.tutorialstep == 11)
                {
                    return true;
                }
                // The BallButton is looked up two levels above the clicked object; if none is
                // found, the info panel keeps its previous ballButton.
                BallButton bb = uiEvent.gameObject.transform.parent.parent.GetComponent<BallButton>();
                if (bb)
                {
                    panelBallInfo.GetComponent<BallInfoManager>().ballButton = bb;
                }
                ShowBallInfo();
                break;
            case "scan_level_campanel":
				DoodlePlatform.HideFeatureview();
                panelScan.SetActiveRecursively(true);
                break;
            case "scan_panel_back":
				DoodlePlatform.ShowFeatureviewRect(11);
                panelScan.SetActiveRecursively(false);
                break;
            case "scan_level_photopanel":
                DoodlePlatform.PickPhoto();
                break;
            case "exit_panel_yes":
                Application.Quit();
                break;
            case "exit_panel_no":
				DoodlePlatform.HideExitAds();
                panelExit.SetActiveRecursively(false);
				DoodlePlatform.ShowFeatureviewRect(11);
                break;
			case "exit_panel_moregame":
				GameContext.Instance.showmoregame = false;
				DoodlePlatform.HideExitAds();
				DoodlePlatform.MoreGames();
				panelExit.SetActiveRecursively(false);
				EventManager.Instance.Post(GameContext.Instance);
				break;
		}
		return true;
	}

	/// <summary>
	/// Does nothing when panel is already current, so its UIPanel is not marked dirty again;
	/// otherwise hides the old panel, shows the new one and refreshes it. The panel must carry a
	/// UIPanel.
	/// </summary>
	void ChangeToPanel(GameObject panel)
	{
		if (currentPanel == panel)
		{
			return;
		}
        if (currentPanel != null)
        {
            currentPanel.SetActiveRecursively(false);
        }
		panel.SetActiveRecursively(true);
		currentPanel = panel;
		currentPanel.GetComponent<UIPanel>().SetDirty();
	}

	/// <summary>
	/// Updates every tab even when the panel did not change, so tab highlighting can be refreshed
	/// on its own. Tabs without a MainButton are skipped.
	/// </summary>
	public void ChangeToPanel(GameObject panel, int tabIndex)
	{
		ChangeToPanel(panel);
		for (int i = 0; i < Tabs.Count; i++)
		{
			MainButton button = Tabs[i].GetComponent<MainButton>();
			if (button)
			{
				if (i != tabIndex)
				{
					button.ButtonOff(tabIndex);
				}
				else
				{
					button.ButtonOn();
				}
			}
		}
	}

	/// <summary>
	/// currentPanel must be non-null here. Clearing it afterwards makes the next ChangeToPanel
	/// always activate its panel.
	/// </summary>
	void CloseMain()
    {
        btnBack.SetActiveRecursively(true);
        currentPanel.SetActiveRecursively(false);
        panelMainMenu.SetActiveRecursively(false);
        currentPanel = null;
    }

    void ShowMain()
    {
		btnBack.SetActiveRecursively(false);
		// currentPanel is set to panelPlay before ChangeToPanel, so that call skips the panel swap
		// and only sets the tab highlighting with the play tab selected.
		currentPanel = panelPlay;
		currentPanel.SetActiveRecursively(true);
		panelMainMenu.SetActiveRecursively(true);
		ChangeToPanel(panelPlay, 2);
    }
	void ShowTopBar(bool isShow)
	{
		if (TopBar == null)
		{
			return;
		}
		TopBar.SetActiveRecursively(isShow);
	}
	/// <summary>
	/// Showing the bar also posts GameContext and calls InitButton on each tab, resetting their on
	/// state and arrows to the startup defaults.
	/// </summary>
	void ShowBottomBar(bool isShow)
	{
		if (BottomBar == null)
		{
			return;
		}

        BottomBar.SetActiveRecursively(isShow);
        if (isShow)
        {
			EventManager.Instance.Post(GameContext.Instance);
            for (int i = 0; i < Tabs.Count; i++)
            {
                MainButton button = Tabs[i].GetComponent<MainButton>();
                if (button)
                {
                    button.InitButton();
                }
            }
        }
	}
	void ShowBg(bool isShow)
	{
		if (Bg == null)
		{
			return;
		}
		Bg.SetActiveRecursively(isShow);
	}

	/// <summary>
	/// Puts the first five tabs back at the normal vertical offset and height; Tabs must hold at
	/// least five entries.
	/// </summary>
	void initTabs()
	{
		for (int i = 0; i < 5; i++)
		{
			Tabs[i].GetComponent<UIAnchor>().relativeOffset.y = normal_y;
			Tabs[i].GetComponent<UIStretch>().relativeSize.y = normal_height;
		}
	}
	/// <summary>
	/// currentLevelPanel must be set; it is hidden while level info is shown and shown again by
	/// CloseLevelInfo.
	/// </summary>
	public void ShowLevelInfo()
	{
        currentLevelPanel.SetActiveRecursively(false);
		panelLevelMenu.SetActiveRecursively(true);
		TopBar.SetActiveRecursively(true);
	}
    public void CloseLevelInfo()
    {
        currentLevelPanel.SetActiveRecursively(true);
		panelLevelMenu.SetActiveRecursively(true);
        TopBar.SetActiveRecursively(true);
    }

    public GameObject panelOption;
    public GameObject panelChallenge;
    public GameObject panelMakeLevel;
    public GameObject panelScanLevel;
    public GameObject panelLevelMenu;
    private GameObject currentLevelPanel;
    public GameObject panelLevelInfo;
    public GameObject btnBack;
    public GameObject panelBallInfo;
    public GameObject panelSkillInfo;
	public LoadChallengeMap loadChallengeMap;
	public SpecialItems specialItems;
	public GameObject panelScan;
	public GameObject panelReward;
	public GameObject panelExit;
	public GameObject panelSpecial;

    /// <summary>
    /// Ball info is an overlay: the bottom bar hides and the back button shows so ClickBack or
    /// Escape can close it.
    /// </summary>
    public void ShowBallInfo()
    {
        panelBallInfo.SetActiveRecursively(true);
		panelLevelMenu.SetActiveRecursively(true);
        TopBar.SetActiveRecursively(true);
        ShowBottomBar(false);
        btnBack.SetActiveRecursively(true);
    }
    /// <summary>
    /// Closing ball info always lands on the ball tab.
    /// </summary>
    public void CloseBallInfo()
    {
        panelBallInfo.SetActiveRecursively(false);
		panelLevelMenu.SetActiveRecursively(true);
        TopBar.SetActiveRecursively(true);
        ShowBottomBar(true);
        btnBack.SetActiveRecursively(false);
        ChangeToPanel(panelBall, 1);
    }

	public void ShowSkillInfo(string skillName)
	{
		SkillInfoManager manager = panelSkillInfo.GetComponent<SkillInfoManager>();
		manager.ShowInfo(skillName);
		panelLevelMenu.SetActiveRecursively(true);
		TopBar.SetActiveRecursively(true);
		ShowBottomBar(false);
		btnBack.SetActiveRecursively(true);
	}
	public void CloseSkillInfo()
	{
		panelSkillInfo.SetActiveRecursively(false);
		panelLevelMenu.SetActiveRecursively(true);
		TopBar.SetActiveRecursively(true);
		ShowBottomBar(true);
		btnBack.SetActiveRecursively(false);
		ChangeToPanel(panelBall, 1);
	}

    /// <summary>
    /// Clearing currentPanel before ChangeToPanel forces the ball panel to be activated even if it
    /// was current.
    /// </summary>
    public void ShowBall()
    {
		panelShop.SetActiveRecursively(false);
        panelLevelInfo.SetActiveRecursively(false);
        panelChallenge.SetActiveRecursively(false);
        panelMakeLevel.SetActiveRecursively(false);
        panelReward.SetActiveRecursively(false);
        btnBack.SetActiveRecursively(false);
        if (currentPanel)
        {
            currentPanel.SetActiveRecursively(false);
            currentPanel = null;
        }
        ShowBottomBar(true);
        ChangeToPanel(panelBall, 1);
    }
    /// <summary>
    /// Opens the shop as an overlay: hides the feature view and the other overlays, shows the back
    /// button and hides the tab panel and bottom bar. Clearing currentPanel means a later
    /// ChangeToPanel reactivates its panel.
    /// </summary>
    void ShowShop()
    {
        DoodlePlatform.HideFeatureview();
        panelShop.SetActiveRecursively(true);
		panelShop.GetComponent<UpdateSpecial>().UpdateUI();
        panelBallInfo.SetActiveRecursively(false);
        panelSkillInfo.SetActiveRecursively(false);
        panelSpecial.SetActiveRecursively(false);
		panelLevelInfo.SetActiveRecursively(false);
		panelChallenge.SetActiveRecursively(false);
		panelMakeLevel.SetActiveRecursively(false);
		panelReward.SetActiveRecursively(false);
		btnBack.SetActiveRecursively(true);
		if (currentPanel)
        {
            currentPanel.SetActiveRecursively(false);
            currentPanel = null;
        }
        ShowBottomBar(false);
    }


    /// <summary>
    /// Marks the shop as opened from the ball screen so ClickBack or ShopToBall leads back there.
    /// </summary>
    public void BallToShop()
    {
        if (panelBallInfo && panelBallInfo.active)
        {
            panelBallInfo.SetActiveRecursively(false);
        }
        backToBall = true;
        ShowShop();
    }
    public void ShopToBall()
    {
        backToBall = false;
		DoodlePlatform.ShowFeatureviewRect(11);
        panelShop.SetActiveRecursively(false);
        panelChallenge.SetActiveRecursively(false);
		panelLevelInfo.SetActiveRecursively(false);
		panelMakeLevel.SetActiveRecursively(false);
		panelReward.SetActiveRecursively(false);
        CloseBallInfo();
    }

	/// <summary>
	/// Handles the "ShowSpecial" event by opening the shop's special list with a notice; other
	/// strings are ignored.
	/// </summary>
	public void ShowSpecial(string str)
	{
		if (str.Equals("ShowSpecial"))
		{
			ShowShop();
			specialItems.ShowSpecialList();
			LoadingPanel.Instance.floatNotify.ShowFloatNotify("Special Sale unlocked!");
		}
	}
}
