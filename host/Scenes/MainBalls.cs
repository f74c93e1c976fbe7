// The Main scene's ball tab: five ball buttons with their build rows, four skill buttons, and the tutorial's free ball.
using UnityEngine;
using static Kit;

static class MainBalls
{
	public static void Build(MainUIManager ui, Tutorial tu)
	{
		BallFactoryUI bf = ui.panelBall.GetComponent<BallFactoryUI>();
		// Sized for five balls and four skills; the loops below fill index i - 1, since levels and
		// skills are numbered from 1.
		bf.btnBalls = new BallButton[5]; bf.btnProduces = new BallProduce[5]; bf.btnSkills = new SkillSelectButton[4];
		// There are two lists: ball_list for the tab and a second UIList on the tutorial's goBall,
		// each passed to the buttons built under it.
		UIList list = C<UIList>("ball_list", ui.panelBall), tl = tu.goBall.AddComponent<UIList>();
		ProduceManager pm = C<ProduceManager>("ball_produce_manager", ui.gameObject);
		// This is the same array object as bf.btnProduces, assigned while still empty, so the rows
		// the loop stores are seen through both.
		pm.ballProduces = bf.btnProduces;
		for (int i = 1; i <= 5; i++)
		{
			bf.btnBalls[i - 1] = Ball(list.gameObject, bf, list, i);
			bf.btnProduces[i - 1] = Row(list.gameObject, bf, list, i);
		}
		// The tutorial gets its own copy of ball 1, which is kept in no array; only its row is
		// stored, as tutorialProduce. Its names repeat those in ball_list, so Find needs a prefix
		// such as tutorial_panel/ball_button_01.
		Ball(tu.goBall, bf, tl, 1);
		pm.tutorialProduce = Row(tu.goBall, bf, tl, 1);
		GameObject sl = Go("skill_list", ui.panelBall);
		for (int i = 1; i <= 4; i++) bf.btnSkills[i - 1] = Skill(sl, bf, "skill_0" + i);
	}

	// ball2_info sits two levels under the BallButton, as MainUIManager looks it up.
	static BallButton Ball(GameObject parent, BallFactoryUI bf, UIList list, int lv)
	{
		string id = "ball_0" + lv;
		BallButton b = C<BallButton>("ball_button_0" + lv, parent);
		GameObject g = b.gameObject;
		b.ballId = id; b.ballLevel = lv; b.ballFactory = bf; b.uiList = list;
		// Both states are children named by the ball id, for example ball_01, and both hold
		// ball2_ball and ball2_ball_num, so Find reaches those by name only while one of the two
		// is inactive.
		b.btnUnselect = Go(id, g);
		b.imgUnselect = Sp("ball2_xuan", b.btnUnselect, "xuan", typeof(NGUIClick));
		b.ballUnselect = Sp("ball2_ball", b.btnUnselect);
		b.btnSelect = Go(id, g);
		b.imgSelect = Sp("ball2_teshu", b.btnSelect, "teshu", typeof(NGUIClick));
		b.ballSelect = Sp("ball2_ball", b.btnSelect);
		Btn("ball2_info", b.btnSelect, "i");
		// Index 0 is the count in the unselected state, index 1 the count in the selected one.
		b.ballCounts = new[] { Lb("ball2_ball_num", b.btnUnselect), Lb("ball2_ball_num", b.btnSelect) };
		b.btnUnlock = Go("ball2_unlockpanel", g);
		b.unlockPrice = Lb("ball2_unlock_price", Btn("ball2_unlock", b.btnUnlock, "Unlock"));
		b.btnExtra = Go("ball2_extra", g);
		// The produce button also carries a UISprite, kept as imgProduce, with its price label
		// inside it.
		GameObject pb = Btn("ball2_producebutton", Go("ball2_producepanel", b.btnExtra), "Produce");
		b.imgProduce = pb.AddComponent<UISprite>();
		b.producePrice = Lb("ball2_produce_price", pb);
		Btn("ball2_usebutton", Go("ball2_usepanel", b.btnExtra), "Use");
		b.imgBg1 = Sp("ball2_bg1", g).gameObject; b.imgBg2 = Sp("ball2_bg2", g).gameObject;
		b.imgLock = Sp("ball2_lock", g);
		Lb("ball2_lock_label", b.imgLock.gameObject, "LOCKED");
		b.imgUsing = Lb("ball2_using", g, "USING").gameObject;
		return b;
	}

	static BallProduce Row(GameObject parent, BallFactoryUI bf, UIList list, int lv)
	{
		// Each row also carries UIWidthHeight and points at the same ball id, factory and list as
		// its ball button.
		BallProduce p = C<BallProduce>("ball_produce_0" + lv, parent, typeof(UIWidthHeight));
		p.ballId = "ball_0" + lv; p.ballFactory = bf; p.uiList = list;
		p.btnProducing = Btn("ball2_producing", p.gameObject);
		p.lbBallCount = Lb("ball2_produce_num", p.btnProducing); p.lbTimeLeft = Lb("ball2_time", p.btnProducing);
		p.btnFinish = Go("ball2_finish", p.gameObject);
		Btn("ball2_finish_button", p.btnFinish, "Finish now");
		Lb("ball2_num_gold", p.btnFinish);
		return p;
	}

	static SkillSelectButton Skill(GameObject parent, BallFactoryUI bf, string id)
	{
		// The id (skill_01 to skill_04) serves as both the object name and skillName.
		SkillSelectButton s = C<SkillSelectButton>(id, parent);
		GameObject g = s.gameObject;
		s.skillName = id; s.ballFactory = bf;
		// A null sprite makes Sp use the object's own name as the sprite name, here skill_unselect
		// and skill_select.
		s.unselectPic = Sp("skill_unselect", g, null, typeof(NGUIClick));
		s.selectPic = Sp("skill_select", g, null, typeof(NGUIClick));
		s.btnUse = Btn("skill_usebutton", g, "Use");
		s.btnUlock = Btn("skill_unlockbutton", g, "Unlock");
		s.unlockPrice = Lb("skill_unlock_price", s.btnUlock);
		s.imgLock = Lb("skill_lock", g, "LOCKED").gameObject;
		s.imgBg1 = Sp("skill_bg1", g).gameObject; s.imgBg2 = Sp("skill_bg2", g).gameObject; s.imgBg3 = Sp("skill_bg3", g).gameObject;
		s.imgInfo = Btn("skill_info", g, "i");
		s.lbUsing = Lb("skill_using", g, "USING").gameObject;
		s.imgUsing = Sp("skill_using_img", g).gameObject;
		return s;
	}
}
