// Stand-in for the Spine runtime: a skeleton made from skeleton data, with its alpha and current skin.
namespace Spine
{
	public class Skeleton
	{
		public float a = 1f;
		public Skin Skin;

		private SkeletonData data;

		public Skeleton(SkeletonData data)
		{
			this.data = data;
		}

		public void SetSkin(Skin skin)
		{
			Skin = skin;
		}

		public int FindSlotIndex(string name)
		{
			return data.Slots.IndexOf(name);
		}

		// The placeholder skeleton keeps no bone or slot pose, so there is nothing to reset.
		public void SetBonesToSetupPose()
		{
		}

		public void SetSlotsToSetupPose()
		{
		}

		public void SetToSetupPose()
		{
			SetBonesToSetupPose();
			SetSlotsToSetupPose();
		}
	}
}
