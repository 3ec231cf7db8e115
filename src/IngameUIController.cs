/*
 * Refreshes the distance and coin labels every frame from the shared AppModel values.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngameUIController : MonoBehaviour 
{
	public Text _distanceLabel, _coinsLabel;

	void Update()
	{
		_distanceLabel.text = AppModel.RoundedDistance().ToString();
		_coinsLabel.text = AppModel._data._coinCount.ToString();
	}
}
