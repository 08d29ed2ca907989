// Stand-in for UnityEngine.AddComponentMenu: where the editor lists a script (no editor here).
namespace UnityEngine
{
	public sealed class AddComponentMenu : System.Attribute
	{
		public readonly string componentMenu;
		public AddComponentMenu(string menuName) { componentMenu = menuName; }
	}
}
