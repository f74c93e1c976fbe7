/*
 * Tracks a skill-point gauge in the ball game and fires the player's chosen skill once the gauge
 * is full. Start builds the single current skill from the game context's skill name, sizes the
 * gauge from the scene parameter and fills it to three quarters. Update adds two points per second
 * of ball flight, and CatchPoint plays a flying point sprite. TriggerSkill spends the full gauge
 * and hands the effect to GameManager. SkillUpdate must be called with a time step to count down
 * time-limited skills and raise SkillEnded, which then drops all its subscribers.
 */
using UnityEngine;
using System;
using jalriNor.Excel;
using jalriNor.Cs;
using jalriNor.Unity;
using jalriNor.Unity.Scenes;

public class SkillManager : MonoBehaviour {

	public class SkillInfoEventArgs : EventArgs {
		public SkillManager.Skill skill {get; set;}
		public int CathedPoint {get; set;}
	}

	public class Skill {

		public SkillManager.SkillType Type {get; set;}
		public float value {get; set;}
		public float ttl {get; set;}
		public bool IsTimeLimited {get; set;}
		public int MaxSkillPoint {get; set;}
	}

	public enum SkillType {
		None,
		MultiBalls,
		Bomb,
		Smash,
		Flash
	}
	
	public event EventHandler<SkillInfoEventArgs> SkillStarted;
	public event EventHandler<SkillInfoEventArgs> SkillEnded;
	public event EventHandler<SkillInfoEventArgs> CatchSkillPoint;

	public Skill CurrentSkill = null;
	public float SkillCountDown = 0f;
	public CircleProgressBar circleProgress;

	private bool _effecting = false;
	private int skillPoint;
	private int maxSkillPoint;
	private float time = 0f;
	public GameObject skillPointGo;

	private static SkillManager _instance;

	private ChallengeInfo challengeInfo;

	/// <summary>
	/// Looks up the scene's SkillManager on the first call and caches it. If none exists, it logs
	/// an error and returns null.
	/// </summary>
	public static SkillManager GetInstance() {
		if(!_instance) {
			_instance = FindObjectOfType(typeof(SkillManager)) as SkillManager;
			if(!_instance)
				Debug.LogError("Get SkillManager instance failed!");
		}
		return _instance;
	}

	void Start() {
		SkillManager.Skill skill = new Skill();
		skill.Type = GetSkillType();
		skill.value = 2;
		skill.ttl = 5;
		skill.IsTimeLimited = false;
		skill.MaxSkillPoint = 10;
		
		CurrentSkill = skill;

		// "LocalMap" sets the maximum to 100. "ChallengeMap" takes it from the challenge info and
		// keeps that info for ShowSkill. Any other value keeps the default of 10.
		MySceneParam sceneParam = Singleton<SceneManager>.Instance.GetSceneParam(Singleton<SceneManager>.Instance.GetCurrentSceneName()) as MySceneParam;
		if(sceneParam != null) {
			switch(sceneParam.LevelParam) {
				case "LocalMap": {
					CurrentSkill.MaxSkillPoint = 100;
					break;
				}
				case "ChallengeMap": {
					challengeInfo = sceneParam.Obj as ChallengeInfo;
					CurrentSkill.MaxSkillPoint = challengeInfo.skill_point;
					break;
				}
				case "ScanMap": {
					break;
				}
			}
		}

		// This uses integer math, so a maximum of 10 starts at 7 (30 / 4) and 100 starts at 75.
		skillPoint = CurrentSkill.MaxSkillPoint * 3 / 4;
		maxSkillPoint = CurrentSkill.MaxSkillPoint;

		// Multiplying by 1f forces float division, so 7 of 10 shows as 0.7 rather than 0.
		circleProgress.SetPercent(skillPoint * 1f / maxSkillPoint);
		
		UISprite sprite = skillPointGo.GetComponent<UISprite>();
		
		// A skill name not listed here leaves the prefab's sprite unchanged.
		switch (SkillUtils.GetCurSkillName())
		{
			case "skill_01":
				sprite.spriteName = "jinengdian3";
				break;
			case "skill_02":
				sprite.spriteName = "jinengdian2";
				break;
			case "skill_03":
				sprite.spriteName = "jinengdian1";
				break;
			case "skill_04":
				sprite.spriteName = "jinengdian4";
				break;
		}
	}

	public void TriggerSkill() {
		if(CurrentSkill == null)
			return;
		if(skillPoint < maxSkillPoint) {
			MyDebuger.Debuger.Log("skillPoint is not enough!");
			return;
		}
		if (GameManager.GetInstance().IsBombBall || GameManager.GetInstance().IsSmashBall)
			return;
		// The gauge empties before the effect is dispatched, so the next trigger needs a full
		// refill.
		clearSkillPoint();
		SkillCountDown = CurrentSkill.ttl;
		_effecting = true;

		switch(CurrentSkill.Type) {
			case SkillManager.SkillType.None: {
				break;
			}
			case SkillManager.SkillType.MultiBalls: {
				GameManager manager = GameManager.GetInstance();
				if(manager != null) {
					manager.handleMultiBalls((int)CurrentSkill.value);
					// OnEffectEnded removes this subscription after it fires, so each activation
					// adds it only once.
					SkillEnded += manager.OnMultiBallsEnded;
					SingletonScript<SoundManager>.Instance.PlayEffect(SoundURL.SKILL_SPLIT, false);
				}
				break;
			}
			case SkillManager.SkillType.Bomb: {
				GameManager.GetInstance().BombBall();
				break;
			}
			case SkillManager.SkillType.Smash: {
				GameManager.GetInstance().SmashBall();
				break;
			}
			case SkillManager.SkillType.Flash: {
				GameManager.GetInstance().FlashBall();
				SingletonScript<SoundManager>.Instance.PlayEffect(SoundURL.SKILL_FLASH, false);
				break;
			}
		}
	}

	public void SkillUpdate(float dt) {
	
		if(!_effecting)
			return;

		// A skill that is not time-limited stays marked as effecting, and this method never raises
		// SkillEnded for it.
		if(!CurrentSkill.IsTimeLimited)
			return;

		SkillCountDown -= dt;

		if(SkillCountDown <= 0) {
			SkillInfoEventArgs args = new SkillInfoEventArgs();
			args.skill = CurrentSkill;
			OnEffectEnded(args);
			SkillCountDown = 0f;
			_effecting = false;
		}
	}

	protected virtual void OnEffectStarted(SkillInfoEventArgs e) {

	}

	/// <summary>
	/// The handler is copied and invoked, then every delegate in it is unsubscribed, so subscribers
	/// hear one end per activation.
	/// </summary>
	protected virtual void OnEffectEnded(SkillInfoEventArgs e) {
		EventHandler<SkillInfoEventArgs> handler = SkillEnded;

		if(handler != null) {
			handler(this, e);
			foreach(Delegate del in handler.GetInvocationList ()) {
				SkillEnded -= (del as EventHandler<SkillInfoEventArgs>);
			}
		}
	}

	public void OnCatchSkillPoint(int catchedPoint) {
		// The gauge has no cap and can rise past the maximum. The tutorial appears at most once,
		// because its flag is cleared.
		skillPoint += catchedPoint;
		circleProgress.SetPercent(skillPoint * 1f / maxSkillPoint);

		if(skillPoint >= maxSkillPoint) {
			if (SkillUtils.IsCurSkillUnlock() || ShowSkill()) {
				if (jalriNor.Cs.Singleton<GameContext>.Instance.showgametutorial) {
					jalriNor.Unity.SingletonScript<TutorialGame>.Instance.ShowTutorialSkill();
					jalriNor.Cs.Singleton<GameContext>.Instance.showgametutorial = false;
				}
			}
		}
	}

	private void clearSkillPoint() {
		skillPoint = 0;
		circleProgress.SetPercent(skillPoint * 1f / maxSkillPoint);
	}

	/// <summary>
	/// An unknown name maps to None, which TriggerSkill still accepts, spending the points with no
	/// effect.
	/// </summary>
	private SkillType GetSkillType()
	{
		switch (Singleton<GameContext>.Instance.skill_name)
		{
			case "skill_01":
				return SkillType.Bomb;
			case "skill_02":
				return SkillType.MultiBalls;
			case "skill_03":
				return SkillType.Smash;
			case "skill_04":
				return SkillType.Flash;
			default:
				return SkillType.None;
		}
	}

	void Update() {
		if(GameManager.GetInstance().IsPlaying() && GameManager.GetInstance().IsBallFlying()) {
			time += Time.deltaTime;
			if (time >= 1)
			{
				OnCatchSkillPoint(2);
				// Subtracting one keeps the fractional remainder, so 1.3 becomes 0.3 and the rate
				// holds at two points per flying second.
				time--;
			}
		}
	}

	/**
	 * 获得技能点
	 * **/
	public void CatchPoint(Vector3 pos) {
		GameObject skillGo = Instantiate(skillPointGo) as GameObject;
		if (skillGo)
		{
			skillGo.transform.parent = gameObject.transform;
			skillGo.transform.localScale = Vector3.one;
			skillGo.transform.localRotation = Quaternion.identity;
			skillGo.transform.localPosition = Vector3.zero;

			TweenAnchor skillTweenAnchor = skillGo.GetComponent<TweenAnchor>();
			// The ball's x, clamped to [-9, 9], maps to an anchor from 0 to 1. At x = 0 the anchor
			// is 0.5 and the duration is 0.2 + 0.6 × 0.5 = 0.5 s. The copy is destroyed 0.1 s
			// before the tween ends.
			float posX = Mathf.Clamp(pos.x, -9, 9);
			skillTweenAnchor.from = new Vector2((posX + 9) / 18, 0.22f);

			float duration = 0.2f + 0.6f * ((posX + 9) / 18);
			skillTweenAnchor.duration = duration;

			skillTweenAnchor.enabled = true;

			SingletonScript<Handler>.Instance.HandleDelay(() => {
				Destroy(skillGo);
			}
			, duration - 0.1f, true);
		}
	}

	public bool ShowSkill() {
		// This is true only in a challenge whose id_order is at most 2 on a system rated high or
		// mid.
		return challengeInfo != null && challengeInfo.id_order <= 2 && SysInfoManager.IsSysLevelHighOrMid;
	}
}
