/*
 * Drives the upgrade screen. PurchaseUpgrade and Downgrade move AppModel._data._currentLevel
 * within 1 to 5, then rebuild every CombinedSkin and refresh the labels and buttons. When the
 * current level is below _purchasedLevel, the next upgrade is already paid for, so it is free.
 */
using UnityEngine;
using UnityEngine.UI;


public class UpgradeController : MonoBehaviour {

	public Text _coinsLabel;
	public Text _levelLabel;
	public Text _upgradeLabel;
	public GameObject _upgradeButton;
	public GameObject _downgradeButton;
	public ParticleSystem _particles;
	public RandomSound _upgradeSound;

	void OnEnable () {
		UpdateInterface();
	}

	public void HideUpgradeScene(){
		var parents = GameObject.FindGameObjectsWithTag("UpgradeScene");
		var parent = parents[0];

		parent.SetActive(false);

		RPAnalytics.TrackEvent("backFromUpgrades");
	}

	public void PurchaseUpgrade(){

		if(!HasPurchasedUpgrade()){
			// Charges the cost indexed by the level before the increment; at level 1 that is
			// _upgradeCosts[1]. Achievements report when _purchasedLevel reaches 2 and 5.
			AppModel._data._coinCount -= AppModel._upgradeCosts[AppModel._data._currentLevel];
			AppModel._data._purchasedLevel ++;
			if(AppModel._data._purchasedLevel == 2){
				Social.ReportProgress ("ACHIEVEMENT_ID_PLACEHOLDER_1", 100.0f, (bool success) => {
				});	
			}

			if(AppModel._data._purchasedLevel == 5){
				Social.ReportProgress ("ACHIEVEMENT_ID_PLACEHOLDER_2", 100.0f, (bool success) => {
				});	
			}
		}

		// The level rises on free upgrades too. The clamp holds it at 5, where UpdateInterface
		// hides the upgrade button.
		AppModel._data._currentLevel ++;

		if(AppModel._data._currentLevel > 5){
			AppModel._data._currentLevel = 5;
		}

		_particles.Play();
		_upgradeSound.Play ();

		UpdateClimbers();

		UpdateInterface();

		RPAnalytics.TrackEvent("purchaseUpgrade");
	}

	public void Downgrade(){

		AppModel._data._currentLevel --;

		if(AppModel._data._currentLevel < 1){
			AppModel._data._currentLevel = 1;
		}

		UpdateClimbers();

		UpdateInterface();

		RPAnalytics.TrackEvent("downgrade");
	}

	private void UpdateClimbers(){
		CombinedSkin[] skins = FindObjectsOfType(typeof(CombinedSkin)) as CombinedSkin[];
		foreach(CombinedSkin script in skins){
			script._level = AppModel._data._currentLevel;
			script.CombineSkins();
		}
	}

	private void UpdateInterface(){
		// This also runs at level 5, so _upgradeCosts needs an entry at index 5.
		int cost = AppModel._upgradeCosts[AppModel._data._currentLevel];
		string costText = cost.ToString ();
		bool coinsEnough = cost <= AppModel._data._coinCount;

		if(HasPurchasedUpgrade()){
			costText = "FREE";
			coinsEnough = true;
		}
		
		_levelLabel.text = "Level: " + AppModel._data._currentLevel;
		_upgradeLabel.text = "Upgrade (" + costText + ")";
		_coinsLabel.text = AppModel._data._coinCount.ToString();
		
		_upgradeButton.SetActive(AppModel._data._currentLevel < 5);
		_downgradeButton.SetActive(AppModel._data._currentLevel > 1);

		_upgradeButton.GetComponent<ButtonScript>()._enabled = coinsEnough;
		_upgradeButton.GetComponent<ButtonScript>().SetGrayscale();
	}

	private bool HasPurchasedUpgrade(){
		return AppModel._data._currentLevel < AppModel._data._purchasedLevel;
	}
}
