/*
 * Toggles a pause overlay: PauseGame tells the game controller to pause, shows this object and
 * makes the pause button's Button clickable while turning off its ButtonScript; UnpauseGame
 * reverses each of those steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseController : MonoBehaviour {

	public GameObject _pauseButton;

	public GameController _gameController;

	private Button button;
	private ButtonScript buttonScript;

	void Awake()
	{
		button = _pauseButton.GetComponent<Button>();
		buttonScript = _pauseButton.GetComponent<ButtonScript>();
	}

	public void PauseGame()
	{
		_gameController.PauseGame();
		gameObject.SetActive(true);
		button.enabled = true;
		buttonScript.enabled = false;
	}

	public void UnpauseGame()
	{
		_gameController.UnPauseGame();
		gameObject.SetActive(false);
		button.enabled = false;
		buttonScript.enabled = true;
	}

	
}
