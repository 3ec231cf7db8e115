// Stand-in for the Spine Unity runtime: the asset that holds a skeleton's data (the host builds the data).
namespace Spine.Unity
{
	public class SkeletonDataAsset
	{
		public SkeletonData skeletonData;

		public SkeletonDataAsset(SkeletonData skeletonData)
		{
			this.skeletonData = skeletonData;
		}

		public SkeletonData GetSkeletonData(bool quiet)
		{
			return skeletonData;
		}
	}
}
