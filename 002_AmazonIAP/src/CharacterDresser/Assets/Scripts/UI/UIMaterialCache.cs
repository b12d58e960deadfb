/*
 * Loads materials from Resources, trying the "_GC/" prefixed path before the plain one, and caches
 * an instantiated copy per path in one static dictionary.
 */
namespace Priralin
{
	using System.Collections.Generic;
	using UnityEngine;

	public class UIMaterialCache
	{
		static private Dictionary<string, Material> cachedMaterials = new Dictionary<string, Material>();

		public static Material Get(string materialPath)
		{
			// A cached material that was destroyed compares equal to null, so it is loaded again;
			// failed loads are not cached and retry on each call.
			if (UIMaterialCache.cachedMaterials.ContainsKey(materialPath) &&
				UIMaterialCache.cachedMaterials[materialPath] != null)
			{
				return UIMaterialCache.cachedMaterials[materialPath];
			}


			Material material = null;
			Object materialObj = Resources.Load("_GC/" + materialPath);

			if (materialObj == null)
			{
				materialObj = Resources.Load(materialPath);
			}


			if (materialObj != null)
			{
				material = Object.Instantiate(materialObj) as Material;
			}


			if (material != null)
			{
				UIMaterialCache.cachedMaterials[materialPath] = material;
				return material;
			}

			Debug.LogError("Unable to load material " + materialPath);
			return null;
		}
	}
}
