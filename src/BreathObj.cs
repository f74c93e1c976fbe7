/*
 * Spins the object about its local z axis each frame, at half speed within 45 degrees of 0 or 180
 * and at double speed elsewhere, so one turn takes about duration seconds at the base rate but the
 * spin looks uneven.
 */
using UnityEngine;

public class BreathObj : MonoBehaviour
{

		//渐变大小
		private Vector3 minScale;
		private Vector3 maxScale;

		
		public float MaxSize = 1.5f;
		public float MinSize = 1.2f;

		public float LerpTime = 1f;//lerp time duration 
		private float elapsedTime;

		public float duration = 1f;
		
		// Use this for initialization
		void Start ()
		{
				minScale = MinSize * Vector3.one;
				maxScale = MaxSize * Vector3.one;
				
			
		}


		// Update is called once per frame
		void Update ()
		{

				float currentZ = transform.localEulerAngles.z;
				currentZ = (currentZ + 360) % 360;


				float speedRatio = Time.deltaTime;


				// Example: at z = 100 the fast branch applies, so with duration 1 and a 0.02 s
				// frame the step is 0.04 * 360 = 14.4 degrees.
				if (currentZ < 45f || 
						(currentZ > 135 && currentZ < 225) ||
						currentZ > 315f) {
						speedRatio = speedRatio / 2;
				} else {
						speedRatio = speedRatio * 2;
				}


				transform.localEulerAngles += new Vector3 (0, 0, speedRatio / duration * 360f);
				
		}
}
