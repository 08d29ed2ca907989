// Stand-in for UnityEngine.Renderer: keeps its materials; as in Unity, reading materials gives this
// renderer its own copies of the shared ones.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] shared = new Material[0];
		bool own;
		public bool enabled = true;
		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set { shared = new[] { value }; own = false; }
		}
		public Material[] materials
		{
			get
			{
				if (!own) { shared = Array.ConvertAll(shared, m => m != null ? Instantiate(m) : null); own = true; }
				return (Material[])shared.Clone();
			}
		}
	}
}
