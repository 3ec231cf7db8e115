/*
 * Coin pickup whose positioning and pooling act on its parent object rather than on itself. Setup
 * resets the animator, places and scales the parent, and re-enables the collider. Pickup shows a
 * floating value label taken from a pool, disables the collider and plays the animation for its
 * side. CoinAnimationDone then hides the label, credits the coins and returns the parent to the
 * pool.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

public class CoinObstacle : Obstacle 
{
	public int _value;
	public GameObject _coinValuePrefab;

	private float _rightOffsetX = 0.5f;
	private float _leftOffsetX = 0.6f;
	private float _offsetY = -0.25f;

	private Animator animator;
	private Animator valueAnimator;
	private AudioSource audioSource;
	private GameObject coinValue, canvas;
	private Transform parent;
	private GameObject parentObject;
	private int resetHash = Animator.StringToHash("Reset");
	private int fadeOutHash = Animator.StringToHash("FadeOut");
	private int pickupLeftHash = Animator.StringToHash("PickupLeft");
	private int pickupRightHash = Animator.StringToHash("PickupRight");
	private CircleCollider2D collider;

	public override void ReturnToPool()
	{
		transform.parent.SetParent(null);
		parentObject.SetActive(false);
	}

	void Awake()
	{
		animator = GetComponent<Animator>();
		audioSource = GetComponent<AudioSource>();
		collider = GetComponent<CircleCollider2D>();
		// Takes the first object tagged Canvas. Indexing the result throws if no such object
		// exists.
		canvas = GameObject.FindGameObjectsWithTag("Canvas")[0];
	}

	public override void Setup(Side side, Vector3 position)
	{
		base.Setup(side, position);
		animator.SetTrigger(resetHash);
		parent = transform.parent;
		parentObject = parent.gameObject;
		parent.position = position;
		parent.localScale = new Vector3(0.75f, 0.75f, 0.75f);
		// Offsets are applied to the parent after it is moved to the spawn position, for example
		// 0.5 right and 0.25 down on the right side.
		parent.localPosition = new Vector3(parent.localPosition.x + (side == Side.Right ? _rightOffsetX : _leftOffsetX), parent.localPosition.y + _offsetY, parent.localPosition.z);
		collider.enabled = true;
	}

	public void Pickup()
	{
		EZObjectPool pool = EZObjectPool.CreateObjectPool(_coinValuePrefab, "Prefabs/CoinValue", 5, true, true, true);

		if (pool.TryGetNextObject(transform.position, Quaternion.identity, out coinValue)) 
		{
			valueAnimator = coinValue.GetComponent<Animator>();
			coinValue.transform.SetParent(canvas.transform);
			coinValue.GetComponent<Text>().text = _value.ToString();
			valueAnimator.SetTrigger(fadeOutHash);

		}
		// Disabling the collider stops one coin from being picked up twice while its animation
		// plays.
		collider.enabled = false;
		audioSource.Play();

		if (_side == Side.Left) animator.SetTrigger(pickupLeftHash);
		else animator.SetTrigger(pickupRightHash);
	}

	public void CoinAnimationDone()
	{
		valueAnimator.SetTrigger(resetHash);
		coinValue.SetActive(false);

		// Each GameData setter saves, so these two lines trigger two saves.
		AppModel._data._coinCount += _value;
		AppModel._data._totalCoinCount += _value;
		AppModel._coinsCollected += _value;

		ReturnToPool();
	}
}
