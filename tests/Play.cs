/*
 * Test helpers that rebuild the game's shared static state, drive the host through text commands
 * and frame steps, and capture what it prints or saves. AppModel fields are static and shared by
 * every test, so each test calls Fresh before its commands, and the assembly attribute runs tests
 * one at a time so they never race on that state. Until and Dodge advance time only through
 * Engine.Frame, at Engine.FrameRate frames per simulated second. RunHost is the exception: it
 * starts a separate process, so its state and data folder are its own.
 */
using System;
using System.Diagnostics;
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
	/// <summary>
	/// Runs once when the test assembly loads, before any test, so every save in this run lands in
	/// a temp folder unique to the run.
	/// </summary>
	[ModuleInitializer]
	internal static void SaveToTempFolder()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	}

	public static void Fresh(bool tutorialsSeen = true)
	{
		AppModel._data = new GameData();
		// Sets all five tutorial flags to tutorialsSeen; pass false to start with every tutorial
		// still pending.
		AppModel._data._tutorialSwitch = AppModel._data._tutorialRocket = tutorialsSeen;
		AppModel._data._tutorialContinue = AppModel._data._tutorialPreUpgrade = AppModel._data._tutorialUpgrade = tutorialsSeen;
		AppModel._alive = AppModel._showAd = AppModel._tutorialVisible = false;
		AppModel._currentDistance = AppModel._currentSpeed = 0;
		AppModel._coinsCollected = AppModel._continueCount = 0;
		AudioListener.pause = false;
		// A fixed seed makes UnityEngine.Random give the same sequence on every run.
		UnityEngine.Random.InitState(1);
		// Host.Start comes last so the scenes are built from the state reset above.
		Host.Start();
	}

	public static void Do(params string[] commands)
	{
		foreach (var command in commands) Host.Command(command);
	}

	public static void Until(Func<bool> done, float seconds = 30)
	{
		// Checks done before each frame and stops after seconds times Engine.FrameRate frames; a
		// timeout returns silently, so callers must assert afterwards.
		for (int f = 0; f < seconds * Engine.FrameRate && !done(); f++) Engine.Frame();
	}

	// Steers as a player would: a touch on the other half when an obstacle comes near on the climber's side.
	public static void Dodge(float seconds, Action eachFrame = null)
	{
		var side = Scenes.climber.transform.position.x < 0 ? "left" : "right";
		// Ends early as soon as the climber dies.
		for (int f = 0; f < seconds * Engine.FrameRate && AppModel._alive; f++)
		{
			var y = Scenes.climber.transform.position.y;
			var near = UnityEngine.Object.FindObjectsOfType(typeof(Collider2D)).Cast<Collider2D>()
				.Where(c => c.gameObject.layer == LayerMask.NameToLayer("Obstacles"))
				.Where(c => c.transform.position.y - y > -1.2f && c.transform.position.y - y < (c.GetComponent<SquirrelObstacle>() ? 5.5f : 3f))
				.Select(c => c.transform.position.x < 0 ? "left" : "right").Distinct().ToList();
			// Switches only when every near obstacle is on the climber's side; with obstacles on
			// both sides there is nothing to dodge to, so it just steps a frame.
			if (near.Count == 1 && near[0] == side)
			{
				side = side == "left" ? "right" : "left";
				Do("touch " + side, "release");
			}
			else Engine.Frame();
			if (eachFrame != null) eachFrame();
		}
	}

	public static string Printed(Action action)
	{
		var output = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			// The finally block restores the real console even if action throws, so later output
			// is not lost.
			action();
		}
		finally
		{
			Console.SetOut(output);
		}
		return printed.ToString();
	}

	public static string RunHost(string dataPath, string input)
	{
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		// Runs that share a data path share saved progress, which is how a restart of the host is
		// tested.
		start.Environment["GAME_DATA_PATH"] = dataPath;
		using (var host = Process.Start(start))
		{
			host.StandardInput.Write(input);
			// Closing stdin marks the end of the commands; reading all output before WaitForExit
			// keeps a full pipe from blocking the child.
			host.StandardInput.Close();
			var output = host.StandardOutput.ReadToEnd();
			host.WaitForExit();
			return output;
		}
	}

	// Saves run on their own threads, one after another: waits until the file has stayed as it is for a while.
	public static string Saved()
	{
		var file = Path.Combine(Application.persistentDataPath, "data.gd");
		var last = DateTime.MinValue;
		// At most 50 polls of 150 ms, about 7.5 s. The first read is compared with MinValue, so it
		// always takes at least two sleeps. The path is returned even if the wait runs out.
		for (int i = 0; i < 50; i++)
		{
			Thread.Sleep(150);
			var written = File.GetLastWriteTimeUtc(file);
			if (written == last) break;
			last = written;
		}
		return file;
	}

	public static string LastEvent(string name)
	{
		// The name is padded with spaces so it can't match inside a longer word; the latest
		// matching event wins, and null comes back if none was sent.
		return UnityEngine.Analytics.Analytics.Sent.LastOrDefault(e => e.Contains(" " + name + " "));
	}
}
