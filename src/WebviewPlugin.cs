/*
 * Opens a URL through the singleton of an Android Java plugin. It logs and returns when the URL is
 * null or the platform is not Android.
 */
using UnityEngine;

public class WebviewPlugin : MonoBehaviour
{

	static private AndroidJavaObject webviewPlugin;
	
    public static void OpenWebview( string url )
    {
        // Only null is rejected; an empty string is still passed to the plugin.
        if (url == null)
        {
            Debug.Log("URL was null, can't open that.");
            return;
        }
		if( Application.platform == RuntimePlatform.Android ) {
			// The using block disposes the Java class handle after the call.
			using( AndroidJavaClass activityPluginClass = new AndroidJavaClass( "com.pririto.plugins.webview.WebviewPlugin" ) ) 
	       	{	
		   		using( AndroidJavaObject pluginInstance = activityPluginClass.CallStatic<AndroidJavaObject>( "instance" ) )
		       		pluginInstance.Call( "openWebview", url );
	       	}
		}else{
			Debug.Log("WebviewPlugin not implemented on your platform");
		}
    }
}
