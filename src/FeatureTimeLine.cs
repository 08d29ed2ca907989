/*
 * Builds a fixed row of four TimelineItem children under a UITable and fills them from
 * FeatureLocker.TimelineFeatures. Start creates the items and then runs SetUpTimeLine.
 * SetUpTimeLine can be called again later, as FeatureLocker's level-up handler does. The isReady
 * flag makes any earlier call a no-op until the items exist.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Table-based prefab instatiation class. Ceates a number of timeline prefabs and 
/// sets them up according to the current FeatureLocker settings.
/// </summary>
public class FeatureTimeLine : MonoBehaviour {
    
    public UITable table;
    public GameObject timeLinePrefab;

    public UILabel completeLabel;

    private List<TimelineItem> timeLineList = new List<TimelineItem>();

    private bool isReady = false;

    /// <summary>
    /// Equals the four entries that TimelineFeatures tops up to when its continuous timeline is on.
    /// </summary>
    private int itemCount = 4;

	void Start () {
        CreateItems();
        SetUpTimeLine();
	}

    private void CreateItems() {
        for (int i = 0; i < itemCount; i++) {
            GameObject temp = NGUITools.AddChild(table.gameObject, timeLinePrefab);
            temp.name = "timeline_" + i;
            TimelineItem t = temp.GetComponent<TimelineItem>();
            timeLineList.Add(t);
        }
        table.Reposition();
        isReady = true;
    }

    public void SetUpTimeLine() {
        
        if (!isReady) {
            return;
        }

        if (timeLineList.Count == itemCount && FeatureLocker.Instance != null) {
            List<FeatureLocker.LockedFeature> features = FeatureLocker.Instance.TimelineFeatures;
            // An empty list means no locked timeline features remain.
            completeLabel.text = (features.Count > 0) ? string.Empty : "ALL FEATURES UNLOCKED!";
            for (int i = 0; i < itemCount; i++) {
                // Slots past the end of the list are hidden, and entries past the fourth are not
                // shown. For example, three features fill slots 0 to 2 and hide slot 3.
                if (features.Count > 0 && i < features.Count) {
                    NGUITools.SetActive(timeLineList[i].gameObject, true);
                    
                    FeatureLocker.LockedFeature item = features[i];
                    timeLineList[i].SetUp(item.featureName, item.unlockLevel, item.spriteName, item.spriteAtlas);

                } else {
                    NGUITools.SetActive(timeLineList[i].gameObject, false);
                }
            }
        }
    }


}
