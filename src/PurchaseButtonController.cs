using UnityEngine;

public class PurchaseButtonController : MonoBehaviour 
{
	

	// Update is called once per frame
	void Update () {
	
		if (AppModel._data._noAdsPurchased)
		{
			gameObject.SetActive(false);
		}
	}
}
