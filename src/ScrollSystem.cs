/*
 * Moves an object down with the game speed on each physics step. Once it leaves the play area, it
 * tells the object to disable its obstacles and then deactivates it for pooling or destroys it.
 */
using UnityEngine;

public class ScrollSystem : MonoBehaviour 
{	
	public float _verticalSpeed;
	public float _relativeSpeed;
	public float _horizontalSpeed;

	private bool isPooled;
	public bool _deletable = true;

	void Start()
	{
		isPooled = GetComponent<PooledObject>() != null;
	}

	void FixedUpdate()
	{
		// Not moving at all; return early
		if (AppModel._currentSpeed == 0 && _verticalSpeed == 0 && _horizontalSpeed == 0)
		{
			return;
		}

		// Example: speed 5, _relativeSpeed 1, _verticalSpeed 0 and a 0.02 s step move the object
		// 0.1 units down.
		float newPosY = ((AppModel._currentSpeed * _relativeSpeed) + _verticalSpeed) * Time.deltaTime;
		float newPosX = _horizontalSpeed * Time.deltaTime;

		transform.position = new Vector3(transform.position.x + newPosX, transform.position.y - newPosY, transform.position.z);

		if (transform.position.y < -10f || transform.position.x < -8f || transform.position.x > 8f)
		{
			SendMessage("DisableObstacles", SendMessageOptions.DontRequireReceiver);

			if (isPooled)
			{
				transform.SetParent(null);
				gameObject.SetActive(false);
			}
			else if (_deletable)
			{
				Destroy(transform.gameObject);
			}
		}
	}
}
