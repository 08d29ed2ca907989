/*
 * Base for list plates: subclasses write the labels array through their own index constants and
 * start a throttled timer by setting initialized, after which Update calls UpdateTimer once every
 * frameSkipper frames.
 */
using UnityEngine;

public class UIPlateBase : MonoBehaviour {

    public UILabel[] labels;

    protected int currentFrame;

    protected bool initialized;

    protected int frameSkipper = 20;

    protected virtual void Start () 
    {
	
    }

    protected virtual void Update () 
    {
        if (!initialized)
        {
            return;
        }

        currentFrame++;
        // frameSkipper must be positive; with 0 the modulo throws DivideByZeroException.
        if (currentFrame % frameSkipper == 0)
        {
            UpdateTimer();
            currentFrame = 0;
        }
    }

    protected virtual void UpdateTimer()
    {

    }

}
