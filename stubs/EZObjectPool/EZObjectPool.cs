// Stand-in for the EZObjectPool plug-in: a named pool of inactive clones of a template, handed out on request.
using System.Collections.Generic;
using UnityEngine;

public class EZObjectPool
{
	private static Dictionary<string, EZObjectPool> sharedPools = new Dictionary<string, EZObjectPool>();

	private GameObject template;
	private bool autoResize;
	private List<GameObject> members = new List<GameObject>();

	public static EZObjectPool CreateObjectPool(GameObject template, string name, int size, bool autoResize, bool instantiateImmediate, bool shared)
	{
		EZObjectPool pool;
		if (shared && sharedPools.TryGetValue(name, out pool))
		{
			return pool;
		}

		pool = new EZObjectPool();
		pool.template = template;
		pool.autoResize = autoResize;
		for (int i = 0; i < size; i++)
		{
			pool.AddMember();
		}

		if (shared)
		{
			sharedPools[name] = pool;
		}
		return pool;
	}

	public bool TryGetNextObject(Vector3 position, Quaternion rotation, out GameObject obj)
	{
		members.RemoveAll(m => m == null);

		obj = members.Find(m => !m.activeSelf);
		if (obj == null && autoResize)
		{
			obj = AddMember();
		}
		if (obj == null)
		{
			return false;
		}

		// The rotation argument is ignored here, whereas the plugin also sets the object's
		// rotation.
		obj.transform.position = position;
		obj.SetActive(true);
		return true;
	}

	private GameObject AddMember()
	{
		GameObject member = Object.Instantiate(template);
		member.AddComponent<PooledObject>();
		member.SetActive(false);
		members.Add(member);
		return member;
	}
}
