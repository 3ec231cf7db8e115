/*
 * Crossfades the day, dusk and night backgrounds by distance: below 50 is day, 50 to under 105 is
 * dusk, and 105 and above is night. A state change starts a timed fade, and no further change is
 * checked while it runs.
 */
using UnityEngine;

public class SkyController : MonoBehaviour 
{
	public GameObject _day;
	public GameObject _dusk;
	public GameObject _night;

	public float _fadeTime;

	private SkyState skyState;
	private float fadeStartTime;
	private bool fadingIn;

	private Material dayMaterial;
	private Material duskMaterial;
	private Material nightMaterial;

	private int alphaHash;

	const float DuskDistance = 50f;
	const float NightDistance = 105f;

	void Awake()
	{
		alphaHash = Shader.PropertyToID("_Alpha");
	}
	
	void Start () 
	{
		dayMaterial = _day.GetComponent<MeshRenderer>().material;
		duskMaterial = _dusk.GetComponent<MeshRenderer>().material;
		nightMaterial = _night.GetComponent<MeshRenderer>().material;
	}

	void Update()
	{
		// At distance 0 after a run, the alphas snap back to day at once, since UpdateFade has no
		// day branch.
		if (skyState != SkyState.Day && AppModel._currentDistance == 0)
		{
			dayMaterial.SetFloat(alphaHash, 1f);
			duskMaterial.SetFloat(alphaHash, 0);
			nightMaterial.SetFloat(alphaHash, 0);

			fadingIn = false;
		}

		if (fadingIn)
		{
			UpdateFade();
		}
		else
		{
			if (skyState != SkyState.Day && AppModel._currentDistance < DuskDistance)
			{
				UpdateState(SkyState.Day);
			}
			else if (skyState != SkyState.Dusk && AppModel._currentDistance >= DuskDistance && AppModel._currentDistance < NightDistance)
			{
				UpdateState(SkyState.Dusk);
			}
			else if (skyState != SkyState.Night && AppModel._currentDistance >= NightDistance)
			{
				UpdateState(SkyState.Night);
			}
		}
	}

	void UpdateState(SkyState newState)
	{
		skyState = newState;

		fadeStartTime = Time.time;

		fadingIn = true;
	}
	
	void UpdateFade()
	{
		if (skyState == SkyState.Dusk)
		{
			// Mathf.Lerp clamps its factor, so with _fadeTime 2 the day alpha is 0.5 after 1 s and
			// stays 0 from 2 s on.
			dayMaterial.SetFloat(alphaHash, Mathf.Lerp(1f, 0, (Time.time - fadeStartTime)/_fadeTime));
			duskMaterial.SetFloat(alphaHash, Mathf.Lerp(0, 1f, (Time.time - fadeStartTime)/_fadeTime));
		}
		else if (skyState == SkyState.Night)
		{
			duskMaterial.SetFloat(alphaHash, Mathf.Lerp(1f, 0, (Time.time - fadeStartTime)/_fadeTime));
			nightMaterial.SetFloat(alphaHash, Mathf.Lerp(0, 1f, (Time.time - fadeStartTime)/_fadeTime));
		}

		// The fade ends only after a full _fadeTime, so a change into Day still waits that long
		// without altering any alpha.
		if (Time.time > fadeStartTime + _fadeTime)
		{
			fadingIn = false;
		}
	}
}
