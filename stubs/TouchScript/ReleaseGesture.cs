// Stand-in for the TouchScript plug-in: the gesture of a finger going up; the host calls Release.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
	public class ReleaseGesture : Gesture
	{
		public event EventHandler<EventArgs> Released;

		public void Release(Vector3 point, Collider2D collider)
		{
			Raise(Released, point, collider);
		}
	}
}
