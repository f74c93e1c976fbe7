/*
 * A tower that speeds up a ball when ActOnBallWhileHit is called, by _abilityPower through the
 * ball's SpeedUp, and posts a SpeedUp event. Pooled ground and light effects follow it as in the
 * other towers, and its own effect plays at most once per second.
 */
using UnityEngine;
using jalriNor.Unity;

public class SpeedTower : Brick
{
	private GameObjectRecycle.GoRecycleItem effectPlane;
	private GameObjectRecycle.GoRecycleItem effectLight;
	private float curTime = 0;
	private float time = 1;
	public override void Init()
    {
        brickType = BrickType.SpeedTower;
    }

    public override void ActOnBallWhileHit(Ball ball)
    {
        ball.SpeedUp(_abilityPower);
        // The event posts on every call, unlike the effect below, which waits for curTime to pass
        // one second.
        EventManager.Instance.Post<string>("SpeedUp");
        if (curTime > time)
        {
            PlayEffect();
            curTime = 0;
        }
    }
	
	public override void AddEffect()
	{
		base.AddEffect();
		GameObjectRecycle goTemp = EffectManager.Instance.GetEffectRecycle("jineng-di-hong");
		if(goTemp != null){
			effectPlane = goTemp.Retain();
			if(effectPlane != null){
				effectPlane.go.transform.eulerAngles = Vector3.zero;
				effectPlane.go.SetActiveRecursively(true);
			}
		}

		goTemp = EffectManager.Instance.GetEffectRecycle("xuanguang-hong");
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
        // curTime only grows here, so the throttle counts frame time, not hits.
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
			// Release returns the items before they are parked far away.
			effectPlane.Release();
			effectPlane.go.transform.position = new Vector3(1000, 1000, 1000);
		}
		if(effectLight != null){
			effectLight.Release();
			effectLight.go.transform.position = new Vector3(1000, 1000, 1000);
		}
	}
}
