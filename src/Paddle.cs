/*
 * Controls the paddle: keeps its x inside the map's side walls and its height and depth fixed,
 * tracks touch drags, and changes its width and drag sensitivity for item effects. The two drag
 * handlers both hold the drag in physxDragMove: OnDrag stores the offset from the rigidbody to the
 * touched point, while HandleDrag adds up movement projected on a camera-facing plane, or moves
 * the transform directly when there is no rigidbody. Resize multiplies the current x scale, and
 * the shrink counter in MagicResize and ResizeEnded lets at most two shrinks stack and undoes them
 * in order.
 */
using UnityEngine;

public class Paddle : MonoBehaviour
{

	public float InitialSize = 5;
	public float size;

	public float moveSpeed = 8;
	public float moveSensitivity = 1;
		
	public LayerMask layerMask = -1;

	private float _initialY = 0.52f;
	
	private float _initialZ = -19f;

	private float rightLimit = 8f;

	public float deltaZ = -0.3f;
	public float duration = 0.2f;

	private float usedTime = 10f;


	public ResultPage resultPage;

	private bool isLocked = true;


	/// <summary>
	/// Counts shrink effects that have been requested but not yet ended, including ones MagicResize
	/// skipped.
	/// </summary>
	int numShort = 0;

	/// <summary>
	/// -1 means no finger is tracked by OnDrag.
	/// </summary>
	int dragFingerIndex = -1;

	FingerGestures.Finger draggingFinger;

	private Vector3 physxDragMove;

	// Use this for initialization
	void Start ()
	{
		
	
		// localScale is reset to 1 before Resize(1), so size starts at exactly InitialSize
		// whatever scale the object was placed with.
		size = InitialSize;//设定挡板的尺寸

		transform.localScale = new Vector3 (1f, 1f, 1f);

		//Reset the size collider to InitialSize
		gameObject.GetComponent<BoxCollider> ().size = new Vector3 (InitialSize, 1, 1);

		// Height and depth are captured from the placed position, and clampPosition pins every
		// later position to them.
		_initialY = transform.position.y;
		_initialZ = transform.position.z;

		Resize (1f);

		GridMap map = FindObjectOfType (typeof(GridMap)) as GridMap;
		if (map != null) {
			// Without a GridMap the default limit of 8 stays in use.
			rightLimit = map.m_mapWidth / 2f;
		}

		// The shadow child is only created on high or mid device levels.
		if (jalriNor.Unity.SysInfoManager.IsSysLevelHighOrMid) {
			GameObject shadow = Instantiate (Resources.Load ("Prefabs/Prefabs_VELRELOR/yinying-fasheqi")) as GameObject;
			if (shadow) {
				shadow.transform.parent = transform;
				shadow.transform.localPosition = new Vector3 (0f, 0f, 0.13f);
				shadow.transform.localEulerAngles = new Vector3 (0f, 180f, 0f);
			}
		}

	}
	
	//触屏方式2，仿赛车
	private bool Dragging;


	void OnDrag (DragGesture gesture)
	{
		FingerGestures.Finger finger = gesture.Fingers [0];

		if (gesture.Phase == ContinuousGesturePhase.Started) {

			// The finger index is recorded even when the touch misses the paddle area, but
			// Dragging is only set when it hits.
			dragFingerIndex = finger.Index;
			if(HitOperating(gesture.Position)){
				Dragging = true;
			}


		} else if (gesture.Phase == ContinuousGesturePhase.Ended) {

			Dragging = false;
			
		} else if (finger.Index == dragFingerIndex) {
			if (gesture.Phase == ContinuousGesturePhase.Updated) {
					Vector3 touchPos = clampPosition (GetWorldPos (gesture.Position));
					// Only the offset from the rigidbody to the clamped touch point is stored
					// here; the paddle itself is not moved in this handler.
					physxDragMove = touchPos - rigidbody.position;
			} else {
				dragFingerIndex = -1;
				Dragging=false;
			}
		}
	
	}
	
	void OnTap (TapGesture gesture)
	{
	}
	
	public Vector3 clampPosition(Vector3 p)
	{
		// The range depends on size, which Resize scales. With size 5 and rightLimit 8, x stays
		// within -5.5..5.5.
		Vector3 newPos = p;
		//限定挡板的位置，不能超过两侧边框
		if (p.x - size / 2f <= -rightLimit) {
				
			newPos.x = size / 2f - rightLimit;

		} else if (p.x + size / 2f > rightLimit) {

			// Example: after Resize(2) size is 10, so with rightLimit 8 the paddle centre stops at
			// 3.
			newPos.x =  rightLimit - size / 2f; 
		}
		
		// The height or z of paddle stays the same
		newPos.y = _initialY;
		newPos.z = _initialZ;
		
		return newPos;
	}
	
	public void SetPositionWithPercent(float value)
	{
		// Maps 0 to the left-most and 1 to the right-most allowed centre; with rightLimit 8 and
		// size 5, 0.25 gives (0.5 - 1) * 5.5 = -2.75.
		float newPosX = (2 * value - 1.0f)*(rightLimit - size/2f);
		transform.position = clampPosition (new Vector3 (newPosX, _initialY, _initialZ));
	}
	
	//获取挡板触摸点转换为物理世界中坐标

	Vector3 GetWorldPos (Vector2 screenPos)
	{

		Ray ray = Camera.main.ScreenPointToRay (screenPos); //从触控点向场景发射一条射线
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit, Mathf.Infinity, layerMask.value)) { //射线碰撞处是否有碰撞体,距离无穷远，在这个Layer里面

			if (hit.collider.name == "Operating" || hit.collider.name == "Paddle") {

				return hit.point;
			}

		}
		return transform.position;
	}

	/// <summary>
	/// Same raycast test as GetWorldPos, used to start a drag only when the touch lands on the
	/// paddle or its operating area.
	/// </summary>
	bool HitOperating(Vector2 screenPos){
		Ray ray = Camera.main.ScreenPointToRay (screenPos); //从触控点向场景发射一条射线
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit, Mathf.Infinity, layerMask.value)) { //射线碰撞处是否有碰撞体,距离无穷远，在这个Layer里面
			
			if (hit.collider.name == "Operating" || hit.collider.name == "Paddle") {
				
				return true;
			}
			
		} 

		return false;
	}

		public bool ProjectScreenPointOnDragPlane(Vector3 refPos, Vector2 screenPos, out Vector3 worldPos)
		{
			worldPos = refPos;
			
			Transform camTransform = Camera.main.transform;

			// The plane faces the camera and passes through refPos, so screen movement turns into
			// world movement at the paddle's depth.
			var dragPlane = new Plane(-camTransform.forward, refPos);
			var ray = Camera.main.ScreenPointToRay(screenPos);

			float enter;
			// Plane.Raycast fails when the ray is parallel to the plane or points away from it,
			// and worldPos then stays at refPos.
			if (!dragPlane.Raycast(ray, out enter))
				return false;
			
			worldPos = ray.GetPoint(enter);
			return true;
		}


		void HandleDrag(DragGesture gesture)
		{
			if (!enabled)
				return;

			if (gesture.Phase == ContinuousGesturePhase.Started)
			{
				if (HitOperating(gesture.Position))
				{
					Dragging = true;
					draggingFinger = gesture.Fingers[0];
				}
			}
			else if (Dragging)
			{
				// Updates from any finger other than the one that started the drag are ignored.
				if (gesture.Fingers[0] != draggingFinger)
					return;
				
				if (gesture.Phase == ContinuousGesturePhase.Updated)
				{
					var t = transform;
					
					Vector3 prevPos, curPos;
					if (ProjectScreenPointOnDragPlane(t.position, draggingFinger.PreviousPosition, out prevPos) &&
					    ProjectScreenPointOnDragPlane(t.position, draggingFinger.Position, out curPos))
					{
						Vector3 move = curPos - prevPos;
						if (rigidbody)
						{
							// Moves are added up rather than applied, so several updates between
							// uses of physxDragMove are not lost.
							physxDragMove += move;
							
						}
						
						else
							t.position += move;
					}
					
				}
				else
					
				{
					Dragging = false;
				}
			}
		}

	
	// Update is called once per frame
	void LateUpdate ()
	{

	}

	public void Resize (float scale)
	{
		
		// The scale is relative: with InitialSize 5 and x scale 1, Resize(0.5) gives size 2.5 and
		// a following Resize(2) returns it to 5.
		scale *= transform.localScale.x;
		transform.localScale = new Vector3 (scale, 1f, 1f);
		size = InitialSize * scale;

	}

	public void MagicResize (float scale)
	{
		
		numShort++;

		
		// Example: three shrinks of 0.5 leave numShort at 3 and the scale at 0.25, because the
		// third is skipped.
		if (numShort <= 2) {

			Resize (scale);

		}
		
	}

	public void ResizeStarted (object sender, MagicItem.ItemInfoEventArgs e)
	{
		Resize (e.value);
	}

	public void ResizeEnded (object sender, MagicItem.ItemInfoEventArgs e)
	{
		numShort--;

		
		// Continuing that example, the first end brings numShort to 2 and skips the resize to
		// match the skipped shrink; the next two ends restore 0.5 and then 1.
		if (numShort < 2) {
			
			Resize (1.0f / e.value);
		
		}
		
	}

	public void SlowDown (float sensitivityRate)
	{
		moveSensitivity *= sensitivityRate;
	}

	public void SlowDownEnded (object sender, MagicItem.ItemInfoEventArgs e)
	{
		// Inverts SlowDown by dividing by the same value, so slowdowns that overlap unwind in any
		// order.
		moveSensitivity /= e.value;
	}

	public void HitEffect ()
	{
		usedTime = 0;
	}
}
