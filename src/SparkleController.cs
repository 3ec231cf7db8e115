/*
 * Keeps at most one sparkle alive over this object while AppModel says an upgrade is affordable.
 * Update spawns one when none exists and destroys it once its animator reaches the Ended state.
 */
using UnityEngine;

public class SparkleController : MonoBehaviour {

	public GameObject _sparklePrefab;
	private GameObject sparkle;

	private int delayHash = Animator.StringToHash("delayMultiplier");

	void Update () {

		if (!sparkle && AppModel.CanAffordUpgrade()) {
			SpawnSparkle();
		}else if(sparkle){

			if(sparkle.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Ended")){
				AnimationEnded();
			}
		}
	}

	void SpawnSparkle(){
		Vector3 pos = new Vector3();
		// Integer Random.Range excludes the maximum, so the x offset is -120 to 119 and the y
		// offset is -15 to 14.
		pos.x = gameObject.transform.position.x + Random.Range(-120, 120);
		pos.y = gameObject.transform.position.y + Random.Range(-15, 15);
		pos.z = gameObject.transform.position.z;

		sparkle = GameObject.Instantiate(_sparklePrefab, pos, Quaternion.identity);
		sparkle.transform.SetParent(gameObject.transform, true);
		// Each sparkle gets its own delay multiplier between 1 and 2.
		sparkle.GetComponent<Animator>().SetFloat(delayHash, Random.Range(1f, 2f));
	}

	public void AnimationEnded(){
		Destroy(sparkle);
	}
}
