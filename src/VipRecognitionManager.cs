using UnityEngine;

/// <summary>
/// Provides access to the current state of VIP Player status
/// </summary>
public class VipRecognitionManager
{
	
	#region Public: Interface
	
	/// <summary>
	/// Returns true if the player's total purchases exceed 90.
	/// </summary>
	/// <value><c>true</c> if whale; otherwise, <c>false</c>.</value>
	public static bool PlayerIsWhale
	{
		get
		{
			return App.Player.TotalPurchase > 90f;
		}
	}
	
	#endregion
}
