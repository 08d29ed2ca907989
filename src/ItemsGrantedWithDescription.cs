/*
 * Shows a reward popup listing the credits, keys, eggs, power-ups and clubs granted to the player.
 * The static Show and ShowDecimal fetch the one window through ConnectionlessPopupManager and call
 * DoShow. DoShow fills the labels through property setters, which hide a group whose amount is
 * zero and pack a positive one into the next free slot of GroupPositions. DisplayWindow then adds
 * the credits and keys as deductions and queues the window, and CollectButtonPressed removes those
 * same amounts and posts a stats update, so the two calls pair up for each showing.
 */
using UnityEngine;

public class ItemsGrantedWithDescription : MonoBehaviour
{
	/// <summary>
	/// Slot positions in the fixed group order credits, keys, eggs, power-ups, clubs. Clubs can
	/// land at index 4, so five entries are needed when every group is positive.
	/// </summary>
	[SerializeField] private Vector3[] GroupPositions;
	
	[SerializeField] private UILabel _TitleLabel;
	[SerializeField] private UILabel _DetailsLabel;
	[SerializeField] private UILabel _CreditsLabel;
	[SerializeField] private UILabel _KeysLabel;
	[SerializeField] private UILabel _EggsLabel;
	[SerializeField] private UILabel _PowerupsLabel;
	[SerializeField] private UILabel _ClubsLabel;
	
	[SerializeField] private GameObject _VipNotification;
	[SerializeField] private GameObject _FreeEggNotification;
	
	private decimal _CreditsAmount;
	private int _KeysAmount;
	private int _EggsAmount;
	private int _PowerupsAmount;
	private int _ClubsAmount;
	
	#region Static Accessors
	private static ItemsGrantedWithDescription _Instance = null;
	
	/// <summary>
	/// Lazily cached, so GetWindow is called only while no instance has been stored.
	/// </summary>
	private static ItemsGrantedWithDescription Instance {
		get {
			if (null == _Instance) {
				_Instance = ConnectionlessPopupManager.GetWindow<ItemsGrantedWithDescription>();
			}
			return _Instance;
		}
	}
	
	#endregion
	
	#region Private Accessors
	
	private GameObject Window {
		get {
			return this.gameObject;
		}
	}
	
	/// <summary>
	/// Each setter hides the label's parent group for zero or negative amounts. A positive credits
	/// group always takes slot 0, since nothing comes before it.
	/// </summary>
	private decimal CreditsAmount {
		get {return _CreditsAmount;}
		set {
			_CreditsAmount = value;
			if (_CreditsAmount <= 0) {
				NGUITools.SetActive(_CreditsLabel.transform.parent.gameObject, false);
			}
			else {
				NGUITools.SetActive(_CreditsLabel.transform.parent.gameObject, true);
				_CreditsLabel.text = _CreditsAmount.ToString(Game.numberFormat);
				_CreditsLabel.transform.parent.localPosition = GroupPositions[0];
			}
		}
	}
	
	private int KeysAmount {
		get {return _KeysAmount;}
		set {
			_KeysAmount = value;
			if (_KeysAmount <= 0) {
				NGUITools.SetActive(_KeysLabel.transform.parent.gameObject, false);				
			}
			else {
				NGUITools.SetActive(_KeysLabel.transform.parent.gameObject, true);
				_KeysLabel.text = _KeysAmount.ToString();
				_KeysLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(1)];
			}
		}
	}
	private int EggsAmount {
		get {return _EggsAmount;}
		set {
			_EggsAmount = value;
			if (_EggsAmount <= 0) {
				NGUITools.SetActive(_EggsLabel.transform.parent.gameObject, false);
			}
			else {
				NGUITools.SetActive(_EggsLabel.transform.parent.gameObject, true);
				_EggsLabel.text = _EggsAmount.ToString();
				_EggsLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(2)];
			}
		}
	}
	private int PowerupsAmount {
		get {return _PowerupsAmount;}
		set {
			_PowerupsAmount = value;
			if (_PowerupsAmount <= 0) {
				NGUITools.SetActive(_PowerupsLabel.transform.parent.gameObject, false);
			}
			else {
				NGUITools.SetActive(_PowerupsLabel.transform.parent.gameObject, true);
				_PowerupsLabel.text = _PowerupsAmount.ToString();
				_PowerupsLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(3)];
			}
		}
	}
	
	private int ClubsAmount {
		get {return _ClubsAmount;}
		set {
			_ClubsAmount = value;
			if (_ClubsAmount <= 0) {
				NGUITools.SetActive(_ClubsLabel.transform.parent.gameObject, false);
			}
			else {
				NGUITools.SetActive(_ClubsLabel.transform.parent.gameObject, true);
				_ClubsLabel.text = _ClubsAmount.ToString();
				_ClubsLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(4)];
			}
		}
	}
	#endregion
	
	#region Static Method Calls
	
	public static void Show(
		string title = "YOU HAVE EARNED",
		int creditsAmt = 0,
		int keysAmt = 0,
		int eggsAmt = 0,
		int powerupsAmt = 0,
		int clubsAmt = 0,
		bool vipApplied = false,
	    bool freeEgg = false,
		string details = "")
	{
		// Int credits are widened to decimal so that both entry points share DoShow.
		Instance.DoShow(title, (decimal)creditsAmt, keysAmt, eggsAmt, powerupsAmt, clubsAmt, vipApplied, freeEgg, details);
	}
	
	public static void ShowDecimal(
		string title = "YOU HAVE EARNED",
		decimal creditsAmtDec = 0,
		int keysAmt = 0,
		int eggsAmt = 0,
		int powerupsAmt = 0,
		int clubsAmt = 0,
		bool vipApplied = false,
	    bool freeEgg = false,
		string details = "")
	{
		Instance.DoShow(title, creditsAmtDec, keysAmt, eggsAmt, powerupsAmt, clubsAmt, vipApplied, freeEgg, details);
	}

	#endregion
	#region Method Calls
	
	private void DoShow(
		string title = "YOU HAVE EARNED",
		decimal creditsAmt = 0,
		int keysAmt = 0,
		int eggsAmt = 0,
		int powerupsAmt = 0,
		int clubsAmt = 0,
		bool vipApplied = false,
	    bool freeEgg = false,
		string details = "")
	{
		_TitleLabel.text = title;
		_DetailsLabel.text = details;
		// Order matters here. Each setter's GetFirstUnoccupiedIndex reads the amounts of the
		// groups before it, so credits must be set before keys, keys before eggs, and so on.
		// Otherwise a group would read values left over from the previous showing.
		CreditsAmount = creditsAmt;
		KeysAmount = keysAmt;
		EggsAmount = eggsAmt;
		PowerupsAmount = powerupsAmt;
		ClubsAmount = clubsAmt;
		
		// The VIP and free-egg notes show only when their flag is set and the matching amount is
		// positive.
		NGUITools.SetActive(_VipNotification, vipApplied && CreditsAmount > 0);
		NGUITools.SetActive(_FreeEggNotification, freeEgg && EggsAmount > 0);
		
		DisplayWindow();
	}
	
	/// <summary>
	/// Counts the groups before defaultIndex that hold a positive amount. Example: with credits 0,
	/// keys 3 and eggs 2, keys get index 0 and eggs get index 1, because only keys are counted.
	/// </summary>
	private int GetFirstUnoccupiedIndex(int defaultIndex)
	{
		int index = 0;
		
		if (CreditsAmount > 0 && 0 < defaultIndex)
		{
			index++;
		}
		if (KeysAmount > 0 && 1 < defaultIndex)
		{
			index++;
		}
		if (EggsAmount > 0 && 2 < defaultIndex)
		{
			index++;
		}
		if (PowerupsAmount > 0 && 3 < defaultIndex)
		{
			index++;
		}
		return index;
	}
	
	public void CollectButtonPressed()
	{
		PlayerStatsUIDeductibles.RemoveCreditsDeduction(CreditsAmount);
		PlayerStatsUIDeductibles.RemoveKeysDeduction(KeysAmount);
		
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}
	
	public void DisplayWindow()
	{
		PlayerStatsUIDeductibles.AddCreditsDeduction(CreditsAmount);
		PlayerStatsUIDeductibles.AddKeysDeduction(KeysAmount);
		
		AbstractWindowsManager.Instance.AddToQueue(Window, 120);
	}
	#endregion
}
