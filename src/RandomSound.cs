/*
 * Plays a random clip on an AudioSource added at start, never repeating the previous index, and
 * reports the seconds left on the latest clip.
 */
using UnityEngine;

public class RandomSound : MonoBehaviour {

	public AudioClip[] _clips;

	private int previousIndex = 0;
	private AudioSource audioSource;

	private float timeStarted;
	private float currentLength = 0;

	void Start()
	{
		audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.playOnAwake = false;
	}

	public void Play()
	{
		// With one clip, the reroll loop below would spin forever, because its only index always
		// equals previousIndex.
		if ((_clips.Length) < 2) { 
			throw new System.Exception ("You need at least two clips."); 
		}

		int index = Random.Range(0,_clips.Length); 
		while (index == previousIndex) { 
			index = Random.Range(0,_clips.Length); 
		}
		
		audioSource.clip = _clips[index];
		audioSource.Play();

		timeStarted = Time.time;
		currentLength = _clips[index].length;

		previousIndex = index;
	}

	public float TimeLeft()
	{
		var timeLeft = 0f;
		var timeEnded = timeStarted + currentLength;

		if (Time.time < timeEnded)
		{
			// For example, a 3 s clip started at 10.0 gives 1.5 when Time.time is 11.5.
			timeLeft = timeEnded - Time.time;
		}

		return timeLeft;
	}
}
