/*
 * Serializable set of string fields, one per tracked analytics event such as launch, signup,
 * level-ups and revenue, each empty until set in serialized data.
 */
using System;

using UnityEngine;

[Serializable]
public class AdjustProductConfig
{
	public string app_launched = String.Empty;
	public string signup = String.Empty;
	public string game_initiated = String.Empty;
	public string purchase_intent = String.Empty;
	public string level_up_2 = String.Empty;
	public string level_up_3 = String.Empty;
	public string level_up_5 = String.Empty;
	public string level_up_10 = String.Empty;
	public string buy_button = String.Empty;
	public string level_up = String.Empty;
	public string revenue = String.Empty;
}
