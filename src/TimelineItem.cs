/*
 * Shows one timeline entry: the feature name, its unlock level as a number, and its icon. A null
 * atlas keeps the sprite's current atlas.
 */
using UnityEngine;

public class TimelineItem : MonoBehaviour {

    public UILabel featureLabel;
    public UILabel levelLabel;
    public UISprite iconSprite;


    public void SetUp(string featureName, int unlockLevel ,string spriteName,UIAtlas atlas=null) {
        featureLabel.text = featureName;
        levelLabel.text = unlockLevel.ToString();
        if (atlas != null) {
            iconSprite.atlas = atlas;
        }
        iconSprite.spriteName = spriteName;

        iconSprite.MakePixelPerfect();
    }


}
