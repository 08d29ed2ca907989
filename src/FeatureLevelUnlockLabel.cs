/*
 * Shows a feature's unlock level in a UILabel when the feature name changes. An empty name is
 * looked up as "NONE". The label falls back to this object's own UILabel, and its text is set only
 * when FeatureLocker finds the feature.
 */
using UnityEngine;

public class FeatureLevelUnlockLabel : FeatureReferencer
{
    [SerializeField] private UILabel levelUnlockLabel;

    public override void HandleFeatureNameChange()
    {
        if (featureName == string.Empty)
        {
            featureName = "NONE";
        }

        if (null == levelUnlockLabel)
        {
            levelUnlockLabel = GetComponent<UILabel>();
        }

        var feature = FeatureLocker.Instance.GetFeatureFromName(featureName);

        if (null != feature)
        {
            levelUnlockLabel.text = feature.unlockLevel.ToString();
        }

        // Runs last, after the label text is set.
        base.HandleFeatureNameChange();
    }
}
