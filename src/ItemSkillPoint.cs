/*
 * Runs a falling skill-point pickup that moves toward negative z until it meets the paddle or a
 * deadline. Catching it plays a hit effect, reports its Point to the SkillManager and releases it,
 * and reaching a Deadline only releases it. SetPoint sets the value and a random fall speed, and
 * SetColor picks the material index used by the hit effect.
 */
using UnityEngine;

public class ItemSkillPoint : MonoBehaviour
{
		public int Point;
		
		int color;

		/// <summary>
		/// Set from outside; while it is null, Release does nothing and the pickup keeps falling.
		/// </summary>
		public GameObjectRecycle.GoRecycleItem recycleItem;
	
		bool isActive = true;
		float dropSpeed = 4f;

		float speedRatio = 1f;

		// Update is called once per frame
		void Update ()
		{
				if (isActive) {
						if (transform.position.z >= -50f || transform.position.z <= 100f)
								transform.position = transform.position + new Vector3 (0, 0, -1.0f) * dropSpeed * speedRatio * Time.deltaTime;
				}
		}
	
	
		public void OnTriggerEnter (Collider other)
		{
				Paddle paddle = other.gameObject.GetComponent<Paddle> ();

				// The paddle component may sit on the parent of the collider that was hit, so the
				// parent is checked when the collider itself has none.
				if (paddle == null && other.transform && other.transform.parent) {
						paddle = other.transform.parent.GetComponent<Paddle> ();
				}

				if (paddle != null) {
						playEffect ();　
						handleCatchSkillPoint ();                 
				}

				Deadline deadline = other.gameObject.GetComponent<Deadline> ();
		
				if (deadline != null) {
						Release ();
				}
	
		}
	
		//Play the sound effect and catch the point
		public void handleCatchSkillPoint ()
		{
		   
				SoundManager.Instance.PlayEffect (SoundURL.SKILL_POINT, false);
		   
				SkillManager sm = SkillManager.GetInstance ();
				sm.OnCatchSkillPoint (Point);
		  
				Release ();
		  
		}
		
		
		private void playEffect ()
		{
				// color indexes skillMaterials, so SetColor must have been given an index inside
				// that array before the pickup is caught.
				EffectManager.Instance.PlayHitEffect ("zengyidaoju", transform.position, Vector3.zero, EffectPool.GetInstance ().skillMaterials [color]);
				SkillManager.GetInstance ().CatchPoint (transform.position);
		}
		
		public void SetPoint (int point)
		{
				Point = point;

				// Example: a 6-point pickup falls at 4 to 8 units per second, a 7-point one at 8
				// to 12.
				if (point <= 6) {
						speedRatio = Random.Range (1f, 2f);
				} else {
						speedRatio = Random.Range (2f, 3f);
				}

		}
		
		public void SetColor (int color)
		{
				this.color = color;
		}
		
		/// <summary>
		/// After returning the object to its recycler it is parked at (1000, 1000, 1000), far from
		/// where pickups fall.
		/// </summary>
		public void Release ()
		{
				if (recycleItem != null) {
						recycleItem.Release ();
						recycleItem.go.transform.position = new Vector3 (1000f, 1000f, 1000f);
				}
		}
}
