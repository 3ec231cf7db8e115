/*
 * A squirrel beside the trunk that turns angry once it scrolls below _angryAt, then jumps to
 * whichever side the climber moves to. Setup resets it to friendly and positions it. Update makes
 * the one-way switch to angry and performs the side jumps.
 */
using UnityEngine;

public class SquirrelObstacle : Obstacle 
{
	public float _angryAt;
	public Sprite _friendlySprite;
	public Sprite _angrySprite;
	public RandomSound _squirrelSound;

	private float _leftOffsetX = 0.7f;
	private float _rightOffsetX = 0.4f;
	public float _offsetY = -0.3f;
	private SquirrelState state;
	private SpriteRenderer spriteRenderer;

	public override void ReturnToPool()
	{
		transform.SetParent(null);
		gameObject.SetActive(false);
	}

	public override void Setup(Side side, Vector3 position)
	{
		Debug.Log(side);
		// The offset is chosen from the argument before base.Setup stores that same side.
		float _offsetX = side == Side.Left ? _leftOffsetX : _rightOffsetX;

		base.Setup(side, position);
		spriteRenderer = GetComponent<SpriteRenderer>();
		state = SquirrelState.Friendly;

		transform.localPosition = new Vector3(transform.localPosition.x + _offsetX, transform.localPosition.y + _offsetY, transform.localPosition.z);

		Vector3 localScale = transform.localScale;
		localScale.x = _side == Side.Left ? 0.75f : -0.75f;
		localScale.y = 0.75f;
		transform.localScale = localScale;
		spriteRenderer.sprite = _friendlySprite;
	}

	void Update() 
	{
		if (state == SquirrelState.Friendly) 
		{
			if (transform.position.y < _angryAt) 
			{
				spriteRenderer.sprite = _angrySprite;
				state = SquirrelState.Angry;
			}
		}

		// Taking AppModel._climberSide after the jump makes this fire once per climber side
		// change. The 1.7 step moves a left squirrel right and a right squirrel left.
		if (state == SquirrelState.Angry && AppModel._climberSide != _side) 
		{
			float _offsetX = _side == Side.Left ? 1.7f : -1.7f;
			transform.localPosition = new Vector3(transform.localPosition.x + _offsetX, transform.localPosition.y, transform.localPosition.z);
			FlipSprite();
			_side = AppModel._climberSide;
			_squirrelSound.Play();
		}
	}

	private void FlipSprite()
	{
		Vector3 localScale = transform.localScale;
		localScale.x = localScale.x * -1;
		transform.localScale = localScale;
	}
}
