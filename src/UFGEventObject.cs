/*
 * Passes FingerGestures drag, pinch and finger down or up events to UMsgRouter, sending only
 * screen x and y for down and up; Start turns on multi-touch and mouse simulation.
 */
using UnityEngine;

public class UFGEventObject : MonoBehaviour
{
    void Start()
    {
        Input.multiTouchEnabled = true;
        Input.simulateMouseWithTouches = true;
    }

	void Update()
    {
	}

    void OnDrag(DragGesture gesture)
    {
        UMsgRouter.FGDrag(gesture);
    }

    void OnFingerDown(FingerDownEvent e)
    {
        UMsgRouter.FGDown(e.Position.x, e.Position.y);
    }

    void OnFingerUp(FingerUpEvent e)
    {
        UMsgRouter.FGUp(e.Position.x, e.Position.y);
    }

    void OnPinch(PinchGesture e)
    {
        UMsgRouter.FGPinch(e);
    }
}
