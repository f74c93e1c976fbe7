/*
 * Keeps game-wide values in two stores: persistent PlayerPrefs entries read and written through
 * GetKvPref/SetKvPref, and in-memory dictionaries (one per value type) used through GetKv/SetKv.
 * The constructor seeds each persistent key on first run only, and the typed properties wrap those
 * keys with the same defaults. Every write in either store then calls three listener lists for
 * that key, in this order: typed, boxed-object and key-only. GetMethodInfo, GetMethodName and
 * GetValue work out a key's stored type by probing both stores and cache the answer per key. A
 * separate table maps keys to delegates that callers query with Ask.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using jalriNor.Cs;
using System.Reflection;

/// <summary>
/// 游戏环境上下文
/// 
/// 游戏全局信息上下文封装
/// 所有需要全局共有数据都放在该类
/// 
/// 可以理解为 ：C为类名， Needs属性，就是key属性 可以任意添加
/// 
/// </summary>
public class GameContext : jalriNor.Cs.Singleton<GameContext>
{
	// 以下为要存储的key
	// key的命名规则 : []里为类型 表示数据类型，[String],[Kv],[Int]等
	// [c_] 表示为常量数据
	// [s_] 表示配置存储引用 游戏数据，游戏中可能会用到的一些游戏数据的备份

	//设置
	public const string SETTING_MUSIC = "setting_music";
	public const string SETTING_SOUND = "setting_sound";
	public const string SETTING_NOTIFY = "setting_notify";

	//200信息
	public const string LASTLOGINTIME = "lastLoginTime";

	public const string DAILYCOUNT = "dailyCount";
	public const string ISFIRSTWEEK = "isFirstWeek";

	//货币
	public const string GEM_COUNT = "gem_count";
	/// <summary>
	/// The text of keys such as gem_count and ball_01_count equals the name of their property
	/// below, so GetMethodInfo's reflection lookup finds the property getter for them. Camel-case
	/// keys such as lastLoginTime do not match their lower-case properties, because GetProperty
	/// compares names case-sensitively by default.
	/// </summary>
	public const string BALL_01_COUNT = "ball_01_count";
	public const string BALL_02_COUNT = "ball_02_count";
	public const string BALL_03_COUNT = "ball_03_count";
	public const string BALL_04_COUNT = "ball_04_count";
	public const string BALL_05_COUNT = "ball_05_count";
	public const string BALL_LEVEL = "ball_level";
	public const string SKILL_NAME = "skill_name";

	//时蛋
	public const string CURSTARTCOUNT = "curStartCount";
	public const string MAXSTARTCOUNT = "maxStartCount";
	public const string LASTCOLLECTTIME = "lastCollectTime";

	//技能解锁
	public const string SKILL_01_UNLOCK = "skill_01_unlock";
	public const string SKILL_02_UNLOCK = "skill_02_unlock";
	public const string SKILL_03_UNLOCK = "skill_03_unlock";
	public const string SKILL_04_UNLOCK = "skill_04_unlock";

	//201自定义
	public const string AUTHOR_NAME = "author_name";
	public const string STAR_REWARD_NUM = "star_reward_num";

	//202
	public const string SHOWDAILYSKILL = "showDailySkill";
	public const string SHOWDAILYBUILDING = "showDailyBuilding";

	//203
	public const string TUTORIALSTEP = "tutorialStep";
	public const string SHOWGAMETUTORIAL = "showGameTutorial";

	//204
	public const string SHOWRATE = "showRate";

	//205
	public const string ADFREE = "adFree";

	//206
	public const string SHOWMOREGAME = "showMoreGame";

	//207
	public const string SHOWDAILY = "showDaily";
	public const string NOTIFICATION_TITLE_TIME_REWARD = "notification_title_time_reward";
	public const string NOTIFICATION_CONTENT_TIME_REWARD = "notification_content_time_reward";
	public const string NOTIFICATION_TITLE_DAILY_REWARD = "notification_title_daily_reward";
	public const string NOTIFICATION_CONTENT_DAILY_REWARD = "notification_content_daily_reward";
	public const string NOTIFICATION_TITLE_RECALL = "notification_title_recall";
	public const string NOTIFICATION_CONTENT_RECALL = "notification_content_recall";

	//211
	public const string DOUBLE_GEM = "double_gem";
	public const string SHOWREWARDNOTIFY = "showRewardNotify";
	public const string SHOWRECALLNOTIFY = "showRecallNotify";

	//212
	public const string SHOWSPECIAL = "showSpecial";

	//213
	public const string SHOWSPECIALBOX = "showSpecialBox";

	//214 分享文案
	public const string TXT_SHARE = "txt_share";
	public const string TXT_GETLEVEL = "txt_getlevel";

	//217 特殊礼包出现后凌晨4点再出现
	public const string LASTLOGINLOCALTIME = "lastLoginLocalTime";

	public const string LASTLEVEL = "lastLevel";

	//226 记录已经购买过的道具
	public const string BUY_ITEM = "buy_item";

	/// <summary>
	/// Maps a boxed key of any type to a Func delegate for Ask. The first delegate added for a key
	/// stays until RemoveAnwser drops it.
	/// </summary>
	protected Hashtable anwserFuncs = new Hashtable();
	/// <summary>
	/// Maps a Type to a Dictionary&lt;string, T&gt; for that T, so the same key text can hold
	/// separate in-memory values under int and under string.
	/// </summary>
	protected Hashtable kvDictTable = new Hashtable();

	/// <summary>
	/// A Hashtable because the list's element type depends on T. A key holds the list for one T at
	/// a time: GetListeners replaces it when asked with a different T.
	/// </summary>
	protected Hashtable kvListeners = new Hashtable();
	/// <summary>
	/// Called on every write to a key, whatever T the write used, with the old and new values boxed
	/// to object.
	/// </summary>
	protected Dictionary<string, List<Action<string, object, object, object[]>>> objListeners = new Dictionary<string, List<Action<string, object, object, object[]>>>();
	/// <summary>
	/// Receives only the key and the messages, not the values.
	/// </summary>
	protected Dictionary<string, List<Action<string, object[]>>> keyListeners = new Dictionary<string, List<Action<string, object[]>>> ();

	/// <summary>
	/// Caches for GetMethodName, GetMethodInfo and GetValue. Nothing removes entries, so once a
	/// key's type is resolved that answer stays even if the key is later stored under another type.
	/// </summary>
	protected Dictionary<string, string> methodNameDict = new Dictionary<string, string>();
	protected Dictionary<string, MethodInfo> methodInfoDict = new Dictionary<string, MethodInfo>();
	protected Dictionary<string, Func<string, IComparable>> methodDict = new Dictionary<string, Func<string, IComparable>>();
	

	/// <summary>
	/// Writes each persistent default only when PlayerPrefs lacks the key, so values saved in
	/// earlier runs survive. Each SetKvPref call still notifies listeners, but every listener list
	/// is empty while the singleton is being built.
	/// </summary>
	public GameContext()
	{
		//Kv初始化检查

		//初始化kv值


		//设置
		if (!ContainsKvPref(SETTING_MUSIC)) SetKvPref(SETTING_MUSIC,true);
		if (!ContainsKvPref(SETTING_SOUND)) SetKvPref(SETTING_SOUND,true);
		if (!ContainsKvPref(SETTING_NOTIFY)) SetKvPref(SETTING_NOTIFY,true);

		//200信息
		if(!ContainsKvPref(LASTLOGINTIME)) SetKvPref(LASTLOGINTIME,(long)0);

		//201
		if(!ContainsKvPref(DAILYCOUNT)) SetKvPref(DAILYCOUNT,0);
		if(!ContainsKvPref(ISFIRSTWEEK)) SetKvPref(ISFIRSTWEEK, true);

		//202
		if(!ContainsKvPref(GEM_COUNT)) SetKvPref(GEM_COUNT,50);
		// These seed values match the defaults in the getters below (gem_count 50, ball_01_count
		// 5), so a key read before seeding or after deletion yields the same first-run value.
		if(!ContainsKvPref(BALL_01_COUNT)) SetKvPref(BALL_01_COUNT,5);
		if(!ContainsKvPref(BALL_02_COUNT)) SetKvPref(BALL_02_COUNT,3);
		if(!ContainsKvPref(BALL_03_COUNT)) SetKvPref(BALL_03_COUNT,3);
		if(!ContainsKvPref(BALL_04_COUNT)) SetKvPref(BALL_04_COUNT,3);
		if(!ContainsKvPref(BALL_05_COUNT)) SetKvPref(BALL_05_COUNT,3);
		if(!ContainsKvPref(BALL_LEVEL)) SetKvPref(BALL_LEVEL,1);
		if(!ContainsKvPref(SKILL_NAME)) SetKvPref(SKILL_NAME,"skill_04");

		//203
		if(!ContainsKvPref(CURSTARTCOUNT)) SetKvPref(CURSTARTCOUNT,0);
		if(!ContainsKvPref(MAXSTARTCOUNT)) SetKvPref(MAXSTARTCOUNT,999);
		// The (long) cast selects the Int64 branch of SetKvPref, which stores the number as a
		// string. lastlogintime parses it back the same way.
		if(!ContainsKvPref(LASTCOLLECTTIME)) SetKvPref(LASTCOLLECTTIME,(long)0);

		//204
		if(!ContainsKvPref(SKILL_01_UNLOCK)) SetKvPref(SKILL_01_UNLOCK, false);
		if(!ContainsKvPref(SKILL_02_UNLOCK)) SetKvPref(SKILL_02_UNLOCK, false);
		if(!ContainsKvPref(SKILL_03_UNLOCK)) SetKvPref(SKILL_03_UNLOCK, false);
		if(!ContainsKvPref(SKILL_04_UNLOCK)) SetKvPref(SKILL_04_UNLOCK, false);

		//205
		if(!ContainsKvPref(AUTHOR_NAME)) SetKvPref(AUTHOR_NAME,"Author");
		if(!ContainsKvPref(STAR_REWARD_NUM)) SetKvPref(STAR_REWARD_NUM,0);

		//206
		if(!ContainsKvPref(SHOWDAILYSKILL)) SetKvPref(SHOWDAILYSKILL,false);
		if(!ContainsKvPref(SHOWDAILYBUILDING)) SetKvPref(SHOWDAILYBUILDING,false);

		//207
		if(!ContainsKvPref(TUTORIALSTEP)) SetKvPref(TUTORIALSTEP,1);
		if(!ContainsKvPref(SHOWGAMETUTORIAL)) SetKvPref(SHOWGAMETUTORIAL,true);

		//208
		if(!ContainsKvPref(SHOWRATE)) SetKvPref(SHOWRATE,true);

		//210
		if(!ContainsKvPref(ADFREE)) SetKvPref(ADFREE,(int)0);

		//211
		if(!ContainsKvPref(SHOWMOREGAME)) SetKvPref(SHOWMOREGAME,true);

		//215 第三套返回UI
		if(!ContainsKvPref(SHOWDAILY)) SetKvPref(SHOWDAILY,false);

		//216 200级
		if(!ContainsKvPref(NOTIFICATION_TITLE_TIME_REWARD)) SetKvPref(NOTIFICATION_TITLE_TIME_REWARD,"Challenge Time");
		if(!ContainsKvPref(NOTIFICATION_CONTENT_TIME_REWARD)) SetKvPref(NOTIFICATION_CONTENT_TIME_REWARD,"You've 5 free balls to collect!");
		if(!ContainsKvPref(NOTIFICATION_TITLE_DAILY_REWARD)) SetKvPref(NOTIFICATION_TITLE_DAILY_REWARD,"New Day New Gift");
		if(!ContainsKvPref(NOTIFICATION_CONTENT_DAILY_REWARD)) SetKvPref(NOTIFICATION_CONTENT_DAILY_REWARD,"Come back! New Reward is waiting for you.");
		if(!ContainsKvPref(NOTIFICATION_TITLE_RECALL)) SetKvPref(NOTIFICATION_TITLE_RECALL,"Fun Is Calling");
		if(!ContainsKvPref(NOTIFICATION_CONTENT_RECALL)) SetKvPref(NOTIFICATION_CONTENT_RECALL,"It's been a long time! Come back and play the interesting challenge.");

		//217
		if(!ContainsKvPref(DOUBLE_GEM)) SetKvPref(DOUBLE_GEM,false);
		if(!ContainsKvPref(SHOWREWARDNOTIFY)) SetKvPref(SHOWREWARDNOTIFY,false);
		if(!ContainsKvPref(SHOWRECALLNOTIFY)) SetKvPref(SHOWRECALLNOTIFY,false);

		//218
		if(!ContainsKvPref(SHOWSPECIAL)) SetKvPref(SHOWSPECIAL,false);
		//219
		if(!ContainsKvPref(SHOWSPECIALBOX)) SetKvPref(SHOWSPECIALBOX,false);

		//分享文案
		SetKv(TXT_SHARE,"It's a fun game.I made a level for U! #BallsVSBlocks https://play.google.com/store/apps/details?id=com.meldevan.arkanoid");
		// Unlike the calls above, these go to the in-memory store with no presence check. They are
		// rewritten every time the singleton is built and are not persisted.
		SetKv(TXT_GETLEVEL,"1. Get new Level on                 \nFacebook[CFCFCF]/[-]Twitter[CFCFCF]\r/[-]Instagram.\n2. Save the image.                  \n    3. Load the image.                      \n\n");

		//217 特殊礼包出现后凌晨4点再出现
		if(!ContainsKvPref(LASTLOGINLOCALTIME)) SetKvPref(LASTLOGINLOCALTIME,(long)0);

		if(!ContainsKvPref(LASTLEVEL)) SetKvPref(LASTLEVEL,1);

		//226 记录已经购买过的道具
		if(!ContainsKvPref(BUY_ITEM)) SetKvPref(BUY_ITEM,"0.0");
	}

	#region Getter & Setter

	/// <summary>
	/// Each property reads through GetKvPref with the default that matches its constructor seed.
	/// Each setter persists the value and fires that key's listeners, so assigning through a
	/// property is observable by registered code.
	/// </summary>
	public bool setting_music
	{
		get { return GetKvPref(SETTING_MUSIC,true); }
		set{ SetKvPref(SETTING_MUSIC,value); }
	}

	public bool setting_sound
	{
		get { return GetKvPref(SETTING_SOUND,true); }
		set{ SetKvPref(SETTING_SOUND,value); }
	}

	public bool setting_notify
	{
		get { return GetKvPref(SETTING_NOTIFY,true); }
		set{ SetKvPref(SETTING_NOTIFY,value); }
	}

	/// <summary>
	/// Backed by a string pref. For example, 1234L is saved as "1234" and parsed back to a long on
	/// read.
	/// </summary>
	public long lastlogintime
	{
		get { return GetKvPref(LASTLOGINTIME,(long)0); }
		set{ SetKvPref(LASTLOGINTIME,value); }
	}

	public int dailycount
	{
		get { return GetKvPref(DAILYCOUNT,0); }
		set{ SetKvPref(DAILYCOUNT,value); }
	}

	public bool isfirstweek
	{
		get { return GetKvPref(ISFIRSTWEEK,true); }
		set{ SetKvPref(ISFIRSTWEEK,value); }
	}

	public int gem_count
	{
		get { return GetKvPref(GEM_COUNT,50); }
		set{ SetKvPref(GEM_COUNT,value); }
	}

	public int ball_01_count
	{
		get { return GetKvPref(BALL_01_COUNT,5); }
		set{ SetKvPref(BALL_01_COUNT,value); }
	}
	public int ball_02_count
	{
		get { return GetKvPref(BALL_02_COUNT,3); }
		set{ SetKvPref(BALL_02_COUNT,value); }
	}
	public int ball_03_count
	{
		get { return GetKvPref(BALL_03_COUNT,3); }
		set{ SetKvPref(BALL_03_COUNT,value); }
	}
	public int ball_04_count
	{
		get { return GetKvPref(BALL_04_COUNT,3); }
		set{ SetKvPref(BALL_04_COUNT,value); }
	}
	public int ball_05_count
	{
		get { return GetKvPref(BALL_05_COUNT,3); }
		set{ SetKvPref(BALL_05_COUNT,value); }
	}

	public int ball_level
	{
		get { return GetKvPref(BALL_LEVEL,1); }
		set{ SetKvPref(BALL_LEVEL,value); }
	}

	public string skill_name
	{
		get { return GetKvPref(SKILL_NAME,"skill_04"); }
		set{ SetKvPref(SKILL_NAME,value); }
	}

	public int curstartcount
	{
		get { return GetKvPref(CURSTARTCOUNT,0); }
		set{ SetKvPref(CURSTARTCOUNT,value); }
	}

	public int maxstartcount
	{
		get { return GetKvPref(MAXSTARTCOUNT,999); }
		set{ SetKvPref(MAXSTARTCOUNT,value); }
	}

	public long lastcollecttime
	{
		get { return GetKvPref(LASTCOLLECTTIME,(long)0); }
		set{ SetKvPref(LASTCOLLECTTIME,value); }
	}

	public bool skill_01_unlock
	{
		get { return GetKvPref(SKILL_01_UNLOCK,false); }
		set{ SetKvPref(SKILL_01_UNLOCK,value); }
	}
	public bool skill_02_unlock
	{
		get { return GetKvPref(SKILL_02_UNLOCK,false); }
		set{ SetKvPref(SKILL_02_UNLOCK,value); }
	}
	public bool skill_03_unlock
	{
		get { return GetKvPref(SKILL_03_UNLOCK,false); }
		set{ SetKvPref(SKILL_03_UNLOCK,value); }
	}
	public bool skill_04_unlock
	{
		get { return GetKvPref(SKILL_04_UNLOCK,false); }
		set{ SetKvPref(SKILL_04_UNLOCK,value); }
	}

	public string author_name
	{
		get { return GetKvPref(AUTHOR_NAME,"Author"); }
		set{ SetKvPref(AUTHOR_NAME,value); }
	}
	
	public int star_reward_num
	{
		get { return GetKvPref(STAR_REWARD_NUM,0); }
		set{ SetKvPref(STAR_REWARD_NUM,value); }
	}

	public bool showdailyskill
	{
		get { return GetKvPref(SHOWDAILYSKILL,false); }
		set{ SetKvPref(SHOWDAILYSKILL,value); }
	}

	public bool showdailybuilding
	{
		get { return GetKvPref(SHOWDAILYBUILDING,false); }
		set{ SetKvPref(SHOWDAILYBUILDING,value); }
	}

	public int tutorialstep
	{
		get { return GetKvPref(TUTORIALSTEP,1); }
		set{ SetKvPref(TUTORIALSTEP,value); }
	}

	public bool showgametutorial
	{
		get { return GetKvPref(SHOWGAMETUTORIAL,true); }
		set{ SetKvPref(SHOWGAMETUTORIAL,value); }
	}

	public bool showrate
	{
		get { return GetKvPref(SHOWRATE,true); }
		set{ SetKvPref(SHOWRATE,value); }
	}

	public int adfree
	{
		get { return GetKvPref(ADFREE,(int)0); }
		set{ SetKvPref(ADFREE,value); }
	}

	public bool showmoregame
	{
		get { return GetKvPref(SHOWMOREGAME,true); }
		set{ SetKvPref(SHOWMOREGAME,value); }
	}

	public bool showdaily
	{
		get { return GetKvPref(SHOWDAILY,false); }
		set{ SetKvPref(SHOWDAILY,value); }
	}

	public string notification_title_time_reward
	{
		get { return GetKvPref(NOTIFICATION_TITLE_TIME_REWARD,"Challenge Time"); }
		set{ SetKvPref(NOTIFICATION_TITLE_TIME_REWARD,value); }
	}

	public string notification_content_time_reward
	{
		get { return GetKvPref(NOTIFICATION_CONTENT_TIME_REWARD,"You've 5 free balls to collect!"); }
		set{ SetKvPref(NOTIFICATION_CONTENT_TIME_REWARD,value); }
	}

	public string notification_title_daily_reward
	{
		get { return GetKvPref(NOTIFICATION_TITLE_DAILY_REWARD,"New Day New Gift"); }
		set{ SetKvPref(NOTIFICATION_TITLE_DAILY_REWARD,value); }
	}

	public string notification_content_daily_reward
	{
		get { return GetKvPref(NOTIFICATION_CONTENT_DAILY_REWARD,"Come back! New Reward is waiting for you."); }
		set{ SetKvPref(NOTIFICATION_CONTENT_DAILY_REWARD,value); }
	}

	public string notification_title_recall
	{
		get { return GetKvPref(NOTIFICATION_TITLE_RECALL,"Fun Is Calling"); }
		set{ SetKvPref(NOTIFICATION_TITLE_RECALL,value); }
	}

	public string notification_content_recall
	{
		get { return GetKvPref(NOTIFICATION_CONTENT_RECALL,"It's been a long time! Come back and play the interesting challenge."); }
		set{ SetKvPref(NOTIFICATION_CONTENT_RECALL,value); }
	}

	public bool double_gem
	{
		get { return GetKvPref(DOUBLE_GEM,false); }
		set{ SetKvPref(DOUBLE_GEM,value); }
	}
	public bool showrewardnotify
	{
		get { return GetKvPref(SHOWREWARDNOTIFY,false); }
		set{ SetKvPref(SHOWREWARDNOTIFY,value); }
	}
	public bool showrecallnotify
	{
		get { return GetKvPref(SHOWRECALLNOTIFY,false); }
		set{ SetKvPref(SHOWRECALLNOTIFY,value); }
	}

	public bool showspecial
	{
		get { return GetKvPref(SHOWSPECIAL,false); }
		set{ SetKvPref(SHOWSPECIAL,value); }
	}

	public bool showspecialbox
	{
		get { return GetKvPref(SHOWSPECIALBOX,false); }
		set{ SetKvPref(SHOWSPECIALBOX,value); }
	}


	//分享文案
	public string txt_share
	{
		// GetKv stores this default in the string dictionary when the key is missing, so the first
		// read also makes ContainsKey<string>(TXT_SHARE) true.
		get { return GetKv(TXT_SHARE,"It's a fun game.I made a level for U! #BallsVSBlocks https://play.google.com/store/apps/details?id=com.meldevan.arkanoid"); }
		set{ SetKv(TXT_SHARE,value); }
	}
	
	public string txt_getlevel
	{
		get { return GetKv(TXT_GETLEVEL,"1. Get new Level on                 \nFacebook[CFCFCF]/[-]Twitter[CFCFCF]\r/[-]Instagram.\n2. Save the image.                  \n    3. Load the image.                      \n\n"); }
		set{ SetKv(TXT_GETLEVEL,value); }
	}


	//217 特殊礼包出现后凌晨4点再出现
	public long lastloginlocaltime
	{
		get { return GetKvPref(LASTLOGINLOCALTIME,(long)0); }
		set{ SetKvPref(LASTLOGINLOCALTIME,value); }
	}

	//限时礼包最后打开的关卡
	public int lastlevel
	{
		get { return GetKvPref(LASTLEVEL,1); }
		set{ SetKvPref(LASTLEVEL,value); }
	}

	//226 记录已经购买过的道具
	public string buy_item
	{
		get { return GetKvPref(BUY_ITEM,"0.0"); }
		set{ SetKvPref(BUY_ITEM,value); }
	}

	#endregion

	#region Code Module API
	//按类型获取kvDict
	public Dictionary<string, T> GetDict<T>()
	{
		// Creates the dictionary for T on first request and keeps it in kvDictTable. Every later
		// call for the same T returns that same instance, so writes made through it are seen by
		// GetKv and SetKv.
		Dictionary<string,T> dict = null;
		if(kvDictTable.ContainsKey(typeof(T)))
		{
			dict = (Dictionary<string,T>)kvDictTable[typeof(T)];
		}
		else
		{
			dict = new Dictionary<string, T> ();
			kvDictTable.Add (typeof(T), dict);
		}

		return dict;
	}
	/// <summary>
	/// The argument only lets the compiler infer T from a value. Its contents are not read.
	/// </summary>
	public Dictionary<string, T> GetDict<T>(T t)
	{
		return GetDict<T> ();
	}

	//这个涉及反射类
	public System.Collections.IDictionary GetDict(System.Type type)
	{
		// Unlike GetDict<T>, this never creates a dictionary: it returns null when nothing has
		// been stored under that type. It returns the non-generic IDictionary for callers that
		// hold only a Type.
		if(kvDictTable.ContainsKey(type))
		{
			return (System.Collections.IDictionary)kvDictTable[type];
		}

		return null;
	}

	//判断键值对
	public bool ContainsKey<T>(string key)
	{
		// GetDict<T> creates an empty dictionary for T if none exists, so this check can add an
		// entry to kvDictTable.
		Dictionary<string,T> dict = GetDict<T> ();

		return dict.ContainsKey (key);
	}

	//获取方法信息
	public System.Reflection.MethodInfo GetMethodInfo(string key)
	{
		MethodInfo methodInfo = null;

		//新增检测 判断是否有 key属性，如果有返回 key 的get方法
		PropertyInfo propertyInfo = null;
		// The lookup order is: a public property named exactly key, then the cache, then the
		// in-memory dictionaries (int, float, bool, string), then PlayerPrefs probes. The property
		// getter is returned before the cache check and is never cached.
		Type type = this.GetType ();
		propertyInfo = type.GetProperty (key);
		if (propertyInfo != null) {
			
			methodInfo = propertyInfo.GetGetMethod ();
			return methodInfo;
		}

		if(methodInfoDict.TryGetValue(key, out methodInfo))
		{
			return methodInfo;
		}

		// Because int is tested first, a key held both as an int and as a string in memory
		// resolves to GetKv<int>.
		if(ContainsKey<int>(key))
		{
			MethodInfo genGetKvMethod = this.GetType().GetMethod("GetKv", new System.Type[]{typeof(string)});
			methodInfo = genGetKvMethod.MakeGenericMethod(new System.Type[] { typeof(int) });
			methodInfoDict[key] = methodInfo;
		
			return methodInfo;
		}
		if(ContainsKey<float>(key))
		{
			MethodInfo genGetKvMethod = this.GetType().GetMethod("GetKv", new System.Type[]{typeof(string)});
			methodInfo = genGetKvMethod.MakeGenericMethod(new System.Type[] { typeof(float) });
			methodInfoDict[key] = methodInfo;
			return methodInfo;
		}
		if(ContainsKey<bool>(key))
		{
			MethodInfo genGetKvMethod = this.GetType().GetMethod("GetKv", new System.Type[]{typeof(string)});
			methodInfo = genGetKvMethod.MakeGenericMethod(new System.Type[] { typeof(bool) });
			methodInfoDict[key] = methodInfo;
			return methodInfo;
		}
		if(ContainsKey<string>(key))
		{
			MethodInfo genGetKvMethod = this.GetType().GetMethod("GetKv", new System.Type[]{typeof(string)});
			methodInfo = genGetKvMethod.MakeGenericMethod(new System.Type[] { typeof(string) });
			methodInfoDict[key] = methodInfo;
			return methodInfo;
		}

		// -1234 acts as a sentinel default. If the key is absent or not stored as an int,
		// GetKvPref returns -1234 unchanged. For example, dailyCount stored as 0 returns 0, which
		// differs, so the key resolves to GetKvPref<int>.
		int justTest = -1234;
		int justValue = GetKvPref<int>(key, justTest);
		
		// Booleans are stored as 1 or 0 ints, so a key such as setting_music resolves here to the
		// int getter and later reads yield 1 or 0 rather than true or false.
		if(justValue != justTest)
		{
			MethodInfo genGetKvMethod = this.GetType().GetMethod("GetKvPref", new System.Type[]{typeof(string)});
			methodInfo = genGetKvMethod.MakeGenericMethod(new System.Type[] { typeof(int) });
			methodInfoDict[key] = methodInfo;
			return methodInfo;
		}

		float justTestFloat = -1234.5677f;
		float justValueFloat = GetKvPref<float>(key, justTestFloat);
		
		// The float branch is taken only when the read value exceeds the sentinel by more than
		// 0.1. For example, a stored 2.5 gives 2.5 - (-1234.5677) > 0.1, so the key resolves to
		// float.
		if(justValueFloat - justTestFloat > 0.1f)
		{
			MethodInfo genGetKvMethod = this.GetType().GetMethod("GetKvPref", new System.Type[]{typeof(string)});
			methodInfo = genGetKvMethod.MakeGenericMethod(new System.Type[] { typeof(float) });
			methodInfoDict[key] = methodInfo;
			return methodInfo;
		}

		// Long values are saved as strings, so keys such as lastLoginTime resolve to
		// GetKvPref<string> and yield their digits as text.
		string justStrTest = "justTestKey";
		string justStrValue = GetKvPref<string>(key, justStrTest);
		if(justStrValue != justStrTest)
		{
			MethodInfo genGetKvMethod = this.GetType().GetMethod("GetKvPref", new System.Type[]{typeof(string)});
			methodInfo = genGetKvMethod.MakeGenericMethod(new System.Type[] { typeof(string) });
			methodInfoDict[key] = methodInfo;
			return methodInfo;
		}
		else
		{
			// Every key that fails all the earlier probes lands here, including keys that exist in
			// neither store. That choice is cached like the others.
			MethodInfo genGetKvMethod = this.GetType().GetMethod("GetKvPref", new System.Type[]{typeof(string)});
			methodInfo = genGetKvMethod.MakeGenericMethod(new System.Type[] { typeof(bool) });
			methodInfoDict[key] = methodInfo;
			
			return methodInfo;
		}
	}

	//获取方法名称
	public string GetMethodName(string key)
	{
		// Follows the same probing order as GetMethodInfo but returns a readable name such as
		// "GetKvPref<int>" and skips the property check. Results are cached in methodNameDict.
		string methodName = string.Empty;
		
		if(methodNameDict.TryGetValue(key, out methodName))
		{
			return methodName;
		}
		
		if(ContainsKey<int>(key))
		{
			methodName = "GetKv<int>";
			methodNameDict[key] = methodName;
			return methodName;
		}
		if(ContainsKey<float>(key))
		{
			methodName = "GetKv<float>";
			methodNameDict[key] = methodName;
			return methodName;
		}
		if(ContainsKey<bool>(key))
		{
			methodName = "GetKv<bool>";
			methodNameDict[key] = methodName;
			return methodName;
		}
		if(ContainsKey<string>(key))
		{
			methodName = "GetKv<string>";
			methodNameDict[key] = methodName;
			return methodName;
		}
		
		int justTest = -1234;
		int justValue = GetKvPref<int>(key, justTest);
		
		if(justValue != justTest)
		{
			methodName = "GetKvPref<int>";
			methodNameDict[key] = methodName;
			return methodName;
		}
		
		float justTestFloat = -1234.5677f;
		float justValueFloat = GetKvPref<float>(key, justTestFloat);
		if(justValueFloat - justTestFloat > 0.1f)
		{
			methodName = "GetKvPref<float>";
			methodNameDict[key] = methodName;
			return methodName;
		}
		
		string justStrTest = "justTestKey";
		string justStrValue = GetKvPref<string>(key, justStrTest);
		if(justStrValue != justStrTest)
		{
			methodName = "GetKvPref<string>";
			methodNameDict[key] = methodName;
			return methodName;
		}
		
		methodName = "GetKvPref<bool>";
		methodNameDict[key] = methodName;
		
		return methodName;
	}

	public IComparable GetValue(string key)
	{
		// Resolves a getter the same way as GetMethodInfo and caches it as a delegate in
		// methodDict. Every value type involved (int, float, bool, string) implements IComparable,
		// so the result can be compared without knowing its type.
		Func<string, IComparable> valueFunc = null;
		
		IComparable returnV = null;
		
		// Only the delegate is cached, not the value, so each call reads the current value from
		// its store.
		if(methodDict.TryGetValue(key, out valueFunc))
		{
			returnV = valueFunc(key);
			return returnV;
		}
		
		if(ContainsKey<int>(key))
		{
			valueFunc = (k)=>GetKv<int>(k);
			methodDict[key] = valueFunc;
			returnV = valueFunc(key);
			return returnV;
		}
		if(ContainsKey<float>(key))
		{
			valueFunc = (k)=>GetKv<float>(k);
			methodDict[key] = valueFunc;
			returnV = valueFunc(key);
			return returnV;
		}
		if(ContainsKey<bool>(key))
		{
			valueFunc = (k)=>GetKv<bool>(k);
			methodDict[key] = valueFunc;
			returnV = valueFunc(key);
			return returnV;
		}
		if(ContainsKey<string>(key))
		{
			valueFunc = (k)=>GetKv<string>(k);
			methodDict[key] = valueFunc;
			returnV = valueFunc(key);
			return returnV;
		}
		
		int justTest = -1234;
		int justValue = GetKvPref<int>(key, justTest);
		
		if(justValue != justTest)
		{
			valueFunc = (k)=>GetKvPref<int>(k);
			methodDict[key] = valueFunc;
			returnV = valueFunc(key);
			return returnV;
		}
		
		float justTestFloat = -1234.5677f;
		float justValueFloat = GetKvPref<float>(key, justTestFloat);
		
		if(justValueFloat - justTestFloat > 0.1f)
		{
			valueFunc = (k)=>GetKvPref<float>(k);
			methodDict[key] = valueFunc;
			returnV = valueFunc(key);
			return returnV;
		}
		
		string justStrTest = "justTestKey";
		string justStrValue = GetKvPref<string>(key, justStrTest);
		if(justStrValue != justStrTest)
		{
			valueFunc = (k)=>GetKvPref<string>(k);
			methodDict[key] = valueFunc;
			returnV = valueFunc(key);
			return returnV;
		}
		else
		{
			valueFunc = (k)=>GetKvPref<bool>(k);
			methodDict[key] = valueFunc;
			returnV = valueFunc(key);
			return returnV;
		}
	}

	//设置内存键值对
	public void SetKv<T>(string key, T value,params object[] messages)
	{
		// prev stays default(T) when the key is new. For example, listeners on a first int write
		// see prev 0.
		T prev = default(T);

		Dictionary<string,T> dict = GetDict<T>();

		if(dict.ContainsKey(key))
		{
			prev = dict[key];
		}

		// The value is written before any listener runs, so a listener that calls GetKv sees the
		// new value.
		dict[key] = value;

		var listeners = GetListeners<T>(key);
		// Lists are walked from the end so a listener that unregisters itself during the callback
		// does not cause the next one to be skipped.
		for(int index = listeners.Count - 1; index >= 0; index--)
		{
			listeners[index](key, prev, value, messages);
		}

		var objListeners = GetObjListeners(key);
		for(int index = objListeners.Count - 1; index >= 0; index--)
		{
			// Value types are boxed here, so object listeners get prev and value as object
			// regardless of T.
			objListeners[index](key, prev as System.Object, value as System.Object, messages);
		}

		var keyListeners = GetKeyListeners(key);
		for(int index = keyListeners.Count - 1; index >= 0; index--)
		{
			// In SetKv only, an exception from a key listener is swallowed and the remaining key
			// listeners still run. SetKvPref calls key listeners without this guard.
			try
			{
				keyListeners[index](key, messages);
			}
			catch(Exception)
			{

			}
		}
	}

	public void SetKv<T>(string key, Func<T, T> editFunc, params object[] messages)
	{
		// Read-modify-write. For example, SetKv<int>("n", v => v + 1) on a missing key reads 0
		// (and stores it), then writes 1 and notifies listeners.
		T value = GetKv<T>(key);
		
		T newValue = editFunc(value);
		
		SetKv<T>(key, newValue, messages);
	}

	public T GetKv<T>(string key)
	{
		return GetKv<T>(key, default(T));
	}

	public T GetKv<T>(string key, T defValue)
	{
			T value = defValue;
			
			Dictionary<string,T> dict = GetDict<T>();
			
			if(dict.ContainsKey(key))
			{
				value = dict[key];
			}
			else
			{
				// A read of a missing key stores the default, so afterwards ContainsKey<T> reports
				// true for it and the type-probing methods treat it as an in-memory key.
				dict[key] = value;
			}
			
			return value;
	}

	/// <summary>
	/// 存储，存储到系统[复杂逻辑，常用]
	/// </summary>
	public bool ContainsKvPref(string key)
	{
		// Reports presence under any type. It cannot tell an int pref from a string pref.
		return PlayerPrefs.HasKey(key);
	}

	//设置键值对，存储对象
	public void SetKvPref<T>(string key, T value,params object[] messages)
	{
		// The old value is read before the write so listeners receive both the old and the new
		// value.
		T prev = GetKvPref<T>(key);

		// Only string, int, float, bool and long are written to PlayerPrefs. For any other T the
		// switch writes nothing, but the listeners below still run.
		switch(System.Type.GetTypeCode(typeof(T)))
		{
		case System.TypeCode.String: PlayerPrefs.SetString(key, value.ToString()); break;
		case System.TypeCode.Int32: PlayerPrefs.SetInt(key, (int)System.Convert.ChangeType(value,typeof(int))); break;
		case System.TypeCode.Single: PlayerPrefs.SetFloat(key, (float)System.Convert.ChangeType(value,typeof(float))); break;
		// A bool is stored as int 1 or 0. GetKvPref treats only 1 as true.
		case System.TypeCode.Boolean: PlayerPrefs.SetInt(key, ((bool)System.Convert.ChangeType(value,typeof(bool)) == true ? 1 : 0)); break;
		case System.TypeCode.Int64: PlayerPrefs.SetString(key, value.ToString()); break;
		}
		
		
		// The listener order matches SetKv: typed listeners, then object listeners, then key-only
		// listeners, each list walked from the end.
		var listeners = GetListeners<T>(key);
		for(int index = listeners.Count - 1; index >= 0; index--)
		{
			listeners[index](key, prev, value, messages);
		}
		
		var objListeners = GetObjListeners(key);
		for(int index = objListeners.Count - 1; index >= 0; index--)
		{
			objListeners[index](key, prev as System.Object, value as System.Object, messages);
		}
		
		var keyListeners = GetKeyListeners(key);
		for(int index = keyListeners.Count - 1; index >= 0; index--)
		{
			keyListeners[index](key, messages);
		}
	}

	//闭包
	public void SetKvPref<T>(string key, Func<T,T> editFunc)
	{
		// Unlike the SetKv edit overload, this forwards no messages, so listeners receive an empty
		// array.
		T value = GetKvPref<T>(key);
		
		T newValue = editFunc(value);
		
		SetKvPref<T>(key, newValue);
	}

	public T GetKvPref<T>(string key)
	{
			// Without a caller default, a missing key yields PlayerPrefs' own defaults: 0, 0f, or
			// "" for a string. A bool reads false because 0 is not 1.
			T value = default(T);
			
			switch(System.Type.GetTypeCode(typeof(T)))
			{
			case System.TypeCode.String:value = (T)System.Convert.ChangeType(PlayerPrefs.GetString(key), typeof(T)); break;
			case System.TypeCode.Int32:value = (T)System.Convert.ChangeType(PlayerPrefs.GetInt(key), typeof(T)); break;
			case System.TypeCode.Single:value = (T)System.Convert.ChangeType(PlayerPrefs.GetFloat(key), typeof(T)); break;
			case System.TypeCode.Boolean:value = (T)System.Convert.ChangeType(PlayerPrefs.GetInt(key) == 1, typeof(T)); break;
			}
			return value;
	}

	public T GetKvPref<T>(string key, T defValue)
	{
		T value = default(T);
		
		
		switch(System.Type.GetTypeCode(typeof(T)))
		{
		// The default is passed through to PlayerPrefs in that type's form, so a missing key
		// returns defValue. For example, GetKvPref(GEM_COUNT, 50) on a fresh install gives 50.
		case System.TypeCode.String:value = (T)System.Convert.ChangeType(PlayerPrefs.GetString(key, defValue.ToString()), typeof(T)); break;
		case System.TypeCode.Int32:value = (T)System.Convert.ChangeType(PlayerPrefs.GetInt(key, (int)System.Convert.ChangeType(defValue, typeof(int))), typeof(T)); break;
		case System.TypeCode.Single:value = (T)System.Convert.ChangeType(PlayerPrefs.GetFloat(key, (float)System.Convert.ChangeType(defValue, typeof(float))), typeof(T)); break;
		case System.TypeCode.Boolean:value = (T)System.Convert.ChangeType(PlayerPrefs.GetInt(key, ((bool)System.Convert.ChangeType(defValue, typeof(bool)) == true ? 1 : 0)), typeof(T)); break;
		// The long text is parsed by Convert.ChangeType. Text that is not a number makes it throw
		// FormatException.
		case System.TypeCode.Int64:value = (T)System.Convert.ChangeType(PlayerPrefs.GetString(key, defValue.ToString()), typeof(T)); break;
		}
		
		return value;
	}

	//注册监听器，可以理解为委托队列
	public void RegisterKvListener<T>(string key, Action<string, T, T, object[]> listener)
	{
		// A listener already in the list is not added twice, so registering the same delegate
		// again does not double its calls.
		List<Action<string, T, T, object[]>> listeners = GetListeners<T> (key);

		if (!listeners.Contains(listener))
		{
			listeners.Add(listener);
		}
	}

	public void UnregisterKvListener<T>(string key, Action<string, T, T, object[]> listener)
	{
		// Removing a listener that was never registered does nothing.
		List<Action<string, T, T, object[]>> listeners = GetListeners<T> (key);

		if (listeners.Contains(listener))
		{
			listeners.Remove(listener);
		}
	}

	public List<Action<string, T, T, object[]>> GetListeners<T>(string key)
	{
		List<Action<string, T, T, object[]>> listeners = null;

		// A list stored for another T casts to null through as, and the check below then replaces
		// it. Listeners registered for the earlier T on this key no longer receive calls.
		if(kvListeners.ContainsKey(key))
		{
			listeners = kvListeners[key] as List<Action<string, T, T, object[]>>;
		}
		else
		{
			listeners = new List<Action<string, T, T, object[]>> ();
			kvListeners[key] = listeners;
		}

		if(listeners == null){
			listeners = new List<Action<string, T, T, object[]>> ();
			kvListeners[key] = listeners;
		}

		return listeners;
	}
	
	public void RegisterObjListener(string key, Action<string, object, object, object[]> listener)
	{
		List<Action<string, object, object, object[]>> listeners = GetObjListeners(key);
		
		if (!listeners.Contains(listener))
		{
			listeners.Add(listener);
		}
	}
	
	public void UnregisterObjListener(string key, Action<string, object, object, object[]> listener)
	{
		List<Action<string, object, object, object[]>> listeners = GetObjListeners(key);
		
		if (listeners.Contains(listener))
		{
			listeners.Remove(listener);
		}
	}
	
	public List<Action<string, object, object, object[]>> GetObjListeners(string key)
	{
		List<Action<string, object, object, object[]>> listeners = null;
		
		// Creates and stores an empty list on first access, so Register, Unregister and the
		// setters can always add to or walk the returned list.
		if(objListeners.ContainsKey(key))
		{
			listeners = objListeners[key];
		}
		else
		{
			listeners = new List<Action<string, object, object, object[]>> ();
			objListeners[key] = listeners;
		}
		
		if(listeners == null)
		{
			listeners = new List<Action<string, object, object, object[]>> ();
			objListeners[key] = listeners;
		}
		
		return listeners;
	}
	
	
	public void RegisterKeyListener(string key, Action<string, object[]> listener)
	{
		List<Action<string, object[]>> listeners = GetKeyListeners(key);
		
		if (!listeners.Contains(listener))
		{
			listeners.Add(listener);
		}
	}
	
	public void UnregisterKeyListener(string key, Action<string, object[]> listener)
	{
		List<Action<string, object[]>> listeners = GetKeyListeners(key);
		
		if (listeners.Contains(listener))
		{
			listeners.Remove(listener);
		}
	}
	
	public List<Action<string, object[]>> GetKeyListeners(string key)
	{
		List<Action<string, object[]>> listeners = null;
		
		// Same lazy creation as GetObjListeners. Values in this dictionary are never null, so no
		// second check is needed.
		if(keyListeners.ContainsKey(key))
		{
			listeners = keyListeners[key];
		}
		else
		{
			listeners = new List<Action<string, object[]>> ();
			keyListeners[key] = listeners;
		}
		
		return listeners;
	}

	//不存在则添加，传入key和方法
	public void AddAnwser<TKey, TInput, TResult>(TKey key, Func<TInput, TResult> anwserFunc)
	{
		// Only the first delegate added for a key is kept. To replace it, call RemoveAnwser first.
		if(!anwserFuncs.ContainsKey(key))
		{
			anwserFuncs[key] = anwserFunc;
		}
	}

	/// <summary>
	/// The int key is boxed as Int32. A boxed long 5L is not equal to a boxed int 5 in the
	/// Hashtable, so keys added through a long TKey are not found by the int overloads of Ask or
	/// RemoveAnwser.
	/// </summary>
	public void AddAnwser<TInput, TResult>(int key, Func<TInput, TResult> anwserFunc)
	{
		AddAnwser<int, TInput, TResult> (key, anwserFunc);
	}
	
	public void AddAnwser<TKey, TResult>(TKey key, Func<TResult> anwserFunc)
	{
		if(!anwserFuncs.ContainsKey(key))
		{
			anwserFuncs[key] = anwserFunc;
		}
	}
	
	public void AddAnwser<TResult>(int key, Func<TResult> anwserFunc)
	{
		AddAnwser<int, TResult> (key, anwserFunc);
	}
	
	public void RemoveAnwser<TKey>(TKey key)
	{
		// Hashtable.Remove does nothing when the key is absent.
		anwserFuncs.Remove(key);
	}
	public void RemoveAnwser(int key)
	{
		RemoveAnwser<int> (key);
	}
	
	public TResult Ask<TKey, TInput, TResult>(TKey key, TInput input)
	{		
		TResult result = default(TResult);
		
		// The Hashtable indexer returns null for a missing key, so asking an unknown key returns
		// default(TResult), for example 0 for an int result.
		if(anwserFuncs[key] != null)
		{
			// The stored delegate must be exactly a Func<TInput, TResult> with the generic
			// arguments used in this call. The as cast yields null for any other delegate type.
			Func<TInput, TResult> func = anwserFuncs[key] as Func<TInput, TResult>;
			result = func(input);
		}
		
		return result;
	}

	public TResult Ask<TInput, TResult>(int key, TInput input)
	{
		return Ask<int, TInput, TResult>(key, input);
	}
	
	public TResult Ask<TKey, TResult>(TKey key)
	{
		// Handles delegates without input that were added through the AddAnwser overloads taking
		// Func<TResult>. A missing key returns default(TResult).
		TResult result = default(TResult);
		
		if(anwserFuncs[key] != null)
		{
			Func<TResult> func = anwserFuncs[key] as Func<TResult>;
			result = func();
		}
		
		return result;
	}

	/// <summary>
	/// Routes to the generic overload with TKey fixed to int, matching the keys added through
	/// AddAnwser&lt;TResult&gt;(int, ...).
	/// </summary>
	public TResult Ask<TResult>(int key)
	{
		return Ask<int, TResult> (key);
	}

	#endregion

}
