/*
 * Each frame, copies AppModel.CanAffordUpgrade() into the animator's CanAffordUpgrade bool.
 */
using UnityEngine;

public class UpgradeTextController : MonoBehaviour {

	public Animator _animator;
	private int affordHash = Animator.StringToHash("CanAffordUpgrade");

	void Update () {
		_animator.SetBool(affordHash, AppModel.CanAffordUpgrade());
	}
}
