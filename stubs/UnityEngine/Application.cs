// Stand-in for UnityEngine's Time, Application, Debug, Resources, TextAsset and WWW.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, unscaledTime;
		public static float timeScale = 1;
	}

	public static class Application
	{
		private static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "climbing-game");
		public static int targetFrameRate;
		public static string openedURL;

		public static bool isEditor
		{
			// Always true here, whereas Unity gives true only inside the editor.
			get { return true; }
		}

		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}

		public static void OpenURL(string url)
		{
			// Only records and prints the URL; Unity hands it to the system to open.
			openedURL = url;
			Console.WriteLine("open url: " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("error: " + message);
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	public static class Resources
	{
		private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// The host registers its prefabs here; they are assets, never woken.
		public static void Register(string path, GameObject prefab)
		{
			prefab.asset = true;
			assets[path] = prefab;
		}

		public static Object Load(string path)
		{
			if (assets.TryGetValue(path, out var asset)) return asset;
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
			return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
		}
	}

	public static class WWW
	{
		public static string EscapeURL(string s)
		{
			return System.Net.WebUtility.UrlEncode(s);
		}
	}
}
