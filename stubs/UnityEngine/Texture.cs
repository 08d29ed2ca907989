// Stand-in for UnityEngine.Texture: an image asset of some size (nothing is drawn).
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get { return 0; } }
		public virtual int height { get { return 0; } }
	}
}
