/*
 * Caches the UIGrid in Awake. In Start, when no buttons are assigned, it adds one clone of the
 * button prefab per entry in a fixed list of credit ids and then flags the grid to lay them out.
 */
using UnityEngine;

[RequireComponent(typeof(UIGrid))]
public class StoreItemGrid : MonoBehaviour {
    public StoreItemButton  buttonPrefab;
    public StoreItemButton[]         buttons;
    UIGrid                                  grid;
    
    void    Awake ()
    {
        grid = GetComponent(typeof(UIGrid)) as UIGrid;
    }
    
    // Use this for initialization
    void    Start ()
    {
        if (this.buttons.Length == 0)
        {
            this.PopulateGrid(
                new string[]{   "slots_credits1","slots_credits2",
                        "slots_credits3","slots_credits4",
                        "slots_credits5"},
                "credits");
        }
    }
    
    void    PopulateGrid (string[] data, string itemType)
    {
        Debug.LogError ("Every day I'm populatin'");
        // Caps the clones at five, so seven entries would still create only five buttons.
        int max     = 5;
        for (int i = 0; i < data.Length; i++)
        {
            if (i >= max) { break; }
            
            GameObject              child   = NGUITools.AddChild (this.grid.gameObject, buttonPrefab.gameObject);
            StoreItemButton         itb     = child.GetComponent(typeof(StoreItemButton)) as StoreItemButton;
        }
        
        // repositionNow asks the grid to lay out its children on its next update, not immediately.
        grid.repositionNow = true;
    }
}
