/*
 * A woodpecker obstacle that turns shocked, drops its poo object and plays a sound once it scrolls
 * below _shockedAt. Setup resets it for reuse and mirrors and offsets it by side; ReturnToPool
 * hides the poo and detaches the bird.
 */
using UnityEngine;

public class WoodpeckerObstacle : Obstacle
{
	public float _shockedAt;

	public Sprite _regularSprite;
	public Sprite _shockedSprite;

	public GameObject _poo;

	public AudioSource _audio;


	private WoodpeckerState state;
	private SpriteRenderer spriteRenderer;

	private float _leftOffsetX = 0.89f;
	private float _rightOffsetX = 0.175f;

	public float _offsetY = -0.4f;

	public override void ReturnToPool ()
	{
		transform.SetParent(null);

		_poo.SetActive(false);
		gameObject.SetActive(false);
	}

	public override void Setup (Side side, Vector3 position)
	{
		base.Setup (side, position);

		spriteRenderer = GetComponent<SpriteRenderer>();
		state = WoodpeckerState.Normal;

		var newScale = transform.localScale;

		// Right-side birds are mirrored with a negative X scale; for example, a left bird at local
		// X 1 moves to 1.89 and 0.4 lower.
		if (_side == Side.Right) {
			newScale.x = -.75f;
			transform.localPosition = new Vector3(transform.localPosition.x + _rightOffsetX, transform.localPosition.y + _offsetY, transform.localPosition.z);
		} else {
			newScale.x = .75f;
			transform.localPosition = new Vector3(transform.localPosition.x + _leftOffsetX, transform.localPosition.y + _offsetY, transform.localPosition.z);
		}

		newScale.y = .75f;
		transform.localScale = newScale;

		spriteRenderer.sprite = _regularSprite;
	}

	void Update () 
	{
		// The state change makes this fire only once per Setup.
		if (state == WoodpeckerState.Normal)
		{
			if (transform.position.y < _shockedAt)
			{
				state = WoodpeckerState.Shocked;
				spriteRenderer.sprite = _shockedSprite;

				_poo.SetActive(true);
				_audio.Play();
			}	
		}
	}
}
