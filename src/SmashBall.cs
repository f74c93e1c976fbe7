/*
 * Gives a smash projectile a damage pool that drains as it passes through bricks, deactivating it
 * once empty. SetDamage and SetBall must be called before any collision.
 */
using UnityEngine;
using jalriNor.Unity;

public class SmashBall : MonoBehaviour {
	
	private float damage;
	private Ball ball;

	public float damageRage = 9;

	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag.Equals("brick")){
			Brick brick = col.gameObject.GetComponent<Brick>();
			if(brick) {
				SingletonScript<SoundManager>.Instance.PlayEffect(SoundURL.SKILL_SMASH, Vector3.zero);
			
				// Durability is read before OnHit, e.g. a pool of 90 against durability 30 leaves
				// 60.
				float currDurability = brick.GetDurability();
				brick.OnHit(col.transform.position, damage, true);
				
				damage -= currDurability;
				
				ball.PlaySmashCameraEffect();
				if(damage <= 0){
					gameObject.SetActiveRecursively(false);
					ball.SmashBallEnd();
				}
				
				ball.endTime = 0f;
				ball.addTime = true;
			}
		}
	}

	public void SetDamage(float damage){
		// E.g. a base of 10 times damageRage 9 gives a pool of 90.
		this.damage = damage * damageRage;
	}

	public void SetBall(Ball ball){
		this.ball = ball;
	}
}
