/*
 * Keeps a UIGrid's children in step with a wanted item count. EditList creates plates from
 * platePrefab or destroys them, then calls SortAndUpdateInfo so subclasses fill them, and
 * repositions the grid after a short delay. Subclasses override SortAndUpdateInfo and the
 * NextPage/PreviousPage navigation hooks. Setting test in the inspector runs EditList(count) once.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPlateGridBase : MonoBehaviour
{
    public int count;
    public UIGrid grid;
    public UIPlateBase platePrefab;

    public List<UIPlateBase> plateList = new List<UIPlateBase>();  

    public bool test;

    protected virtual void Update()
    {
        // One-shot trigger: cleared before running, so it fires once per toggle.
        if (test)
        {
            test = false;
            EditList(count);
        }
    }

    // Called after data has been updated
    public void EditList(int itemCount)
    {
        // For example, 5 plates and itemCount 3 give a difference of 2, so the two oldest are
        // destroyed and 3 remain. Zero or a negative count removes all plates.
        if (itemCount > 0)
        {
            // Same count: the plates are only refreshed, with no reposition.
            if (plateList.Count == itemCount)
            {
                SortAndUpdateInfo();
            }
            else if (plateList.Count == 0)
            {
                CreatePlates(itemCount);
                SortAndUpdateInfo();
                // Invoke resolves the method by name, so renaming YieldRepositionGrid breaks this
                // silently. Unity's Destroy takes effect only at the end of the frame, and this
                // call runs 0.1 s later.
                Invoke("YieldRepositionGrid", 0.1f);
            }
            else
            {
                int difference = Mathf.Abs(plateList.Count - itemCount);
				
                if (plateList.Count > itemCount)
                {
                    DestroyPlates(difference);
                    SortAndUpdateInfo();
                    Invoke("YieldRepositionGrid", 0.1f);
                }
                else
                {
                    CreatePlates(difference);
                    SortAndUpdateInfo();
                    Invoke("YieldRepositionGrid", 0.1f);
                }
            }
        }
        else
        {
            if (plateList.Count > 0)
            {
                DestroyPlates(plateList.Count);
            }
			
            plateList.Clear();
        }
    }

    /// <summary>
    /// Uses the count field rather than an EditList argument; for example, 3 plates and count 7
    /// give 4.
    /// </summary>
    int DifferenceCount
    {
        get
        {
            int difference = Mathf.Abs(plateList.Count - count);

            Debug.Log("[ClubEventSelection] difference count is " + difference);

            return difference;
        }
    }

    void YieldRepositionGrid()
    {
        grid.Reposition(false);
    }

    void CreatePlates(int itemCount)
    {
        for (int i = 0; i < itemCount; i++)
        {
            CreatePlate();
        }
    }

    void CreatePlate()
    {
        // AddChild parents the new instance under the grid. The prefab must carry a UIPlateBase,
        // and subclasses cast entries to their own plate type.
        GameObject go = NGUITools.AddChild(grid.gameObject, platePrefab.gameObject);
        UIPlateBase plateBase = go.GetComponent<UIPlateBase>();

        plateList.Add(plateBase);
    }

    void DestroyPlates(int itemCount)
    {
        for (int i = 0; i < itemCount; i++)
        {
            DestroyPlate();
        }
    }

    /// <summary>
    /// Removes from the front, so the oldest plates go first; plateList must not be empty.
    /// </summary>
    void DestroyPlate()
    {
        Destroy(plateList[0].gameObject);
        plateList.RemoveAt(0);
    }

    /// <summary>
    /// Hook for subclasses to fill or rename plates after the list size changes.
    /// </summary>
    public virtual void SortAndUpdateInfo()
    {

    }

    protected virtual void NextPage()
    {

    }

    protected virtual void PreviousPage()
    {

    }
}
