// Stand-in for the X_UniTMX plug-in: a tile layer of a map and the game object made for it.
using UnityEngine;

namespace X_UniTMX
{
	public class TileLayer
	{
		public string Name;
		public GameObject LayerGameObject;

		public TileLayer(string name, GameObject layerGameObject)
		{
			Name = name;
			LayerGameObject = layerGameObject;
		}
	}
}
