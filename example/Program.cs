// The start: plays the Unity player's part. Loads the main scene, then turns typed commands into frames, touches and clicks.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		var dataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
		if (!string.IsNullOrEmpty(dataPath)) Application.persistentDataPath = dataPath;
		Console.WriteLine("save file: " + Application.persistentDataPath + "/data.gd");
		Host.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Host.Command(line);
		}
	}
}
