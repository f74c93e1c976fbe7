// The BrickOut scene: camera, board, paddle and deadline, and the in-level UI, as GameManager, ResultPage and their helpers bind them.
using UnityEngine;
using static Kit;

static class BrickOutScene
{
	public static void Register()
	{
		// Ties the scene name BrickOut to Build; GameHost.Start calls Register before its first
		// LoadLevel, so the name is known before any scene switch asks for it.
		Application.RegisterScene("BrickOut", Build);
	}

	static void Build()
	{
		// C finds a Camera on the new object or adds one, and the Animation component goes on that
		// same object.
		Camera cam = C<Camera>("MainCamera", null, typeof(Animation));
		cam.gameObject.tag = "MainCamera";
		cam.transform.eulerAngles = new Vector3(55, 0, 0);
		// Three TweenPosition components on the camera, one each for tween groups 0, 1 and 2; only
		// group 1 ping-pongs, and all start disabled, so none moves the camera until a script
		// enables it.
		for (int g = 0; g < 3; g++)
		{
			TweenPosition t = cam.gameObject.AddComponent<TweenPosition>();
			t.tweenGroup = g;
			t.duration = 0.1f;
			t.style = g == 1 ? UITweener.Style.PingPong : UITweener.Style.Once;
			t.enabled = false;
		}
		// GameManager gets the parent for the bricks and the ball prefab; Asset registers the
		// builder under host/ball and hands back the loaded object.
		GameManager gm = C<GameManager>("GameManager", null);
		gm.brickRoot = Go("Bricks", null);
		gm.ballObject = Asset("ball", Prefabs.Ball);
		Go("GameLoading", null, typeof(GameLoading));
		Go("GameProduceManager", null, typeof(GameProduceManager));
		GridMap grid = C<GridMap>("GridMap", null);
		grid.m_mapWidth = grid.m_mapHeight = 20;
		Prefabs.Solid("Operating", null, 0, new Vector3(0, 0, -19), new Vector3(1, 0.1f, 1));
		// The paddle sits on the same z line (-19) as the Operating slab, half a unit higher; its
		// collider becomes a trigger before Paddle is added.
		GameObject pd = Prefabs.Solid("Paddle", null, 10, new Vector3(0, 0.52f, -19), Vector3.one);
		pd.GetComponent<BoxCollider>().isTrigger = true;
		Paddle paddle = pd.AddComponent<Paddle>();
		Go("InputController1", null, typeof(InputController1));
		// The deadline is 40 wide and lies 9.5 units further along -z than the paddle's line
		// (-28.5 against -19), with a trigger collider like the paddle's.
		Prefabs.Solid("Deadline", null, 0, new Vector3(0, 0.5f, -28.5f), new Vector3(40, 4, 1)).AddComponent<Deadline>().GetComponent<BoxCollider>().isTrigger = true;
		MeshManager mm = C<MeshManager>("MeshManager", null);
		// Each set holds four MeshFilters on children named like brick_mesh0 to brick_mesh3; the
		// cube set is built with one, and only its first entry is kept.
		mm.brickMeshFilters = Meshes(mm, "brick", 4);
		mm.lowMeshFilters = Meshes(mm, "low", 4);
		mm.towerMeshFilters = Meshes(mm, "tower", 4);
		mm.baseMeshFilters = Meshes(mm, "base", 4);
		mm.planeMeshFilters = Meshes(mm, "plane", 4);
		mm.cubeMesh = Meshes(mm, "cube", 1)[0];

		GameObject root = Go("UIRoot", null);
		UICam(root);
		// The result page object r parents every result, pause, rate, reward and shop panel built
		// below, while the HUD parts that ResultPage also holds (level label, stars, end images)
		// hang straight under UIRoot.
		ResultPage rp = C<ResultPage>("result_page", root);
		GameObject r = rp.gameObject;
		rp.mainCamera = cam;
		paddle.resultPage = rp;
		rp.lbLevel = Lb("game_level", root);
		rp.gameStars = Go("game_stars", root);
		// HUD stars pass tween false: a plain star sprite with a * caption and no stretch tween.
		rp.gameStar1 = Star("game_star1", rp.gameStars, false);
		rp.gameStar2 = Star("game_star2", rp.gameStars, false);
		rp.gameStar3 = Star("game_star3", rp.gameStars, false);
		// This button is held in no field here, so it is reached only by its name and its
		// NGUIClick.
		Btn("main_page_backbutton_game", root, "Pause");
		Btn("main_page_addbutton", root, "+");
		rp.imgEnd = Sp("game_end", root).gameObject;
		rp.imgLossRed = Sp("game_loss_red", root).gameObject;
		// The skill object holds the skill button and the gauge; the gauge's sprite is a child of
		// the gauge, named skill_gauge_sprite but drawing the sprite skill_gauge.
		SkillManager sm = C<SkillManager>("skill", root);
		Btn("skill_btn", sm.gameObject, "Skill");
		sm.circleProgress = C<CircleProgressBar>("skill_gauge", sm.gameObject);
		sm.circleProgress.sprite = Sp("skill_gauge_sprite", sm.circleProgress.gameObject, "skill_gauge");
		// A prefab built with no parent that carries its own UIAnchor and TweenAnchor, registered
		// as host/skill_point.
		sm.skillPointGo = Asset("skill_point", () => Sp("skill_point", null, "jinengdian4", typeof(UIAnchor), typeof(TweenAnchor)).gameObject);
		GemLoot gl = C<GemLoot>("gem_loot", root);
		gl.lbNum = Lb("gem_loot_num", gl.gameObject);
		gl.lbLoot = Lb("gem_loot_label", gl.gameObject, "AVAILABLE LOOT");
		LossBall lb = C<LossBall>("loss_ball", root, typeof(UIAnchor));
		lb.lossRed = Sp("loss_ball_red", lb.gameObject).gameObject;
		lb.ballPic = Sp("loss_ball_pic", lb.gameObject);
		Lb("loss_ball_label", lb.gameObject, "-1");
		Lb("speed_up_label", Go("speed_up", root, typeof(UIAnchor), typeof(SpeedUp)), "SPEED UP");
		TouchArrow ta = C<TouchArrow>("TouchArrow", root);
		ta.resultPage = rp;
		ta.mainCamera = cam;
		// One game_arrow object is shared: TouchArrow and ResultPage both hold it.
		ta.gameArrow = rp.gameArrow = Go("game_arrow", root);
		Sp("game_arrow_sprite", ta.gameArrow, "arrow", typeof(UIAnchor));
		TutorialGame tg = C<TutorialGame>("tutorial_game", root);
		tg.goFinger = Lb("tutorial_game_finger", tg.gameObject, "(finger on the arrow)").gameObject;
		tg.goSkill = Lb("tutorial_game_skill", tg.gameObject, "(tap the skill)").gameObject;

		rp.panelBg = Sp("result_bg", r).gameObject;
		GameObject p = rp.panelSuccess = Panel("result_success", r);
		// Result stars keep the default tween, so each gets a disabled stretch tween from twice
		// its size down to normal.
		rp.goStar1 = Star("result_star1", p);
		rp.goStar2 = Star("result_star2", p);
		rp.goStar3 = Star("result_star3", p);
		rp.DamageLabel = Lb("result_damage", p);
		rp.GainLabel = Lb("result_gain", p);
		// Button names recur across panels (result_returnbutton is in four of them); GameHost.Find
		// accepts a path end such as result_success/result_returnbutton when more than one is
		// active.
		Buttons(p, "result_returnbutton", "Home", "result_restartbutton", "Restart", "result_nextbutton", "Next");
		p = rp.panelSuccessLocal = Panel("result_success_local", r);
		Buttons(p, "result_returnbutton", "Home", "result_restartbutton", "Restart");
		p = rp.panelFail = Panel("result_fail", r);
		rp.lbFailDamage = Lb("fail_damage", p);
		rp.lbFailGain = Lb("fail_gain", p);
		rp.lbAvailable = Lb("fail_available", p);
		rp.ballIcon = Sp("fail_ball", p);
		Buttons(p, "fail_returnbutton", "Home", "result_fail_continue_gem", "Continue");
		// transform.Find looks up the continue button that Buttons made on the line above, so this
		// must come after it; the price label goes inside that button.
		rp.ballPrice = Lb("fail_ball_price", p.transform.Find("result_fail_continue_gem").gameObject);
		p = rp.panelFailLocal = Panel("result_fail_local", r);
		rp.ballIcon_local = Sp("fail_local_ball", p);
		Buttons(p, "fail_returnbutton", "Home", "result_fail_continue_gem", "Continue");
		// Same lookup as for result_fail: the button must already exist under this panel.
		rp.ballPriceLocal = Lb("fail_local_ball_price", p.transform.Find("result_fail_continue_gem").gameObject);
		p = rp.panelPause = Panel("pause_panel", r);
		Buttons(p, "result_resume_pause", "Resume", "result_returnbutton", "Home");
		p = rp.panelPauseChallenge = Panel("pause_challenge_panel", r);
		rp.pauseStar1 = Star("pause_star1", p, false);
		rp.pauseStar2 = Star("pause_star2", p, false);
		rp.pauseStar3 = Star("pause_star3", p, false);
		rp.pauseDamage = Lb("pause_damage", p);
		rp.pauseGain = Lb("pause_gain", p);
		Buttons(p, "pause_challenge_resume", "Resume", "result_returnbutton", "Home");
		// panelRate is assigned inside the call, so Buttons puts both buttons in the new panel.
		Buttons(rp.panelRate = Panel("rate_panel", r), "rate_panel_btn_rate", "Rate", "rate_panel_btn_later", "Later");
		rp.panelReward = Panel("reward_panel", r);
		// UpdateSpecial must be on the shop panel before ShopList runs, because ShopList stores
		// the list in that component.
		rp.panelShop = Panel("shop_panel", r, typeof(UpdateSpecial));
		// ShopList loads the offer row registered under host/shop_group_003 by MainScene.Build;
		// the list's parent is the shop_scroll box that got the SpringPanel, which is disabled
		// here, whereas the Main scene's shop leaves its spring enabled.
		ShopList(rp.panelShop, typeof(SpringPanel)).transform.parent.GetComponent<SpringPanel>().enabled = false;
	}

	static MeshFilter[] Meshes(MeshManager mm, string key, int n)
	{
		MeshFilter[] a = new MeshFilter[n];
		// Each filter gets its own new empty Mesh as sharedMesh, so no two filters in a set share
		// a mesh.
		for (int i = 0; i < n; i++) (a[i] = C<MeshFilter>(key + "_mesh" + i, mm.gameObject)).sharedMesh = new Mesh();
		return a;
	}

	// A star, captioned so that `show` lists it; a result star is stretched in by its tween when shown.
	internal static GameObject Star(string name, GameObject parent, bool tween = true)
	{
		// The sprite name is always star; the * label is what gives the star a line in show, which
		// prints labels but not plain sprites.
		GameObject go = Sp(name, parent, "star").gameObject;
		Lb(name + "_label", go, "*");
		if (!tween) return go;
		// relativeSize starts at 1 by 1, the tween's end value, so a star whose tween never runs
		// still has normal size; show does not print it as a bar, since its sprite is star, not
		// bar.
		go.AddComponent<UIStretch>().relativeSize = Vector2.one;
		TweenStretchRelative t = go.AddComponent<TweenStretchRelative>();
		t.from = Vector2.one * 2;
		t.to = Vector2.one;
		t.duration = 0.3f;
		t.enabled = false;
		return go;
	}

	// Buttons with captions: name, caption, name, caption, ...
	static void Buttons(GameObject parent, params string[] a)
	{
		// Entries are read two at a time; an odd count makes the last a[i + 1] throw
		// IndexOutOfRangeException.
		for (int i = 0; i < a.Length; i += 2) Btn(a[i], parent, a[i + 1]);
	}
}
