// Stand-in for the X_UniTMX plug-in: reads a Tiled map and makes a game object per tile layer, sized like the layer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using ClipperLib;
using UnityEngine;

namespace X_UniTMX
{
	public class Map
	{
		public GameObject MapObject;

		private float pixelsPerUnit;
		private List<TileLayer> tileLayers = new List<TileLayer>();
		private List<MapObjectLayer> objectLayers = new List<MapObjectLayer>();

		/// <summary>
		/// Only the map text, parent, material, sorting order, pixelsPerUnit and onLoaded are used;
		/// the folder, debug, mipmap and clipper arguments are ignored, and no tile meshes are
		/// built.
		/// </summary>
		public Map(TextAsset mapFile, string mapsFolder, GameObject parent, Material material, int sortingOrder, bool debug,
			Action<Map> onLoaded, float pixelsPerUnit, bool generateMipmaps, double clipperArcTolerance, int clipperMiterLimit,
			JoinType clipperJoinType, EndType clipperEndType, float clipperDeltaOffset)
		{
			this.pixelsPerUnit = pixelsPerUnit;
			XElement map = XDocument.Parse(mapFile.text).Root;

			MapObject = new GameObject("Map");
			MapObject.transform.SetParent(parent.transform, false);
			MapObject.transform.localPosition = new Vector3(0f, 0f, 0f);

			float width = Number(map, "width") * Number(map, "tilewidth") / pixelsPerUnit;
			float height = Number(map, "height") * Number(map, "tileheight") / pixelsPerUnit;
			Vector3 center = MapObject.transform.position + new Vector3(width / 2f, -height / 2f, 0f);

			foreach (XElement layer in map.Elements("layer"))
			{
				GameObject layerObject = new GameObject((string)layer.Attribute("name"));
				layerObject.transform.SetParent(MapObject.transform, false);
				MeshRenderer renderer = layerObject.AddComponent<MeshRenderer>();
				renderer.bounds = new Bounds(center, new Vector3(width, height, 0f));
				renderer.sortingOrder = sortingOrder;
				renderer.material = material;
				tileLayers.Add(new TileLayer((string)layer.Attribute("name"), layerObject));
			}

			foreach (XElement group in map.Elements("objectgroup"))
			{
				objectLayers.Add(new MapObjectLayer(group));
			}

			onLoaded(this);
		}

		public TileLayer GetTileLayer(string name)
		{
			return tileLayers.Find(l => l.Name == name);
		}

		public MapObjectLayer GetObjectLayer(string name)
		{
			return objectLayers.Find(l => l.Name == name);
		}

		public Vector3 TiledPositionToWorldPoint(float x, float y, float z)
		{
			return new Vector3(x / pixelsPerUnit, -y / pixelsPerUnit, z);
		}

		// An attribute read as a number; a missing one is 0, as Tiled leaves out zero positions and sizes.
		internal static float Number(XElement element, string attribute)
		{
			XAttribute a = element.Attribute(attribute);
			return a == null ? 0f : float.Parse(a.Value, CultureInfo.InvariantCulture);
		}
	}
}
