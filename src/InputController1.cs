/*
 * Moves the paddle horizontally by dragging with the mouse or the first touch, without the gesture
 * library. Pressing records the pointer and paddle positions, and every later frame places the
 * paddle at the start position plus the pointer offset, scaled and then clamped by the paddle.
 * While dragging, and until the first ball is fired, the ball is kept just in front of the paddle.
 * The pointer position is sampled in FixedUpdate and read in Update.
 */
using UnityEngine;

public class InputController1 : MonoBehaviour
{

		//Move without FingerGesture

		private Vector3 beginPosition;
		private Vector3 touchPosition;
	
		private Vector3 lastPaddlePos;
		private Paddle paddle;
	
		private bool _isMobile = false;
	
		public bool dragging = false;
		private Vector3 move;
		
		private GameManager gameManager;
		private Ball headBall;
		
		public LayerMask layerMask = -1;
	
		public float moveSensitivity = 0.05f;

		float defaultScreenWidth = 480f;
		float defaultScreenHeight = 800f;

		float screenScaleX = 1f;
		float screenScaleY = 1f;
		
		private float mapScale = 1f;

		void Start ()
		{

				paddle = FindObjectOfType (typeof(Paddle)) as Paddle;
		
				_isMobile = IsMobile ();
				gameManager = GameManager.GetInstance ();
		
				if (gameManager != null) {
						// The ball at index 0 is the only one that follows the paddle before
						// launch.
						headBall = gameManager.GetBalls () [0];
				}

				// The drag is measured in pixels, so dividing by this ratio expresses it in
				// 480-pixel-wide reference units, and the same physical swipe moves the paddle
				// equally far on any resolution.
				screenScaleX = Screen.width / defaultScreenWidth;
				screenScaleY = Screen.height / defaultScreenHeight;

				GridMap map = FindObjectOfType (typeof(GridMap)) as GridMap;
				// The 1.0f factor forces float division; a map twice the default size doubles how
				// far a drag moves the paddle.
				mapScale = 1.0f * map.m_mapWidth / MapDataUtils.DefaultMapSize;
		}

		void FixedUpdate ()
		{
		
				touchPosition = Input.mousePosition;
		}
	
		void Update ()
		{
	
				if (paddle) {
			
						Vector3 pos = paddle.transform.position;
			
						if (_isMobile) {
				
								if (Input.touchCount > 0) {
					
										// The drag is taken against the positions stored here, not
										// as per-frame steps, so rounding errors from clamping do
										// not build up over a long drag.
										if (Input.GetTouch (0).phase == TouchPhase.Began) {
						
												dragging = true;
												beginPosition = Input.mousePosition;//value assignment
												lastPaddlePos = paddle.transform.position;//value assignment
						
						
										} else if (Input.GetTouch (0).phase == TouchPhase.Moved) {
							
												if (dragging) {//dragging is true
									
														// touchPosition comes from FixedUpdate, so it can
														// lag Update by up to one physics step.
														move = touchPosition - beginPosition;
														move.y = 0;
														move.z = 0;
														// Example: a 100-pixel swipe on a 960-pixel-wide
														// screen with mapScale 1 gives 0.05 * 100 * 1 / 2 =
														// 2.5 units to the right of where the drag began.
														paddle.transform.position = paddle.clampPosition (lastPaddlePos + moveSensitivity * move * mapScale / screenScaleX);
														pos = paddle.transform.position;
							       
												}
						
										} else if (Input.GetTouch (0).phase == TouchPhase.Ended ||
												Input.GetTouch (0).phase == TouchPhase.Canceled) {//Input Ended
							
												dragging = false;
										}
								}
				
						} else {//not Mobile use mouse
				
								if (Input.GetMouseButtonDown (0)) {
					
										dragging = true;
										beginPosition = Input.mousePosition;
										lastPaddlePos = paddle.transform.position;
								}
								if (Input.GetMouseButtonUp (0)) {
					
										Debug.Log ("Mouse drag end");
										dragging = false;
									
								}
				
								// The mouse branch has no moved phase, so the paddle is
								// repositioned on every frame the button stays held, even when the
								// pointer is still.
								if (dragging) {
				      
										move = touchPosition - beginPosition;
										move.y = 0;
										move.z = 0;
				       
										paddle.transform.position = paddle.clampPosition (lastPaddlePos + moveSensitivity * move * mapScale / screenScaleX);
										pos = paddle.transform.position;
										
								}
						}
			
			
						// keep the ball attach to paddle  
						if (gameManager && dragging && headBall && !headBall._ballFired) {
								
								// Only x, y and z are overwritten, so the rigidbody read here has
								// no effect on the result; the ball sits 0.1 above the paddle and
								// 1.1 ahead of it in z.
								Vector3 ballPos = headBall.rigidbody.position;
								ballPos.x = pos.x;
								ballPos.y = pos.y + 0.1f;
								ballPos.z = pos.z + 1.1f;
								
								headBall.transform.position = ballPos;
								
						}
			
		
				}

		}

	
		/// <summary>
		/// Only Android and iPhone players count as mobile; the editor and every other platform
		/// take the mouse branch.
		/// </summary>
		public bool IsMobile ()
		{
				if (Application.platform == RuntimePlatform.Android ||
						Application.platform == RuntimePlatform.IPhonePlayer) {
			
						return true;
			
				}
		
				return false;
		}
	
		/// <summary>
		/// Returns the ray hit only when it lands on a collider named "Operating" or "Paddle"
		/// within layerMask; any other hit, or no hit, gives back the paddle's current position.
		/// </summary>
		Vector3 GetWorldPos (Vector2 screenPos, Paddle paddle)
		{
	
				Ray ray = Camera.main.ScreenPointToRay (screenPos); //从触控点向场景发射一条射线
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit, Mathf.Infinity, layerMask.value)) { //射线碰撞处是否有碰撞体,距离无穷远，在这个Layer里面
					
						if (hit.collider.name == "Operating" || hit.collider.name == "Paddle") {
				
								return hit.point;
						}
			
				}
				return paddle.transform.position;
		}


}
