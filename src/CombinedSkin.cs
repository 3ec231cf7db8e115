/*
 * Builds a Spine skin that combines the arm and leg attachments for the current level, then
 * applies it. ExecuteInEditMode makes Start run in the editor as well.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

[ExecuteInEditMode]
public class CombinedSkin : MonoBehaviour
{
	public SkeletonDataAsset _dataAsset;
	public int _level;

	private SkeletonAnimation skeletonAnimation;
	private Skeleton skeleton;
	private SkeletonData data;

	private void Start() 
	{
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		skeleton = skeletonAnimation.skeleton;

		data = _dataAsset.GetSkeletonData(false);
		_level = AppModel._data._currentLevel;

		CombineSkins();
	}
		
	public void CombineSkins() 
	{
		// Data is only set in Start, so calling this earlier does nothing.
		if (data == null) return;

		// Skin names count from zero, so level 1 reads arms_0 and legs_0.
		Skin[] skins = { data.FindSkin("arms_" + (_level - 1)), data.FindSkin("legs_" + (_level - 1)) };
		string[] slots = { "upper_arm", "lower_arm", "hand", "bottom", "hip_clear", "upper_leg", "knee_clear", "lower_leg" };
		Skin newSkin = new Skin("CombinedSkin");

		foreach (var skin in skins)
		{
			foreach (var slot in slots)
			{
				int i = skeleton.FindSlotIndex(slot);
				// Each attachment is looked up under the same name as its slot. Slots without one
				// are left out of the combined skin.
				var a = skin.GetAttachment(i, slot);
				if (a != null)
				{
					newSkin.AddAttachment(i, slot, a);
				}
			}
		}

		skeleton.SetSkin(newSkin);
		skeleton.SetSlotsToSetupPose();
	}
}
