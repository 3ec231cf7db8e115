/*
 * At start, creates one object pool for each PoolData entry from the Resources prefab of that
 * name, building one pool per frame to spread the loading cost.
 */
using UnityEngine;
using System.Collections;

public class PoolSetup : MonoBehaviour
{
	public PoolData[] poolData;

	void Start () 
	{
		StartCoroutine(SetupPools());
	}

	private IEnumerator SetupPools()
	{
		for (int i = 0; i < poolData.Length; i++)
		{
			EZObjectPool.CreateObjectPool((GameObject)Resources.Load(poolData[i]._prefabName), poolData[i]._prefabName, poolData[i]._poolSize, true, true, true);
			yield return new WaitForEndOfFrame();
		}
	}
}
