// The Main scene: the menu with its tabs, bars and panels, as MainUIManager and the panels' scripts bind them.
using System;
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Unity;
using static Kit;

static class MainScene
{
	public static void Register()
	{
		// Registering Main also registers the flavour's main scene, so GameHost.Start needs no
		// separate call for it.
		Application.RegisterScene("Main", Build);
		MainTorteNiaScene.Register();
	}

	static void Build()
	{
		// This scene camera is tagged MainCamera; the UI gets its own orthographic camera under
		// UIRoot below.
		Go("MainCamera", null, typeof(Camera)).tag = "MainCamera";
		Go("_AsyncImageDownload", null, typeof(AsyncImageDownload));
		// UIRoot carries MainUIManager, and the panels below are its children, so their paths in
		// show begin with UIRoot.
		MainUIManager ui = C<MainUIManager>("UIRoot", null);
		GameObject root = ui.gameObject;
		// This UI camera is handed to each level list and to Challenges.
		Camera cam = UICam(root);
		ui.Bg = Sp("main_page_bg", root).gameObject;
		ui.panelMainMenu = Panel("main_page_menu", root);
		ui.panelPlay = Panel("main_page_playpanel", root);
		// The challenge button holds a label with MainChallengeStar and empty text.
		Lb("main_page_challenge_star", Btn("main_page_challenge", ui.panelPlay, "Challenge"), "", typeof(MainChallengeStar));
		Btn("main_page_make_levelbutton", ui.panelPlay, "Make Level");
		Btn("main_page_levelbutton", ui.panelPlay, "Get Level");
		ui.TopBar = Panel("main_page_topbar", root);
		// These two buttons get no caption, so show prints no label line for them.
		Btn("main_page_addbutton_gem", ui.TopBar);
		Btn("main_page_addbutton_ball", ui.TopBar);
		Btn("main_page_special", ui.TopBar, "Sale");
		ui.BottomBar = Panel("main_page_bottombar", root);
		ui.Tabs = new List<GameObject>();
		// tabs and captions pair by index, which becomes each tab's index in ui.Tabs: shop 0, ball
		// 1, play 2, option 3, moregame 4.
		string[] tabs = { "shop", "ball", "play", "option", "moregame" }, captions = { "Bonus", "Ball", "Play", "Option", "More" };
		// The two fonts are built once as assets and handed to every tab.
		UIFont blue = Asset("outlineblue", () => Go("outlineblue", null, typeof(UIFont))).GetComponent<UIFont>();
		UIFont yellow = Asset("outlineyellow", () => Go("outlineyellow", null, typeof(UIFont))).GetComponent<UIFont>();
		for (int i = 0; i < 5; i++) ui.Tabs.Add(Tab(ui.BottomBar, i, tabs[i], captions[i], blue, yellow));
		// The new marker sits on Tabs[4], the moregame tab.
		Lb("main_page_moregame_new", Sp("main_page_moregame_red", ui.Tabs[4], "red", typeof(MoreGameRed)).gameObject, "new");
		ui.btnBack = Btn("main_page_backbutton", root, "Back");
		ui.panelLevelMenu = Panel("level_menu", root);
		// It is inactive from the start, so the level menu and everything under it are skipped by
		// show and Find until something activates it.
		ui.panelLevelMenu.SetActive(false);

		// The level entry panel is made before the lists because each list script holds it as
		// panelLevelInfo.
		LevelInfo info = C<LevelInfo>("level_entry_panel", root, typeof(UIPanel));
		ui.panelLevelInfo = info.gameObject;
		// panelChallenge is assigned inside the call, so Challenges builds into the new panel.
		ui.loadChallengeMap = Challenges(ui.panelChallenge = Panel("challenge_panel", root), cam, info);
		GameObject box;
		ChallengeReward cr = C<ChallengeReward>("challenge_reward", ui.panelChallenge);
		cr.lbProgress = Lb("challenge_reward_progress", cr.gameObject);
		// The progress bar starts at width 0, which show prints as 0.00.
		cr.progress = Bar("challenge_reward_bar", cr.gameObject, 0);
		cr.flashBox = C<FlashBox>("challenge_reward_flash", cr.gameObject);
		cr.flashBox.light = Sp("challenge_reward_light", cr.flashBox.gameObject);
		cr.flashBox.goFinger = Sp("challenge_reward_finger", cr.flashBox.gameObject).gameObject;
		// A null sprite name makes the sprite take the object's name, challenge_reward_icon.
		cr.reward = Sp("challenge_reward_icon", cr.gameObject, null, typeof(NGUIClick));

		ui.panelMakeLevel = Panel("make_level_panel", root);
		LoadLocalMap llm = List<LoadLocalMap>(ui.panelMakeLevel, "make_level", out box);
		// uiTable is the UITable that List put on the list object itself; box is the clipped
		// scroll panel above it.
		llm.uiCamera = cam; llm.container = box; llm.uiScrollView = box.GetComponent<UIScrollView>(); llm.uiTable = llm.GetComponent<UITable>(); llm.panelLevelInfo = info;
		// The row prefabs are builders registered under host/local_map and host/make_level_add.
		llm.localMapGo = Asset("local_map", () => MapButton<LocalMapButton>("local_map").gameObject);
		llm.addMapGo = Asset("make_level_add", () => Btn("make_level_add", null, "+", typeof(UIStretch), typeof(UIDragScrollView), typeof(AddLocalMap)));
		ui.panelScanLevel = Panel("scan_level_panel", root);
		LoadScanMap lsm = List<LoadScanMap>(ui.panelScanLevel, "scan_level", out box);
		lsm.uiCamera = cam; lsm.container = box; lsm.uiScrollView = box.GetComponent<UIScrollView>(); lsm.uiTable = lsm.GetComponent<UITable>(); lsm.panelLevelInfo = info;
		lsm.scanMapGo = Asset("scan_map", () => MapButton<ScanMapButton>("scan_map").gameObject);
		lsm.lbDescription = Lb("scan_level_description", ui.panelScanLevel);
		Btn("scan_level_campanel", ui.panelScanLevel, "Scan");
		Btn("scan_level_photopanel", ui.panelScanLevel, "Photo");
		ui.panelScan = Panel("scan_panel", root);
		Btn("scan_panel_back", ui.panelScan);

		GameObject li = info.gameObject;
		info.uiManager = ui; info.loadLocalMap = llm; info.loadScanMap = lsm;
		info.labelName = Lb("level_entry_name", li);
		info.lbEditor = Lb("level_entry_author", li);
		info.levelPic = Sp("level_entry_pic", li);
		info.levelTex = C<UITexture>("level_entry_texture", li);
		info.qrCodeTex = C<UITexture>("level_entry_qrcode", li);
		// 256 px square above the middle, in the screen area that LevelInfo.SaveImage shares (a world unit is 400 px to the UI camera).
		info.qrCodeTex.width = info.qrCodeTex.height = 256;
		// At 1/400 scale the 256 px texture spans 0.64 world units, so centred at y 0.3 it covers
		// -0.02 to 0.62.
		info.qrCodeTex.transform.localScale = Vector3.one / 400f;
		info.qrCodeTex.transform.localPosition = new Vector3(0f, 0.3f, 0f);
		// Both inputs name SaveMapName and the level entry object itself, which holds LevelInfo,
		// as their receiver.
		info.inputField = Field("level_entry_nameinput", li, li, "SaveMapName");
		info.inputAuthor = Field("level_entry_authorinput", li, li, "SaveMapName");
		info.btnPlay = Btn("level_entry_playpanel", li, "Play");
		info.btnProduce = Btn("level_entry_produce", li, "Produce");
		info.btnEdit = Btn("level_entry_editbutton", li, "Edit");
		info.btnDelete = Btn("level_entry_deletebutton", li, "Delete");
		Btn("level_entry_sharepanel", li, "Share");
		info.imgLogo = Sp("level_entry_logo", li).gameObject;

		// BallFactoryUI goes on the ball panel here because MainBalls.Build fetches it from that
		// panel.
		ui.panelBall = Panel("ball_panel", root, typeof(BallFactoryUI));
		BallInfoManager bi = C<BallInfoManager>("ball_info_panel", root, typeof(UIPanel));
		ui.panelBallInfo = bi.gameObject;
		bi.mainUIManager = ui;
		bi.ballPic = Sp("ball_info_pic", bi.gameObject);
		bi.lbLevel = Lb("ball_info_level", bi.gameObject); bi.lbName = Lb("ball_info_name", bi.gameObject);
		bi.lbDamage = Lb("ball_info_damage", bi.gameObject); bi.lbSpeed = Lb("ball_info_speed", bi.gameObject);
		bi.lbDescription = Lb("ball_info_description", bi.gameObject);
		bi.btnProduce = Btn("ball_info_producebutton", bi.gameObject); bi.lbProducePrice = Lb("ball_info_produceprice", bi.btnProduce);
		bi.btnUnlock = Btn("ball_info_unlockbutton", bi.gameObject); bi.lbUnlockPrice = Lb("ball_info_unlockprice", bi.btnUnlock);
		bi.btnUse = Btn("ball_info_usebutton", bi.gameObject); bi.lbUse = Lb("ball_info_use", bi.btnUse);
		bi.lbLocked = Lb("ball_info_locked", bi.gameObject, "Locked").gameObject;
		SkillInfoManager si = C<SkillInfoManager>("skill_info_panel", root, typeof(UIPanel));
		ui.panelSkillInfo = si.gameObject;
		si.skillPic = Sp("skill_info_pic", si.gameObject);
		si.lbName = Lb("skill_info_name", si.gameObject); si.lbDescription = Lb("skill_info_description", si.gameObject);
		si.btnUnlock = Btn("skill_info_unlockbutton", si.gameObject); si.lbUnlockPrice = Lb("skill_info_unlockprice", si.btnUnlock);
		si.btnUse = Btn("skill_info_usebutton", si.gameObject); si.lbUse = Lb("skill_info_use", si.btnUse);
		si.lbLocked = Lb("skill_info_locked", si.gameObject, "Locked").gameObject;
		// Runs after the tabs exist, since MainDaily puts its red dot and finger on ui.Tabs.
		MainDaily.Build(ui, root);

		OptionUIManager op = C<OptionUIManager>("option_panel", root, typeof(UIPanel));
		ui.panelOption = op.gameObject;
		op.btnMusic = OnOff("option_musicpanel", op.gameObject, "Music");
		op.btnSfx = OnOff("option_sfxpanel", op.gameObject, "Sound");
		op.btnNotification = OnOff("option_notificationpanel", op.gameObject, "Notification");
		op.lbName = Lb("option_name", op.gameObject);
		// The name input names Save and the option panel, which holds OptionUIManager, as its
		// receiver.
		op.inputField = Field("option_nameinput", op.gameObject, op.gameObject, "Save");
		Btn("option_closebutton", op.gameObject);

		// UpdateSpecial is added now because ShopList stores its list in that component.
		ui.panelShop = Panel("shop_panel", root, typeof(UpdateSpecial));
		// The offer row builder must be registered before ShopList loads host/shop_group_003 on
		// the next line.
		Resources.Register("host/shop_group_003", SpecialRow);
		// Here the SpringPanel on the scroll box stays enabled.
		ui.specialItems = ShopList(ui.panelShop, typeof(SpringPanel));
		specialManager sm = C<specialManager>("special_panel", root, typeof(UIPanel));
		ui.panelSpecial = sm.gameObject;
		GameObject s = sm.gameObject;
		sm.lbName = Lb("special_name", s); sm.lbDetails = Lb("special_details", s); sm.lbTime = Lb("special_time", s);
		sm.lbOff1 = Lb("special_off1", s); sm.lbOff2 = Lb("special_off2", s);
		sm.lbGemPrice = Lb("special_gemprice", s); sm.lbDollar = Lb("special_dollar", s);
		sm.gemIcon = Sp("special_gem", s); sm.rewardIcon = Sp("special_icon", s);
		sm.goBtn = Btn("special_buybutton", s, "Buy");

		RewardFloatPanel rw = C<RewardFloatPanel>("reward", root);
		// The same panel becomes both ui.panelReward and rw.panelReward, as a child of the reward
		// object.
		ui.panelReward = rw.panelReward = Panel("reward_panel", rw.gameObject);
		GameObject r = rw.panelReward;
		rw.rewardNum = Lb("reward_num", r);
		rw.rewardGem = Sp("reward_gem", r); rw.rewardSkill = Sp("reward_skill", r);
		rw.rewardBall = Go("reward_ball", r); rw.rewardBallPic = Sp("reward_ball_pic", rw.rewardBall);
		rw.rewardLto = Sp("reward_lto", r); rw.rewardBuilding = Sp("reward_building", r);
		rw.rewardPre = Go("reward_pre", r);
		// The reward bar also starts at width 0.
		rw.lbPregress = Lb("reward_progress", rw.rewardPre); rw.progress = Bar("reward_bar", rw.rewardPre, 0);
		rw.btnOK = Btn("reward_okbutton", r, "OK");

		ui.panelExit = Panel("exit_panel", root);
		// The three exit buttons sit under one anchored holder.
		GameObject eb = Go("exit_panel_button", ui.panelExit, typeof(UIAnchor));
		Btn("exit_panel_yes", eb, "Yes"); Btn("exit_panel_no", eb, "No"); Btn("exit_panel_moregame", eb, "More Games");
		Lb("exit_panel_title", ui.panelExit, "Are you sure you want to quit?", typeof(UIAnchor));

		Tutorial tu = C<Tutorial>("tutorial", root);
		tu.goStep2 = Lb("tutorial_step2", tu.gameObject, "(finger on level 01)").gameObject;
		tu.goStep3 = Lb("tutorial_step3", tu.gameObject, "(finger on Play)").gameObject;
		// goBall must exist before MainBalls.Build, which adds a UIList to it and builds the
		// tutorial's ball there, so MainBalls runs last.
		tu.goBall = Go("tutorial_panel", tu.gameObject);
		MainShop.Build(ui);
		MainBalls.Build(ui, tu);
	}

	// The challenge list, as the flavour's main scene (MainTorteNiaScene) has it too.
	internal static LoadChallengeMap Challenges(GameObject panel, Camera cam, LevelInfo info)
	{
		LoadChallengeMap lcm = List<LoadChallengeMap>(panel, "challenge", out GameObject box);
		lcm.uiCamera = cam; lcm.container = box; lcm.uiScrollView = box.GetComponent<UIScrollView>(); lcm.uiTable = lcm.GetComponent<UITable>(); lcm.panelLevelInfo = info;
		// Three columns; the left, middle and right row prefabs are registered under separate keys
		// but built by the same ChallengeButton.
		lcm.uiTable.columns = 3;
		lcm.challengeMapGoLeft = Asset("challenge_left", ChallengeButton);
		lcm.challengeMapGoMid = Asset("challenge_mid", ChallengeButton);
		lcm.challengeMapGoRight = Asset("challenge_right", ChallengeButton);
		return lcm;
	}

	// A bottom-bar tab: MainButton's picture, background, caption and arrows, and the layouts it swaps between.
	static GameObject Tab(GameObject bar, int i, string key, string caption, UIFont blue, UIFont yellow)
	{
		GameObject t = Btn("main_page_" + key + "button", bar, null, typeof(UIAnchor), typeof(UIStretch));
		// Tab i is centred at x = 0.1 + 0.2 i, giving 0.1, 0.3, 0.5, 0.7 and 0.9 for the five
		// tabs.
		float x = 0.1f + 0.2f * i;
		t.GetComponent<UIAnchor>().relativeOffset = new Vector2(x, 0.5f);
		t.GetComponent<UIStretch>().relativeSize = new Vector2(0.1825726f, 0.8072289f);
		// The fifth tab, moregame, gets no MainButton and none of the parts below.
		if (i == 4) return t;
		MainButton b = t.AddComponent<MainButton>();
		b.index = i;
		// Only index 2 is the play tab.
		b.isPlayButton = i == 2;
		b.picName = "main_" + key;
		b.buttonPic = Sp(b.picName, t, b.picName, typeof(UIAnchor), typeof(UIStretch));
		b.buttonBg = Sp("main_page_" + key + "_bg", t, "mainbutton");
		b.lbButtonName = Lb("main_page_" + key + "_label", t, caption);
		b.leftArrow = Sp("main_page_" + key + "_left", t, "arrow").gameObject;
		b.rightArrow = Sp("main_page_" + key + "_right", t, "arrow").gameObject;
		b.outlineblueFont = blue;
		b.outlineyellowFont = yellow;
		// For tab 2 (x 0.5) this gives on at 0.5 by 0.548, left at 0.45 and right at 0.55, both at
		// height 0.5.
		b.onAnchor = new Vector2(x, 0.5481928f); b.leftAnchor = new Vector2(x - 0.05f, 0.5f); b.rightAnchor = new Vector2(x + 0.05f, 0.5f);
		// offStretch equals the stretch set above, so each tab starts at its off size.
		b.onStretch = new Vector2(0.2842324f, 0.9036145f); b.offStretch = new Vector2(0.1825726f, 0.8072289f);
		b.onPicAnchor = new Vector2(0.5f, 0.6f); b.offPicAnchor = new Vector2(0.5f, 0.5f);
		b.onPicStretch = new Vector2(1.2f, 1.2f); b.offPicStretch = Vector2.one;
		return t;
	}

	// A level list: its back button, and a clipped panel with a scroll view and spring holding the table that the list script fills.
	static T List<T>(GameObject panel, string key, out GameObject box) where T : Component
	{
		// Every list panel gets its own level_backbutton, so Find needs a prefix such as
		// challenge_panel/level_backbutton when more than one is active.
		Btn("level_backbutton", panel, "Back");
		// The box is a panel with a scroll view and a spring, and the list object with its UITable
		// is its child.
		box = Panel(key + "_scroll", panel, typeof(UIScrollView), typeof(SpringPanel));
		return C<T>(key + "_list", box, typeof(UITable));
	}

	static UIInput Field(string name, GameObject parent, GameObject receiver, string function)
	{
		UIInput i = C<UIInput>(name, parent);
		i.eventReceiver = receiver;
		i.functionName = function;
		return i;
	}

	static ButtonOnOff OnOff(string name, GameObject parent, string caption)
	{
		GameObject p = Btn(name, parent, caption, typeof(ButtonOnOff));
		// Btn already added ButtonOnOff, so it is fetched, not added again.
		ButtonOnOff b = p.GetComponent<ButtonOnOff>();
		// Each state has a label, a background and a button sprite, all direct children of the
		// button.
		b.labelOn = Lb(name + "_on", p, "ON").gameObject; b.bgOn = Sp(name + "_onbg", p).gameObject; b.btnOn = Sp(name + "_onbtn", p).gameObject;
		b.labelOff = Lb(name + "_off", p, "OFF").gameObject; b.bgOff = Sp(name + "_offbg", p).gameObject; b.btnOff = Sp(name + "_offbtn", p).gameObject;
		return b;
	}

	static GameObject ChallengeButton()
	{
		ChallengeMapButton b = MapButton<ChallengeMapButton>("challenge");
		// The picture, stars, locked background and lock label sit under challenge_show, while the
		// level number stays on the button itself.
		GameObject show = b.challengeShow = Go("challenge_show", b.gameObject);
		b.uiTexture = C<UITexture>("challenge_texture", show);
		b.lbLevelNum = Lb("challenge_num", b.gameObject);
		// These stars pass tween false, so they carry no stretch tween.
		b.goStar1 = BrickOutScene.Star("challenge_star1", show, false);
		b.goStar2 = BrickOutScene.Star("challenge_star2", show, false);
		b.goStar3 = BrickOutScene.Star("challenge_star3", show, false);
		b.imgBgLocked = Sp("challenge_bg_locked", show).gameObject;
		b.imgLock = Lb("challenge_lock", show, "locked").gameObject;
		return b.gameObject;
	}

	static T MapButton<T>(string name) where T : Component
	{
		// Built with no parent, as a prefab root with UIStretch and UIDragScrollView.
		GameObject go = Btn(name, null, null, typeof(UIStretch), typeof(UIDragScrollView));
		T b = go.AddComponent<T>();
		// Only the local and scan buttons get a texture here; ChallengeButton adds its own under
		// challenge_show.
		if (b is LocalMapButton l) l.uiTexture = C<UITexture>(name + "_texture", go);
		if (b is ScanMapButton s) s.uiTexture = C<UITexture>(name + "_texture", go);
		return b;
	}

	static GameObject SpecialRow()
	{
		// The offer row prefab, built under its asset name shop_group_003, with NGUIClick and
		// UIDragScrollView on its root.
		SpecialButton b = C<SpecialButton>("shop_group_003", null, typeof(NGUIClick), typeof(UIDragScrollView));
		GameObject g = b.gameObject;
		b.lbName = Lb("special_row_name", g); b.lbDescription = Lb("special_row_description", g); b.lbTime = Lb("special_row_time", g);
		b.lbOff = Lb("special_row_off", g); b.lbGemPrice = Lb("special_row_gemprice", g); b.lbDollar = Lb("special_row_dollar", g);
		b.gemIcon = Sp("special_row_gem", g); b.rewardIcon = Sp("special_row_icon", g);
		return g;
	}
}
