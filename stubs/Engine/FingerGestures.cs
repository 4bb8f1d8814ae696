/*
 * Stand-in for the FingerGestures input plug-in: the four event types the scripts receive. The player
 * creates them from its touches and delivers them with Host.Broadcast (OnFingerDown, OnFingerUp, OnDrag,
 * OnPinch). Positions are screen pixels.
 */
using UnityEngine;

public class DragGesture
{
	public Vector2 Position;
	public Vector2 DeltaMove;
}

public class PinchGesture
{
	public Vector2 Position;
}

public class FingerDownEvent
{
	public Vector2 Position;
}

public class FingerUpEvent
{
	public Vector2 Position;
}
