using UnityEngine;

/// <summary>
/// UISavedLayoutParent - Child class for UISavedLayout.
/// When added to a game object,
/// this class will parent the object into an alternate hierarchy,
/// depending on configured layout. This allows efficient layout
/// changes and can help adjust for layout gaps and overlaps. 
/// For instance, this class enables an alternate layout to 
/// reorganize the arrangement of a bank of buttons into groups 
/// that aren't supported by Unity prefabs.
/// The layout is saved after a screen resize and reloaded when the app starts.
/// Use game mode is not supported in this class ... currently.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layout Parent")]
public class UISavedLayoutParent : UISavedLayout {
    public Transform portraitParent;
    public Transform landscapeParent;
    public bool SendRepositionMessage = false;
    
    // Update is called once per frame
    private void Update () 
    {}
    
    protected override void Reposition(UISavedLayoutType layout)
    {
        base.Reposition(layout);

        if (layout == UISavedLayoutType.Portrait)
        {
            transform.parent = portraitParent;
        }
        else
        {
            transform.parent = landscapeParent;
        }
        if (SendRepositionMessage)
        {
            UITable x = transform.parent.GetComponent<UITable>();
            if(x != null) {
            	x.Reposition();
            }
        }
    }
}
