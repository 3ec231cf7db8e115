// Stand-in for the Spine runtime: an attachment (what a slot shows), known here by its name only.
namespace Spine
{
	public class Attachment
	{
		public string Name;

		public Attachment(string name)
		{
			Name = name;
		}
	}
}
