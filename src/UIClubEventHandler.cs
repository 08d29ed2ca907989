/*
 * Switches the club event menu between its pages. It finds the single handler in the scene lazily
 * and activates only the page whose exact type is requested.
 */
using UnityEngine;

public class UIClubEventHandler : MonoBehaviour
{
    private static UIClubEventHandler instance = null;
 
    public static UIClubEventHandler Instance
    {
        get
        {
            if (instance == null)
            {
                // Searches the scene on first access and caches the result. It stays null if no
                // handler exists.
                instance = (UIClubEventHandler)FindObjectOfType(typeof(UIClubEventHandler));
            }
			
            return instance;
        }
    }

    public UIPlateGridBase[] pages;
	
    /// <summary>
    /// Compares exact runtime types, so a subclass of T does not count. Every other page is
    /// deactivated.
    /// </summary>
    public void ViewPage<T>()
    {
        for (int i = 0; i < pages.Length; i++)
        {
            if (pages[i].GetType() == typeof(T))
            {
                NGUITools.SetActive(pages[i].gameObject, true);
            }
            else
            {
                NGUITools.SetActive(pages[i].gameObject, false);
            }
        }
    }

    public void EnterMenu()
    {
        NGUITools.SetActive(this.gameObject, true);
		
        ViewPage<UIEventSelectionPage>();
    }
	
    /// <summary>
    /// Hides the root and resets to the selection page, so the menu reopens on its first page.
    /// </summary>
    public void ExitMenu()
    {
        NGUITools.SetActive(this.gameObject, false);
		
        ViewPage<UIEventSelectionPage>();		
    }
}
