/*
 * In the editor, and also in edit mode because of ExecuteInEditMode, each listed resolution gets a
 * small box and a "WxH" label drawn at its bottom-right corner, measured from the top-left of the
 * game view. The current screen size is shown in the top-left corner, so the view's size can be
 * compared against the listed resolutions.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class PlaybackWindowSizer : MonoBehaviour
{
    private static KeyValuePair<int, int>[] resolutions = new KeyValuePair<int, int>[] {
        new KeyValuePair<int, int>(320,240),
        new KeyValuePair<int, int>(400,240),
        new KeyValuePair<int, int>(800,480),
        new KeyValuePair<int, int>(854,480),
        new KeyValuePair<int, int>(960,540),
        new KeyValuePair<int, int>(1024,600),
        new KeyValuePair<int, int>(800,600),
        new KeyValuePair<int, int>(1200,800),
        new KeyValuePair<int, int>(1200,800),
        new KeyValuePair<int, int>(1024,768),
        new KeyValuePair<int, int>(960,640)

    };

    private void OnGUI()
    {
        // This returns early on any platform that is not the macOS or Windows editor, so built
        // players draw nothing.
        if (Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
            return;

        var labelStyle = new GUIStyle();
        labelStyle.alignment = TextAnchor.LowerRight;

        foreach (var resolution in resolutions)
        {
            // The label area is 50 by 15 pixels and ends 5 pixels left of the corner. For 800x480
            // it spans x 745 to 795 and y 465 to 480.
            GUILayout.BeginArea(new Rect(resolution.Key - 55, resolution.Value - 15, 50, 15));
            {
                GUILayout.BeginHorizontal();
                {
                    // The flexible space pushes the label to the right edge of its area, which
                    // matches the lower-right alignment.
                    GUILayout.FlexibleSpace();
                    GUILayout.Label(resolution.Key + "x" + resolution.Value, labelStyle, GUILayout.ExpandHeight(true));
                }
                GUILayout.EndHorizontal();
            }
            GUILayout.EndArea();
            // The 5-pixel marker box sits just inside the corner. For a width of 800 it spans x
            // 793 to 798.
            GUI.Box(new Rect(resolution.Key - 7, resolution.Value - 7, 5, 5), string.Empty);
        }

        GUI.Label(new Rect(0, 0, 50, 20), Screen.width + "x" + Screen.height);
    }

}
