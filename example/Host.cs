// The host's part of the Unity player: starts the main scene and turns typed commands into frames, touches and clicks.
using System;
using System.Linq;
using System.Text;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Only an exact second word "right" gives x 1.5. "left", any other word or no second word gives
/// -1.5, so a plain "release" lifts at the left point.
/// </summary>
public static class Host
{
	/// <summary>
	/// Scenes.Register runs before the load because it maps the name MainScene to the builder that
	/// LoadSceneAsync asks for. The engine is reset first and advanced one frame after the request.
	/// </summary>
	public static void Start()
	{
		Engine.Reset();
		Scenes.Register();
		SceneManager.LoadSceneAsync("MainScene", LoadSceneMode.Additive);
		Engine.Frame();
	}

	public static void Command(string line)
	{
		// Runs of spaces collapse, so "  touch   right " yields touch and right. A blank line
		// yields no words and returns.
		var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		var point = new Vector3(words.Length > 1 && words[1] == "right" ? 1.5f : -1.5f, 0);
		var collider = Scenes.input.GetComponent<BoxCollider2D>();
		// These lookups run before the switch, so every command, wait and state included, needs
		// Scenes.input to be built. A touch lands only while the input collider is enabled and the
		// object is active in the hierarchy.
		bool reaches = collider.enabled && Scenes.input.activeInHierarchy;
		switch (words[0])
		{
			case "wait":
				// Invariant culture makes "0.5" parse the same under any locale.
				Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "touch":
			case "move":
			case "release":
				if (!reaches) Console.WriteLine("the touch reaches nothing: input is off");
				else if (words[0] == "touch") Scenes.input.GetComponent<PressGesture>().Press(point, collider);
				else if (words[0] == "move") Scenes.input.GetComponent<TransformGesture>().Move(point, collider);
				else Scenes.input.GetComponent<ReleaseGesture>().Release(point, collider);
				// This runs even when the touch was rejected, so every touch command advances one
				// frame.
				Engine.Frame();
				break;
			case "click":
				Click(words[1]);
				break;
			case "state":
				Console.Write(State());
				break;
			default:
				Console.WriteLine("commands: wait SECONDS, touch left|right, move left|right, release, click NAME, state");
				break;
		}
	}

	/// <summary>
	/// A registered, active button is tried as a ButtonScript first: if enabled, it gets a press
	/// and release at its own position. Only when that is off does an enabled uGUI Button fire its
	/// onClick directly.
	/// </summary>
	public static void Click(string name)
	{
		GameObject go;
		if (!Scenes.buttons.TryGetValue(name, out go) || !go.activeInHierarchy)
		{
			Console.WriteLine(name + " is not on screen");
			return;
		}
		var script = go.GetComponent<ButtonScript>();
		var button = go.GetComponent<Button>();
		if (script.enabled)
		{
			var collider = go.GetComponent<BoxCollider2D>();
			go.GetComponent<PressGesture>().Press(go.transform.position, collider);
			go.GetComponent<ReleaseGesture>().Release(go.transform.position, collider);
			// 0.1 s is the length of both Release clips in Scenes' shared button controller, the
			// clips whose events are OnClick and OnDisabled.
			Engine.Run(0.1f);
		}
		else if (button != null && button.enabled)
		{
			// Of the buttons Scenes builds, only Pause carries a uGUI Button; it is built
			// disabled, and its listener unpauses.
			button.onClick.Invoke();
			Engine.Frame();
		}
		else Console.WriteLine(name + " does not respond");
	}

	private static string Shown(GameObject go)
	{
		return go.activeInHierarchy ? "shown" : "hidden";
	}

	/// <summary>
	/// Reads Scenes' handles into one line per topic, then adds indented obstacle and score label
	/// lines. The main scene must be built first, since Continue, Pause and NoAds are looked up in
	/// buttons by name.
	/// </summary>
	public static string State()
	{
		var s = new StringBuilder();
		var climber = Scenes.climber.transform.position;
		s.AppendLine("hud: distance " + Scenes.distance.text + ", coins " + Scenes.coins.text);
		var continueButton = Scenes.buttons["Continue"];
		s.AppendLine("menu: " + Shown(Scenes.menu) + ", " + Scenes.best.text + (continueButton.activeSelf ? ", " + continueButton.GetComponentInChildren<Text>().text
			+ (continueButton.GetComponent<ButtonScript>()._enabled ? " enabled" : " grey") : ""));
		// Side comes from x alone: the left point at -0.85 reads left, 0.85 reads right, and
		// anything from -0.5 to 0.5 reads switching.
		s.AppendLine(string.Format("climber: {0} at ({1:F2}, {2:F2}), {3}, animation {4}, skin {5}", climber.x < -0.5f ? "left" : climber.x > 0.5f ? "right" : "switching",
			climber.x, climber.y, AppModel._alive ? "climbing" : "not climbing", Scenes.climber.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName,
			Scenes.climber.GetComponent<CombinedSkin>()._level));
		s.AppendLine("sound: " + (AudioListener.volume > 0 ? "on" : "off") + " (icon " + Scenes.sound.GetComponentInChildren<Image>().sprite.name + "), level " + AppModel._data._currentLevel + ", total coins " + AppModel._data._totalCoinCount);
		s.AppendLine("pause: " + Shown(Scenes.pauseOverlay) + ", time scale " + Time.timeScale + ", pause button " + Shown(Scenes.buttons["Pause"]));
		var tutorials = new[] { Scenes.tutorial._switch, Scenes.tutorial._rocket, Scenes.tutorial._continue, Scenes.tutorial._preUpgrade, Scenes.tutorial._upgrade }.Where(t => t.activeSelf);
		s.AppendLine("tutorial: " + (tutorials.Any() ? string.Join(", ", tutorials.Select(t => t.name)) : "hidden"));
		s.AppendLine("review: " + Shown(Scenes.review) + (Scenes.review.activeSelf ? " \"" + Scenes.reviewText.text.Replace("\n", " ") + "\"" : ""));
		s.AppendLine("purchase dialog: " + Shown(Scenes.purchaseDialog) + (Scenes.purchaseDialog.activeSelf ? " \"" + Scenes.purchaseText.text + "\"" : "") + ", NoAds button " + Shown(Scenes.buttons["NoAds"]));
		s.AppendLine("ad: " + Shown(Scenes.adBackdrop));
		var alpha = Shader.PropertyToID("_Alpha");
		var sky = Scenes.sky;
		s.AppendLine(string.Format("sky: day {0:F1}, dusk {1:F1}, night {2:F1}; clouds {3}, birds {4}, leaves {5}, easter egg {6}", sky._day.GetComponent<MeshRenderer>().material.GetFloat(alpha),
			sky._dusk.GetComponent<MeshRenderer>().material.GetFloat(alpha), sky._night.GetComponent<MeshRenderer>().material.GetFloat(alpha),
			Scenes.clouds.childCount, Scenes.birds.childCount, Scenes.leaves.childCount, GameObject.FindGameObjectsWithTag("EasterEgg").Length > 0 ? "shown" : "hidden"));
		// Scenes.upgrade is null until the upgrade scene is built, so the null test guards the
		// first read.
		var upgradeScene = Scenes.upgrade != null && Scenes.upgrade.gameObject.activeInHierarchy;
		s.AppendLine("upgrade scene: " + (upgradeScene ? "shown, " + Scenes.level.text + ", " + Scenes.buttons["Upgrade"].GetComponentInChildren<Text>().text
			+ (Scenes.buttons["Upgrade"].GetComponent<ButtonScript>()._enabled ? "" : " grey") + ", coins " + Scenes.upgradeCoins.text : "hidden"));
		// Obstacles are listed top first, and only when their world y lies strictly between -5 and
		// 5. The printed y is relative to the climber: an obstacle at y 1.0 with the climber at
		// -2.5 shows 3.50.
		foreach (var obstacle in UnityEngine.Object.FindObjectsOfType(typeof(Obstacle)).Cast<Obstacle>().OrderByDescending(o => o.transform.position.y))
		{
			var p = obstacle.transform.position;
			if (p.y > -5 && p.y < 5) s.AppendLine(string.Format("  {0} {1} at y {2:F2}", obstacle.GetType().Name, obstacle._side, p.y - climber.y));
		}
		// Score labels print their world y, not one relative to the climber.
		foreach (Transform label in Scenes.scoreCanvas.transform)
		{
			s.AppendLine(string.Format("  score label \"{0}\" at y {1:F2}", label.GetComponent<Text>().text, label.position.y));
		}
		return s.ToString();
	}
}
