/*
 * Turns TouchScript press, release and pan gestures into climber touch start and touch end calls.
 * The screen is split at hit x 0 into left and right halves. touchSide holds the side of the
 * active touch, and Switching means there is none.
 */
using System;
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Hit;

public class MainInput : MonoBehaviour
{
	public GameObject _climber;

	private ClimberController climberController;
	private ClimberSide touchSide = ClimberSide.Switching;

	void Start()
	{
		climberController = _climber.GetComponent<ClimberController>();
	}

	void OnEnable()
	{
		// Handlers are attached on enable and removed on disable, so re-enabling never doubles
		// them.
		GetComponent<PressGesture>().Pressed += PressedHandler;
		GetComponent<ReleaseGesture>().Released += ReleasedHandler;
		GetComponent<TransformGesture>().StateChanged += PannedHandler;
	}

	void OnDisable()
	{
		GetComponent<PressGesture>().Pressed -= PressedHandler;
		GetComponent<ReleaseGesture>().Released -= ReleasedHandler;
		GetComponent<TransformGesture>().StateChanged -= PannedHandler;
	}

	private void PressedHandler(object sender, EventArgs e)
	{
		TouchHit hit = GetHit(sender as PressGesture);
		ClimberSide side = GetSide(hit);

		// A press on a different side first ends the previous touch.
		if (side != touchSide) climberController.HandleTouchEnd();
		climberController.HandleTouchStart(side);

		touchSide = side;
	}

	private void ReleasedHandler(object sender, EventArgs e) 
	{
		climberController.HandleTouchEnd();
		touchSide = ClimberSide.Switching;
	}

	private void PannedHandler(object sender, EventArgs e)
	{
		TouchHit hit = GetHit(sender as TransformGesture);
		ClimberSide side = GetSide(hit);

		// Dragging across to the other half ends the touch. touchSide then becomes Switching, so
		// every later pan event also calls HandleTouchEnd until the next press.
		if (side != touchSide) 
		{
			climberController.HandleTouchEnd();
			touchSide = ClimberSide.Switching;
		}
	}

	private TouchHit GetHit(Gesture gesture)
	{
		TouchHit hit;
		gesture.GetTargetHitResult(out hit);
        
		return hit;
	}

	private ClimberSide GetSide(TouchHit hit)
	{
		// A hit at exactly x 0 counts as right.
		return hit.Point.x < 0 ? ClimberSide.Left : ClimberSide.Right;
	}
}
