/*
 * Runs one breakout-style level. It builds bricks from a map string carried by the current scene
 * parameter, spawns a fixed pool of five balls, and tracks game state, stars and gem rewards until
 * the level ends. Awake calls InitBricks before InitBalls and then puts ball 0 in play, and
 * ReStart repeats that order after destroying the old objects. Bricks leave through DeleteBrick,
 * which updates the destroyed area behind the star rules and can call OnWin. Lost balls go through
 * newBall, which reloads ball 0 or calls OnDefeated, and every end path reaches ShowGameResult,
 * which fills the ResultPage.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using jalriNor.Unity;
using jalriNor.Unity.Scenes;
using jalriNor.Excel;

/// <summary>
/// Other scripts reach this component through GetInstance. Skills and magic items change the shared
/// m_balls pool through the public methods below.
/// </summary>
public class GameManager : MonoBehaviour
{
	
    // singleton instance
    private static GameManager _instance;

	// mapper
	public string LevelName;
	
	// game state
    private GameState _state;
    private bool m_paused;
	
	private bool _gameover;
	public	int PlayerLives = 3;
	public	int InitialPlayerLives;
	public	int	MaxPlayerLives;
	
	private int attackDirection = 0;
	/// <summary>
	/// Size of the ball pool. Every ball loop runs to this count, so InitBalls must fill every slot
	/// before Update or any skill method runs.
	/// </summary>
	private static int MAX_BALL_NUM = 5;
	private Ball[] m_balls = new Ball[MAX_BALL_NUM];
	
	//LeaderBall is the ball which was lost at last
	public	Ball LeaderBall = null;
	
	/// <summary>
	/// Magic items now in effect. Update walks this list from the end, so the loop stays valid if
	/// an item is removed while it updates.
	/// </summary>
	private List<MagicItem> InProgressItems = new List<MagicItem>();
	public	float lastBallFallPos = 0.5f;

	//ball type
	public string currentBallType;
	/// <summary>
	/// Number of balls in play, recomputed by updateBallCount each time newBall runs.
	/// </summary>
	public int m_ballCount;

	//For multi ball effect
	private Vector3 exStartPos;
	/// <summary>
	/// Position and velocity taken from the fired ball in handleMultiBalls and reused as the spawn
	/// state for the split balls.
	/// </summary>
	private Vector3 exStartVel;

	//some skills' flag
	private bool isBombBall = false;
	private bool isSmashBall = false;
	
	//ball prefabs
	public GameObject ballObject;
	
	//brick prefabs
    public GameObject BrickSample;

    // the bricks
    private List<Brick> _bricks;
    public GameObject brickRoot;
	
	//custom color list
	public static List<Color> BRICK_COLORS = new List<Color>(){Color.clear, Color.blue, Color.green, Color.yellow, Color.magenta, Color.red};

	//star number
	public bool star1 = false;
	public bool star2 = false;
	public bool star3 = false;
	
	/// <summary>
	/// total_area is the sum of Side squared over all bricks at load time. current_area drops as
	/// bricks are deleted, and the two together give the damage percentage.
	/// </summary>
	private int total_area;
	private int current_area;
	
	/// <summary>
	/// allCollectorHp is the summed durability of every GoldCollecter brick. collectorDamage grows
	/// up to that cap, and remainGem counts down from allGems on challenge maps only.
	/// </summary>
	private int gemGained;
	private float allCollectorHp;
	private float collectorDamage;
	public int allGems;
	public int allCollectorNum;
	private int remainGem;
	
	//flag to indicate whether game is end or not
	public bool isGameEnd;
	public bool isBallFling;
	
	/// <summary>
	/// Running totals for CreateBigSkillPoint. They are reset to zero each time a pickup is due.
	/// </summary>
	private int 	itemCount = 0;
	private int		itemPoint = 0;
	
	/// <summary>
	/// Finds the scene's GameManager on first use and caches it. If none exists it logs an error
	/// and returns null.
	/// </summary>
	public static GameManager GetInstance()
    {
        if(!_instance)
        {
            _instance = FindObjectOfType(typeof(GameManager)) as GameManager;
            if(!_instance)
                Debug.LogError ("Get GameManager instance failed!");
        }
        return _instance;
    }
	
	public	GameObject GetPrefabWithBuildingID(string bid)
	{
		return Resources.Load(BricksURL.GetURL(bid)) as GameObject;
	}
	
	/// <summary>
	/// Parses the PlayerPrefs "Map" value as JSON text. Each array element needs id, x, y and z,
	/// and entries whose prefab fails to load are skipped. AddBrick needs the list that InitBricks
	/// creates.
	/// </summary>
	public void LoadBricks()
	{
		MapDataUtils.HandleMapSize(20, 20);

		string filepath = PlayerPrefs.GetString("Map");
		JsonData jsonData = JsonMapper.ToObject(filepath);
		if(jsonData.IsArray)
		{
			for(int i = 0; i < jsonData.Count; i++)
			{
				string id =	jsonData[i]["id"].ToString();
				GameObject prefab = Resources.Load(BricksURL.GetURL(id)) as GameObject;
				if(prefab)
				{
					float x = float.Parse(jsonData[i]["x"].ToString());
					float y = float.Parse(jsonData[i]["y"].ToString());
					float z = float.Parse(jsonData[i]["z"].ToString());
					Vector3 pos = new Vector3(x, y, z);
					GameObject go = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
					AddBrick(go.GetComponent<Brick>());
				}
			}
		}
		else
		{
			Debug.Log("jsonData is NULL");
		}
	}

	public void LoadMapFromLocal()
	{
		Debug.Log ("LoadMapFromLocal");
		
		// Copies the level name from GameController before MapDataUtils reads this manager.
		LevelName = GameController.GetInstance().LevelName;

		MapDataUtils.LoadMapWithGM(this);
	}

	public	void LoadMapFromServer()
	{
		Debug.Log ("LoadMapFromServer");
		LoadBricks();
	}
	
	/// <summary>
	/// Only instantiates BrickSample. The new brick counts for the list and win checks only after
	/// the caller passes it to AddBrick.
	/// </summary>
	public Brick CreateBrick(Vector3 pos)
	{
		GameObject go = Instantiate(BrickSample, pos, Quaternion.identity) as GameObject;
		return go.GetComponent<Brick>();
	}
	public void AddBrick(Brick brick)
	{
		_bricks.Add(brick);			
	}

	/// <summary>
	/// The area and star update run on the brick first. Emptying the list calls OnWin, while
	/// IsGameEnd can also flag the end once at most one non-Spring brick remains.
	/// </summary>
	public void DeleteBrick(Brick brick)
	{
		refreshGameResult(brick);
        _bricks.Remove(brick);
        if (_bricks.Count == 0)
        {
            OnWin();
		}
		if(IsGameEnd())
		{
		}
	}
	
	/// <summary>
	/// Latches through isGameEnd, so PlaySuccess and ChangeBall run once per level until ReStart
	/// clears the flag. Example: three bricks, two of them Spring, leave activeBrickNum at 1 and
	/// the level ends.
	/// </summary>
	public	bool IsGameEnd()
	{
		if(isGameEnd)
			return true;
		
		//no checking while more than 10 bricks remain
		if(_bricks.Count>10)
			return false;
			
		int activeBrickNum = 0;
		
		for(int i=0;i<_bricks.Count;i++)
		{
			if(_bricks[i].brickType!=BrickType.Spring)
			{
				activeBrickNum++;
				if(activeBrickNum>=2)
					return false;
			}
		}
		
		isGameEnd = true;
		
		PlaySuccess();
		
		// Every ball already fired is switched with ChangeBall once the level is over.
		for(int j=0;j<m_balls.Length;j++)
		{
			if(m_balls[j]._ballFired)
			{
				m_balls[j].ChangeBall();
			}
		}

		return true;
	}
	
	/// <summary>
	/// Needs a ResultPage in the scene. It plays the same effect five times at fixed positions, at
	/// zero to four seconds through delayed handler calls.
	/// </summary>
	public void PlaySuccess()
	{
		ResultPage resultpage = FindObjectOfType(typeof(ResultPage)) as ResultPage;
		resultpage.imgEnd.SetActiveRecursively(true);
		
		SingletonScript<EffectManager>.Instance.Play("jiesuan-xin", new Vector3(-3, 3, -8), Vector3.zero, null, 1);
		SingletonScript<Handler>.Instance.HandleDelay(()=>{
			SingletonScript<EffectManager>.Instance.Play("jiesuan-xin", new Vector3(4, 3, -11), Vector3.zero, null, 1);
		}, 1, true);
		
		SingletonScript<Handler>.Instance.HandleDelay(()=>{
			SingletonScript<EffectManager>.Instance.Play("jiesuan-xin", new Vector3(4, 3, 5), Vector3.zero, null, 1);
		}, 2, true);
	
		SingletonScript<Handler>.Instance.HandleDelay(()=>{
			SingletonScript<EffectManager>.Instance.Play("jiesuan-xin", new Vector3(-3, 3, 0), Vector3.zero, null, 1);
		}, 3, true);
		
		SingletonScript<Handler>.Instance.HandleDelay(()=>{
			SingletonScript<EffectManager>.Instance.Play("jiesuan-xin", new Vector3(3, 3, -17), Vector3.zero, null, 1);
		}, 4, true);
	}
	
	public int GetBrickCount()
	{
		return _bricks.Count;
	}
	
	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so the index runs from 0 to count
	/// minus one. With no bricks, index 0 is out of range and the list indexer throws.
	/// </summary>
	public Vector3 GetRandomBrick()
	{
		int nBrickCount = _bricks.Count;
		return _bricks[UnityEngine.Random.Range(0, nBrickCount)].gameObject.transform.position;
	}
	
	/// <summary>
	/// Returns the live list, not a copy, so a caller's changes also affect GetBrickCount and the
	/// win checks.
	/// </summary>
	public List<Brick> GetBricks()
	{
		return _bricks;
	}
	
	/// <summary>
	/// The map must start with "ArkanoidMap" and is split on commas. Fields 0 to 2 are skipped, and
	/// each later field is one brick type: char 0 gives the brick id and each following pair of
	/// chars gives one grid position. A five-char field places two bricks, and fields must have odd
	/// length so that j+1 stays in range.
	/// </summary>
	private void InitBricks()
	{
		MySceneParam param = (MySceneParam)SceneManager.Instance.GetSceneParam(SceneManager.Instance.GetCurrentSceneName());
		string strMap = null;
		
		// With no scene parameter, strMap stays null, the brick list stays empty and allGems keeps
		// its inspector value.
		if(param!=null)
		{
			attackDirection = param.Direction;
			
			switch(param.LevelParam)
			{
				case "LocalMap":
					LocalMap localMap= param.Obj as LocalMap;
					strMap = localMap.content;
					allGems=0;
					break;
				case "ChallengeMap":
					ChallengeInfo challengeInfo = param.Obj as ChallengeInfo;
					strMap = challengeInfo.map_info;
					allGems = challengeInfo.reward;
					
					// A challenge whose reward is already zero falls back to reward_complete.
					// remainGem starts at this amount for HitCollector.
					if(allGems==0)
						allGems=challengeInfo.reward_complete;
					
					remainGem=allGems;
					break;
				case "ScanMap":
					ScanMap scanMap= param.Obj as ScanMap;
					strMap = scanMap.content;
					allGems = 0;
					break;
			}
		}
		
		_bricks = new List<Brick>();
		if(strMap!=null&&strMap.StartsWith("ArkanoidMap", StringComparison.Ordinal))
		{
			string[] spitedMaps = strMap.Split(',');
			for(int i=3;i<spitedMaps.Length;i++)
			{
				string rowMap = spitedMaps[i];
					
				char[] gridMaps = rowMap.ToCharArray();
				string brickId = BrickTools.GetBrickId(gridMaps[0]);
					
				for(int j=1;j<gridMaps.Length;j+=2)
				{
					Vector3 brickPos = BrickTools.GetBrickPos(gridMaps[j], gridMaps[j+1]);
					GameObject targetBrick = GetPrefabWithBuildingID(brickId);
					if(targetBrick)
					{
						GameObject go = Instantiate(targetBrick, brickPos, Quaternion.identity) as GameObject;
						go.transform.parent = brickRoot.transform;
						// Lifts each brick 0.02 units on y above its grid position.
						go.transform.position = go.transform.position + new Vector3(0, 0.02f, 0);
						Brick brick = go.GetComponent<Brick>();
						// Brick attributes come from the global model by the same id that chose
						// the prefab.
						Building buildingAttr = GameController.GetInstance().GlobalModel.GetBuildingInfoByID(brickId);
						brick.InitInfo(buildingAttr);

						AddBrick(brick);
						
						brick.randomRotate();
					}
				}
			}
		}
			
		// The area baseline is taken after every brick is placed, so CalcDamageRate starts at
		// zero.
		total_area = calc_brick_area();
		current_area = total_area;
		
		gemGained = 0;
		allCollectorHp = 0;
		allCollectorNum = 0;
		for(int i=0;i<_bricks.Count;i++)
		{
			if(_bricks[i].brickType == BrickType.GoldCollecter)
			{
				allCollectorHp += _bricks[i]._durability;
				++allCollectorNum;
			}
		}
		collectorDamage = 0;
	}

	public Ball[] GetBalls()
	{
		return m_balls;
	}
	
	/// <summary>
	/// Falls back to "ball_01" info if the chosen id has no entry. Ball 0 leaves play at once and
	/// the others after 0.5 seconds, and Awake or ReStart then puts ball 0 back in play.
	/// </summary>
	private void InitBalls()
	{
		if (currentBallType == null || currentBallType.Equals(string.Empty))
		{
            currentBallType = "ball_01";		
		}

		currentBallType = BallUtils.GetCurBallId();
		BallInfo ballInfo = GameController.GetInstance().GlobalModel.GetBallInfoByID(currentBallType);
		if(ballInfo==null)
			ballInfo = GameController.GetInstance().GlobalModel.GetBallInfoByID("ball_01");
		
		for(int i=0;i<MAX_BALL_NUM;i++)
		{
			GameObject go = Instantiate(ballObject, ballObject.transform.position, Quaternion.identity) as GameObject;
			if(go)
			{
				m_balls[i] = go.GetComponent<Ball>();
				m_balls[i].Init(ballInfo);
				if(i==0)
				{
					m_balls[i].setInPlay(false);
				}
				else
				{
					// Copying the ball to a local makes each delayed lambda capture its own ball,
					// not the shared loop index.
					Ball ball=m_balls[i];
					SingletonScript<Handler>.Instance.HandleDelay(()=>{ball.setInPlay(false);}, 0.5f, true);
				}
			}	
		}
	}
	
	/// <summary>
	/// Does nothing while any ball is still in play. When none is left, the stock is charged for a
	/// loss, then ball 0 is reloaded if stock remains, else the level is lost.
	/// </summary>
	public void newBall(bool lossBall)
    {
		updateBallCount();
		if(m_ballCount == 0)
		{
			// A lost ball costs one from the player's ball stock unless SysInfoManager.IsTorteNia()
			// is true.
			if(lossBall && !jalriNor.Unity.SysInfoManager.IsTorteNia())
			{
				DataMamager.Instance.AddCurBall(-1);
				EventManager.Instance.Post<String>("LossBall");
			}
			
			// Reads the stock after the possible decrement above, so losing the last ball leads to
			// OnDefeated.
			if(BallUtils.GetCurBallCount()>0)
			{
				LeaderBall=null;
				Paddle paddle = FindObjectOfType(typeof(Paddle)) as Paddle;
				if(paddle)
				{
					// Moves the paddle to x = 0 and keeps its y and z.
					paddle.transform.position = paddle.transform.position - new Vector3(paddle.transform.position.x, 0, 0);
				}
				TouchArrow arrow = FindObjectOfType(typeof(TouchArrow)) as TouchArrow;
				if(arrow)
				{
					arrow.Reset();
				}
				m_balls[0].reset();
				// On high or mid hardware the ball model's children are hidden and shader index 0
				// is shown for two seconds, then both are restored.
				if(jalriNor.Unity.SysInfoManager.IsSysLevelHighOrMid)
				{
					MaterialLoader materialLoader = m_balls[0].GetComponentInChildren<MaterialLoader>();
					materialLoader.ShowShaderIndex(0);
					Transform ballmodel = m_balls[0].transform.GetChild(0);
					for(int i=0; i<ballmodel.childCount; i++)
					{
						ballmodel.GetChild(i).gameObject.SetActiveRecursively(false);
					}
					SingletonScript<Handler>.Instance.HandleDelay(()=>{
						materialLoader.ResetShader();
						for(int i=0; i<ballmodel.childCount; i++)
						{
							ballmodel.GetChild(i).gameObject.SetActiveRecursively(true);
						}
					}, 2, true);
				}
				isBallFling = false;
				
				SingletonScript<SoundManager>.Instance.PlayEffect(SoundURL.RELOAD, false);
			}
			else
			{
				//defeated
            	OnDefeated();
			}
		}
    }
	
	public List<MagicItem> GetInProgressItems()
	{
		return InProgressItems;
	}
	
	//create Powerup
	public void CreatePowerup(Vector3 spawnPos)
	{
		StartCoroutine(CreateItem(spawnPos));
	}
	
	/// <summary>
	/// Waits 0.5 seconds before spawning. Random.Range(1, Length) never picks index 0; for a length
	/// of 4 it yields 1, 2 or 3.
	/// </summary>
	IEnumerator CreateItem(Vector3 spawnPos)
	{
		yield return new WaitForSeconds(0.5f);
		
		int num = UnityEngine.Random.Range(1, BricksURL.magic_items.Length);
		
		Instantiate(Resources.Load(BricksURL.GetMagicURL(num)), spawnPos, Quaternion.identity);
		
	}
	
	/// <summary>
	/// Pools points across calls and spawns one pickup once the total reaches ten times the ball
	/// level or after six calls. Example: at level 2, five calls of 4 points reach 20 and spawn a
	/// pickup worth 20. The counters reset even if the recycle pool gave no object.
	/// </summary>
	public void CreateBigSkillPoint(Vector3 pos, int point)
	{
		itemCount++;
		itemPoint+=point;
		
		if( itemPoint >= 10*BallUtils.GetCurBallLevel() || itemCount>=6)
		{
			GameObjectRecycle recycle = EffectManager.Instance.GetEffectRecycle("SkillPointItem");
			if(recycle!=null)
			{
				GameObjectRecycle.GoRecycleItem item = recycle.Retain();
				if(item!=null)
				{
					item.go.transform.position = pos;
					item.go.transform.eulerAngles = Vector3.zero;
					item.go.SetActiveRecursively(true);
					ItemSkillPoint skillPoint = item.go.GetComponent<ItemSkillPoint>();
					skillPoint.SetPoint(itemPoint);
					int color = SkillUtils.GetCurSkillColor();
					skillPoint.SetColor(color);
					skillPoint.recycleItem = item;
					item.go.transform.GetChild(0).transform.localScale = new Vector3(2,2,2);
					item.go.transform.GetChild(0).renderer.material = EffectPool.GetInstance().skillItemMaterials[color];
				}
			}
			itemCount = 0;
			itemPoint=0;
		}
	}
	
	//create skill point
	public void CreateSkillPoint(Vector3 spawnPos, int point)
	{
		float scale = 0;
		// Places the point between the model's min and max. Example: min 10, max 30, point 25
		// gives 0.75 and scale 2, and point 15 gives 0.25 and scale 1.
		float ratio = (float)(point - GameController.GetInstance().GlobalModel.MinSkillPoint) / (float)(GameController.GetInstance().GlobalModel.MaxSkillPoint - GameController.GetInstance().GlobalModel.MinSkillPoint);
		if(ratio >= 0.7f)
		{
			scale = 2.0f;
		}
		else if(ratio >= 0.3f)
		{
			scale = 1.5f;
		}
		else
		{
			scale = 1.0f;
		}
		GameObjectRecycle recycle = EffectManager.Instance.GetEffectRecycle("SkillPointItem");
		if(recycle!=null)
		{
			GameObjectRecycle.GoRecycleItem item = recycle.Retain();
			if(item!=null)
			{
				item.go.transform.position = spawnPos;
				item.go.transform.eulerAngles = Vector3.zero;
				item.go.SetActiveRecursively(true);
				ItemSkillPoint skillPoint = item.go.GetComponent<ItemSkillPoint>();
				skillPoint.SetPoint(point);
				int color = SkillUtils.GetCurSkillColor();
				skillPoint.SetColor(color);
				skillPoint.recycleItem = item;
				item.go.transform.GetChild(0).transform.localScale = new Vector3(scale,scale,scale);
				item.go.transform.GetChild(0).renderer.material = EffectPool.GetInstance().skillItemMaterials[color];
			}
		}
	}
	
	public void CatchAnItem(MagicItem item)
	{
		InProgressItems.Add(item);
	}

	public void RemoveAnItem(MagicItem item)
	{
		// Drops the item from the per-frame updates before telling it to remove itself.
		InProgressItems.Remove(item);
		item.RemoveMe();
	}
	//ball damage modified by magic items
	public void ModifyBallDamage(float extra)
	{
		// Multiplies every pooled ball's DamageRate and shrinks it. ModifyBallDamageEnded divides
		// by e.value, so the rate comes back only if that value matches extra.
		for(int i=0; i < MAX_BALL_NUM;i++)
		{
			m_balls[i].DamageRate *= extra;
			m_balls[i].gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			m_balls[i].SetBallSmall();
		}
	}

	public void ModifyBallDamageEnded(System.Object sender, MagicItem.ItemInfoEventArgs e)
	{
		for(int i=0; i < MAX_BALL_NUM;i++)
		{
			m_balls[i].DamageRate /= e.value;
			m_balls[i].gameObject.transform.localScale = Vector3.one;
			m_balls[i].SetBallBig();
		}
	}
	
	public bool IsBombBall
	{
		set{ isBombBall = value;}
		get{ return isBombBall;}
	}
	
	public bool IsSmashBall
	{
		set{ isSmashBall = value;}
		get{ return isSmashBall;}
	}
	
	//skills
	public void handleMultiBalls(int nBallNum)
	{
		Ball firedBall = null;
		for(int i=0;i<MAX_BALL_NUM;i++)
		{
			if(m_balls[i].isBallInPlay() && m_balls[i]._ballFired)
			{
				firedBall = m_balls[i];
				break;
			}
		}
		
		if(firedBall==null)
			firedBall = m_balls[0];
			
		firedBall.ShowSplitEffect();

		exStartPos = firedBall.transform.position;
		exStartVel = firedBall.rigidbody.velocity;
		
		//分裂球发射的总夹角固定为18*分裂的球数
		float angleTotal = 18 * nBallNum;
		//分裂球第一个球的发射角度
		float angleBegin = -angleTotal / 2;
		firedBall.rigidbody.velocity = Quaternion.AngleAxis(angleBegin + angleTotal * (nBallNum + 1) / (nBallNum + 1), Vector3.up) * exStartVel;
        
		int ballNum=nBallNum;
		for(int i=0; i < MAX_BALL_NUM;i++)
		{
			if(!m_balls[i].isBallInPlay() && ballNum>0)
			{
			   m_balls[i].setInPlay(true);
			   m_balls[i].reset();
			   m_balls[i].SetPosition(exStartPos);
			   m_balls[i].SetStartVelocity(Quaternion.AngleAxis(angleBegin + angleTotal * (nBallNum - ballNum) / (nBallNum), Vector3.up) * exStartVel);
			   m_balls[i].fire();
			   ballNum--;
			}
		}
	}
	
    /// <summary>
    /// Like handleMultiBalls, but every ball gets the stored velocity unchanged and launches are
    /// 0.5 seconds apart.
    /// </summary>
    IEnumerator createMultiBallEx(int nBallNum)
    {
    	for(int i=0; i < MAX_BALL_NUM;i++)
		{
			if(!m_balls[i].isBallInPlay() && nBallNum>0)
			{
			   m_balls[i].setInPlay(true);
			   m_balls[i].reset();
			   m_balls[i].SetPosition(exStartPos);
			   m_balls[i].SetStartVelocity(exStartVel);
			   m_balls[i].fire();
			   yield return new WaitForSeconds(0.5f);
			   nBallNum--;

			}
		}
    }
    
    /// <summary>
    /// Keeps the first ball found in play and hides every other one in play.
    /// </summary>
    public void OnMultiBallsEnded(System.Object sender, SkillManager.SkillInfoEventArgs e)
    {
    	bool bLeft = false;
    	for(int i=0;i<MAX_BALL_NUM;i++)
		{
			if(!bLeft && m_balls[i].isBallInPlay())
			{
				bLeft = true;
			}
			else if(m_balls[i].isBallInPlay())
			{
				m_balls[i].hide();
			}
		}
    }
    
	/// <summary>
	/// The bomb, smash and flash skills apply only to ball 0.
	/// </summary>
	public void BombBall()
	{
		IsBombBall = true;
		m_balls[0].ShowBombBall();
	}
	
	public void SmashBall()
	{
		IsSmashBall = true;
		m_balls[0].ShowSmashBall();
	}
	public void FlashBall()
	{
		m_balls[0].ShowRandFlash();
	} 
	public void StartFlash()
	{
		StartCoroutine(FlashToPositon());
	}
	/// <summary>
	/// Shows the flash effect after 0.7 seconds, then wakes the ball 0.5 seconds later. Both waits
	/// use scaled time.
	/// </summary>
	IEnumerator FlashToPositon()
	{
		yield return new WaitForSeconds(0.7f);
		m_balls[0].ShowFlashEffect();
		yield return new WaitForSeconds(0.5f);
		m_balls[0].WakeUpFlashBall();
	}
	
	/// <summary>
	/// Ignored when the ball stock is empty or the state is not PLAYING. Otherwise the paddle
	/// collider stops being a trigger so the ball bounces, and ball 0 is launched.
	/// </summary>
	public void StartGame(Vector3 velocity)
	{
		if(BallUtils.GetCurBallCount()<=0)
			return;
			
		if(_state != GameState.PLAYING)
			return;

		Paddle paddle = FindObjectOfType(typeof(Paddle)) as Paddle;
		
		if(paddle)
			paddle.collider.isTrigger = false;
		
		m_balls[0].SetStartVelocity(velocity);
		m_balls[0].fire();

		isBallFling = true;
	}
	
	private void setPaused(bool paused)
	{
        m_paused = paused;
        // A time scale of 0 freezes scaled time and physics until it is set back to 1.
        Time.timeScale = paused ? 0 : 1;
    }
	
	private void updateBallCount()
	{
		m_ballCount=0;
		for(int i=0;i<MAX_BALL_NUM;i++)
		{
			if(m_balls[i].isBallInPlay())
				m_ballCount++;
		}
	}
	
	public bool HasFiredBalls()
	{
		
		for(int i=0;i<MAX_BALL_NUM;i++)
		{
			if(m_balls[i]._ballFired)
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Example of the field-of-view fit: a 1920 by 1080 portrait screen gives a ratio of 1.78, so
	/// 0.11 is added and the FOV grows by that fraction. Ratios of 1.81 or more cap the gain at
	/// 0.14, and 1.67 or less leave it unchanged.
	/// </summary>
	void Awake ()
	{
		 _state = GameState.INIT;
		 InitBricks();
		 InitBalls();
		 m_balls[0].setInPlay( true );
		 _state = GameState.PLAYING;
		 Time.timeScale = 1;
		 
		 Camera mainCamera = Camera.mainCamera;
		 float hwRatio = (float)Screen.height / (float)Screen.width;
		 float fieldScaleRatio = 1 + Mathf.Clamp(hwRatio - 1.6666666f, 0, 0.14f);
		 mainCamera.fieldOfView *= fieldScaleRatio;
	}
	
	void Update()
	{
		float dt = Time.deltaTime;
		//update magic items
		for(int i=InProgressItems.Count-1;i>=0;--i)
		{
			InProgressItems[i].EffectingUpdate(dt);
		}
		
		//update skill effect
		SkillManager skillmgr = SkillManager.GetInstance();
		if(skillmgr!=null)
			skillmgr.SkillUpdate(dt);
	
		// Each brick with a positive ability range acts on at most one fired ball per frame: the
		// first one it detects.
		for(int i=0;i<_bricks.Count;i++)
		{
			if(_bricks[i]._abilityRange<=0)
				continue;
				
			for(int j=0;j<MAX_BALL_NUM;j++)
			{
				if(m_balls[j]._ballFired && _bricks[i].IsFindBall(m_balls[j]))
				{
					_bricks[i].ActOnBall(m_balls[j]);
					break;
				}
			}
		}
	}
	
	void OnDestroy()
    {
    }
	
	private void refreshGameResult(Brick brick)
	{
		// Subtracts the brick's Side squared, matching how calc_brick_area built the total.
		current_area -= brick.Side*brick.Side;
		// Destroying a BaseTower brick earns star2 at once.
		if(brick.brickType == BrickType.BaseTower)
		{
			star2 = true;
		}
		CalcStarNumber();
		
		EventManager.Instance.Post<string>("UpdateStar");
	}
	
	private int calc_brick_area()
	{
		int area = 0;
		for(int i=0;i<_bricks.Count;i++)
		{
			area += _bricks[i].Side*_bricks[i].Side;
		}
		return area;
	}
	
	/// <summary>
	/// Percentage of the starting area destroyed. Example: total 100 and current 40 give 60. An
	/// empty map returns 0 instead of dividing by zero.
	/// </summary>
	public float CalcDamageRate()
	{
		if(total_area==0)
			return 0;
		
		return 100.0f*(total_area-current_area)/total_area;
	}
	
	/// <summary>
	/// Stars only latch on, at 50 and 100 percent. Only ReStart clears them.
	/// </summary>
	public void CalcStarNumber()
	{
		float rate = CalcDamageRate();
		if(rate>=50)
		{
			star1 = true;
		}
		if(rate>=100)
		{
			star3 = true;
		}
	}
	
	/// <summary>
	/// On challenge maps each hit pays gems in proportion to damage, at least 1, and the hit that
	/// reaches full collector HP pays whatever remains. Example: 100 gems, 50 HP and 10 damage pay
	/// 20. Gems are taken from info.reward and saved. Once reward is zero, they are still paid
	/// while remainGem covers them.
	/// </summary>
	public void HitCollector(float damage)
	{
		MySceneParam param = SceneManager.Instance.GetSceneParam(SceneManager.Instance.GetCurrentSceneName()) as MySceneParam;
		//if it is challenge map,gain some gem to player
		if(param.LevelParam.Equals("ChallengeMap"))
		{
			int  gemGot;
			
			if((collectorDamage+damage)>=allCollectorHp)
			{
				gemGot = remainGem;
			}
			else
			{
				gemGot = (int)(allGems*damage/allCollectorHp);
			}
			
			if(gemGot==0)
				gemGot=1;
			
			ChallengeInfo info = param.Obj as ChallengeInfo;
			
			if(info.reward>=gemGot)
			{
				if(GameContext.Instance.double_gem)
				{
					DataMamager.Instance.AddGem(gemGot*2);
				}
				else
				{
					DataMamager.Instance.AddGem(gemGot);
				}
					
				info.reward-=gemGot;
				GameController.GetInstance().GlobalModel.model.InsertOrUpdate<ChallengeInfo>(info);
				FlurryLogger.Instance.Gem_Out("Challenge");
			}
			else //scan's gem back to normal
			{
				if(info.reward==0 && remainGem>=gemGot)
				{
					if(GameContext.Instance.double_gem)
					{
						DataMamager.Instance.AddGem(gemGot*2);
					}
					else
					{
						DataMamager.Instance.AddGem(gemGot);
					}
					FlurryLogger.Instance.Gem_Out("Challenge");
				}
			}
			
			if(remainGem>=gemGot)
			{
				remainGem -=gemGot;
				EventManager.Instance.Post<GemLoot.GemLootNum>(new GemLoot.GemLootNum(remainGem));
			}
		}
		
		// Damage adds up on every map type but is capped at the total collector HP, so the gem
		// ratio in ShowResult stays at or below 1.
		collectorDamage += damage;
		
		if(collectorDamage>allCollectorHp)
		{
			collectorDamage=allCollectorHp;
		}
	}
	
	/// <summary>
	/// When SysInfoManager.IsTorteNia() is true and a ResultPage exists, ReturnXiaoY runs instead
	/// and no result screen is shown.
	/// </summary>
	public void ShowGameResult(float delay)
	{
		ResultPage resultpage = FindObjectOfType(typeof(ResultPage)) as ResultPage;
		if(resultpage && jalriNor.Unity.SysInfoManager.IsTorteNia())
		{
			resultpage.ReturnXiaoY();
			return;
		}
		
		StartCoroutine(ShowResult(delay));
	}
	
	/// <summary>
	/// Waits one frame and then the delay in scaled time. Example: 100 gems with 30 of 60 HP
	/// destroyed gives 50. Any star shows success; otherwise the fail page also lists the unearned
	/// gems. With double_gem on, the amounts shown are doubled.
	/// </summary>
	IEnumerator ShowResult(float delay)
	{
		yield return null;
		
		yield return new WaitForSeconds(delay);

		if(allCollectorHp!=0)
		{
			gemGained = (int)(allGems*(collectorDamage/allCollectorHp));
		}
		else
		{
			gemGained = 0;
		}
		
		ResultPage resultpage = FindObjectOfType(typeof(ResultPage)) as ResultPage;
		CalcStarNumber();
	
		if(star1||star2||star3)
		{
			SingletonScript<SoundManager>.Instance.PlayEffect(SoundURL.WIN, false);
			if(GameContext.Instance.double_gem)
			{
				resultpage.ShowSuccess(star1,star2,star3,CalcDamageRate(),gemGained*2);
			}
			else
			{
				resultpage.ShowSuccess(star1,star2,star3,CalcDamageRate(),gemGained);
			}
		}
		else
		{
			if(GameContext.Instance.double_gem)
			{
				resultpage.ShowFail(CalcDamageRate(),gemGained*2, (allGems-gemGained)*2);
			}
			else
			{
				resultpage.ShowFail(CalcDamageRate(),gemGained,allGems-gemGained);
			}
		}
	}

    public bool IsGameOver()
    {
        return _gameover;
    }

    public bool IsPlaying()
    {
        return _state == GameState.PLAYING;
    }
	//restart game
	public void ReStart()
	{
		_state = GameState.INIT;
		isGameEnd = star1 = star2 = star3 = false;
		foreach(Brick brick in _bricks)
			Destroy(brick.gameObject);
		foreach(Ball ball in m_balls)
			Destroy(ball.gameObject);
		InitBricks();
		InitBalls();
		m_balls[0].setInPlay( true );
		_state = GameState.PLAYING;
	}

    public void OnDefeated()
    {
        _state = GameState.DEFEATED;
        ShowGameResult(0.1f);
    }

    public  void OnWin()
    {
        _state = GameState.WIN;
        ShowGameResult(1);
    }

    public  void OnExit()
    {
        _state = GameState.EXIT;
        ShowGameResult(0.1f);
    }

    /// <summary>
    /// Freezes time and shows the pause page. On challenge maps it shows the stars, damage and gems
    /// earned so far, worked out as in ShowResult.
    /// </summary>
    public void OnPause()
    {
        _state = GameState.PAUSE;
        Time.timeScale = 0;
        
        ResultPage resultpage = FindObjectOfType(typeof(ResultPage)) as ResultPage;
		MySceneParam param = (MySceneParam)SceneManager.Instance.GetSceneParam(SceneManager.Instance.GetCurrentSceneName());
        if(param.LevelParam.Equals("ChallengeMap"))
		{
			if(allCollectorHp!=0)
			{
				gemGained = (int)(allGems*(collectorDamage/allCollectorHp));
			}
			else
			{
				gemGained = 0;
			}
			
			CalcStarNumber();
			
			if(GameContext.Instance.double_gem)
			{
				resultpage.ShowChallengePause(star1,star2,star3,CalcDamageRate(), gemGained*2);
			}
			else
			{
				resultpage.ShowChallengePause(star1,star2,star3,CalcDamageRate(), gemGained);
			}
		}
		else //normal pause
		{
			resultpage.ShowPause();
		}
		
    }

    public bool IsPause()
    {
        return _state == GameState.PAUSE;   
    }
    public bool IsWin()
    {
        return _state == GameState.WIN;
    }

    public void OnContinue()
    {
        // Restores the state and time scale that OnPause changed.
        _state = GameState.PLAYING;
        Time.timeScale = 1;
    }
    
    /// <summary>
    /// Passes false, so reloading a ball here does not take one from the player's stock.
    /// </summary>
    public void ContinueGame()
    {
        _state = GameState.PLAYING;
        newBall(false);
    }
    
    /// <summary>
    /// Counts only active balls whose z is above -17.
    /// </summary>
    public bool IsBallFlying()
    {
    	for(int i=0;i<m_balls.Length;i++)
    	{
    		if(m_balls[i].gameObject.active)
    		{
    			if(m_balls[i].transform.position.z > -17)
    			return true;
    		}
    	}
    	return false;
    }
    
    /// <summary>
    /// Points each TweenPosition on the camera from its current position to a small left shift: 0.5
    /// units for tween group 0 and 0.3 for the others. It should run after the camera is in place.
    /// </summary>
    public void InitCameraEffect()
    {
        Camera mainCamera = Camera.mainCamera;
		TweenPosition []tps = mainCamera.GetComponents<TweenPosition> ();
		foreach (TweenPosition t in tps) {
			if (t.tweenGroup == 0) {
				t.from = mainCamera.transform.position;
				t.to = mainCamera.transform.position + new Vector3 (-0.5f, 0, 0);
			} else {
				t.from = mainCamera.transform.position;
				t.to = mainCamera.transform.position + new Vector3 (-0.3f, 0, 0);
			}
		}
    }
    
    /// <summary>
    /// True if any pooled ball has been fired, the same test as HasFiredBalls.
    /// </summary>
    public bool IsBallFired()
    {
    	for(int i=0;i<m_balls.Length;i++)
    	{
    		if(m_balls[i]._ballFired)
    			return true;
    	}
    	
    	return false;
    }
}
