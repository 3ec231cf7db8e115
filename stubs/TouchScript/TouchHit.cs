// Stand-in for the TouchScript plug-in: what lies under a finger (the point and the 2D collider hit).
using UnityEngine;

namespace TouchScript.Hit
{
	public struct TouchHit
	{
		public Vector3 Point;
		public RaycastHit2D RaycastHit2D;
	}
}
