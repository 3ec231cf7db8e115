// Stand-in for UnityEngine.GameObject: components, activation with Unity's Awake/OnEnable/OnDisable order, tags, messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool isStatic;
		internal readonly List<Component> components = new List<Component>();
		internal bool asset;
		private bool active = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			if (Engine.holding > 0) Engine.held.Add(this);
			var t = new Transform();
			Attach(t);
		}

		public Transform transform
		{
			get { return (Transform) components[0]; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool IsAsset
		{
			get { return asset || (transform.parent != null && transform.parent.gameObject.IsAsset); }
		}

		internal bool Live
		{
			get { return !IsAsset && Engine.holding == 0 && !destroyed; }
		}

		public void SetActive(bool value)
		{
			if (value == active) return;
			bool wasActive = activeInHierarchy;
			active = value;
			Engine.ActivationChanged(this, wasActive);
		}

		internal void SetActiveQuiet(bool value)
		{
			active = value;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is Collider2D collider) Engine.colliders.Add(collider);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T) AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			var c = (Component) Activator.CreateInstance(type, true);
			Attach(c);
			if (Live && activeInHierarchy) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return (T) (object) GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		/// <summary>
		/// Inactive objects are searched too; Unity's GetComponentInChildren, with includeInactive
		/// left false, returns only components on active game objects.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			var c = GetComponent<T>();
			if (c != null) return c;
			foreach (Transform child in transform)
			{
				c = child.gameObject.GetComponentInChildren<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>();
			Collect(list);
			return list.ToArray();
		}

		private void Collect<T>(List<T> list)
		{
			if (!activeInHierarchy) return;
			list.AddRange(components.OfType<T>());
			foreach (Transform child in transform) child.gameObject.Collect(list);
		}

		public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (var c in components.ToArray())
			{
				received |= Engine.Send(c, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public bool CompareTag(string value)
		{
			return tag == value;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string value)
		{
			return Engine.objects.Where(g => g.tag == value && g.activeInHierarchy && !g.IsAsset).ToArray();
		}
	}
}
