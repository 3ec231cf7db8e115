// Stand-in for UnityEngine.UI and UnityEngine.Events: components that hold what a screen would show.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (var call in listeners.ToArray()) call();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Material material;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class RectTransform : Component
	{
	}

	public static class RectTransformUtility
	{
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			var world = cam.ScreenToWorldPoint(screenPoint);
			var scale = rect.transform.lossyScale;
			var d = world - rect.transform.position;
			localPoint = new Vector2(d.x / scale.x, d.y / scale.y);
			return true;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public static class SceneManager
	{
		private static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();

		// The host registers the code that builds each scene.
		public static void Register(string sceneName, System.Action build)
		{
			scenes[sceneName] = build;
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			// The mode is ignored and the returned operation is done at once, while Unity loads
			// over later frames. An unregistered name throws KeyNotFoundException here.
			Engine.Hold(scenes[sceneName]);
			return new AsyncOperation { isDone = true };
		}
	}
}
