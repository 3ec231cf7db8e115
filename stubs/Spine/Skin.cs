// Stand-in for the Spine runtime: a named set of attachments, keyed by slot index and attachment name.
using System.Collections.Generic;

namespace Spine
{
	public class Skin
	{
		public string Name;

		private Dictionary<(int, string), Attachment> attachments = new Dictionary<(int, string), Attachment>();

		public Skin(string name)
		{
			Name = name;
		}

		public void AddAttachment(int slotIndex, string name, Attachment attachment)
		{
			attachments[(slotIndex, name)] = attachment;
		}

		public Attachment GetAttachment(int slotIndex, string name)
		{
			Attachment attachment;
			attachments.TryGetValue((slotIndex, name), out attachment);
			return attachment;
		}
	}
}
