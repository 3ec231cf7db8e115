// Stand-in for the X_UniTMX plug-in: an object of an object group (name, type and bounds in map pixels).
using System.Xml.Linq;
using UnityEngine;

namespace X_UniTMX
{
	public class MapObject
	{
		public string Name;
		public string Type;
		public Rect Bounds;

		public MapObject(XElement obj)
		{
			Name = (string)obj.Attribute("name") ?? "";
			Type = (string)obj.Attribute("type") ?? "";
			Bounds = new Rect(Map.Number(obj, "x"), Map.Number(obj, "y"), Map.Number(obj, "width"), Map.Number(obj, "height"));
		}
	}
}
