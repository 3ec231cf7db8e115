/*
 * Toggles the saved sound setting, showing the matching sprite and setting the global listener
 * volume to 1 or 0. Start applies the stored setting, and each toggle logs an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundToggleButton : MonoBehaviour {

	public Sprite _soundEnabledSprite;
	public Sprite _soundDisabledSprite;

	private Image buttonImage;

	void Start()
	{
		buttonImage = GetComponentInChildren<Image>();

		UpdateSprite();
		UpdateVolume();
	}

	public void ToggleSound()
	{
		AppModel._data._soundEnabled = !AppModel._data._soundEnabled;

		UpdateSprite();
		UpdateVolume();

		if (AppModel._data._soundEnabled)
		{
			RPAnalytics.TrackEvent("soundOn");
		}
		else
		{
			RPAnalytics.TrackEvent("soundOff");
		}
	}

	void UpdateSprite()
	{
		buttonImage.sprite = AppModel._data._soundEnabled ? _soundEnabledSprite : _soundDisabledSprite;
	}

	void UpdateVolume()
	{
		AudioListener.volume = AppModel._data._soundEnabled ? 1 : 0;
	}
	
}
