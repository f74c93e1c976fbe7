// Stands in for FingerGestures: recognizers read the engine's Input (mouse; touches mirror it) each frame and send OnDrag(DragGesture) / OnTap(TapGesture) to their own object.
using UnityEngine;

public static class FingerGestures
{
	public class Finger { public int Index; public Vector2 Position, PreviousPosition; }
}

public enum ContinuousGesturePhase { Started, Updated, Ended }

public class Gesture { public Vector2 Position; }

public class DragGesture : Gesture
{
	public FingerGestures.Finger[] Fingers;
	public ContinuousGesturePhase Phase;
}

public class TapGesture : Gesture { }

public abstract class GestureRecognizer : MonoBehaviour
{
	protected const float MoveTolerance = 5f;
	protected readonly FingerGestures.Finger finger = new FingerGestures.Finger();
	protected Vector2 start;
	protected float startTime;
	protected bool moved;
	bool down;

	void Update()
	{
		bool held = Input.GetMouseButton(0);
		Vector2 p = Input.mousePosition;
		if (!held && !down) return;
		finger.PreviousPosition = down ? finger.Position : p;
		finger.Position = p;
		if (!down) { start = p; startTime = Time.realtimeSinceStartup; moved = false; }
		moved |= Vector2.Distance(p, start) > MoveTolerance;
		down = held;
		Track(held);
	}

	protected abstract void Track(bool held);

	protected void Send(string message, Gesture g) { gameObject.SendMessage(message, g, SendMessageOptions.DontRequireReceiver); }
}

// Started once the finger has moved past the tolerance (at the point it came down), Updated while it moves, Ended on release.
public class DragRecognizer : GestureRecognizer
{
	bool dragging;

	protected override void Track(bool held)
	{
		if (held && !dragging && moved) { dragging = true; Raise(ContinuousGesturePhase.Started, start); }
		else if (held && dragging && finger.Position != finger.PreviousPosition) Raise(ContinuousGesturePhase.Updated, finger.Position);
		else if (!held && dragging) { dragging = false; Raise(ContinuousGesturePhase.Ended, finger.Position); }
	}

	void Raise(ContinuousGesturePhase phase, Vector2 pos)
	{
		Send("OnDrag", new DragGesture { Fingers = new[] { finger }, Phase = phase, Position = pos });
	}
}

// A release within half a second that never moved past the tolerance.
public class TapRecognizer : GestureRecognizer
{
	protected override void Track(bool held)
	{
		if (!held && !moved && Time.realtimeSinceStartup - startTime <= 0.5f) Send("OnTap", new TapGesture { Position = finger.Position });
	}
}
