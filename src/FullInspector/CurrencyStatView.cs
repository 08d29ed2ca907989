/*
 * Shows one currency amount from the player, its icon, a background trough and a store button, and
 * keeps them matched to the current landscape or portrait layout. Awake sizes the trough, applies
 * the currency and, only in play mode, subscribes to stat notifications and layout-change events.
 * It then refreshes the label, positions the button and scales the trough. Stat notifications
 * route through UpdatePlayerStats into RefreshLabel unless holdDisplayValue is set. In the editor
 * outside play mode, RefreshLabel does nothing and UpdateCurrency writes placeholder text instead.
 * OnDestroy removes the layout listener that Awake added.
 */
using UnityEngine;
using FullInspector;
using System;

namespace FullInspector
{
	/// <summary>
	/// Attribute for fields and properties that only stores the text it is given in Tooltip.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class TooltipAttribute : Attribute
	{
		public string Tooltip;

		public TooltipAttribute(string tooltip)
		{
			Tooltip = tooltip;
		}
	}
}

[ExecuteInEditMode]
public class CurrencyStatView : MonoBehaviour
{
	/// <summary>
	/// Space reserved to the left of the label for the store button: the smaller value when
	/// moreIsPlus is set, the larger one otherwise. UpdateMoreButton uses it when it shows the
	/// button.
	/// </summary>
	private float MORE_BUTTON_WIDTH
	{
		get
		{ 
			if(moreIsPlus)
			{
				return 45;
			}

			return 108; 
		}
	}
	
	[System.Serializable]
	public class UISetup
	{
		public ButtonOpenStore moreButton;
		public UISprite trough;
		public TickUpLabel tickLabel;
		public UILabel label;
		
		public VariableGameBasedSprite currencySprite;
		public GameObject currencyGlow;
	}
	
	[System.Serializable]
	public class UISavedLayoutSetUp
	{
		public Layout LandscapeLayout = new Layout();
		public Layout PortraitLayout = new Layout();
	}
	
	[System.Serializable]
	public class Layout
	{
		public Vector3 Position = Vector3.zero;
		public Vector3 Rotation = Vector3.zero;
		public Vector3 Scale = Vector3.one;
	}
	
	/// <summary>
	/// Currency shown by this view. Update compares it with lastCurrency on every frame, so a
	/// change made in the inspector or by other code takes effect without any extra call.
	/// </summary>
	public VariableGameBasedSprite.VariableSpriteType currency;
	private VariableGameBasedSprite.VariableSpriteType lastCurrency;
	
	/// <summary>
	/// When set and a UISavedLayoutsManager exists, UpdateMoreButton places the button from
	/// moreButtonSetup for the current orientation.
	/// </summary>
	public bool usingMoreButtonUISavedLayout = false;
	
	[UnityEngine.SerializeField] private UISavedLayoutSetUp moreButtonSetup;
	
	/// <summary>
	/// While true, OnEnable and stat notifications leave the label unchanged.
	/// </summary>
	private bool holdDisplayValue = false;
	
	[UnityEngine.SerializeField] private bool moreIsPlus = false;
	
	[UnityEngine.SerializeField] private UISetup UI;
	
	[UnityEngine.SerializeField] private float width = 100.0f;
	/// <summary>
	/// portraitWidth and portraitHeight replace width and height for the trough scale only when a
	/// layout manager exists and the layout is not landscape.
	/// </summary>
	[UnityEngine.SerializeField] private float portraitWidth = 100.0f;
	[UnityEngine.SerializeField] private float height = 49.0f;
	[UnityEngine.SerializeField] private float portraitHeight = 49.0f;
	
	#region AWAKE START UPDATE
	public bool showMoreButton = true;

	/// <summary>
	/// Seconds left in the label's current count animation, or 0 when none is running.
	/// </summary>
	public float GetTickTimeLeft()
	{
		return UI.tickLabel.GetCountUpTimeLeft();
	}

	public void DisableCurrencyGlow()
	{
		if(UI.currencyGlow != null)
		{
			UI.currencyGlow.SetActive(false);
		}
	}
	
	// -----------------------------------------------------------
	//  Internal start
	// -----------------------------------------------------------
	private void Awake()
	{
		// Update the initial display
		UI.trough.transform.localScale = new Vector3(width, height, 1);
		// UpdateCurrency runs before the play-mode check, so the icon and the preview text also
		// update in edit mode under ExecuteInEditMode.
		UpdateCurrency();
		
		if(UnityEngine.Application.isPlaying)
		{
			// The notification names match the handler methods UpdatePlayerStats and
			// OnServerDataReceived below.
			NotificationCenter.DefaultCenter.AddObserver(this, "UpdatePlayerStats");
			NotificationCenter.DefaultCenter.AddObserver(this, "OnServerDataReceived");
			
			this.AddEventListener("RaiseOnLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged);
		}

		// Instant sets the starting amount without animating. Later updates use TickUpOnly.
		RefreshLabel(TickUpLabel.TickOptions.Instant);

		UpdateMoreButton();
		
		UpdateTrough();
	}

	private void OnEnable()
	{
		// Re-reading the amount on enable catches changes made while the view was inactive. It is
		// skipped while the value is held.
		if( !holdDisplayValue )
		{
			RefreshLabel(TickUpLabel.TickOptions.Instant);
		}
	}
	
	private void Update()
	{
		if(currency != lastCurrency)
		{
			UpdateCurrency();
		}
	}
	#endregion
	
	#region VIEW
	private void UpdateCurrency()
	{
		UI.currencySprite.ChangeSprite(currency);
		lastCurrency = currency;
		UI.tickLabel.useMetricDisplay = false;

		
		
		// Preview text is written only in the editor outside play mode, because RefreshLabel
		// returns early there.
		if(UnityEngine.Application.isEditor && !UnityEngine.Application.isPlaying)
		{
			UpdateLabelPreview();
		}
	}
	#endregion
	
	#region can be called externally
	/// <summary>
	/// Only sets the flag. Compare HoldDisplayValue, which also refreshes the label when the hold
	/// is released.
	/// </summary>
	public void SetHoldDisplayValue(bool held)
	{
		holdDisplayValue = held;
	}
	
	public void HoldDisplayValue(bool held)
	{
		holdDisplayValue = held;
		
		if(!held)
		{
			// Releasing the hold refreshes the label straight away, so it ticks up to any amount
			// that arrived while it was held.
			UpdatePlayerStats(null);
		}
	}
	#endregion
	
	#region update label / refresh
	void OnServerDataReceived(Notification notification)
	{
		UpdatePlayerStats(notification);
	}
	
	void UpdatePlayerStats(Notification notification)
	{
		if(!holdDisplayValue)
		{
			RefreshLabel(TickUpLabel.TickOptions.TickUpOnly);
		}
	}
	
	private void RefreshLabel(TickUpLabel.TickOptions tickOptions)
	{
		if( !UnityEngine.Application.isPlaying )
		{
			return;
		}
		
		// Don't display this stat view if the user doesn't have a purchase method for it
		bool showingAtLeastOnePurchase = false;
		// The loop does not stop at the first match, but the flag only ever goes from false to
		// true, so the result is the same.
		foreach( Consumable consumable in App.StoreConfig.availablePurchases )
		{
			if( currency == VariableGameBasedSprite.ConvertConsumableToSpriteType(consumable) )
			{
				showingAtLeastOnePurchase = true;
			}
		}
		// The whole view is hidden when no available purchase maps to this currency. The label
		// value below is still updated.
		NGUITools.SetActive(gameObject, showingAtLeastOnePurchase );
		
		// Display the appropriate text for the currency in question
		Player player = App.Player;
		switch( currency )
		{
			// Credits use the game's number format. Eggs, keys and powerups use "n0", which groups
			// thousands and shows no decimals.
			default:
				UnityEngine.Debug.LogError("currency not implmented for display: " + currency.ToString());
				break;
			case VariableGameBasedSprite.VariableSpriteType.credits:
				UI.tickLabel.TickTo(player.credits, Game.numberFormat, tickOptions);
				break;
			case VariableGameBasedSprite.VariableSpriteType.eggs:
				UI.tickLabel.TickTo(player.Properties.Eggs.Count, "n0", tickOptions);
				break;
			case VariableGameBasedSprite.VariableSpriteType.keys:
				UI.tickLabel.TickTo(player.Properties.keys, "n0", tickOptions);
				break;
			case VariableGameBasedSprite.VariableSpriteType.powerups:
				UI.tickLabel.TickTo(player.Properties.GetPowerupTotalQuantity(), "n0", tickOptions);
				break;
		}
	}
	#endregion
	
	#region pun to NGUI issue
	private void UpdateTrough()
	{
		// Sets the landscape size first, so the trough keeps that size when no layout manager
		// exists.
		UI.trough.transform.localScale = new Vector3(width, height, 1);
		if(UISavedLayoutsManager.Instance)
		{
			if(UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Landscape)
			{
				UI.trough.transform.localScale = new Vector3(width, height, 1);
			}
			else
			{
				UI.trough.transform.localScale = new Vector3(portraitWidth, portraitHeight, 1);
			}
		}
	}
	#endregion
	
	private void UpdateMoreButton()
	{
		// A missing button is only an error when the button is supposed to be shown.
		if(UI.moreButton == null  && !showMoreButton)
		{
			return;
		}
		
		// Label offset from the right edge: 8 when the button is hidden, or 8 plus
		// MORE_BUTTON_WIDTH when it is shown, e.g. -(8 + 45) = -53 with moreIsPlus set.
		float showLabelOffset = 8.0f;
		
		if(UI.moreButton == null )
		{
			UnityEngine.Debug.LogError("UI.moreButton is null");
			return;
		}
		if(UI.moreButton.button == null )
		{
			UnityEngine.Debug.LogError("UI.moreButton.button is null");
			return;
		}

		UI.moreButton.button.tweenTarget.transform.localScale = new Vector3(UI.moreButton.button.tweenTarget.transform.localScale.x, height, 1);
		// The label moves only when the button's active state changes, so repeated calls such as
		// on every layout change do not keep shifting it.
		if(!showMoreButton && UI.moreButton.gameObject.activeSelf)
		{	
			NGUITools.SetActive(UI.moreButton.gameObject, false);
			UI.label.transform.localPosition = new Vector3(- showLabelOffset,  UI.label.transform.localPosition.y, 1);
			UI.label.panel.Refresh();
		}
		else if(showMoreButton && !UI.moreButton.gameObject.activeSelf)
		{
			NGUITools.SetActive(UI.moreButton.gameObject, true);
			UI.label.transform.localPosition = new Vector3(- (showLabelOffset + MORE_BUTTON_WIDTH),  UI.label.transform.localPosition.y, 1);
			UI.label.panel.Refresh();
		}
		
		// This branch may set the button's active state again and overrides its transform with the
		// saved layout for the current orientation.
		if(usingMoreButtonUISavedLayout && UISavedLayoutsManager.Instance)
		{
			NGUITools.SetActive(UI.moreButton.gameObject, showMoreButton);
			if(UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Landscape)
			{	
				UI.moreButton.transform.localPosition = moreButtonSetup.LandscapeLayout.Position;
				UI.moreButton.transform.localRotation = Quaternion.Euler(moreButtonSetup.LandscapeLayout.Rotation);
				UI.moreButton.transform.localScale = moreButtonSetup.LandscapeLayout.Scale;
			}
			else
			{
				UI.moreButton.transform.localPosition = moreButtonSetup.PortraitLayout.Position;
				UI.moreButton.transform.localRotation = Quaternion.Euler(moreButtonSetup.PortraitLayout.Rotation);
				UI.moreButton.transform.localScale = moreButtonSetup.PortraitLayout.Scale;
			}
		}
	}
	
	/// <summary>
	/// Placeholder text for edit mode. Credits get a long formatted sample, the other currencies
	/// "00", and any other currency "0".
	/// </summary>
	private void UpdateLabelPreview()
	{
		string labelText = "0";
		
		switch(currency)
		{
			case VariableGameBasedSprite.VariableSpriteType.credits:
				{
					labelText = "0,000,000.00";
				}
				break;
			case VariableGameBasedSprite.VariableSpriteType.keys:
			case VariableGameBasedSprite.VariableSpriteType.eggs:
			case VariableGameBasedSprite.VariableSpriteType.powerups:
			{
				labelText = "00";
				break;
			}
		}
		
		UI.label.text = labelText;
	}
	
	/// <summary>
	/// A layout change can switch between landscape and portrait, so both the trough size and the
	/// button placement are applied again.
	/// </summary>
	private void HandleOnLayoutChanged(Com.QuanoVan.Util.Events.GalviliaEvents.IEventObject obj)
	{
        UpdateTrough();
        UpdateMoreButton();
	}

	void OnDestroy()
	{
		// The listener is removed under the same play-mode condition that Awake used to add it.
		if(UnityEngine.Application.isPlaying && null != UISavedLayoutsManager.Instance)
		{
			this.RemoveEventListener("RaiseOnLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged);
		}
	}
}
