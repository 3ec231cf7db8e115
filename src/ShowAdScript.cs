/*
 * Shows an ad only when AppModel._showAd is set, clearing the flag first so repeat calls do
 * nothing. A backdrop covers the screen until any show result arrives.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ShowAdScript : MonoBehaviour 
{
	public GameObject _adBackdrop;

	public void ShowAd()
	{
		if (AppModel._showAd)
		{
			AppModel._showAd = false;

			var options = new ShowOptions
			{
				resultCallback = HandleShowResult
			};

			Advertisement.Show(null, options);

			_adBackdrop.SetActive(true);

			RPAnalytics.TrackEvent("showAd");
		}
	}

	private void HandleShowResult(ShowResult result)
	{
		_adBackdrop.SetActive(false);
	}
}
