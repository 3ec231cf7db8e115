// Stand-in for Unity's 2D physics: colliders, rigidbodies and layers; contacts are found by the engine each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		internal Rigidbody2D Body
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
				{
					var body = t.gameObject.GetComponent<Rigidbody2D>();
					if (body != null) return body;
				}
				return null;
			}
		}

		internal virtual Vector2 Size
		{
			get { return Vector2.zero; }
		}

		internal Bounds WorldBox()
		{
			var scale = transform.lossyScale;
			var size = Size;
			return new Bounds(transform.position + new Vector3(offset.x * scale.x, offset.y * scale.y),
				new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y)));
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override Vector2 Size
		{
			get { return size; }
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Vector2 Size
		{
			get { return new Vector2(radius * 2, radius * 2); }
		}
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public Vector2 velocity;
		public float angularVelocity;
		public Vector2 force;
		public float torque;

		/// <summary>
		/// Only adds to the force field, which Unity lacks; Unity applies the force to the body in
		/// its physics step.
		/// </summary>
		public void AddForce(Vector2 value)
		{
			force = new Vector2(force.x + value.x, force.y + value.y);
		}

		public void AddTorque(float value)
		{
			torque += value;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class LayerMask
	{
		private static readonly List<string> names = new List<string> { "Default" };

		public static int NameToLayer(string layerName)
		{
			// An unknown name is added and gets a new index here, whereas Unity gives -1.
			if (!names.Contains(layerName)) names.Add(layerName);
			return names.IndexOf(layerName);
		}
	}

	public static class Physics2D
	{
		private static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (ignore)
			{
				ignored.Add((layer1, layer2));
				ignored.Add((layer2, layer1));
			}
			else
			{
				ignored.Remove((layer1, layer2));
				ignored.Remove((layer2, layer1));
			}
		}

		internal static bool Ignored(int layer1, int layer2)
		{
			return ignored.Contains((layer1, layer2));
		}
	}
}
