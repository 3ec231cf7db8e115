/*
 * Shows a camouflaged chameleon beside the trunk that reveals itself once its screen position
 * drops below _visibleAt pixels, then shoots a Spine tongue animation. Setup resets it to the
 * camouflaged sprite and mirrors it for the left side. Update makes the one-way switch to Visible.
 * ReturnToPool resets the tongue skeleton, parks the object off view and deactivates it half a
 * second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class ChameleonObstacle : Obstacle 
{	
	public float _visibleAt;
	public Sprite _camouflagedSprite;
	public Sprite _chameleonSprite;
	public GameObject _tongue;
	public RandomSound _tongueSound;

	private float _leftOffsetX = 0.65f;
	private float _rightOffsetX = 0.35f;
	private float _offsetY = -1.1f;
	private ChameleonState state;
	private SkeletonAnimation skeletonAnimation;
	private SpriteRenderer spriteRenderer;

	public override void ReturnToPool()
	{
		if (_tongue.activeInHierarchy)
		{
			// A tongue is only active after it has been shown and has run animations, so only then
			// is its skeleton returned to setup pose with the Default animation.
			skeletonAnimation.skeleton.SetSlotsToSetupPose();
			skeletonAnimation.AnimationName = null;
			skeletonAnimation.AnimationName = "Default";
			skeletonAnimation.skeleton.SetToSetupPose();
		}
		transform.position = new Vector3(0, -30.0f, 0);
		transform.SetParent(null);
		// The coroutine needs the object to stay active, so deactivation happens after the 0.5 s
		// wait instead of here.
		StartCoroutine(ResetAnimation());
	}

	private IEnumerator ResetAnimation() 
	{
		yield return new WaitForSeconds(0.5f);
		_tongue.SetActive(false);
		gameObject.SetActive(false);
	}

	public override void Setup(Side side, Vector3 position)
	{
		base.Setup(side, position);

		state = ChameleonState.Transparent;

		transform.localPosition = new Vector3(transform.localPosition.x + (_side == Side.Left ? _leftOffsetX : _rightOffsetX), transform.localPosition.y + _offsetY, transform.localPosition.z);

		skeletonAnimation = _tongue.GetComponent<SkeletonAnimation>();
		spriteRenderer = GetComponent<SpriteRenderer>();

		Vector3 localScale = transform.localScale;
		localScale.x = _side == Side.Left ? -0.75f : 0.75f;
		localScale.y = 0.75f;
		transform.localScale = localScale;

		spriteRenderer.sprite = _camouflagedSprite;
		state = ChameleonState.Transparent;
	}

	void Update() 
	{
		Vector3 screenPos = Camera.main.WorldToScreenPoint (transform.position);

		// The test uses screen pixels measured from the bottom, not world units. The state check
		// makes the reveal happen once per Setup.
		if (state == ChameleonState.Transparent && screenPos.y < _visibleAt) 
		{
			spriteRenderer.sprite = _chameleonSprite;
			state = ChameleonState.Visible;
			_tongue.SetActive(true);
			_tongueSound.Play();

			skeletonAnimation.state.SetAnimation(0, "tongue_right", false);
			// The extended pose loops after the one-shot tongue_right animation ends.
			skeletonAnimation.state.AddAnimation (0, "tongue_right_extended", true, 0);
		}
	}
}
