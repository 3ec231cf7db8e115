/*
 * Holds the game's shared static state: the persistent GameData, per-run climber values that other
 * components read and write, and the speed and upgrade tables. The static constructor builds the
 * save path and loads any existing file before first use. Save hands the current data and the path
 * to a SaveDataJob.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public static class AppModel
{
	// GameData
	public static GameData _data = new GameData();
	private const string GameDataPath = "/data.gd";
	private static string fullPath;
	
	// Climber state
	public static float _currentSpeed;
	public static bool _alive;
	public static float _currentDistance;
	public static float _distanceAtLastDeath;
	public static Side _climberSide;
	public static int _coinsCollected;
	public static int _continueCount;
	public static bool _gameServicesActive;
	
	// "End of game" states
	public static bool _showAd;
	public static Vector3 _climberDeathPosition;
	public static GameObject _obstacle;
	public static bool _tutorialVisible;
	
	// Velocity values
	private const float InitialVelocity = 3.54f;
	private const float MaxVelocity = 7.965f;
	private const float DoubleVelocityDistance = 50f;
	public const float MaxVelocityDistance = 156f;
	
	// Level values
	public static readonly int[] _upgradeCosts = {0, 100, 250, 500, 1000, 0};
	public const float LevelLength = 156f;
	
	//---Unity Methods---
	
	static AppModel()
	{
		// The path must be set before Load, which reads it. With no file present, _data keeps its
		// fresh default.
		fullPath = Application.persistentDataPath + GameDataPath;
		Load();
	}

	//---Public Methods---
	
	public static int RoundedDistance()
	{
		return Mathf.CeilToInt(_currentDistance);
	}
	
	public static float GetCurrentSpeed()
	{
		if (_currentDistance < MaxVelocityDistance)
		{
			var doubleVelocityDistance = Mathf.Min(DoubleVelocityDistance, _currentDistance);
			var regularVelocityDistance = _currentDistance - doubleVelocityDistance;
			
			// The first 50 units count double and the rest count 1.5 times, scaled by 0.0188. At
			// 100 this gives 3.54 + (100 + 75) × 0.0188 ≈ 6.83, and near 140.25 the sum reaches
			// the 7.965 cap.
			var currentVelocity = InitialVelocity + ((doubleVelocityDistance * 2) + (regularVelocityDistance * 1.5f)) * 0.0188f;
			
			return Mathf.Min(currentVelocity, MaxVelocity);
		}
		
		return MaxVelocity;
	}
	
	public static void Save()
	{
		var saveDataJob = new SaveDataJob();
		saveDataJob._data = _data;
		saveDataJob._savePath = fullPath;
		saveDataJob.Start();
	}
	
	public static void Load()
	{
		if (File.Exists(fullPath))
		{
			var binaryFormatter = new BinaryFormatter();
			using (var file = File.Open(fullPath, FileMode.Open))
			{
				_data = (GameData) binaryFormatter.Deserialize(file);
			}
		}
	}
	
	public static bool CanAffordUpgrade()
	{
		var upgradeCost = _upgradeCosts[_data._currentLevel];
		// The cost is looked up by _data._currentLevel. A zero entry, as at level 0 or 5, means no
		// upgrade is offered. Example: level 2 costs 250, so 300 coins return true.
		return upgradeCost != 0 && upgradeCost <= _data._coinCount;
	}
}
