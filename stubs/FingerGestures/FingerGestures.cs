// Stand-in for FingerGestures, the touch library: the gestures that the host sends as OnTap and OnDrag messages.
using UnityEngine;

public class Gesture { }

public class TapGesture : Gesture { }

public class DragGesture : Gesture
{
	/// <summary>How far the finger moved since the last drag message, in screen pixels.</summary>
	public Vector2 DeltaMove;
}
