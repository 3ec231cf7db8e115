/*
 * Places a branch obstacle beside the trunk and runs a shader-based shake on its sprite material.
 * Setup stores the side, positions and mirrors the branch, and caches the material. StartShake
 * records a start time, and Update then fades the shader's _Amount value from _shakeAmount down to
 * zero over _shakeDuration. ReturnToPool clears that value, so Setup must have assigned the
 * material before ReturnToPool is called.
 */
using System;
using UnityEngine;
using Spine.Unity;
using Spine;

public class BranchObstacle : Obstacle 
{
	private float _offsetY;
	public float _shakeDuration;
	public float _shakeAmount;
	public float _spriteOffset;
	public String _sortingLayer;

	private float _rightOffsetX = -0.6f;
	private float _leftOffsetX = 1.6f;

	private bool shaking;
	private float shakeStartTime;
	private Material material;
	private int amountHash;
	private int spriteOffsetHash;
	private float scale = 0.8f;

	private void Awake()
	{
		// Shader property ids are looked up once here, so the per-frame SetFloat calls skip the
		// string lookup.
		amountHash = Shader.PropertyToID("_Amount");
		spriteOffsetHash = Shader.PropertyToID("_SpriteOffset");
	}

	public override void ReturnToPool()
	{
		material.SetFloat(amountHash, 0.0f);

		transform.SetParent(null);
		gameObject.SetActive(false);
	}

	public override void Setup(Side side, Vector3 position)
	{
		base.Setup(side, position);

		SpriteRenderer sprite = GetComponentInChildren<SpriteRenderer>();
		// Reading .material gives this renderer its own material instance, so shaking one branch
		// leaves other branches that share the asset unchanged.
		material = GetComponent<SpriteRenderer>().material;
		sprite.sortingLayerName = _sortingLayer;

		transform.position = position;

		if (_side == Side.Right) 
		{
			// Right-side branches shift 0.6 left at scale 0.8. Left-side branches shift 1.6 right
			// and are mirrored by a negative x scale.
			transform.localPosition = new Vector3(transform.localPosition.x + _rightOffsetX, transform.localPosition.y + _offsetY, transform.localPosition.z);
			transform.localScale = new Vector3(scale, scale, scale);  
		} 
		else if (_side == Side.Left)
		{
			transform.localPosition = new Vector3(transform.localPosition.x + _leftOffsetX, transform.localPosition.y + _offsetY, transform.localPosition.z);
			transform.localScale = new Vector3(-scale, scale, scale);  
		} 

		material.SetFloat(spriteOffsetHash, _spriteOffset);
	}

	void Update() 
	{
		if (shaking) 
		{
			var time = Time.time - shakeStartTime;
			// With _shakeAmount 0.2 and _shakeDuration 0.5, the value is 0.1 at 0.25 s. Lerp
			// clamps past the end, so the last frame writes 0 before shaking stops.
			material.SetFloat(amountHash, Mathf.Lerp(_shakeAmount, 0, time / _shakeDuration));

			if (time > _shakeDuration) 
			{
				shaking = false;
			}
		}
	}

	public void StartShake()
	{
		shaking = true;
		shakeStartTime = Time.time;
	}
}
