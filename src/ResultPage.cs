/*
 * End-of-round and pause overlay for the brick game scene: it shows success, fail and pause
 * panels, merges earned stars into the stored challenge record, unlocks the next challenge once
 * any star is earned, and maps clicked button names to resume, retry, gem continue, a rate prompt
 * or scene loads. The scene parameter's LevelParam picks the mode: LocalMap and ScanMap hide the
 * star HUD and use the local panels, while ChallengeMap loads the current and next levels in
 * Start. The isPause and isFail flags feed IsPageShow and are cleared 0.2 s after their panels
 * close.
 */
using UnityEngine;
using jalriNor.Unity.Scenes;
using jalriNor.Cs;
using jalriNor.UI;
using jalriNor.Unity;
using jalriNor.Excel;

public class ResultPage : MonoBehaviour {

	private int star_num = 0;
	private float total_damage=0;
	private int gain_num=0;
	public UILabel DamageLabel;
	public UILabel GainLabel;

	public GameObject panelBg;
	public GameObject panelSuccess;
	public GameObject panelFail;
	public GameObject panelPause;
	public GameObject panelFailLocal;
	public GameObject panelSuccessLocal;
	public GameObject panelRate;
	public GameObject panelPauseChallenge;
	public GameObject panelShop;
	public GameObject panelReward;

	public UILabel lbFailDamage;
	public UILabel lbFailGain;
	public UILabel lbAvailable;

	/// <summary>
	/// Stars on the success panel, revealed one after another by ShowSuccess.
	/// </summary>
	public GameObject goStar1;
	public GameObject goStar2;
	public GameObject goStar3;

	public UISprite ballIcon;
	public UISprite ballIcon_local;

	/// <summary>
	/// Labels and stars on the challenge pause panel, filled by ShowChallengePause.
	/// </summary>
	public UILabel pauseDamage;
	public UILabel pauseGain;
	public GameObject pauseStar1;
	public GameObject pauseStar2;
	public GameObject pauseStar3;

	/// <summary>
	/// Gem cost to continue after a fail, in the challenge and local fail panels.
	/// </summary>
	public UILabel ballPrice;
	public UILabel ballPriceLocal;

	/// <summary>
	/// In-game star HUD kept in step with GameManager by UpdateStar.
	/// </summary>
	public GameObject gameStar1;
	public GameObject gameStar2;
	public GameObject gameStar3;
	public GameObject gameStars;

	public UILabel lbLevel;	

	public GameObject imgEnd;

	public Camera mainCamera;

	public GameObject gameArrow;
	public GameObject imgLossRed;

	void Start () {
		// Both subscriptions are removed again in OnDestroy.
		SingletonScript<UIActionHandler>.Instance.onHandleAction += OnHandleAction;
		EventManager.Instance.Register<string>(UpdateStar);
		SingletonScript<SoundManager>.Instance.PlayMusic(SoundURL.BGM_GAME);
		ballIcon.spriteName = BallUtils.GetCurBallIcon();
		ballIcon_local.spriteName = BallUtils.GetCurBallIcon();
		// nextLevel is still null at this call, because it is only read further down, so this
		// first call never unlocks a level.
		UpdateStar("UpdateStar");
		MySceneParam sceneParam = SceneManager.Instance.GetSceneParam(SceneManager.Instance.GetCurrentSceneName())  as MySceneParam;
		if(sceneParam.LevelParam.Equals("LocalMap") || sceneParam.LevelParam.Equals("ScanMap")){
			gameStars.SetActiveRecursively(false);
		}
		if(sceneParam.LevelParam.Equals("ChallengeMap")){
			curLevel = sceneParam.Obj as ChallengeInfo;
			// first_start is saved as false at once, so only the first start of a level is logged
			// as a first start and every later start is logged as a retry.
			if(curLevel.first_start){
				curLevel.first_start = false;
				GameController.GetInstance().GlobalModel.model.InsertOrUpdate<ChallengeInfo>(curLevel);
				Singleton<FlurryLogger>.Instance.Mission_First_Start(curLevel.id);
			}else{
				Singleton<FlurryLogger>.Instance.Mission_Retry_Start(curLevel.id);
			}
			lbLevel.text = "LEVEL "+curLevel.id_order;

			nextLevel = GameController.GetInstance().GlobalModel.GetNextLevel(curLevel);
		}
		// Gem labels turn yellow when the double gem flag is set.
		if(Singleton<GameContext>.Instance.double_gem){
			GainLabel.color = Color.yellow;
			pauseGain.color = Color.yellow;
			lbFailGain.color = Color.yellow;
		}
		InitPanel();
	}

	/// <summary>
	/// Hides every overlay so the round starts with no panel showing; gameStars keeps whatever
	/// Start set.
	/// </summary>
	private void InitPanel(){
		panelBg.SetActiveRecursively(false);
		panelFail.SetActiveRecursively(false);
		panelFailLocal.SetActiveRecursively(false);
		panelPauseChallenge.SetActiveRecursively(false);
		panelPause.SetActiveRecursively(false);
		panelRate.SetActiveRecursively(false);
		panelReward.SetActiveRecursively(false);
		panelShop.SetActiveRecursively(false);
		panelSuccess.SetActiveRecursively(false);
		panelSuccessLocal.SetActiveRecursively(false);
		imgEnd.SetActiveRecursively(false);
		gameArrow.SetActiveRecursively(false);
		imgLossRed.SetActiveRecursively(false);
	}

	void OnDestroy(){
		// Skips unsubscribing when the handler instance is missing or already destroyed.
		if (SingletonScript<UIActionHandler>.Instance) {
						SingletonScript<UIActionHandler>.Instance.onHandleAction -= OnHandleAction;
		}

		if(SingletonScript<SoundManager>.Instance){
			SingletonScript<SoundManager>.Instance.StopMusic(SoundURL.BGM_GAME);
		}

		EventManager.Instance.Unregister<string>(UpdateStar);

	}

	/// <summary>
	/// Only the "UpdateStar" string is handled, and local and scan maps are skipped. In a challenge
	/// it mirrors GameManager's three star flags on the HUD.
	/// </summary>
	private void UpdateStar(string str){
		if(str.Equals("UpdateStar")){
			MySceneParam sceneParam = SceneManager.Instance.GetSceneParam(SceneManager.Instance.GetCurrentSceneName())  as MySceneParam;
			if(sceneParam.LevelParam.Equals("LocalMap") || sceneParam.LevelParam.Equals("ScanMap")){
				return;
			}
			gameStar1.SetActiveRecursively(GameManager.GetInstance().star1);
			gameStar2.SetActiveRecursively(GameManager.GetInstance().star2);
			gameStar3.SetActiveRecursively(GameManager.GetInstance().star3);

			bool result = GameManager.GetInstance().star1 || GameManager.GetInstance().star2 || GameManager.GetInstance().star3;

			// Example: star1 is true and the next level is locked, so the next level is unlocked
			// and saved once; later calls find it unlocked and write nothing.
			if(result && nextLevel != null && nextLevel.is_locked){
				nextLevel.is_locked = false;
				GameController.GetInstance().GlobalModel.model.InsertOrUpdate<ChallengeInfo>(nextLevel);
			}

		}

	}
	
	void Update () {
		// Home pauses only during play; Escape is swallowed while the tutorial shows, closes a
		// fullscreen ad if one is up, and otherwise acts as back.
		if (Input.GetKeyUp(KeyCode.Home)) {
			if(GameManager.GetInstance().IsPlaying()){
				GameManager.GetInstance().OnPause();
			}
		}

		if(Input.GetKeyUp(KeyCode.Escape)){
			if(SingletonScript<TutorialGame>.Instance.IsShowing()){
				return;
			}

			if(DoodlePlatform.IsFullScreenSmallIsShowing()){
				DoodlePlatform.HideAds();
				return;
			}
			ClickBack();
		}
	}

	/// <summary>
	/// Back steps in priority order: IsXiaoY leaves for MainTorteNia; an open shop, reward or rate
	/// panel is closed, one per press; then playing pauses, paused resumes, and after the round it
	/// returns home.
	/// </summary>
	private void ClickBack(){
		if(SysInfoManager.IsXiaoY()){
			ReturnXiaoY();
			return;
		}

		if(panelShop.active){
			panelShop.SetActiveRecursively(false);
			return;

		}

		if(panelReward.active){
			panelReward.SetActiveRecursively(false);
			return;
		}

		if(panelRate.active){
			panelRate.SetActiveRecursively(false);
			// Closing the rate panel also carries out the action stored in type, for example
			// "NextLevel" loads the next challenge.
			if(type.Equals("ReturnHome")){
				returnHome();
			}else if(type.Equals("NextLevel")){
				NextLevel();
			}else if(type.Equals("ReturnHomeProduce")){
				returnHomeProduce();
			}
			return ;
		}

		if(GameManager.GetInstance().IsPlaying()){
			GameManager.GetInstance().OnPause();

		}else if(GameManager.GetInstance().IsPause()){
			hide();
			GameManager.GetInstance().OnContinue();
			
		}else{
			type = "ReturnHome";

			// After a success, and only while showrate is set, the rate panel is shown once before
			// leaving; showrate is then cleared so it is not shown again.
			if(Singleton<GameContext>.Instance.showrate && isSuccess){
				Time.timeScale = 1;
				panelSuccess.SetActiveRecursively(false);
				panelSuccessLocal.SetActiveRecursively(false);
				panelRate.SetActiveRecursively(true);
				Singleton<GameContext>.Instance.showrate = false;
			}else
				returnHome();
		}
	}

	private bool OnHandleAction (UIAction uiAction, string actionValue, UIEvent uiEvent) {
		// Dispatch uses the clicked object's name, not the action or its value; unknown names do
		// nothing, and the method always returns true.
		switch(uiEvent.gameObject.name){
			//game button 
			case "main_page_backbutton_game":{
				ClickBack();
				break;
			}

			case "main_page_addbutton":{
				break;
			}

			//success end
			case "result_returnbutton":{
				// type records where to go once the rate panel is dismissed.
				type = "ReturnHome";

				if(Singleton<GameContext>.Instance.showrate && isSuccess){
					Time.timeScale = 1;
					panelSuccess.SetActiveRecursively(false);
					panelSuccessLocal.SetActiveRecursively(false);
					panelPause.SetActiveRecursively(false);
					panelRate.SetActiveRecursively(true);
					Singleton<GameContext>.Instance.showrate = false;
				}else
					returnHome();

				break;
			}

			//gem fail return
			case "fail_returnbutton":{
				// isSuccess is only set by ShowSuccess, so after a fail this normally goes
				// straight to returnHomeProduce.
				type = "ReturnHomeProduce";

				if(Singleton<GameContext>.Instance.showrate && isSuccess){
					Time.timeScale = 1;
					panelSuccess.SetActiveRecursively(false);
					panelSuccessLocal.SetActiveRecursively(false);
					panelPause.SetActiveRecursively(false);
					panelRate.SetActiveRecursively(true);
					Singleton<GameContext>.Instance.showrate = false;
				}else
					returnHomeProduce();
				break;
			}

			//success restart
			case "result_restartbutton":{
				// Reloads BrickOut without setting a new scene parameter.
				SingletonScript<LoadingPanel>.Instance.ShowLoading("BrickOut", 0.5f, 1f, false);
				break;
			}

			//success next
			case "result_nextbutton":{
				type = "NextLevel";

				if(Singleton<GameContext>.Instance.showrate && isSuccess){
					panelSuccess.SetActiveRecursively(false);
					panelSuccessLocal.SetActiveRecursively(false);

					panelRate.SetActiveRecursively(true);
					Singleton<GameContext>.Instance.showrate = false;
				}else
					NextLevel();

				break;
			}

			//pause resume
			case "result_resume_pause":{
				hide();
				GameManager.GetInstance().OnContinue();
				break;
			}

			//pause challenge resume
			case "pause_challenge_resume":{
				hide();
				GameManager.GetInstance().OnContinue();
				break;
			}

			//gem fail continue
			case "result_fail_continue_gem":{
				// Continuing costs three times the current ball's price_count, except on challenge
				// levels with id_order 1 or 2, which are free. Example: price_count 5 charges 15
				// gems; with fewer gems the shop opens and the fail panel stays up.
				if(curLevel==null || curLevel.id_order>2){
					ItemInfo ballItem = GameController.GetInstance().GlobalModel.GetItemInfo(BallUtils.GetCurBallId());
					if(!DataMamager.Instance.IsGemEnough(ballItem.price_count*3)){
						panelShop.SetActiveRecursively(true);
						panelShop.GetComponent<UpdateSpecial>().UpdateUI();
						break;
					}
					DataMamager.Instance.AddGem(-ballItem.price_count*3);
					Singleton<FlurryLogger>.Instance.Gem_Spent("AddBall",(ballItem.price_count*3).ToString());
				}

				hide();
				// Adds the ball before ContinueGame so the resumed round has one to play.
				DataMamager.Instance.AddCurBall(1);
				GameManager.GetInstance().ContinueGame();
				// isFail is cleared after a short delay, not at once, so IsPageShow stays true
				// for a moment after the panel closes.
				SingletonScript<Handler>.Instance.HandleDelay( ()=>{
					isFail = false;
				},0.2f,true);
				break;
			}

			case "skill_btn":{
				GameManager gm = GameManager.GetInstance();
				SkillManager sm = SkillManager.GetInstance();
				// A skill only triggers after a ball has been fired; the tutorial, if showing, is
				// closed and time is restored to normal speed.
				if(sm != null && gm != null && gm.HasFiredBalls())
				{
					sm.TriggerSkill();
				}

				if(SingletonScript<TutorialGame>.Instance.gameObject.active){
					Time.timeScale = 1;
					SingletonScript<TutorialGame>.Instance.Close();
				}
	
				break;
			}
			case "rate_panel_btn_rate":{
				DoodlePlatform.Rate("com.meldevan.arkanoid");
				break;
			}
			case "rate_panel_btn_later":{
				panelRate.SetActiveRecursively(false);
				if(type.Equals("ReturnHome")){
					returnHome();
				}else if(type.Equals("NextLevel")){
					NextLevel();
				}
				break;
			}

		}
		return true;
	}

	private void init(){

	}

	public void ShowSuccess(bool star1, bool star2, bool star3, float damage, int gain){
		isSuccess = true;
		imgEnd.SetActiveRecursively(false);
		// Damage is clamped to 0–100 and shown truncated, so 120.7 shows 100% and 37.9 shows 37%.
		if (damage < 0) {
			damage = 0;		
		}
		if (damage > 100) {
			damage = 100;		
		}

		DoodlePlatform.ShowFeatureviewRect(11);
		// The round's ball is used up on success.
		DataMamager.Instance.AddCurBall(-1);

		// Ads show only when no rate prompt is pending.
		if(!Singleton<GameContext>.Instance.showrate)
			DoodlePlatform.ShowAds();


		panelBg.SetActiveRecursively(true);

		MySceneParam sceneParam = SceneManager.Instance.GetSceneParam(SceneManager.Instance.GetCurrentSceneName())  as MySceneParam;
		// Local and scan maps stop here, with no stars, labels or challenge record.
		if(sceneParam.LevelParam.Equals("LocalMap") || sceneParam.LevelParam.Equals("ScanMap")){
			panelSuccessLocal.SetActiveRecursively(true);
			return;
		}

		panelSuccess.SetActiveRecursively(true);

		// Each earned star is hidden first, then revealed at 0.5, 1.0 and 1.5 s with its tween
		// restarted and an effect played.
		if (star1) {
			goStar1.SetActiveRecursively(false);
			SingletonScript<Handler>.Instance.HandleDelay(delegate() {
				goStar1.SetActiveRecursively(true);
				TweenStretchRelative _t = goStar1.GetComponent<TweenStretchRelative>();
				_t.ResetToBeginning();
				_t.enabled = true;
				SingletonScript<EffectManager>.Instance.Play("jiesuan-xin", new Vector3(0f, 3f,-5f), Vector3.zero);
			}, 0.5f, true);

		} else {
			goStar1.SetActiveRecursively(false);
		}
		if (star2) {
			goStar2.SetActiveRecursively(false);
			SingletonScript<Handler>.Instance.HandleDelay(delegate() {
				goStar2.SetActiveRecursively(true);
				TweenStretchRelative _t = goStar2.GetComponent<TweenStretchRelative>();
				_t.ResetToBeginning();
				_t.enabled = true;
				SingletonScript<EffectManager>.Instance.Play("jiesuan-xin", new Vector3(-4.5f,3f,-6), Vector3.zero);
			}, 1.0f, true);

		} else {
			goStar2.SetActiveRecursively(false);
		}
		if (star3) {
			goStar3.SetActiveRecursively(false);
			SingletonScript<Handler>.Instance.HandleDelay(delegate() {
				goStar3.SetActiveRecursively(true);				
				TweenStretchRelative _t = goStar3.GetComponent<TweenStretchRelative>();
				_t.ResetToBeginning();
				_t.enabled = true;
				SingletonScript<EffectManager>.Instance.Play("jiesuan-xin", new Vector3(4.5f,3f,-6), Vector3.zero);
			}, 1.5f, true);
			
		} else {
			goStar3.SetActiveRecursively(false);
		}

		DamageLabel.text = "TOTAL DAMAGE:"+ (int)damage+"%";
		GainLabel.text = gain.ToString();

		// Stars are OR-merged, so a star earned on an earlier run stays earned.
		ChallengeInfo curChallenge = sceneParam.Obj as ChallengeInfo;
		curChallenge.star1_get = curChallenge.star1_get || star1;
		curChallenge.star2_get = curChallenge.star2_get || star2;
		curChallenge.star3_get = curChallenge.star3_get || star3;

		GameController.GetInstance().GlobalModel.model.InsertOrUpdate<ChallengeInfo>(curChallenge);

		// Passing 50 total stars starts the special gem sale.
		if(GameController.GetInstance().GlobalModel.GetCurStarNum()>50){
			DataMamager.Instance.StartSpecial("gem_special_sale");
		}

		// first_complete is cleared and saved, so only the first completion is logged as first.
		if(curChallenge.first_complete){
			curChallenge.first_complete = false;
			GameController.GetInstance().GlobalModel.model.InsertOrUpdate<ChallengeInfo>(curChallenge);
			Singleton<FlurryLogger>.Instance.Mission_First_Complete(curChallenge.id);
		}else{
			Singleton<FlurryLogger>.Instance.Mission_Retry_Complete(curChallenge.id);
		}
	}

	public void ShowFail(float damage, int gain, int available){
		isFail = true;
		imgEnd.SetActiveRecursively(false);

		ItemInfo ballItem = GameController.GetInstance().GlobalModel.GetItemInfo(BallUtils.GetCurBallId());
		// The fail panel shows "FREE" for challenge levels 1 and 2, matching the rule in the gem
		// continue case; the local panel always shows the price.
		if(curLevel!=null && curLevel.id_order<=2){
			ballPrice.text = "FREE";
		}else{
			ballPrice.text = (ballItem.price_count*3).ToString();
		}

		ballPriceLocal.text = (ballItem.price_count*3).ToString();


		panelBg.SetActiveRecursively(true);

		DoodlePlatform.ShowFeatureviewRect(11);

		// Ads show on odd-numbered fails in this scene: the 1st, 3rd, 5th and so on.
		failNum++;
		if(failNum%2==1){
			DoodlePlatform.ShowAds();
		}
		
		MySceneParam sceneParam = SceneManager.Instance.GetSceneParam(SceneManager.Instance.GetCurrentSceneName()) as MySceneParam;
		// Local and scan maps stop before the damage, gain and available labels are filled.
		if(sceneParam.LevelParam.Equals("LocalMap") || sceneParam.LevelParam.Equals("ScanMap")){
			panelFailLocal.SetActiveRecursively(true);
			return;
		}
		
		panelFail.SetActiveRecursively(true);
		
		lbFailDamage.text = "TOTAL DAMAGE:"+ (int)damage+"%";
		lbFailGain.text = gain.ToString();
		lbAvailable.text = available.ToString();

	}

	/// <summary>
	/// Stars earned so far are merged and saved even while paused, so quitting from pause keeps
	/// them.
	/// </summary>
	public void ShowChallengePause(bool star1, bool star2, bool star3, float damage, int gain){
		isPause = true;
		imgEnd.SetActiveRecursively(false);

		panelBg.SetActiveRecursively(true);

		panelPauseChallenge.SetActiveRecursively(true);
		pauseStar1.SetActiveRecursively(star1);
		pauseStar2.SetActiveRecursively(star2);
		pauseStar3.SetActiveRecursively(star3);		
		
		pauseDamage.text = "TOTAL DAMAGE:"+ (int)damage+"%";
		pauseGain.text = gain.ToString();
		
		MySceneParam sceneParam = SceneManager.Instance.GetSceneParam(SceneManager.Instance.GetCurrentSceneName()) as MySceneParam;
		ChallengeInfo curChallenge = sceneParam.Obj as ChallengeInfo;
		curChallenge.star1_get = curChallenge.star1_get || star1;
		curChallenge.star2_get = curChallenge.star2_get || star2;
		curChallenge.star3_get = curChallenge.star3_get || star3;
		
		GameController.GetInstance().GlobalModel.model.InsertOrUpdate<ChallengeInfo>(curChallenge);

		DoodlePlatform.ShowFeatureviewRect(11);
	}

	public void ShowPause(){
		imgEnd.SetActiveRecursively(false);
		isPause = true;
		panelBg.SetActiveRecursively(true);
		panelPause.SetActiveRecursively(true);
		DoodlePlatform.ShowFeatureviewRect(11);
	}

	/// <summary>
	/// Closes the main overlays but not the local, rate, shop or reward panels; isPause stays true
	/// for 0.2 s so IsPageShow still reports a page during that delay.
	/// </summary>
	public void hide(){
		imgEnd.SetActiveRecursively(false);
		panelBg.SetActiveRecursively(false);
		panelSuccess.SetActiveRecursively(false);
		panelFail.SetActiveRecursively(false);
		panelPause.SetActiveRecursively(false);
		panelPauseChallenge.SetActiveRecursively(false);
		DoodlePlatform.HideFeatureview();
		
		SingletonScript<Handler>.Instance.HandleDelay( ()=>{
			isPause = false;
		},0.2f,true);
	}

	private void NextLevel(){
		if(nextLevel!=null){

			// Gives one ball if none are left, so the next level can start.
			if(BallUtils.GetCurBallCount() ==0 ){
				DataMamager.Instance.AddCurBall(1);
			}

			if(SysInfoManager.IsSysLevelHighOrMid){
				EffectManager.Instance.ReleaseAll("SkillPointItem");
			}
			
			// The next level becomes the BrickOut scene parameter before loading; with no next
			// level it returns home.
			SceneManager.Instance.SetSceneParam("BrickOut" , new MySceneParam("ChallengeMap", nextLevel));	
			SingletonScript<LoadingPanel>.Instance.ShowLoading("BrickOut", 0.5f, 1f, false);
		}else{
			MyDebuger.Debuger.Log("next level is null");
			returnHome();
		}

	}

	private void returnHome(){
		Time.timeScale = 1;
		// Leaving from pause after a ball was fired uses up that ball.
		if(isPause && GameManager.GetInstance().IsBallFired()){
			DataMamager.Instance.AddCurBall(-1);
		}
		MySceneParam sceneParam = SceneManager.Instance.GetSceneParam(SceneManager.Instance.GetCurrentSceneName()) as MySceneParam;
		if(sceneParam!=null){
			// Picks the Main scene's starting tab: LocalMap opens make_level, ChallengeMap opens
			// challenge and ScanMap opens scan_level; other values leave the parameter unchanged.
			switch(sceneParam.LevelParam){
				case "LocalMap":
					SceneManager.Instance.SetSceneParam("Main" , new MySceneParam("make_level"));
				break;
				case "ChallengeMap":
					SceneManager.Instance.SetSceneParam("Main" , new MySceneParam("challenge"));
					break;
				case "ScanMap":
					SceneManager.Instance.SetSceneParam("Main" , new MySceneParam("scan_level"));
					break;
				default:
					break;
			}
		}
		
		if(SysInfoManager.IsSysLevelHighOrMid){
			EffectManager.Instance.ReleaseAll("SkillPointItem");
		}

		SingletonScript<LoadingPanel>.Instance.ShowLoading("Main", 0.5f, 2f, false);
	}

	private void returnHomeProduce(){
		Time.timeScale = 1;
		// Always opens the produce tab, whatever the map mode.
		SceneManager.Instance.SetSceneParam("Main" , new MySceneParam("produce"));
		
		if(SysInfoManager.IsSysLevelHighOrMid){
			EffectManager.Instance.ReleaseAll("SkillPointItem");
		}

		SingletonScript<LoadingPanel>.Instance.ShowLoading("Main", 0.5f, 2f, false);
	}
	
	public bool IsPageShow(){
		return isPause || isFail;
	}

	public void ReturnXiaoY(){
		SingletonScript<LoadingPanel>.Instance.ShowLoading("MainTorteNia", 0.5f, 2f, false);
	}

	private bool isPause =false;
	private bool isFail= false;
	/// <summary>
	/// Pending destination after the rate panel: "ReturnHome", "NextLevel" or "ReturnHomeProduce".
	/// </summary>
	private string type;
	private bool isSuccess = false;

	private ChallengeInfo nextLevel;
	private ChallengeInfo curLevel;

	/// <summary>
	/// Fail count in this scene, used to show ads on every other fail.
	/// </summary>
	private int failNum = 0;

}
