/*
 * Keeps up to _maxCloudCount pooled clouds under this object and spawns at most one per frame.
 * Each cloud starts at a random x between -4 and 4 at height 6, drifting at 0.2 to 0.6 in a random
 * direction.
 */
using System;
using UnityEngine;

public class CloudSpawner : MonoBehaviour 
{
	public string _prefabName;
	public int _maxCloudCount;

	void Update() 
	{
		if (gameObject.transform.childCount < _maxCloudCount) SpawnCloud();
	}

	private void SpawnCloud()
	{
		EZObjectPool pool = EZObjectPool.CreateObjectPool((GameObject)Resources.Load(_prefabName), _prefabName, 1, true, true, true);

		GameObject cloud;
		float randomX = UnityEngine.Random.value * 8 - 4; 
		Vector3 position = new Vector3(randomX, 6, 0);

		float speed = UnityEngine.Random.value * 0.4f + 0.2f;
		float relativeSpeed = UnityEngine.Random.value * 0.2f + 0.2f;

		if(UnityEngine.Random.value > 0.5f) speed = -speed;

		if (pool.TryGetNextObject(position, Quaternion.identity, out cloud)) 
		{
			var scrollSystem = cloud.GetComponent<ScrollSystem>();
			scrollSystem._horizontalSpeed = speed;
			scrollSystem._relativeSpeed = relativeSpeed;

			// Parenting makes the cloud count toward childCount. If the pool returns nothing,
			// Update tries again next frame.
			cloud.transform.parent = gameObject.transform;
		}
	}
}
