// The Resources prefabs a level loads: one brick per building id, the balls, the falling items, the walls, the effect pool and the effects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using static Kit;

static class Prefabs
{
	public static void Register()
	{
		foreach (FieldInfo f in typeof(BricksURL).GetFields())
			if (f.FieldType == typeof(string)) { string id = f.Name, url = BricksURL.GetURL(id); Resources.Register(url, () => Brick(id, url)); }
		foreach (string url in BricksURL.magic_items) { string u = url; Resources.Register(u, () => Item(Path.GetFileName(u))); }
		foreach (string url in BricksURL.balls) { string u = url; Resources.Register(u, () => Go(Path.GetFileName(u), null, typeof(TrailRenderer))); }
		Resources.Register("ForTorteNia/ShadowPiece", () => new GameObject("ShadowPiece"));
		Resources.Register("Prefabs/Prefabs_VELRELOR/yinying-fasheqi", () => new GameObject("yinying-fasheqi"));
		Resources.Register("Prefabs/Prefabs_VELRELOR/Camera/ScanCamera", () => Go("ScanCamera", null, typeof(Camera), typeof(ScanCamera)));
		Resources.Register("Prefabs/Prefabs_VELRELOR/Wall/Walls", Walls);
		Resources.Register("ForTorteNia/Walls", Walls);
		Resources.Register("EffectPool/_EffectPool", Pool);
	}

	// An effect by name (a blank placeholder); the skill point is a falling pick-up the paddle catches.
	public static GameObject Effect(string name)
	{
		return name == "SkillPointItem" ? Item(name) : new GameObject(name);
	}

	public static GameObject Ball()
	{
		GameObject go = Go("Ball", null, typeof(Rigidbody), typeof(SphereCollider), typeof(Ball));
		go.GetComponent<SphereCollider>().radius = 0.4f;
		C<MaterialLoader>("ball_model", go, typeof(MeshRenderer)).shaders = new[] { Shader.Find("Custom/UnlitTexture") };
		return go;
	}

	// A building: its class by id (heal towers have none of their own), a unit box on layer Brick, wear meshes, a collector's gems.
	static GameObject Brick(string id, string url)
	{
		Type t = id == "base_01" ? typeof(BaseTower) : id == "collector_01" ? typeof(GoldCollecter) : id.Contains("magic") ? typeof(MagneticTower)
			: id.Contains("item") ? typeof(ItemTower) : id.Contains("speed") ? typeof(SpeedTower) : typeof(Brick);
		GameObject go = Go(Path.GetFileName(url), null, typeof(BoxCollider));
		go.layer = 9;
		go.tag = "brick";
		Brick b = (Brick)go.AddComponent(t);
		b.brickType = (BrickType)Enum.Parse(typeof(BrickType), t.Name);
		b.BuildingID = id;
		b.effectName = "";
		b.Neighbors = new List<Brick>();
		b.meshFilter = C<MeshFilter>("model", go, typeof(MeshRenderer));
		if (b is BaseTower) b.planeMeshFilter = C<MeshFilter>("plane", go, typeof(MeshRenderer));
		if (b is MagneticTower) b._abilityRange = 3;
		if (b is GoldCollecter g)
		{
			g.GemsObjs = Go("Gems", go);
			for (int i = 0; i < 10; i++) Go("gem_" + i, g.GemsObjs, typeof(MeshRenderer));
		}
		return go;
	}

	// A falling pick-up: a trigger that the paddle catches and the deadline takes; the items are debuffs (a short paddle, a weak ball).
	static GameObject Item(string name)
	{
		GameObject go = Go(name, null, typeof(Rigidbody), typeof(BoxCollider));
		go.GetComponent<BoxCollider>().isTrigger = true;
		Go("model", go, typeof(MeshRenderer));
		if (name == "SkillPointItem")
		{
			go.GetComponent<Rigidbody>().isKinematic = true;
			go.AddComponent<ItemSkillPoint>();
			return go;
		}
		MagicItem m = go.AddComponent<MagicItem>();
		m.Type = name == "Item" ? ItemType.PaddleResize : ItemType.DamageModify;
		m.value = 0.5f;
		m.ttl = 10;
		m.DropSpeed = 5;
		return go;
	}

	// The board's walls, on layer Wall: the sides along the bricks, the top, and the sides down past the paddle.
	static GameObject Walls()
	{
		GameObject w = Go("Walls", null), all = Go("Wall_all", w);
		Solid("Collider_left", all, 8, new Vector3(-10.5f, 0.5f, 0), new Vector3(1, 2, 21));
		Solid("Collider_right", all, 8, new Vector3(10.5f, 0.5f, 0), new Vector3(1, 2, 21));
		Solid("Collider_top", all, 8, new Vector3(0, 0.5f, 10.5f), new Vector3(22, 2, 1));
		Solid("Wall_left_bottom", all, 8, new Vector3(-10.5f, 0.5f, -20), new Vector3(1, 2, 19));
		Solid("Wall_right_bottom", all, 8, new Vector3(10.5f, 0.5f, -20), new Vector3(1, 2, 19));
		return w;
	}

	public static GameObject Solid(string name, GameObject parent, int layer, Vector3 pos, Vector3 size)
	{
		GameObject go = Go(name, parent, typeof(BoxCollider));
		go.layer = layer;
		go.transform.localPosition = pos;
		go.GetComponent<BoxCollider>().size = size;
		return go;
	}

	// The level's effect pool: materials indexed by building and skill colour, the ball looks and the skills' effects.
	static GameObject Pool()
	{
		EffectPool p = C<EffectPool>("_EffectPool", null);
		Func<int, Material[]> mats = n => Array.ConvertAll(new int[n], i => new Material(Shader.Find("Diffuse")));
		p.hitMaterials = mats(21);
		p.fogMaterials = mats(10);
		p.skillMaterials = mats(4);
		p.skillItemMaterials = mats(4);
		p.ShadowPiece = new GameObject("ShadowPiece");
		p.BallEffects = Array.ConvertAll(BricksURL.balls, u => Go(Path.GetFileName(u), null, typeof(TrailRenderer), typeof(ParticleSystem)));
		p.smashCollider = Go("smashCollider", null, typeof(Rigidbody), typeof(BoxCollider), typeof(SmashBall));
		p.smashCollider.GetComponent<Rigidbody>().isKinematic = true;
		BoxCollider sc = p.smashCollider.GetComponent<BoxCollider>();
		sc.isTrigger = true;
		// Long along its local y, the ball's heading (Ball.Update turns it), so it reaches a brick before the ball does.
		sc.size = new Vector3(1, 3, 1);
		sc.center = new Vector3(0, 1.5f, 0);
		p.smashBall = new GameObject("smashBall");
		p.bombBall = new GameObject("bombBall");
		p.flashEffect = Go("flashEffect", null, typeof(ParticleSystem));
		p.splitEffect = Go("splitEffect", null, typeof(ParticleSystem));
		p.bombEffect = Go("bombEffect", null, typeof(ParticleSystem));
		return p.gameObject;
	}
}
