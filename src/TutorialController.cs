/*
 * Shows one-time tutorial overlays and sets a flag for each in AppModel._data, so its check fails
 * afterwards. Update pauses the game for the switch and rocket tips once distance passes their
 * thresholds. The static DeathTutorial shows at most one of the continue, pre-upgrade or upgrade
 * tips. Both paths set AppModel._tutorialVisible and trigger the animator. HideTutorial, wired to
 * both buttons in Awake, resets all overlays, but only after two unscaled seconds.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {

	private Animator animator;
	private int showHash = Animator.StringToHash("Show");
	private int hideHash = Animator.StringToHash("Hide");
	private int fadeInHash = Animator.StringToHash("FadeIn");
	public GameObject _backdrop;
	public GameObject _backdrop2;
	public GameObject _switch;
	public GameObject _rocket;
	public GameObject _continue;
	public GameObject _preUpgrade;
	public GameObject _upgrade;
	public GameObject _inputBlock;
	private static TutorialController instance;
	public ButtonScript _continueButton;
	public ButtonScript _upgradeButton;
	public GameObject _realContinueButton;
	public GameObject _realUpgradeButton;

	private float tutorialStartTime;

	public float _switchDistance;
	public float _rocketDistance;

	/// <summary>
	/// Uses unscaled time because Update's tips set timeScale to 0. A tip started at 10.0 s can be
	/// hidden just after 12.0 s.
	/// </summary>
	public bool _hideAllowed { 
		get { 
			return (Time.unscaledTime - tutorialStartTime > 2); 
		} 
	}

	void Awake () {
		// DeathTutorial and HideTutorial go through this static field, so this Awake must have run
		// before either is called.
		instance = this;
		animator = GetComponent<Animator>();

		_continueButton._onClick.AddListener(HideTutorial);
		_upgradeButton._onClick.AddListener(HideTutorial);
	}

	void Update(){
		// Only one branch runs per frame. The rocket branch is reached only once the switch flag
		// is set or the switch distance is not yet passed.
		if(!AppModel._data._tutorialSwitch && AppModel._currentDistance > _switchDistance){
			AppModel._tutorialVisible = true;
			tutorialStartTime = Time.unscaledTime;
			_backdrop.SetActive(true);
			animator.SetTrigger(showHash);
			AppModel._data._tutorialSwitch = true;
			Time.timeScale = 0;
			_switch.SetActive(true);
			RPAnalytics.TrackEvent("tutorialSwitch");
		}else if(!AppModel._data._tutorialRocket && AppModel._currentDistance > _rocketDistance){
			AppModel._tutorialVisible = true;
			tutorialStartTime = Time.unscaledTime;
			_backdrop.SetActive(true);
			animator.SetTrigger(showHash);
			AppModel._data._tutorialRocket = true;
			Time.timeScale = 0;
			_rocket.SetActive(true) ;
			RPAnalytics.TrackEvent("tutorialRocket");
		}
	}

	public static void DeathTutorial(){

		// Needs the switch distance passed and at least 20 coins. The real continue button is
		// hidden and the input blocker is shown.
		if(!AppModel._data._tutorialContinue &&
		   	AppModel._currentDistance > instance._switchDistance &&
		   	AppModel._data._coinCount >= 20){

			instance.animator.SetTrigger(instance.fadeInHash);

			AppModel._tutorialVisible = true;
			AppModel._data._tutorialContinue = true;
			instance._backdrop.SetActive(true);
			instance._continue.SetActive(true);
			instance._realContinueButton.SetActive(false);
			instance._inputBlock.SetActive(true);
			RPAnalytics.TrackEvent("tutorialContinue");

		}else if(!AppModel._data._tutorialPreUpgrade && 
		         	AppModel._data._tutorialContinue &&
		         	AppModel._data._currentLevel == 1 &&
		         	!AppModel.CanAffordUpgrade() &&
		         	AppModel._currentDistance > 0){

			// This tip and the next follow the continue tip, only at level 1. They are split by
			// whether an upgrade is affordable.
			instance.animator.SetTrigger(instance.fadeInHash);

			AppModel._tutorialVisible = true;
			AppModel._data._tutorialPreUpgrade = true;
			instance._backdrop2.SetActive(true);
			instance._preUpgrade.SetActive(true);

			RPAnalytics.TrackEvent("tutorialPreUpgrade");

		}else if(!AppModel._data._tutorialUpgrade && 
		         	AppModel._data._tutorialContinue &&
		         	AppModel._data._currentLevel == 1 &&
		         	AppModel.CanAffordUpgrade() &&
		         	AppModel._currentDistance > 0){

			instance.animator.SetTrigger(instance.fadeInHash);
			
			AppModel._tutorialVisible = true;
			AppModel._data._tutorialUpgrade = true;
			// Also marks pre-upgrade as seen, so that tip cannot follow the upgrade tip.
			AppModel._data._tutorialPreUpgrade = true;

			instance._backdrop.SetActive(true);
			instance._upgrade.SetActive(true);
			instance._realUpgradeButton.SetActive(false);
			instance._inputBlock.SetActive(true);

			RPAnalytics.TrackEvent("tutorialUpgrade");
		}
	}

	public static void HideTutorial(){
		// An earlier call does nothing, leaving time paused and the tip visible.
		if(instance._hideAllowed){
			Time.timeScale = 1;
			AppModel._tutorialVisible = false;
			instance.animator.SetTrigger(instance.hideHash);
			instance._realUpgradeButton.SetActive(true);
			instance._backdrop.SetActive(false);
			instance._backdrop2.SetActive(false);
			instance._inputBlock.SetActive(false);
			instance._switch.SetActive(false);
			instance._rocket.SetActive(false) ;
			instance._continue.SetActive(false);
			instance._preUpgrade.SetActive(false);
			instance._upgrade.SetActive(false);
		}
	}
}
