using UnityEngine;

/// <summary>
/// UISavedLayoutSlider - Child class for UISavedLayout.
/// When added to a game object that has a UISlider,
/// this class will update the UISlider's fullSize
/// to match the portrait or landscape layout configuration.
/// The layout is saved after a screen resize and reloaded when the app starts.
/// Use game mode is not supported in this class ... currently.
/// </summary>

[AddComponentMenu("UISavedLayouts/UI Saved Layout Slider")]
[RequireComponent(typeof(UISlider))]
[ExecuteInEditMode]
public class UISavedLayoutSlider : UISavedLayout {

    private UISlider slider;

    public Vector2 portraitFullSize = new Vector2(0.0f, 0.0f);
    public Vector2 landscapeFullSize = new Vector2(0.0f, 0.0f);

    // Update is called once per frame
    void Update () {
    }

	
    protected override void Reposition(UISavedLayoutType layout)
    {
        if (slider == null) 
        {
            slider = gameObject.GetComponent<UISlider>();
        }
        base.Reposition(layout);
		
        if(layout == UISavedLayoutType.Portrait)
        {
            slider.fullSize = portraitFullSize;
        }
        else
        {
            slider.fullSize = landscapeFullSize;
        }
    }
}
