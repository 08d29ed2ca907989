/*
 * Resizes a drop-down background so it reaches the last active button in a UITable. When the
 * object is first enabled, FitBackground is scheduled 0.1 s later. It collects the table's active
 * direct children, repositions the table and sorts the list by name. It then moves scaleNode onto
 * the last button and stretches the background's y scale to cover that distance plus the button's
 * collider height. After one fit, init stays true and later enables no longer refit; callers must
 * call FitBackground themselves.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drop down list manager.
/// Used to animate drop down button list (e.g. TopRightButtonlist).
/// Attached to Background sprite and requires the list UITable, a background sprite to resize (pops out)
/// and a scaleNode to base the resize off of (usually yIndent button).
/// </summary>
public class DropDownButtonList : MonoBehaviour {

    public GameObject background;
    public UITable table;
    public GameObject scaleNode;
    bool init;
    public float yOffset = 20f;
    List<Collider> colliders = new List<Collider>();
    List<GameObject> activeButtons = new List<GameObject>();


    void OnEnable()
    {
        // Invoke defers the fit by 0.1 s instead of running it inside OnEnable.
        if (!init)
            Invoke("FitBackground", .1f);
    }

    void InitializedList()
    {
        // Rebuilt from scratch on each fit so hidden buttons drop out; only direct children of the
        // table count.
        activeButtons.Clear();
        int childCount = table.transform.GetChildCount();
        if (childCount > 0)
        {
            for (int i = 0; i < childCount; i++)
            {
                GameObject child = table.transform.GetChild(i).gameObject;
                if (child.activeSelf)
                {
                    activeButtons.Add(child);
                }
            }
        }
    }

    Collider GetColliderInButton(Transform t)
    {
        colliders.Clear();
        GetColliderRecursively(t);
        Collider col = null;
        if (colliders.Count > 0)
        {
            print ("Found "+colliders.Count +" collider(s) in hierarchy of "+t.name);
            // Takes the first collider found in a depth-first walk that starts at the button
            // itself.
            col = colliders[0];
        }
        else
        {
            print ("No colliders were found in hierarchy of "+t.name);
        }
        return col;
    }

    void GetColliderRecursively(Transform t)
    {
        Collider c = t.GetComponent<Collider>();
        if (c != null)
        {
            colliders.Add(c);
        }
        if (t.GetChildCount() > 0)
        {
            foreach(Transform child in t)
                GetColliderRecursively(child);
        }
    }

    public void FitBackground()
    {
        //resort event
        InitializedList();
        table.Reposition();
        // Sorting by name fixes which button counts as last, independent of hierarchy order.
        activeButtons.Sort((GameObject go1, GameObject go2) => { return go1.name.CompareTo(go2.name); });
        //resize bg
        if (background != null && scaleNode != null)
        {
            GameObject lastButton = GetLastButton();
            Debug.LogWarning(lastButton.name);
            scaleNode.transform.position = lastButton.transform.position;
            // Converts the collider's world height into root-local units. Example: height 0.1 with
            // root scale 0.002 gives 50, plus yOffset 20 gives 70.
            float size = yOffset + (GetColliderInButton(lastButton.transform).bounds.size.y/transform.root.localScale.y );
            // With scaleNode at local y -300 and size 70, the background's y scale becomes 370.
            background.transform.localScale = new Vector3(background.transform.localScale.x, Mathf.Abs(scaleNode.transform.localPosition.y) + size, background.transform.localScale.z);
        }

        init = true;
    }

    GameObject GetLastButton()
    {
        // The list must hold at least one active button, since indexing starts from the final
        // entry.
        GameObject lastButton = activeButtons[activeButtons.Count-1];
        for (int i = 0; i < activeButtons.Count; i++)
        {
            // Each pass takes entry i while the current pick is active, so when every entry is
            // active the result is the final entry.
            if (lastButton.activeSelf)
            {
                lastButton = activeButtons[i];
            }
        }
        print("Last button is " + lastButton.name);
        return lastButton;
    }


}
