/*
 * Show returns early off Android; on Android its body is empty.
 */
using UnityEngine;
using Prime31;

public class GooglePlusOnePlugin
{
	public static void Show( string plusUrl )
	{
		if( Application.platform != RuntimePlatform.Android )
			return;
	}
}
