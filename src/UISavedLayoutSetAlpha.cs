using UnityEngine;

/// <summary>
/// UISavedLayoutSetAlpha - Child class for UISavedLayout.
/// When added to a game object that has a UIPanel,
/// this class will update the UIPanel's alpha
/// to match the portrait or landscape layout configuration.
/// The layout is saved after a screen resize and reloaded when the app starts.
/// Use game mode is not supported in this class ... currently.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layout Set Alpha")]
public class UISavedLayoutSetAlpha : UISavedLayout
{
    [System.Serializable]
    public class UISavedLayoutData
    {
        public float alpha = 1.0f;
    }
    
    public UIPanel panel;
    public UIWidget widget;

    private UISavedLayoutData currentLayout;
    // public access so we can use inspector
    public UISavedLayoutData portraitLayout;
    public UISavedLayoutData landscapeLayout;

    protected override void Reposition(UISavedLayoutType layout)
    {
        Debug.Log("what???");
        base.Reposition(layout);
        
        if(layout == UISavedLayoutType.Portrait)
        {
            currentLayout = portraitLayout;
        }else{
            currentLayout = landscapeLayout;
        }

        Debug.Log("here we go, yo .. currentLayout.alpha=" + currentLayout.alpha);
        // determine which game object contains the alpha property
        if (panel != null)
        {
            panel.alpha = currentLayout.alpha;
            Debug.Log("panel .. currentLayout.alpha=" + currentLayout.alpha);
        }
        else if (widget != null)
        {
            widget.alpha = currentLayout.alpha;
        }
    }
}
