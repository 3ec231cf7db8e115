// Stand-in for the Spine Unity runtime: the component that holds a skeleton and plays its animations.
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;
		public Skeleton skeleton;
		public AnimationState state;

		public string AnimationName
		{
			get
			{
				return state.GetCurrent(0);
			}
			set
			{
				if (value == null)
				{
					state.ClearTrack(0);
				}
				else
				{
					state.SetAnimation(0, value, true);
				}
			}
		}

		private void Awake()
		{
			skeleton = new Skeleton(skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(false) : new SkeletonData());
			state = new AnimationState();
		}
	}
}
