/*
 * A tower that pushes a ball along the line from its centre through the ball, with force set by
 * _abilityPower, whenever ActOnBall is called. It shares the pooled ground and light effects and
 * the one-second effect throttle of the item and speed towers.
 */
using UnityEngine;
using jalriNor.Unity;

public class MagneticTower : Brick
{
	private GameObjectRecycle.GoRecycleItem effectPlane;
	private GameObjectRecycle.GoRecycleItem effectLight;
	private float curTime = 0;
	private float time = 1;
	public override void Init()
    {
        brickType = BrickType.MagneticTower;
    }

    public override void ActOnBall(Ball ball)
    {
        // Power 2 with the ball at offset (3,0,4) normalises to (0.6,0,0.8) and adds (1.2,0,1.6);
        // a negative power would pull instead.
        Vector3 v = _abilityPower * (ball.gameObject.transform.position - transform.position).normalized;
        // The change adds to the existing velocity, so repeated calls accumulate.
        ball.rigidbody.velocity += v;
        if (curTime > time)
        {
            PlayEffect();
            curTime = 0;
        }
    }

	public override void AddEffect()
	{
		base.AddEffect();
		GameObjectRecycle goTemp = EffectManager.Instance.GetEffectRecycle("jineng-di-huang");
		if(goTemp != null){
			effectPlane = goTemp.Retain();
			if(effectPlane != null){
				effectPlane.go.transform.eulerAngles = Vector3.zero;
				effectPlane.go.SetActiveRecursively(true);
			}
		}

		goTemp = EffectManager.Instance.GetEffectRecycle("xuanguang-huang");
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
			// Released items are moved far away so they no longer show at the tower.
			effectPlane.Release();
			effectPlane.go.transform.position = new Vector3(1000, 1000, 1000);
		}
		if(effectLight != null){
			effectLight.Release();
			effectLight.go.transform.position = new Vector3(1000, 1000, 1000);
		}
	}


}
