/*
 * Drives a postcard-style progress popup for the "standard" location. When the popup is enabled,
 * it loads the player's avatar, picks the map page where the character currently stands and loads
 * that map's background. It then either moves the character step by step or, if a reward is ready,
 * shows a present. Page changes all go through PageOver, which stops running coroutines and starts
 * LoadMap to swap the current map. The pending step count and step delay are set through
 * addProgress before the popup is queued for display.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using pririto.net;

public class PlayerProgressPopup : MonoBehaviour {
	public GameObject characterNode;
	public UITexture postcardBGTexture;
	public GameObject buttonsGroup;
	public UILabel infoLabel;
	/// <summary>
	/// Index 0 is the page-back arrow and index 1 is the page-forward arrow; PageOver hides
	/// whichever has no page to go to.
	/// </summary>
	public GameObject[] leftRightArrow = new GameObject[2];
	/// <summary>
	/// Stacked-postcard decorations; UpdatePostcardBG shows two, one or none depending on how many
	/// pages follow the current one.
	/// </summary>
	public GameObject[] backPostcards = new GameObject[2];
	public UISprite playerAvatar;
	public UIAtlas avatarAtlas;
	
	public List<PlayerProgressMap> progressMapList = new List<PlayerProgressMap>();
	private List<PlayerProgressMap> currMapList = new List<PlayerProgressMap>();
	
	//Present stuffs!
	public GameObject presentGroup;
	public TweenPosition presentTP;
	public UILabel presentAmtLabel;
	public GameObject collectButton;
	public GameObject presentCoinsGroup;
	public GameObject presentPowerupsGroup;
	
	
	/// <summary>
	/// pageIndex is the page on screen; charPageIndex is the page the character is on, and the two
	/// differ while the player browses.
	/// </summary>
	private int pageIndex = 0;
	private int charPageIndex = 0;
	private LocationProgress locationProgress;
	private PlayerProgressMap currentMap;
	private static float CHAR_MOVE_DELAY = .75f;
	private static float CHAR_MOVE_MAX_DELAY = 1f;
	private static float CHAR_NEXT_PAGE_DELAY = 1f;
	
	
	/// <summary>
	/// Counts down by one in StartProgress for each step the character takes.
	/// </summary>
	private int progressLeft = 0; //The progress for the current guy in view.
	
	private TweenPosition charTP;
	
	private LocationReward currReward;
	private bool pageLock = false;
	private float progress_delay = 0;
	private static float PAGE_CHANGE_DELAY;
	
	void Awake() {
		PlayerProgress.init();	//Just in case it hasn't been initialized.
		charTP = characterNode.GetComponent<TweenPosition>();
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable() {
		charTP.enabled = false;
		characterNode.SetActive(true);
		// The avatar sprite is chosen by using the profile avatar id as an index into the atlas
		// sprite list.
		playerAvatar.spriteName = avatarAtlas.spriteList[(int)App.Player.Properties.profile_avatar_id].name;
		PrepareMaps();
		UpdatePostcardBG();
		GetProgress();
	}
	
	public bool checkIfAnyMoreProgress() {
		PlayerProgress.init();	//Just in case it hasn't been initialized.
		if(PlayerProgress.getLocationProgress("standard").getNumCompleted() < PlayerProgress.getLocationProgress("standard").locationRewards.Count) {
			return true;
		}
		return false;
	}
	
	public void addProgress(int progressToAdd, int queueNo) {
		PlayerProgress.init();	//Just in case it hasn't been initialized.
		progressLeft = progressToAdd;
		// Spreads the steps over about one second, capped at 0.75s per step, e.g. 4 steps give
		// min(0.75, 1/4) = 0.25s and 1 step gives 0.75s.
		progress_delay = Mathf.Min(CHAR_MOVE_DELAY, CHAR_MOVE_MAX_DELAY/progressToAdd);
		AbstractWindowsManager.Instance.AddToQueue(gameObject, queueNo);
	}
	
	private void GetProgress() {
		UpdateInfoLabel();
		// If every reward is already completed, pending steps are dropped so no movement happens.
		if(this.locationProgress.getNumCompleted() >= this.currMapList.Count) {
			progressLeft = 0;
		}
		
		buttonsGroup.SetActive(false);
		GetStartingMap();
		// With no reward ready, the character starts moving after progress_delay; otherwise the
		// reward is rolled and its present is shown instead of moving.
		if(locationProgress.getReadyReward() == null) {
			Invoke("StartProgress", progress_delay);
		} else {
			collectButton.SetActive(false);
			currReward = locationProgress.getReadyReward();
			currReward.needsCollecting = false; //We've got it :)
			
			
			// The int overload of Random.Range excludes its upper bound, so this picks one of the
			// two enum values numbered 0 and 1.
			currReward.type = (LocationReward.Type)Random.Range(0, 2);
			
			if(currReward.type == LocationReward.Type.Powerups) {
				currReward.amount = new decimal(25);
				presentPowerupsGroup.SetActive(true);
				presentCoinsGroup.SetActive(false);
			} else if(currReward.type == LocationReward.Type.Credits) {
				currReward.amount = new decimal(10);
				presentPowerupsGroup.SetActive(false);
				presentCoinsGroup.SetActive(true);
			}
			
			presentAmtLabel.text = "+"+currReward.amount.ToString();
			currentMap.ShowPresent(presentGroup, presentTP);
		}
	}
	
	private void StartProgress() {
		// Each call takes exactly one step: it adds one progress unit and moves the character
		// once.
		if(progressLeft > 0) {
			//Easy peasy.
			locationProgress.addProgress(1);
			currentMap.MoveCharInMapOnce(charTP);
			
			progressLeft--;
		} else {
			// When nothing is left to move, the character is hidden once every reward is complete,
			// the buttons come back and progress is saved.
			if(this.locationProgress.getNumCompleted() >= this.currMapList.Count) {
				characterNode.SetActive(false);
			}
			
			buttonsGroup.SetActive(true);
			progress_delay = 0;
			PlayerProgress.storeData();
		}
	}
	
	//Load the maps into the data structure.
	private void PrepareMaps() {
		for(int i = 0; i < progressMapList.Count; i++) {
			progressMapList[i].gameObject.SetActive(false); //Deactivate all.
		}
		locationProgress = PlayerProgress.getLocationProgress("standard");
		currMapList = progressMapList;
		// Clamps the starting page to the last map, e.g. with 5 maps, 2 completed gives page 2 and
		// 7 completed gives page 4.
		pageIndex = charPageIndex = (locationProgress.getNumCompleted() >= currMapList.Count) ? currMapList.Count-1 : locationProgress.getNumCompleted();
		currentMap = currMapList[pageIndex];
	}
	
	private void GetStartingMap() {
		for(int i=0; i < currMapList.Count; i++) {
			// Expects locationRewards to have at least as many entries as there are maps, because
			// entries are looked up by map index.
			currMapList[i].playerProgressLevel = locationProgress.locationRewards[i].progress;
			if(i < charPageIndex) {
				NGUITools.SetActive(currMapList[i].gameObject, false);
			} else if(i == charPageIndex) {
				NGUITools.SetActive(currMapList[i].gameObject, true);
			} else {
				NGUITools.SetActive(currMapList[i].gameObject, false);
			}
			currMapList[i].Refresh();
		}
		
		// An increment of 0 keeps the page and only updates the arrows and reloads the current map
		// through LoadMap.
		PageOver(0, false);
		UpdateInfoLabel();
		currentMap.SetCharPos(characterNode);
	}
	
	public void PageDown() {
		if(pageIndex > 0) {
			PageOver(-1, true);
			
			// The character is shown only on its own page, and only while some reward is still not
			// completed.
			if(pageIndex == charPageIndex && this.locationProgress.getNumCompleted() < this.currMapList.Count) {
				characterNode.SetActive(true);
			} else {
				characterNode.SetActive(false);
			}
		}
	}
	public void PageUp() {
		if(pageIndex < currMapList.Count-1) {
			PageOver(1, true);
			
			if(pageIndex == charPageIndex && this.locationProgress.getNumCompleted() < this.currMapList.Count) {
				characterNode.SetActive(true);
			} else {
				characterNode.SetActive(false);
			}
		}
	}
	
	private void PageOver(int increment, bool activatePage) {
		pageIndex += increment;
		if(pageIndex >= currMapList.Count-1) {
			leftRightArrow[1].SetActive(false);
		} else {
			leftRightArrow[1].SetActive(true);
		}
		if(pageIndex <= 0) {
			leftRightArrow[0].SetActive(false);
		} else {
			leftRightArrow[0].SetActive(true);
		}
		
		NGUITools.SetActive(currentMap.gameObject, false); //Turn off current page.
		// Stopping earlier coroutines keeps a pending LoadMap from a quick earlier page turn from
		// replacing the newer page.
		StopAllCoroutines();
		StartCoroutine(LoadMap(currMapList[pageIndex], PAGE_CHANGE_DELAY));
	}
	
	private IEnumerator LoadMap(PlayerProgressMap map, float delay) {
		yield return new WaitForSeconds(delay);
		currentMap = map;
		// The map's level is re-read from the reward for pageIndex after the wait, so it matches
		// the page that is finally shown.
		currentMap.playerProgressLevel = locationProgress.locationRewards[pageIndex].progress;
		NGUITools.SetActive(map.gameObject, true);
		currentMap.Refresh();
		UpdatePostcardBG();
		UpdateInfoLabel();
		currentMap.SetCharPos(characterNode);
	}
	
	private void UpdatePostcardBG() {
		if(postcardBGTexture != null) {
			Resources.UnloadUnusedAssets();
            Texture BgPostcardSprite = null;

			string imagePath = "card_" + locationProgress.locationRewards[pageIndex].cardNo.ToString() + ".png";
			
			// A card image stored on the device is preferred; otherwise the bundled default
			// texture from Resources is used.
			if (ImageRequest.ImageInLocal(imagePath)) {
				BgPostcardSprite = ImageRequest.LoadLocally(string.Empty, imagePath);
			} else {
				string key = "PostcardTextures/" + "card_default" ;
            	BgPostcardSprite = Resources.Load(key) as Texture;
			}
            postcardBGTexture.mainTexture = BgPostcardSprite;
		}
		// With 5 maps, page 4 shows no back cards, page 3 shows one, and pages 0 to 2 show both.
		if(pageIndex >= currMapList.Count - 1) {
			backPostcards[0].SetActive(false);
			backPostcards[1].SetActive(false);
		} else if(pageIndex >= currMapList.Count - 2) {
			backPostcards[0].SetActive(true); //This is the only one remaining.
			backPostcards[1].SetActive(false);
		} else {
			backPostcards[0].SetActive(true);
			backPostcards[1].SetActive(true);
		}
	}
	
	private void ShowCollectButton() {
		collectButton.SetActive(true);
	}
	
	private void CollectPresent() {
		collectButton.SetActive(false);
		
		if(currReward.type == LocationReward.Type.Credits) {
			// Credits rewards are paid out as free cards and saved right away; the other type is
			// added as powerups.
			App.Player.Properties.freeCards += (int)currReward.amount; //Might change this to be card deductible. However, for now, it's only free.
			App.Player.SaveState();
		} else {
			Solitaire.AddPowerups((int)currReward.amount, false, 128, true);
		}
		
		presentGroup.SetActive(false);
		if(this.locationProgress.getNumCompleted() >= this.currMapList.Count) {
			characterNode.SetActive(false);
		}
		Invoke("AfterCollectPresent", CHAR_NEXT_PAGE_DELAY);
	}
	
	private void AfterCollectPresent() {
		//Go to next present.
		//Check for one more page down.
		if(pageIndex < currMapList.Count-1) {
			// Moves the character's page to the completed count before PageUp, so PageUp shows the
			// character on the new page.
			charPageIndex = locationProgress.getNumCompleted();
			PageUp();
		} 
		// Waits slightly longer than the page change so that LoadMap has finished before
		// GetProgress runs again.
		Invoke("GetProgress", PAGE_CHANGE_DELAY+.1f);
	}
	
	private void UpdateInfoLabel() {
		infoLabel.text = string.Format(Localization.Localize("postcard_details", ""),
				locationProgress.locationRewards[pageIndex].progress,
				locationProgress.locationRewards[pageIndex].targetSteps
				);
	}
}
