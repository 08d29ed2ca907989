/*
 * Hides the inherited label object and disables table sorting on Start.
 */
using UnityEngine;

public class ScriptedFloatingHud : DebugInfoPanel
{
	public UILabel windowTitle;

	private void Start()
	{
		NGUITools.SetActive(label.gameObject, false);
		
		table.sorted = false;
	}

	private void Update()
	{

	}
}
