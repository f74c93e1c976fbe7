/*
 * When a Ball hits this wall, passes the first contact point to TargetObject's
 * CubeHitEffect.HitTxture.
 */
using UnityEngine;

public class WallCollider : MonoBehaviour 
{
	public GameObject TargetObject;
	private void OnCollisionEnter(Collision collision)
	{
		Ball ball = collision.gameObject.GetComponent<Ball>();
		if(ball)
		{
			TargetObject.GetComponent<CubeHitEffect>().HitTxture(collision.contacts[0].point);
		}
	}
}
