/*
 * Keeps up to _maxBirdCount birds under this object and adds at most one per frame. Each bird is
 * parented here so that childCount counts it. It gets a y between -1 and 4.5 and a horizontal
 * speed of magnitude 0.25 to 0.75.
 */
using UnityEngine;

public class BackgroundBirdSpawner : MonoBehaviour
{
	public string _prefabName;
	public int _maxBirdCount;

	private void Update()
	{
		if (transform.childCount < _maxBirdCount)
		{
			SpawnBird();
		}
	}

	private void SpawnBird()
	{
		var prefab = (GameObject) Resources.Load(_prefabName);
		var pool = EZObjectPool.CreateObjectPool(prefab, _prefabName, 1, true, true, true);
		var y = Random.value * 5.5f - 1;
		var position = new Vector3(4.0f, y, 0.0f);
		GameObject go;
		
		if (pool.TryGetNextObject(position, Quaternion.identity, out go))
		{
			var scroller = go.GetComponent<ScrollSystem>();
			var s = go.transform.localScale;
			
			go.transform.parent = transform;
			scroller._horizontalSpeed = -0.25f - Random.value / 2f;
			
			// Half the birds are mirrored: they start at x = -4, are flipped, and get a positive
			// speed.
			if (Random.value > 0.5f)
			{
				go.transform.localScale = new Vector3(-1.0f, s.y, s.z);
				go.transform.position = new Vector3(-position.x, position.y, position.z);
				scroller._horizontalSpeed = -scroller._horizontalSpeed;
			}
			else
			{
				go.transform.localScale = new Vector3(1.0f, s.y, s.z);
			}
		}
	}
}
