using System.Collections;
using UnityEngine;

/// <summary>
/// A script we can attach to a gameobject in our scene that will spawn our custom debug panel.
/// Theoretically, this script is entirely self-sufficient and the spawning could still work without it but 
/// it's really useful for disabling the panel potentially.
/// 
/// The panel is spawned as a child of this gameobject, so destroying this gameobject
/// would destroy our spawner, which would terminate the instance.
/// </summary>
public class ScriptedDebugPanelInstantiator : MonoBehaviour
{
	private static float loadAtTime = 0.0f;

	private static bool dontShow = false;

	void Start()
	{
		loadAtTime = 0.0f;
		if (!AllowedDevices.CompanyDevice() || dontShow)
		{
			Destroy(gameObject);
		}
		else
		{
			StartCoroutine(Load(2.0f));
		}
	}

	private IEnumerator Load(float delayTime)
	{
		loadAtTime = Time.time + delayTime;
		while (Time.time < loadAtTime)
		{
			yield return null;
		} // wait 2 secs

		GameObject tweakPanelPrefab = (GameObject)Resources.Load("Prefabs/DebugTweakPanel/Scripted/ScriptedDebugPanel", typeof(GameObject));
		if (!tweakPanelPrefab)
		{
			Debug.LogError("ScriptedDebugPanel could not be found. Unity free is untested", gameObject);
			yield break;
		}

		GameObject go = NGUITools.AddChild(gameObject, tweakPanelPrefab);
	}

	public static void LoadInstantly()
	{
		loadAtTime = 0.0f;
	}

	public void DontShow(bool state)
	{
		dontShow = state;

		if (state)
		{
			this.transform.DestroyChildren();
		}
	}
}
