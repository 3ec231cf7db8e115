// Stand-in for the TouchScript plug-in: a gesture on a game object, remembering where the finger touched it.
using System;
using TouchScript.Hit;
using UnityEngine;

namespace TouchScript.Gestures
{
	public class Gesture : MonoBehaviour
	{
		public event EventHandler<EventArgs> StateChanged;

		private TouchHit hit;

		public bool GetTargetHitResult(out TouchHit hit)
		{
			hit = this.hit;
			return hit.RaycastHit2D.collider != null;
		}

		// Stores the hit, then raises the gesture's event with the gesture as sender.
		protected void Raise(EventHandler<EventArgs> handler, Vector3 point, Collider2D collider)
		{
			hit = new TouchHit { Point = point, RaycastHit2D = new RaycastHit2D { collider = collider } };
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		protected void RaiseStateChanged(Vector3 point, Collider2D collider)
		{
			Raise(StateChanged, point, collider);
		}
	}
}
