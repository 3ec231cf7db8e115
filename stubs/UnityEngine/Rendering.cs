// Stand-in for Unity's rendering components: they hold state only; nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		private readonly Dictionary<int, float> floats = new Dictionary<int, float>();

		public Material(string name)
		{
			this.name = name;
		}

		public Material(Material source) : this(source.name)
		{
			foreach (var pair in source.floats) floats[pair.Key] = pair.Value;
		}

		public void SetFloat(int nameID, float value)
		{
			floats[nameID] = value;
		}

		public float GetFloat(int nameID)
		{
			return floats.TryGetValue(nameID, out var value) ? value : 0;
		}
	}

	public static class Shader
	{
		public static int PropertyToID(string name)
		{
			return Animator.StringToHash(name);
		}
	}

	public class Sprite : Object
	{
		public Sprite(string name)
		{
			this.name = name;
		}
	}

	public class Renderer : Component
	{
		public string sortingLayerName;
		public int sortingOrder;
		public Material sharedMaterial = new Material("Default");
		private Material instance;

		public Material material
		{
			get { return instance ?? (instance = new Material(sharedMaterial)); }
			set { instance = value; }
		}

		internal override void OnClone()
		{
			instance = null;
		}
	}

	public class MeshRenderer : Renderer
	{
		public Bounds bounds { get; set; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class ParticleSystem : Component
	{
		public float startSpeed;
		public int playCount;

		public void Play()
		{
			// Only counts calls; nothing is emitted, unlike Unity.
			playCount++;
		}
	}

	// An orthographic camera of fixed pixel size.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public int pixelWidth = 720, pixelHeight = 1280;

		public static Camera main
		{
			get
			{
				return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy && !g.IsAsset)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		private float UnitsPerPixel
		{
			get { return orthographicSize * 2 / pixelHeight; }
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			var d = world - transform.position;
			return new Vector3(d.x / UnitsPerPixel + pixelWidth / 2f, d.y / UnitsPerPixel + pixelHeight / 2f, d.z);
		}

		internal Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			return transform.position + new Vector3((screen.x - pixelWidth / 2f) * UnitsPerPixel, (screen.y - pixelHeight / 2f) * UnitsPerPixel);
		}
	}
}
