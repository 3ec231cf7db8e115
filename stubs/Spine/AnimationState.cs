// Stand-in for the Spine runtime: which animation plays on each track, and what is queued after it.
// Animation lengths are unknown here, so a playing animation never ends and queued ones stay queued.
using System.Collections.Generic;

namespace Spine
{
	public class AnimationState
	{
		private Dictionary<int, string> current = new Dictionary<int, string>();
		private Dictionary<int, List<string>> queued = new Dictionary<int, List<string>>();

		public void SetAnimation(int trackIndex, string name, bool loop)
		{
			current[trackIndex] = name;
			queued.Remove(trackIndex);
		}

		public void AddAnimation(int trackIndex, string name, bool loop, float delay)
		{
			if (!current.ContainsKey(trackIndex))
			{
				current[trackIndex] = name;
				return;
			}
			if (!queued.ContainsKey(trackIndex))
			{
				queued[trackIndex] = new List<string>();
			}
			queued[trackIndex].Add(name);
		}

		public void ClearTrack(int trackIndex)
		{
			current.Remove(trackIndex);
			queued.Remove(trackIndex);
		}

		// The name of the animation playing on the track, or null.
		public string GetCurrent(int trackIndex)
		{
			string name;
			current.TryGetValue(trackIndex, out name);
			return name;
		}
	}
}
