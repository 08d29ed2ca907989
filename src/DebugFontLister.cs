/*
 * Draws an on-screen box that lists every loaded UIFont with a count and marks the dynamic ones;
 * the text is rebuilt on each OnGUI call.
 */
using UnityEngine;

// this script will print the list of fonts left over in the resources folder and not in the filesystem.
// This can happen when these assets are left over from old commits and brought down by other developers
// since they are still in the repository.

public class DebugFontLister : MonoBehaviour
{
	
	void OnGUI()
	{
		// FindObjectsOfTypeAll also returns font assets that no object in the scene references.
		Object[] fonts = Resources.FindObjectsOfTypeAll(typeof(UIFont));
		string local = "UIFonts (" + fonts.Length + ")\n";
		foreach (UIFont font in fonts)
		{
			local += font.name + " " + (font.isDynamic ? "(*DYNAMIC)" : string.Empty) + "\n";
		}
		
		GUILayout.Box("UIFonts:\n " + local);
	}
	
}
