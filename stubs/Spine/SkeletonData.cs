// Stand-in for the Spine runtime: the data of a skeleton, here its slot names and its skins (built by the host).
using System.Collections.Generic;

namespace Spine
{
	public class SkeletonData
	{
		public List<string> Slots;
		public List<Skin> Skins = new List<Skin>();

		public SkeletonData(params string[] slots)
		{
			Slots = new List<string>(slots);
		}

		public Skin FindSkin(string name)
		{
			return Skins.Find(s => s.Name == name);
		}
	}
}
