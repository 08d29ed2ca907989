/*
 * Keeps an NGUI label showing one player value chosen by Type, filled when the object is enabled
 * and, with constantRefresh, refreshed every frameSkipper frames.
 */
using System;
using UnityEngine;

public enum DefaultDataType{
	PLAYER_COINS,
	PLAYER_CASH,
	PLAYER_VIP_POINTS,
	PLAYER_LEVEL,
	SELECTED_AVATAR
}

public class DefaultDataBind : MonoBehaviour {
	public DefaultDataType Type;
	public bool constantRefresh;
	private UILabel label;
	
	private int currentFrame = 0;
	/// <summary>
	/// At 15, the text is rebuilt once every 15 updates, because the counter resets to 0 after each
	/// refresh.
	/// </summary>
	private int frameSkipper = 15;
	
	void OnEnable () {
		label = gameObject.GetComponent<UILabel>();	
		// Skipped while App.Storage is null, which leaves the label's existing text in place.
		if(App.Storage != null) {
			label.text = UIDataBinding.BindData(Type);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(constantRefresh) {
			if(App.Storage != null) {
				currentFrame++;
				if(currentFrame % frameSkipper == 0) {
					label.text = UIDataBinding.BindData(Type);
					currentFrame = 0;
				}
			}
		}
	}
}
