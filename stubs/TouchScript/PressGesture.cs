// Stand-in for the TouchScript plug-in: the gesture of a finger going down; the host calls Press.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
	public class PressGesture : Gesture
	{
		public event EventHandler<EventArgs> Pressed;

		public void Press(Vector3 point, Collider2D collider)
		{
			Raise(Pressed, point, collider);
		}
	}
}
