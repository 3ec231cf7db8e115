/*
 * Keeps one falling leaf under this object at a time, taken from a pool. Its start x, facing,
 * drift, speed and Spine animation are all randomised.
 */
using System;
using Spine.Unity;
using UnityEngine;

public class FallingLeavesSpawner : MonoBehaviour 
{
	public string _prefabName;

	void Update() 
	{
		if (gameObject.transform.childCount < 1) SpawnLeaf();
	}

	private void SpawnLeaf()
	{
		EZObjectPool pool = EZObjectPool.CreateObjectPool((GameObject)Resources.Load(_prefabName), _prefabName, 1, true, true, true);

		float y = 7.0f;
		// Start x lies between -3.5 and 2.5, at height 7.
		float randomX = UnityEngine.Random.value * 6 - 3.5f; 
		Vector3 position = new Vector3(randomX, y, 0);

		GameObject leaf;
		if (pool.TryGetNextObject(position, Quaternion.identity, out leaf)) 
		{
			float speed = 0.3f + (UnityEngine.Random.value * 0.3f); 
			float horizontalSpeed = UnityEngine.Random.value * 0.25f;
			float randomIndex = UnityEngine.Random.value;
			string animationName = "falling1";

			var localScale = leaf.transform.localScale;
			var skeletonAnimation = leaf.GetComponent<SkeletonAnimation>();
			var scrollSystem = leaf.GetComponent<ScrollSystem>();
			leaf.transform.parent = gameObject.transform;

			if(UnityEngine.Random.value > 0.5f)
			{
				localScale.x = -0.5f;
			}
			else
			{
				localScale.x = 0.5f;
			}

			// Leaves to the right of x -0.5 have their horizontal drift sign flipped.
			if(leaf.transform.position.x > -0.5)
			{
				horizontalSpeed = -horizontalSpeed;
			}

			// randomIndex picks the animation: below 0.1 is twirling with 0.5 extra speed, 0.1 to
			// 0.2 is swinging, 0.2 to 0.6 is falling2, and anything else keeps falling1. For
			// example, 0.45 gives falling2.
			if (randomIndex < 0.1f)
			{
				animationName = "twirling";
				speed += 0.5f;
			} 
			else if (randomIndex < 0.2f)
			{
				animationName = "swinging";
			}
			else if (randomIndex < 0.6f)
			{
				animationName = "falling2";
			}

			skeletonAnimation.AnimationName = animationName;
			leaf.transform.localScale = localScale;

			scrollSystem._verticalSpeed = speed;
			scrollSystem._horizontalSpeed = horizontalSpeed;
		}
	}
}
