// Stand-in for UnityEngine.AssetBundle: the assets of a downloaded bundle (WWW.assetBundle); none can be built here.
using System;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		public Object[] LoadAll(Type type) { return (Object[])Array.CreateInstance(type, 0); }
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
