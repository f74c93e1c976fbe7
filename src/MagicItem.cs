/*
 * Runs a falling debuff item that stops falling once its effect starts and undoes the effect when
 * a countdown runs out. On contact with the paddle it either extends the countdown of an
 * in-progress item of the same Type or applies its own effect, then hides itself and hands itself
 * to the GameManager or destroys itself. Each apply step subscribes an undo handler to
 * EffectEnded, and EffectingUpdate raises that event once the countdown reaches zero. The
 * GameManager keeps the list of in-progress items that addTTL searches and RemoveAnItem updates.
 */
using UnityEngine;

public class MagicItem : MonoBehaviour
{

		/// <summary>
		/// Carries the item's value to the EffectEnded handlers, which invert the change with it,
		/// as the Paddle's ResizeEnded and SlowDownEnded do by dividing by it.
		/// </summary>
		public class ItemInfoEventArgs : System.EventArgs
		{
				public float value{ get; set; }
		}

		public ItemType Type;

	
		public float value;
	
		public float ttl;
		
		private bool _effecting = false;
		public float EffectingCountDown;


		public float DropSpeed;
		public float RotateSpeed;

		/// <summary>
		/// Cleared by addTTL when an in-progress item of the same type absorbs this one, so this
		/// copy is destroyed instead of registered.
		/// </summary>
		private bool _shouldAdd = true;//true to add

		public event System.EventHandler<ItemInfoEventArgs> EffectStarted;
		public event System.EventHandler<ItemInfoEventArgs> EffectEnded;

		public void OnTriggerEnter (Collider other)
		{
	  
				Paddle paddle = other.gameObject.GetComponent<Paddle> ();

				if (paddle == null && other.transform && other.transform.parent) {
						paddle = other.transform.parent.GetComponent<Paddle> ();
				}

				if (paddle != null) {
						//播放音效
						playEffect ();　
						
						// Example: an in-progress resize with 3 s left plus a new resize item with
						// ttl 5 leaves one item with 8 s, and this item's own effect is never
						// applied.
						if (!addTTL ())
								handleItemEffect ();                                    
						// Hiding the item stops further trigger contacts while it waits as an
						// in-progress entry in the GameManager.
						gameObject.SetActiveRecursively (false);
	  
						GameManager gameManager = GameManager.GetInstance ();
						if (gameManager != null) {	
								if (_shouldAdd) {  
										gameManager.CatchAnItem (this);
								} else {
										RemoveMe ();
								}
						}
				}
	
				Deadline deadline = other.gameObject.GetComponent<Deadline> ();
		
				if (deadline != null) {
						Debug.Log ("hit Deadline");
						RemoveMe ();
				}

		}

		private void playEffect ()
		{
				EffectManager.Instance.Play ("jianyidaoju", transform.position, Vector3.zero);		
				SoundManager.Instance.PlayEffect (SoundURL.DEBUFF, false);
		}
	
		//处理效果
		public virtual void handleItemEffect ()
		{

				// None is treated the same as PaddleResize.
				switch (Type) {
		case ItemType.None:
			handlePaddleResize ();
			break;
		case ItemType.PaddleResize:
			handlePaddleResize ();
			break;
		case ItemType.DamageModify:
			handleModifyDamage ();
			break;
		case ItemType.PaddleSlowDown:
			handlePaddleSlowDown ();
			break;
				}

				// Setting _effecting pins the item in place through Update and lets
				// EffectingUpdate start counting down from ttl.
				_effecting = true;
				EffectingCountDown = ttl;
		}
	
		/// <summary>
		/// Returns true at the first in-progress item of the same Type after adding this item's ttl
		/// to it; returns false, leaving _shouldAdd set, when there is no GameManager or no match.
		/// </summary>
		private bool addTTL ()
		{
		
				GameManager gameManager = GameManager.GetInstance ();
		
				if (gameManager != null) {
			
						System.Collections.Generic.List<MagicItem> list = gameManager.GetInProgressItems ();
			
			
			
						for (int i = 0; i < list.Count; i++) {
				
								if (list [i].Type == Type) {
					
										list [i].EffectingCountDown += ttl;
										_shouldAdd = false;
										return true;
					
								}
			 
						}
				}
				return false;
		}
		
		public void handlePaddleResize ()
		{
		
		
				Paddle paddle = FindObjectOfType (typeof(Paddle)) as Paddle;
        
				if (paddle != null) {
						paddle.MagicResize (value);
						// Subscribing here ties the undo to this apply, so the resize is reversed
						// only when this item's countdown ends.
						EffectEnded += paddle.ResizeEnded;
				}
		
		}
		
		public void handleModifyDamage ()
		{
		
				GameManager gameManager = GameManager.GetInstance ();
		
				if (gameManager != null) {
						gameManager.ModifyBallDamage (value);
						EffectEnded += gameManager.ModifyBallDamageEnded;
				}
		
		}
	
		public void handlePaddleSlowDown ()
		{
		
		
				Paddle paddle = FindObjectOfType (typeof(Paddle)) as Paddle;
        
				if (paddle != null) {   
					
						paddle.SlowDown (value);
						EffectEnded += paddle.SlowDownEnded;    
					
				}
		
		}
		
		
	
		public void RemoveMe ()
		{
		
				Destroy (gameObject);
		}
	
		/// <summary>
		/// Hook for subclasses, called once from Start.
		/// </summary>
		public virtual void Init ()
		{
		}
		// Use this for initialization
		void Start ()
		{
				Init ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (!_effecting) {		
						// Velocity is reset every frame, so the item falls at a constant DropSpeed
						// along negative z until its effect starts.
						rigidbody.velocity = new Vector3 (0, 0, -DropSpeed);
				} else {
						rigidbody.velocity = Vector3.zero;
				}
		}
	
		/// <summary>
		/// Does nothing until the effect has started; it has to be called with the frame time, e.g.
		/// ttl 5 with dt 0.02 reaches zero after 250 calls.
		/// </summary>
		public void EffectingUpdate (float dt)
		{
				if (!_effecting) {
						return;
				}
	
				EffectingCountDown -= dt;
	
				if (EffectingCountDown <= 0.0f) {
						//do OnEffectEnded Here
						ItemInfoEventArgs itemArgs = new ItemInfoEventArgs ();
						itemArgs.value = value;
						OnEffectEnded (itemArgs);
				}
	
		}
		
		protected virtual void OnEffectStarted (ItemInfoEventArgs e)
		{
		}
		protected virtual void OnEffectEnded (ItemInfoEventArgs e)
		{
				// The delegate is copied first so the call and the unsubscribe loop work on the
				// same handler list, and each handler is removed after the call so it runs only
				// once per item.
				System.EventHandler<ItemInfoEventArgs> temp = EffectEnded;
				if (temp != null) {
						temp (this, e);
						foreach (System.Delegate d in temp.GetInvocationList()) {
								EffectEnded -= d as System.EventHandler<ItemInfoEventArgs>;
						}
				}

				// Call Game Manager
				GameManager gameManager = GameManager.GetInstance ();
				if (gameManager != null) {	  
						gameManager.RemoveAnItem (this);
				}


		}
}
