// Stand-in for the FingerGestures library's gesture events. Its recognizers send OnTap, OnDrag
// and OnPinch messages to the object "FingerGestures"; here the host sends them.
using UnityEngine;

public enum ContinuousGesturePhase { Started, Updated, Ended }

public class TapGesture
{
	public Vector2 Position;
}

public class DragGesture
{
	public ContinuousGesturePhase Phase;
	public Vector2 Position;
	public Vector2 DeltaMove;
}

public class PinchGesture
{
	public ContinuousGesturePhase Phase;
	public Vector2 Position;
	public float Delta;
}
