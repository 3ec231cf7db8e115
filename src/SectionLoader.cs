/*
 * Builds one scrolling tree section from a tile map and fills it with pooled prefabs. LoadMap
 * starts the map build. OnMapLoaded drops the placeholder collider layer, keeps the trunk renderer
 * whose bounds the spawner uses for section height, and starts SpawnPrefabs. SpawnPrefabs places
 * one object per frame and then calls _sectionLoaded. DisableObstacles sends everything back to
 * the pools before the section itself is deactivated.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using X_UniTMX;
using E2.Geometry;
using ClipperLib;


public class SectionLoader : MonoBehaviour 
{
	public TextAsset _mapFile;
	
	public Material _material;
	public string _sortingLayer;
	
	public OnSectionLoaded _sectionLoaded;
	
	public MeshRenderer _renderer;
	
	Map map = null;

	/// <summary>
	/// Obstacles go back to their pools before the remaining children are destroyed, so one that
	/// unparents itself there, as WoodpeckerObstacle does, survives the Destroy loop.
	/// </summary>
	public void DisableObstacles()
	{
		Obstacle[] obs = GetComponentsInChildren<Obstacle>();
		foreach (var o in obs) {
			o.ReturnToPool();
		}

		foreach (Transform t in transform)
		{
			Destroy(t.gameObject);
		}

		StartCoroutine(ReturnToPool());
	}
	
	/// <summary>
	/// Detaching and deactivating is put off until the end of the frame instead of being done
	/// inside DisableObstacles.
	/// </summary>
	IEnumerator ReturnToPool()
	{
		yield return new WaitForEndOfFrame();

		transform.SetParent(null);
		gameObject.SetActive(false);
	}

	public void LoadMap()
	{
		new Map(_mapFile,
		              "Tilemaps", // TileMaps need to be in this folder inside a Resources folder.
		              gameObject, _material,
		              5,
		              false, // debugTileMap. (pops up a scene of the raw tile map).
		              OnMapLoaded, //callback(called when load is complete).
		              16, //16 is the default Designer Pixels Per Unit.
		              true, // generateMipMaps,
		              0.25,
		              2,
		              JoinType.jtRound,
		              EndType.etClosedPolygon,
		              0f
		              );
	}

	void OnMapLoaded(Map newMap)
	{
		map = newMap;

		// This line is very important. Ignore it and collider bounding boxes will be
		// automatically added to tiles on map load.
		Destroy(map.GetTileLayer("ColliderPlaceholders").LayerGameObject);

		var trunk = map.GetTileLayer("Trunk").LayerGameObject;

		_renderer = trunk.GetComponentInChildren<MeshRenderer>();
		_renderer.sortingLayerName = _sortingLayer;

		_renderer.gameObject.isStatic = false;
		trunk.isStatic = false;

		map.MapObject.transform.localScale = new Vector3(1f, 1f, 1f);

		StartCoroutine(SpawnPrefabs());
	}

	IEnumerator SpawnPrefabs()
	{
		MapObjectLayer colliders = map.GetObjectLayer("Colliders");
		
		foreach (var obj in colliders.Objects)
		{
			string prefabName = string.Empty;

			// Tiled coordinates are converted to world space, scaled by 1.15 and offset from the
			// map object's position.
			Vector3 position = map.MapObject.transform.position + map.TiledPositionToWorldPoint(obj.Bounds.x, obj.Bounds.y, 0f)*1.15f;
			
			if (obj.Type == "branch")
			{
				prefabName = obj.Name.Contains("Colliders_short_branch") ? GetRandomShortBranch() : GetRandomBranch();
			}
			else if (obj.Type == "coin")
			{
				prefabName = GetCoinName(obj.Name);
			}
			else if (obj.Type == "hang_glider")
			{
				prefabName = "Prefabs/hang_glider";
			}
			else if (obj.Type == "woodpecker")
			{
				prefabName = "Prefabs/woodpecker";
			}
			else if (obj.Type == "chameleon")
			{
				prefabName = "Prefabs/chameleon";
			}
			else if (obj.Type == "squirrel")
			{
				prefabName = "Prefabs/squirrel";
			}

			if (prefabName.Length > 0)
			{
				GenerateObject(obj, position, prefabName);
			}

			yield return new WaitForEndOfFrame();
		}

		if (_sectionLoaded != null)
		{
			_sectionLoaded(gameObject);
		}
	}
	
	string GetRandomBranch()
	{
		string prefab = "Prefabs/branch_";
		
		// Integer Range excludes its upper bound, so this yields branch_1 to branch_9, while short
		// branches below span 1 to 10.
		int index = UnityEngine.Random.Range(1, 10);
		
		return prefab + index;
	}
	
	string GetRandomShortBranch()
	{
		string prefab = "Prefabs/short_branch_";
		
		int index = UnityEngine.Random.Range(1, 11);
		
		return prefab + index;
	}
	
	/// <summary>
	/// Before LevelLength, the marked silver and gold coins keep their metal and the rest are
	/// bronze. Past it, each coin moves up a grade: bronze becomes silver and all others become
	/// gold.
	/// </summary>
	string GetCoinName(string objectName)
	{
		string coin = "Prefabs/coin_bronze";
		
		if (AppModel._currentDistance < AppModel.LevelLength)
		{
			if (objectName.Contains("Colliders_coin_silver")) { coin = "Prefabs/coin_silver"; }
			else if (objectName.Contains("Colliders_coin_gold")) { coin = "Prefabs/coin_gold"; }
		}
		else if (AppModel._currentDistance >= AppModel.LevelLength)
		{
			if (objectName.Contains("Colliders_coin_bronze")) { coin = "Prefabs/coin_silver"; }
			else { coin = "Prefabs/coin_gold"; }
		}
		
		return coin;
	}
	
	void GenerateObject(MapObject obj, Vector3 position, string prefabName)
	{
		// The resource path doubles as the pool name, the same key PoolSetup uses for its pools.
		EZObjectPool pool = EZObjectPool.CreateObjectPool((GameObject)Resources.Load(prefabName), prefabName, 1, true, true, true);
		
		GameObject go;
		if (pool.TryGetNextObject(position, Quaternion.identity, out go))
		{
			go.transform.parent = map.MapObject.transform;
			
			// Objects whose name contains Right are set up on the right; all others are set up on
			// the left.
			go.GetComponentInChildren<Obstacle>().Setup((obj.Name.Contains("Right")) ? Side.Right : Side.Left, position);
		}
	}
}
