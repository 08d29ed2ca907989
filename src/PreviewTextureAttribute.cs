/*
 * Per-field state for a texture preview drawer: a pending download, the cached texture, the last
 * drawn rect and an expiry in 100-nanosecond ticks.
 */
using UnityEngine;

public class PreviewTextureAttribute : PropertyAttribute {
	public WWW www;
	public Texture2D cached;
	public Rect lastPosition = new Rect (0, 0, 0, 0);
	public long expire = 6000000000L; // default 10 minutes

	public PreviewTextureAttribute ()
	{		
	}

	public PreviewTextureAttribute (int expire)
	{
		// The long constants keep the product a long, so 60 gives 600,000,000 ticks, one minute.
		this.expire = expire * 1000L * 10000; // sec to millisec to 100nanosec
	}
}
