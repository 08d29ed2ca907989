/*
 * Shows the interface objects for one game mode and hides the other two groups, or hides all
 * three. Each group is an inspector array, and each toggle walks one array through
 * NGUITools.SetActive.
 */
using UnityEngine;

public class GameTypeManager : MonoSingleton<GameTypeManager>
{
	public GameObject[] SoloGameObjectGroup;
	public GameObject[] DuelsGameObjectGroup;
	public GameObject[] ClassicGameObjectGroup;
	
	public void initBasedOnGameType(Solitaire.GameType type)
	{
		// The other groups are switched off before the chosen one is switched on, so an object
		// listed in several groups ends up active when any of them is chosen.
		if (type == Solitaire.GameType.SOLO)
		{
			ToggleDuelsGroup(false);
			ToggleClassicGroup(false);
			ToggleSoloGroup(true);
		}
		else if (type == Solitaire.GameType.DUELS)
		{
			ToggleSoloGroup(false);
			ToggleClassicGroup(false);
			ToggleDuelsGroup(true);
		}
		else
		{
			// Any type other than SOLO or DUELS shows the Classic group.
			ToggleSoloGroup(false);
			ToggleDuelsGroup(false);
			ToggleClassicGroup(true);
		}
	}
	
	public void DisableAllGameTypeUI()
	{
		ToggleSoloGroup(false);
		ToggleDuelsGroup(false);
		ToggleClassicGroup(false);
	}
	
	private void ToggleSoloGroup(bool state)
	{
		for (int i = 0; i < SoloGameObjectGroup.Length; i++)
		{
			NGUITools.SetActive(SoloGameObjectGroup[i].gameObject, state);
		}
	}
	
	private void ToggleDuelsGroup(bool state)
	{
		for (int i = 0; i < DuelsGameObjectGroup.Length; i++)
		{
			NGUITools.SetActive(DuelsGameObjectGroup[i].gameObject, state);
		}
	}
	
	private void ToggleClassicGroup(bool state)
	{
		for (int i = 0; i < ClassicGameObjectGroup.Length; i++)
		{
			NGUITools.SetActive(ClassicGameObjectGroup[i].gameObject, state);
		}
	}
}
