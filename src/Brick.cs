/*
 * Base component for every block and tower: it holds durability against a maximum, tests range by
 * squared distance and reacts to hits. Start caches values, calls the Init hook where subclasses
 * set brickType, then adds shadow and effects on high or mid system levels only. OnHit subtracts
 * damage and either breaks the brick through OnBreak, which removes it from GameManager, or swaps
 * in a damage-stage mesh.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using jalriNor.Excel;
using jalriNor.Unity;

/// <summary>
/// Count comes last, so its value is the number of types before it, seven.
/// </summary>
public enum BrickType
{
	Brick,
	ItemTower,
	BaseTower,
	SpeedTower,
	MagneticTower,
	GoldCollecter,
	Spring,
	Count
}

public class BrickInfo
{
	public BrickType brickType { get; set; }
}

public class Brick : MonoBehaviour
{
	public GameObject ObjectOnHit;

	public BrickType brickType;

	public float _durability;
	
	public float _maxDurability;

	public float _abilityRange;

	public float _abilityPower;

	public float AbilityCoolDown;

	public bool WillEffectFriendlyUnit;

	public List<Brick> Neighbors;

	public int Side = 1;

	public string BuildingID;
	private int intID;

	public string effectName;
	public float effectTime = 1.0f;
	public Vector3 effectEuler;
	
	private int index = -1;

	public MeshFilter meshFilter;
	public MeshFilter planeMeshFilter;

	private Renderer[] childrenRenderers;


	private float dropPerHit = 0.3f;
	
	private MeshManager meshManager;

	/// <summary>
	/// Squared so range tests skip a square root: range 3 gives 9, and an object 2.5 away (6.25) is
	/// in range.
	/// </summary>
	private float sqrAbilityRange;
	
	public virtual void Init()
	{
	}
	
	/// <summary>
	/// The maximum is taken from current durability here, and Init runs before MakeShadow and
	/// AddEffect so a brickType set there is already in place.
	/// </summary>
	void Start()
	{
		_maxDurability = _durability;
		sqrAbilityRange = _abilityRange * _abilityRange;
		childrenRenderers = transform.GetComponentsInChildren<Renderer>();
		meshManager = MeshManager.GetInstance();

		Init();	

		if (SysInfoManager.IsSysLevelHighOrMid)
		{	
			MakeShadow();
			AddEffect();
		}
	}

	public virtual void Update()
	{
		float dt = Time.deltaTime;

		BrickUpdate(dt);
	}

	/// <summary>
	/// intID later indexes hit and fog materials in OnHit.
	/// </summary>
	public void InitInfo(Building info)
	{
		_durability = info.hp;
		_maxDurability = info.hp;
		_abilityPower = info.power;
		intID = info.intID;
	}
	
	public float GetDurability()
	{
		return _durability;
	}
	
	public float GetAbilityRange()
	{
		return _abilityRange;
	}
	
	public float GetAbilityPower()
	{
		return _abilityPower;
	}
	
	public void ModifyDurability(float d)
	{
		// Clamps only from above; zero or negative values pass through and do not break the brick.
		if (d > _maxDurability) d = _maxDurability;
		_durability = d;
	}

	/// yes: true; no: false
	public bool IsFindObject(GameObject obj)
	{
		return Vector3.SqrMagnitude(transform.position - obj.transform.position) < sqrAbilityRange;
	}
	public bool IsFindBall(Ball ball)
	{
		return IsFindObject(ball.gameObject);
	}
	
	public void FindNeighbers()
	{
		// Rebuilt on each call; with no GameManager or after game over it stays empty, and a brick
		// never lists itself.
		Neighbors.Clear();
		GameManager gm = GameManager.GetInstance();
		if (gm && !gm.IsGameOver())
		{
			List<Brick> list = gm.GetBricks();
			for (int i = 0; i < list.Count; ++i)
			{
				if (list[i] != this && IsFindObject(list[i].gameObject))
				{
					Neighbors.Add(list[i]);
				}				
			}
		}
	}
	
	public virtual void ActOnBall(Ball ball)
	{
	}

	public virtual void ActOnBallWhileHit(Ball ball) {

	}

	public virtual void ActOnOtherBricks()
	{
	}

	public virtual void BrickUpdate(float dt)
	{
	}

	public void PlayEffect()
	{
		if (effectName.Length > 0)
		{
			EffectManager.Instance.Play(effectName, transform.position + new Vector3(0, -0.9f, 0), effectEuler, null, effectTime);
		}
	}

	public virtual void OnHit(Vector3 hitPos, float damage, bool showEffect = true)
	{
		// GoldCollecter gets no generic hit effect here; its override plays its own.
		if (showEffect && brickType == BrickType.GoldCollecter) {
		} else if (showEffect) {
			Vector3 forward = new Vector3(0,0,-1);
			Vector3 forVec = hitPos - transform.position;
			float angle = Vector3.Angle(forward, forVec);
			Vector3 normal = Vector3.Cross(forward,forVec);
			// Angle is unsigned, so the sign of the cross product's y makes it a signed yaw:
			// offset (1,0,0) gives 90, the cross is (0,-1,0), so -90, and the effect yaw becomes
			// 90.
			angle *= Mathf.Sign(Vector3.Dot(normal, Vector3.up));

			if(SysInfoManager.IsSysLevelHighOrMid){
				if(brickType == BrickType.Brick) {
					// Needs intID of at least 1 here; the tower branch's fog index, intID - 12,
					// needs 12 or more.
					EffectManager.Instance.PlayHitEffect("pengzhuang", hitPos, new Vector3(0, angle + 180.0f, 0), (EffectPool.GetInstance().hitMaterials[intID -1]), (EffectPool.GetInstance().fogMaterials[4]));
				} else if(brickType == BrickType.BaseTower) {
					EffectManager.Instance.Play("jidi-bao", hitPos, Vector3.zero);
				} else {	// 炮塔
					EffectManager.Instance.PlayHitEffect("pengzhuang", hitPos, new Vector3(0, angle + 180.0f , 0), (EffectPool.GetInstance().hitMaterials[intID -1]), (EffectPool.GetInstance().fogMaterials[intID -1 -11]));
				}
			}
		}
		_durability -= damage;

		if (_durability <= 0.0f)
		{
			// High levels call CreateSkillPoint, mid CreateBigSkillPoint, low none; the brick
			// breaks either way.
			if(SkillUtils.IsCurSkillUnlock() || SkillManager.GetInstance().ShowSkill())
			{
				Building info = GameController.GetInstance().GlobalModel.GetBuildingInfoByID(BuildingID);
				if(SysInfoManager.IsSysLevelHigh) {
					GameManager.GetInstance().CreateSkillPoint(hitPos, info.skill_point);
				} else if(SysInfoManager.IsSysLevelMid) {
					GameManager.GetInstance().CreateBigSkillPoint(hitPos, info.skill_point);
				}
			}
			OnBreak();
		}
		// update mesh
		else if (brickType == BrickType.Brick)
		{
			// Surviving bricks take the mesh for their damage stage; IsXiaoY skips this for plain
			// bricks.
			if (SysInfoManager.IsXiaoY()) {
				return;
			} else if(SysInfoManager.IsSysLevelHigh) {
				meshFilter.sharedMesh = meshManager.GetBrickMeshFilter(_durability, _maxDurability).sharedMesh;
			} else {
				meshFilter.sharedMesh = meshManager.GetLowMeshFilter(_durability, _maxDurability).sharedMesh;
			}
		}
		else if (brickType == BrickType.BaseTower)
		{
			meshFilter.sharedMesh = meshManager.GetBaseMeshFilter(_durability, _maxDurability).sharedMesh;
			planeMeshFilter.sharedMesh = meshManager.GetBasePlaneMeshFilter(_durability, _maxDurability).sharedMesh;
		}
		else if (brickType != BrickType.GoldCollecter)
		{
			meshFilter.sharedMesh = meshManager.GetTowerMeshFilter(_durability, _maxDurability).sharedMesh;
		}
	}

	/// <summary>
	/// Only reads _durability to pick the mesh and never changes it; the base tower's plane mesh is
	/// left alone.
	/// </summary>
	public void OnHealing(float added)
	{
		if (_durability <= _maxDurability)
		{
			if (brickType == BrickType.Brick)
			{
				if (SysInfoManager.IsXiaoY()) {
					return;
				} else if(SysInfoManager.IsSysLevelHigh) {
					meshFilter.sharedMesh = meshManager.GetBrickMeshFilter(_durability, _maxDurability).sharedMesh;
				} else {
					meshFilter.sharedMesh = meshManager.GetLowMeshFilter(_durability, _maxDurability).sharedMesh;
				}
			}
			else if (brickType == BrickType.BaseTower)
			{
				meshFilter.sharedMesh = meshManager.GetBaseMeshFilter(_durability, _maxDurability).sharedMesh;
			}
			else if (brickType != BrickType.GoldCollecter)
			{
				meshFilter.sharedMesh = meshManager.GetTowerMeshFilter(_durability, _maxDurability).sharedMesh;
			}
		}
	}
	
    public void OnBreak()
    {
		// Destroy waits until the end of the frame, so deactivating first hides the brick at once.
		gameObject.active = false;
		Destroy(gameObject);

		GameManager gm = GameManager.GetInstance();
		if (gm)
		{
			gm.DeleteBrick(this);
		}
	}

	/// <summary>
	/// 阴影
	/// </summary>
	public void MakeShadow() {
		Vector3 position = transform.position;
		// Just above ground, scaled by Side on x and z, and parented so it moves and dies with the
		// brick.
		position.y = 0.02f;

		GameObject shadowPrefab = null;
		if(SysInfoManager.IsSysLevelHighOrMid) {
			shadowPrefab = EffectPool.GetInstance().ShadowPiece;
		} else {
			shadowPrefab = (Resources.Load("ForTorteNia/ShadowPiece") as GameObject);
		}
		GameObject shadow = Instantiate(
			shadowPrefab,
			position, 
			Quaternion.identity
		) as GameObject;
		
		shadow.transform.localScale = new Vector3(Side, 1, Side);	
		shadow.transform.parent = transform;
	}
	
	public void randomRotate()
	{
		if (brickType == BrickType.BaseTower)
			return;
		
        // Integer Range excludes the top, so n is 0 to 3: a quarter turn of 0, 90, 180 or 270
        // degrees.
        int n = UnityEngine.Random.Range(0, 4);
        transform.Rotate(0.0f, n * 90.0f, 0.0f);

		if(!SysInfoManager.IsSysLevelHigh && brickType == BrickType.Brick) {
			meshFilter.sharedMesh = MeshManager.GetInstance().cubeMesh.sharedMesh;
		}
	}

	public virtual void AddEffect()
	{
	}

}
