/*
 * A tower that, on every hit, lets the base class apply damage and then asks GameManager for a
 * powerup at its position. Its hit effect plays at most once per second of Update time. On high or
 * mid levels AddEffect takes two pooled effects that Update keeps under the tower and OnDestroy
 * releases.
 */
using UnityEngine;
using jalriNor.Unity;

public class ItemTower : Brick
{
	private GameObjectRecycle.GoRecycleItem effectPlane;
	private GameObjectRecycle.GoRecycleItem effectLight;
	private float curTime = 0;
	private float time = 1;
	
    public override void Init()
	{
		brickType = BrickType.ItemTower;
    }

    public override void OnHit(Vector3 hitPos, float damage, bool showEffect = true)
	{
        base.OnHit(hitPos,damage,showEffect);
		GameManager gm = GameManager.GetInstance();
		if (gm != null) {
			// This still runs on the breaking hit, since Destroy in OnBreak is deferred to the end
			// of the frame.
			gm.CreatePowerup(transform.position);
		}
        // curTime starts at 0, so hits in the first second play no effect.
        if (curTime > time)
        {
            PlayEffect();
            curTime = 0;
        }
    }

	public override void AddEffect()
	{
		base.AddEffect();
		GameObjectRecycle goTemp = EffectManager.Instance.GetEffectRecycle("jineng-di-lan");
		if(goTemp != null){
			effectPlane = goTemp.Retain();
			if(effectPlane!= null){
				effectPlane.go.transform.eulerAngles = Vector3.zero;
				effectPlane.go.SetActiveRecursively(true);
			}
		}

		goTemp = EffectManager.Instance.GetEffectRecycle("xuanguang-lan");
		if(goTemp != null){
			effectLight = goTemp.Retain();
			if(effectLight != null){
				effectLight.go.transform.eulerAngles = new Vector3(-90, 0, 0);
				effectLight.go.SetActiveRecursively(true);
			}
		}
	}
    
    public override void Update()
    {
        base.Update();
        curTime += Time.deltaTime;
		if(effectPlane != null){
			effectPlane.go.transform.position = transform.position + new Vector3(0,-0.95f,0);
		}
		if(effectLight != null){
			effectLight.go.transform.position = transform.position + new Vector3(0,-0.5f,0);
		}
    }

	void OnDestroy() {
		if(effectPlane != null){
			effectPlane.Release();
			// After release the pooled effect is parked far from the play area.
			effectPlane.go.transform.position = new Vector3(1000, 1000, 1000);
		}
		if(effectLight != null){
			effectLight.Release();
			effectLight.go.transform.position = new Vector3(1000, 1000, 1000);
		}
	}
}
