using UnityEngine;

/// <summary>
/// UISavedLayoutSetActive - Child class for UISavedLayout.
/// When added to a game object,
/// this class will set a target object active or inactive based on current layout.
/// The layout is saved after a screen resize and reloaded when the app starts.
/// Use the game mode conditional as appropriate.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layout SetActive")]
public class UISavedLayoutSetActive : UISavedLayout
{
    [System.Serializable]
    public class UISavedLayoutData
    {
        public bool activeState;
    }
    

    private UISavedLayoutData currentLayout;
    // public access so we can use inspector
    public GameObject target;

    public UISavedLayoutData portraitLayout;
    public UISavedLayoutData landscapeLayout;

    protected void Update()
    {}
    protected override void Reposition(UISavedLayoutType layout)
    {
        base.Reposition(layout);

        if(layout == UISavedLayoutType.Portrait)
        {
            currentLayout = portraitLayout;
        }else{
            currentLayout = landscapeLayout;
        }

        if (target != null)
        {
            target.SetActive(currentLayout.activeState);
        }
        else
        {
            Debug.LogError(gameObject.name + " target is null. Check on UISavedLayoutSetActive.");
        }

    }
}
