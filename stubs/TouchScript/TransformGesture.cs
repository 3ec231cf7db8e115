// Stand-in for the TouchScript plug-in: the gesture of a finger sliding; the host calls Move.
using UnityEngine;

namespace TouchScript.Gestures
{
	public class TransformGesture : Gesture
	{
		public void Move(Vector3 point, Collider2D collider)
		{
			RaiseStateChanged(point, collider);
		}
	}
}
