// Stand-in for Unity's Animator: parameters by hash, and clips that the host configures as the animator controller asset.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// One clip of a controller: started by a trigger (optionally only while a bool parameter has a value) or on enable;
	// when it ends the animator enters its state and sends its event message, if any, to its game object.
	public class AnimationClip
	{
		public string trigger, boolName, state, eventName;
		public bool boolValue, onEnable;
		public float length;
	}

	public class AnimatorController
	{
		public readonly List<AnimationClip> clips = new List<AnimationClip>();
	}

	public struct AnimatorStateInfo
	{
		internal string state;

		public bool IsName(string name)
		{
			return state == name;
		}
	}

	public class Animator : Behaviour
	{
		private static readonly Dictionary<int, string> names = new Dictionary<int, string>();
		public AnimatorController controller = new AnimatorController();
		private Dictionary<string, float> parameters = new Dictionary<string, float>();
		private AnimationClip playing;
		private float playStart;
		public string state = "";
		public string lastTrigger;

		public static int StringToHash(string name)
		{
			int hash = 0;
			foreach (char c in name) hash = hash * 31 + c;
			names[hash] = name;
			return hash;
		}

		internal override void OnClone()
		{
			parameters = new Dictionary<string, float>(parameters);
			playing = null;
		}

		private void OnEnable()
		{
			Play(controller.clips.FirstOrDefault(c => c.onEnable));
		}

		public void SetTrigger(int id)
		{
			lastTrigger = names[id];
			Play(controller.clips.FirstOrDefault(c => c.trigger == lastTrigger && (c.boolName == null || GetBool(c.boolName) == c.boolValue)));
		}

		public void SetBool(int id, bool value)
		{
			parameters[names[id]] = value ? 1 : 0;
		}

		public bool GetBool(string name)
		{
			return parameters.TryGetValue(name, out var value) && value != 0;
		}

		public void SetFloat(int id, float value)
		{
			parameters[names[id]] = value;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { state = state };
		}

		private void Play(AnimationClip clip)
		{
			if (clip == null) return;
			playing = clip;
			playStart = Time.time;
		}

		internal void Tick()
		{
			if (playing == null || Time.time - playStart < playing.length - 0.0001f) return;
			var clip = playing;
			playing = null;
			state = clip.state ?? state;
			if (clip.eventName != null) gameObject.SendMessage(clip.eventName, SendMessageOptions.DontRequireReceiver);
		}
	}
}
