// Stand-in for the X_UniTMX plug-in: an object group of a map with its objects.
using System.Collections.Generic;
using System.Xml.Linq;

namespace X_UniTMX
{
	public class MapObjectLayer
	{
		public string Name;
		public List<MapObject> Objects = new List<MapObject>();

		public MapObjectLayer(XElement group)
		{
			Name = (string)group.Attribute("name");
			foreach (XElement obj in group.Elements("object"))
			{
				Objects.Add(new MapObject(obj));
			}
		}
	}
}
