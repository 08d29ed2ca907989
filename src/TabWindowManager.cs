/*
 * Keeps one tab window open at a time. tabWindows and tabButton are parallel arrays indexed by
 * tab, and prevTab holds the open one; next and previous wrap around.
 */
using UnityEngine;

public class TabWindowManager : MonoBehaviour 
{
    [SerializeField] private GameObject[] tabWindows;
    [SerializeField] private UICheckbox[] tabButton;
    private int prevTab = -1;
	
    /// <summary>
    /// prevTab is still -1 here, so the first selection has no earlier tab to hide.
    /// </summary>
    void Start()
    {
        TabSelected(0);
        prevTab = 0;
    }
    
    public void TabSelected(int index)
    {
        if (prevTab!= index)
        {
            if (prevTab >= 0)
            {
                NGUITools.SetActive(tabWindows[prevTab], false);
                if (tabButton[prevTab].gameObject.collider != null) tabButton[prevTab].gameObject.collider.enabled = true;
                if (tabButton[prevTab] != null) tabButton[prevTab].isChecked = false;
            }

            prevTab = index;
            
            // The open tab's collider is disabled so its button can't be pressed again; the
            // earlier tab's collider was re-enabled above.
            if (tabButton[prevTab].gameObject.collider != null) tabButton[prevTab].gameObject.collider.enabled = false;
            if (tabButton[prevTab] != null) tabButton[prevTab].isChecked = true;
            NGUITools.SetActive(tabWindows[index], true);
        }
    }

    public void NextTab()
    {
        int newIndex = prevTab + 1;
        // Wraps at the button count: with 3 tabs, next from 2 gives 0, and previous from 0 gives
        // 2.
        if (newIndex >= tabButton.Length)
        {
            newIndex = 0;
        }

        TabSelected(newIndex);
    }

    public void PreviousTab()
    {
        int newIndex = prevTab - 1;
        if (newIndex < 0)
        {
            newIndex = tabButton.Length - 1;
        }

        TabSelected(newIndex);
    }
}
