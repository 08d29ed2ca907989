/*
 * Shows the localized happy-hour entry for today, taking the entries from SpecialsManager and
 * localizing again every frame so the text follows a change of day.
 */
using UnityEngine;
using System.Collections.Generic;

public class HappyHourTextSetter : MonoBehaviour
{
	public UILabel happyHourLabel;
	private List<string> hhList;
	private static Dictionary<string, int> hq;
	
	void Start()
	{
		hhList = SpecialsManager.GetAllHappyHours();
		int todayIndex = GetTodayIndex();
		if(todayIndex < hhList.Count)
			happyHourLabel.text = Localization.Localize(hhList[todayIndex]); 
	}
	
	void Update()
	{
		int todayIndex = GetTodayIndex();
		if(todayIndex < hhList.Count)
			happyHourLabel.text = Localization.Localize(hhList[todayIndex]);
	}
	
	private int GetTodayIndex()
	{	
		// Monday maps to 0 and Sunday to 6, so the list needs seven entries; the enum names are
		// English whatever the device culture.
		string currentDay = System.DateTime.Now.DayOfWeek.ToString();
		
		switch (currentDay) 
		{
		case "Monday":
			return 0;
		case "Tuesday":
			return 1;
		case "Wednesday":
			return 2;
		case "Thursday":
			return 3;
		case "Friday":
			return 4;
		case "Saturday":
			return 5;
		case "Sunday":
			return 6;
		}
		
		return 0;
	}
}
