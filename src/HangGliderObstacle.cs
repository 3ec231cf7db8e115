/*
 * A hang glider that waits at one side, flies toward the trunk once it scrolls below
 * _startFlyingAt, and crashes there. Its state moves from Waiting to Flying to Crashing, and only
 * Setup puts it back to Waiting. Horizontal motion comes from setting the ScrollSystem speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class HangGliderObstacle : Obstacle 
{
	public float _defaultSpeed;
	public float _startFlyingAt;
	public RandomSound _flyingSound;
	public AudioSource _crashAudio;

	private GliderState state;
	private SkeletonAnimation skeletonAnimation;
	private ScrollSystem scroll;

	public override void ReturnToPool()
	{
		//move ouf of the camera then remove
		transform.SetParent(null, false);
		transform.position = new Vector3(-100, 0, 0);
		StartCoroutine(LateReturnToPool());
	}

	private IEnumerator LateReturnToPool() 
	{
		// Deactivation waits for the flying sound's remaining time, so the glider is first moved
		// to x -100, out of play.
		yield return new WaitForSeconds(_flyingSound.TimeLeft());
		gameObject.SetActive(false);
	}

	public override void Setup(Side side, Vector3 position)
	{
		base.Setup(side, position);

		skeletonAnimation = GetComponent<SkeletonAnimation>();
		skeletonAnimation.skeleton.SetSlotsToSetupPose();
		skeletonAnimation.AnimationName = null;
		skeletonAnimation.AnimationName = "Fly";

		scroll = GetComponent<ScrollSystem>();

		state = GliderState.Waiting;
		transform.position = position;

		Vector3 localPosition = transform.localPosition;
		Vector3 localScale = transform.localScale;

		if (_side == Side.Right) 
		{
			localScale.x = 0.75f;
			// Right-side gliders start at local x 8 and left-side gliders at -1, mirrored by the
			// sign of scale x.
			localPosition.x = 8;
		}
		else 
		{
			localScale.x = -0.75f;
			localPosition.x = -1;
		}
		localScale.y = 0.75f;

		transform.localScale = localScale;
		transform.localPosition = localPosition;

		scroll._horizontalSpeed = 0;
	}

	void Update() 
	{
		if (state == GliderState.Waiting) 
		{
			if (transform.position.y < _startFlyingAt) 
			{
				state = GliderState.Flying;
				// Left gliders move with positive speed and right gliders with negative speed, so
				// both head toward the trunk.
				scroll._horizontalSpeed = _side == Side.Left ? _defaultSpeed : -_defaultSpeed;
				_flyingSound.Play();
			}
		}

		// Right-side gliders crash when x drops below 0.9, and left-side gliders when x rises
		// above -0.85. The Flying check makes this fire once.
		if ((state == GliderState.Flying && _side == Side.Right && transform.position.x < 0.9f) || 
			(state == GliderState.Flying && _side == Side.Left && transform.position.x > -0.85f)) 
		{
			state = GliderState.Crashing;
			scroll._horizontalSpeed = 0;
			skeletonAnimation.state.SetAnimation(0, "Crash", false);
			skeletonAnimation.state.AddAnimation(0, "Crashed", true, 0);
			_crashAudio.Play();
		}
	}
}
