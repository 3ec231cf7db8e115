/*
 * One pool entry: a prefab's resource path and how many copies to make.
 */
using System;

[Serializable]
public class PoolData
{
	public string _prefabName;
	public int _poolSize;
}
