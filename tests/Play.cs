using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the host's scenes afresh for each test, as a new start of the player would.
public static class Play
{
	[ModuleInitializer]
	internal static void SaveToTempFolder()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	}

	public static void Fresh(bool tutorialsSeen = true)
	{
		AppModel._data = new GameData();
		AppModel._data._tutorialSwitch = AppModel._data._tutorialRocket = tutorialsSeen;
		AppModel._data._tutorialContinue = AppModel._data._tutorialPreUpgrade = AppModel._data._tutorialUpgrade = tutorialsSeen;
		AppModel._alive = AppModel._showAd = AppModel._tutorialVisible = false;
		AppModel._currentDistance = AppModel._currentSpeed = 0;
		AppModel._coinsCollected = AppModel._continueCount = 0;
		AudioListener.pause = false;
		UnityEngine.Random.InitState(1);
		Host.Start();
	}

	public static void Do(params string[] commands)
	{
		foreach (var command in commands) Host.Command(command);
	}

	public static string Saved()
	{
		Thread.Sleep(300);
		return Path.Combine(Application.persistentDataPath, "data.gd");
	}

	public static string LastEvent(string name)
	{
		return UnityEngine.Analytics.Analytics.Sent.LastOrDefault(e => e.Contains(" " + name + " "));
	}
}
