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

		protected void SetHit(Vector3 point, Collider2D collider)
		{
			hit = new TouchHit { Point = point, RaycastHit2D = new RaycastHit2D { collider = collider } };
		}

		protected void RaiseStateChanged()
		{
			if (StateChanged != null)
			{
				StateChanged(this, EventArgs.Empty);
			}
		}
	}
}
