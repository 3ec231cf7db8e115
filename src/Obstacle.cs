/*
 * Base for pooled obstacles: Setup records the side, and each subclass defines ReturnToPool.
 */
using UnityEngine;

public abstract class Obstacle : MonoBehaviour 
{
	public Side _side;

	public virtual void Setup(Side side, Vector3 position)
	{
		_side = side;
	}

	public abstract void ReturnToPool();
}
