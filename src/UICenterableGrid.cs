/*
 * Lays out children centred on this transform; only active ones are used unless hideInactive is
 * off. It runs in edit mode too and lays out again whenever repositionNow is set. With maxPerLine
 * 0, every child goes in one row at y 0. Otherwise children fill rows of maxPerLine from the top,
 * and each row is centred by placing items alternately right and left.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class UICenterableGrid : MonoBehaviour {

	public  float 					cellWidth 	    = 200f;
	public  float 					cellHeight      = 200f;
	public  bool 					hideInactive    = true;
	/// <summary>
	/// 0 means a single row; a positive value is the row length.
	/// </summary>
	public  int					    maxPerLine      = 0;
	public  bool 					repositionNow   = false;


	List<GameObject> children = new List<GameObject>();
	bool mStarted = false;
    int startingPoint = 0;
    int yPos = 0;

    void Start() 
    {
		mStarted = true;
		Reposition();
	}

    void Update() 
    {
		if (repositionNow) 
        {
			repositionNow = false;
			Reposition();
		}
	}

    /// <summary>
    /// Before Start, it only collects the children and defers the layout to the first Update after
    /// Start by way of repositionNow.
    /// </summary>
    public void Reposition() 
    {
		GrabObjects();
		
		if (!mStarted) 
        {
            repositionNow = true;
			return;
		}
        // Reset because Create advances these counters across rows.
        startingPoint = 0;
        yPos = 0;
        
        if(maxPerLine > 0)
        {
            // The loop count is only an upper bound; it stops once every child is placed. Example:
            // 5 children with maxPerLine 3 give rows of 3 and 2.
            for (int i = 0; i < children.Count; i++)
            {
                if (startingPoint >= children.Count)
                {
                    break;
                }
                Create(maxPerLine, yPos);
            }
        }
        else
        {
            Create(children.Count, 0);
        }
	}

    /// <summary>
    /// Places one line of items.
    /// </summary>
    /// <param name="count">The amount of items you want to place in the line.</param>
    /// <param name="y">The y position where this line should be at. Measurement is done by cellHeight</param>
    private void Create(int count, int y)
    {
        int direction = 1;
        int x = 0;

        if (maxPerLine == 0)
        {
            // Even count: items sit at half-cell offsets on alternating sides. Example: 4 items
            // with cellWidth 200 give x 100, -100, 300, -300.
            if (count % 2 == 0)
            {
                x = 1;
                for (int i = 0; i < count; i++)
                {
                    Transform t = children[i].transform;
                    direction = i % 2 == 0 ? 1 : -1;
                    float z = t.localPosition.z;
                    t.localPosition = new Vector3((cellWidth / 2f) * x * direction, -cellHeight * y * direction, z);

                    if (direction == -1)
                        x += 2;
                }
            }
            else
            {
                // Odd count: the first item is centred and the rest alternate sides. Example: 3
                // items with cellWidth 200 give x 0, -200, 200.
                for (int i = 0; i < count; i++)
                {
                    Transform t = children[i].transform;
                    direction = i % 2 == 0 ? 1 : -1;
                    float z = t.localPosition.z;
                    t.localPosition = new Vector3(cellWidth * x * direction, -cellHeight * y * direction, z);

                    if (i % 2 == 0)
                        x++;
                }
            }
            

            return;
        }

        // Rows use the odd pattern whatever their count, so a two-item row sits at 0 and
        // -cellWidth. Each row is one cellHeight lower than the one before.
        for(int i = 0; i < count; i++)
        {
            // A short final row stops early without advancing yPos.
            if (startingPoint >= children.Count)
            {
                return;
            }
            Transform t = children[startingPoint].transform;

            float z = t.localPosition.z;
            direction = i % 2 == 0 ? 1 : -1;
            t.localPosition = new Vector3(cellWidth * x * direction, -cellHeight * y, z);
            if (i % 2 == 0)
                x++;
            startingPoint++;
        }
        yPos++;
    }

    void GrabObjects()
    {
        children.Clear();
        if (transform.childCount > 0)
        {
            for (int i = 0; i < transform.childCount; ++i)
            {
                Transform t = transform.GetChild(i);

                if (hideInactive)
                {
                    if (t.gameObject.activeSelf)
                    {
                        children.Add(t.gameObject);
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    children.Add(transform.GetChild(i).gameObject);
                }
            }
        }

    }
}
