/*
 * Detects balls crossing a volume, on entering or on leaving depending on useTrigger. For each
 * ball it raises BallOutHandler with the ball's speed, hides the ball and asks GameManager for a
 * new one; colliders without a Ball component are ignored.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;


public class Deadline : MonoBehaviour
{
	public Color gizmoColor = Color.red;
	
	public bool useTrigger = true;
	
	public class BallInfoEventArgs : EventArgs {
		public float speed {get;set;}
	}	
		
    public event EventHandler<BallInfoEventArgs> BallOutHandler;
	
	void OnDrawGizmos()
	{
		Gizmos.color = gizmoColor;
		Gizmos.DrawCube(transform.position, transform.localRotation * transform.localScale);
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if (useTrigger)
			ballOut(collider);
	}
	
	void OnTriggerExit(Collider collider)
	{
		if (!useTrigger)
			ballOut(collider);
	}
	
	private void ballOut(Collider collider)
	{
		Ball ball = collider.gameObject.GetComponent(typeof(Ball)) as Ball;
		
		if (ball)
		{
			// Subscribers such as the debug display receive the speed before the ball is hidden.
			if (BallOutHandler != null) {
				BallInfoEventArgs args = new BallInfoEventArgs();
				args.speed = ball.ballSpeed;
                BallOutHandler(this, args);
            }
			
			ball.hide();
			
			GameManager gm = GameManager.GetInstance();
			if (gm)
			{
				gm.newBall(true);
			}
			
			Paddle paddle = FindObjectOfType(typeof(Paddle)) as Paddle;
			if (paddle)
			{
			}
		}
	}
}
