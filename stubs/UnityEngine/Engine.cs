// Stand-in for the Unity player loop: lifecycle messages, frames, coroutines, 2D trigger contacts, destroys. The host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const int FrameRate = 60;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> held = new List<GameObject>();
		internal static readonly List<Collider2D> colliders = new List<Collider2D>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static int holding;
		private static readonly List<Component> pendingStart = new List<Component>();
		private static readonly List<Component> live = new List<Component>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<Action> later = new List<Action>();
		private static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int frameCount;

		// Objects made inside build stay asleep until it returns, as a scene's objects do while it loads.
		public static void Hold(Action build)
		{
			holding++;
			try
			{
				build();
			}
			finally
			{
				holding--;
			}
			if (holding > 0) return;
			var sleeping = held.ToArray();
			held.Clear();
			foreach (var go in sleeping)
			{
				if (!go.IsAsset && go.activeInHierarchy)
				{
					foreach (var c in go.components.ToArray()) Wake(c);
				}
			}
		}

		// Ends every object of the running scenes, as a restart of the player does; prefab assets stay.
		public static void Reset()
		{
			foreach (var go in objects.ToArray())
			{
				if (!go.IsAsset) MarkDestroyed(go);
			}
			objects.Clear();
			foreach (var list in new IList[] { held, colliders, destroyQueue, pendingStart, live, coroutines, later }) list.Clear();
			contacts.Clear();
			Time.timeScale = 1;
		}

		public static void Later(Action action)
		{
			later.Add(action);
		}

		public static void Run(float seconds)
		{
			int frames = Mathf.CeilToInt(seconds * FrameRate - 0.01f);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame()
		{
			frameCount++;
			Time.unscaledTime += 1f / FrameRate;
			Time.deltaTime = Time.timeScale / FrameRate;
			Time.time += Time.deltaTime;

			var actions = later.ToArray();
			later.Clear();
			foreach (var a in actions) a();

			foreach (var c in pendingStart.ToArray())
			{
				if (c.destroyed) pendingStart.Remove(c);
				else if (IsRunning(c))
				{
					pendingStart.Remove(c);
					c.started = true;
					Call(c, "Start");
				}
			}
			// FixedUpdate runs once per frame here, with the frame's own step; Unity runs it on a
			// fixed timestep, zero or more times per frame.
			if (Time.timeScale > 0) Broadcast("FixedUpdate");
			Contacts();
			// Update is the last per-frame message this loop broadcasts; Unity also sends
			// LateUpdate, which is never called here.
			Broadcast("Update");
			ResumeCoroutines(false);
			foreach (var animator in live.OfType<Animator>().ToArray())
			{
				if (IsRunning(animator)) animator.Tick();
			}
			ResumeCoroutines(true);
			DestroyQueued();
		}

		private static bool IsRunning(Component c)
		{
			return !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
		}

		private static void Broadcast(string message)
		{
			foreach (var c in live.ToArray())
			{
				if (c.started && IsRunning(c)) Call(c, message);
			}
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out var method))
			{
				for (var t = type; t != null && method == null; t = t.BaseType)
				{
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				}
				methods[(type, name)] = method;
			}
			return method;
		}

		internal static bool Call(Component c, string name, object arg = null)
		{
			var method = Method(c.GetType(), name);
			if (method == null) return false;
			try
			{
				method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		internal static bool Send(Component c, string name, object arg)
		{
			return !c.destroyed && Call(c, name, arg);
		}

		internal static void Wake(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				live.Add(c);
				if (Method(c.GetType(), "Start") != null) pendingStart.Add(c);
				else c.started = true;
				Call(c, "Awake");
			}
			if (c is Behaviour b && b.enabled && !c.enabledCalled && c.gameObject.activeInHierarchy)
			{
				c.enabledCalled = true;
				Call(c, "OnEnable");
			}
		}

		internal static void EnableChanged(Behaviour b)
		{
			if (b.enabled) Wake(b);
			else if (b.enabledCalled)
			{
				b.enabledCalled = false;
				Call(b, "OnDisable");
			}
		}

		internal static void ActivationChanged(GameObject go, bool wasActive)
		{
			if (!go.Live) return;
			bool isActive = go.activeInHierarchy;
			if (isActive && !wasActive) Activate(go);
			else if (!isActive && wasActive)
			{
				Deactivate(go);
				coroutines.RemoveAll(co => !co.owner.gameObject.activeInHierarchy);
			}
		}

		private static void Activate(GameObject go)
		{
			if (!go.activeSelf) return;
			foreach (var c in go.components.ToArray()) Wake(c);
			foreach (Transform child in go.transform) Activate(child.gameObject);
		}

		private static void Deactivate(GameObject go)
		{
			foreach (var c in go.components.ToArray())
			{
				if (c.enabledCalled)
				{
					c.enabledCalled = false;
					Call(c, "OnDisable");
				}
			}
			foreach (Transform child in go.transform)
			{
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		private static void Step(Coroutine co)
		{
			if (!co.routine.MoveNext())
			{
				co.done = true;
				return;
			}
			co.wait = co.routine.Current;
			co.frame = frameCount;
			if (co.wait is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
		}

		private static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done || !coroutines.Contains(co)) continue;
				bool ready;
				switch (co.wait)
				{
					case WaitForEndOfFrame _: ready = endOfFrame; break;
					case WaitForSeconds _: ready = !endOfFrame && Time.time >= co.resumeAt; break;
					case AsyncOperation op: ready = !endOfFrame && op.isDone; break;
					case Coroutine other: ready = !endOfFrame && other.done; break;
					default: ready = !endOfFrame && co.frame < frameCount; break;
				}
				if (!ready) continue;
				if (co.owner.destroyed) co.done = true;
				else Step(co);
				if (co.done) coroutines.Remove(co);
			}
		}

		private static void Contacts()
		{
			var active = colliders.Where(c => IsRunning(c) && !c.gameObject.IsAsset).ToArray();
			var now = new HashSet<(Collider2D, Collider2D)>();
			foreach (var a in active.Where(c => c.Body != null))
			{
				var boxA = a.WorldBox();
				foreach (var b in active)
				{
					if (a == b || (b.Body != null && now.Contains((b, a))) || Physics2D.Ignored(a.gameObject.layer, b.gameObject.layer)) continue;
					if (boxA.Overlaps(b.WorldBox())) now.Add((a, b));
				}
			}
			foreach (var pair in now)
			{
				if (contacts.Contains(pair)) continue;
				// Only entry is reported; Unity also sends OnTriggerStay2D while a pair overlaps
				// and OnTriggerExit2D when it separates.
				pair.Item1.gameObject.SendMessage("OnTriggerEnter2D", pair.Item2, SendMessageOptions.DontRequireReceiver);
				pair.Item2.gameObject.SendMessage("OnTriggerEnter2D", pair.Item1, SendMessageOptions.DontRequireReceiver);
			}
			contacts.Clear();
			contacts.UnionWith(now);
		}

		private static void DestroyQueued()
		{
			var queue = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (var o in queue)
			{
				var go = o as GameObject;
				// Anything but a GameObject is skipped, so a destroyed component stays attached,
				// whereas Unity removes it from its game object.
				if (go == null) continue;
				if (go.activeInHierarchy) Deactivate(go);
				go.transform.parent?.children.Remove(go.transform);
				MarkDestroyed(go);
				coroutines.RemoveAll(co => co.owner.destroyed);
			}
		}

		/// <summary>
		/// No OnDestroy message reaches the components here, whereas Unity calls OnDestroy on each
		/// one that was awoken.
		/// </summary>
		private static void MarkDestroyed(GameObject go)
		{
			foreach (Transform child in go.transform) MarkDestroyed(child.gameObject);
			go.destroyed = true;
			objects.Remove(go);
			foreach (var c in go.components)
			{
				c.destroyed = true;
				live.Remove(c);
				pendingStart.Remove(c);
				if (c is Collider2D collider) colliders.Remove(collider);
			}
		}

		// Clones a GameObject hierarchy: fields copied, references into the hierarchy pointed at the clone's counterparts.
		internal static Object Clone(Object original)
		{
			// Every field, private ones included, is copied, while Unity's Instantiate copies only
			// serialized fields; lists and arrays of non-Object elements are shared with the
			// original here, whereas Unity gives the clone its own copies.
			var source = original as GameObject ?? ((Component) original).gameObject;
			var map = new Dictionary<Object, Object>();
			var root = CloneTree(source, null, map);
			foreach (var pair in map)
			{
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component) pair.Value, map);
			}
			root.name = source.name + "(Clone)";
			if (root.Live && root.activeInHierarchy) Activate(root);
			return map[original];
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, isStatic = source.isStatic };
			go.SetActiveQuiet(source.activeSelf);
			map[source] = go;
			var t = go.transform;
			t.localPosition = source.transform.localPosition;
			t.localScale = source.transform.localScale;
			t.localRotation = source.transform.localRotation;
			if (parent != null)
			{
				t.SetParent(parent, false);
			}
			map[source.transform] = t;
			foreach (var c in source.components.Skip(1))
			{
				var copy = (Component) Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform) CloneTree(child.gameObject, t, map);
			return go;
		}

		private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var value = f.GetValue(from);
					if (value is Object o && map.TryGetValue(o, out var mapped)) value = mapped;
					else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
					{
						var copy = (Array) array.Clone();
						for (int i = 0; i < copy.Length; i++)
						{
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var m)) copy.SetValue(m, i);
						}
						value = copy;
					}
					f.SetValue(to, value);
				}
			}
			to.OnClone();
		}
	}
}
