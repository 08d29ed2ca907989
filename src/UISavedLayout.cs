using UnityEngine;

/// <summary>
/// This is the base class for every script used by this package, you can use it as a stand alone script if you're
/// using it in another package
/// </summary>
[AddComponentMenu("UISavedLayouts/Internal/UI Saved Layout (Base Class)")]
[ExecuteInEditMode]
public class UISavedLayout : MonoBehaviour
{
    private bool firstEnable = true;

    /// <summary>
    /// Derive from UISavedLayout (instead of MonoBehaviour) if you are going to add a custom component, this method
    /// will check for the Singleton, if it doesn't exist it will destroy itself without any errors.
    /// If the app is playing, it will listen for OnLayoutChanged events dispatched from the manager in the scene.
    /// All derived classes must save and call the baseclass version of this method ( base.Awake() ).
    /// </summary>
    protected virtual void Awake()
    {
        if (UISavedLayoutsManager.Instance == null)
        {
            if (!Application.isEditor)
            {
                Destroy(this);
            }
            return;
        }

        // Since the Editor only needs to update the size of the object in certain cirumstances ( such as OnEnable and
        // OnDrawGizmos ) it will not listen for any events when running in the Editor.
        if (Application.isPlaying)
        {
            this.AddEventListener("RaiseOnLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged, Com.QuanoVan.Util.Events.GalviliaEvents.HandlerPriority.IMMEDIATE);
        }
    }

    private void HandleOnLayoutChanged(IEventObject obj)
    {
        OnLayoutChanged();
    }

    /// <summary>
    /// Derived classes must call the baseclass version of this method ( base.Start() ).
    /// </summary>
    protected virtual void Start()
    {

    }

    /// <summary>
    /// Derived classes must call the baseclass version of this method ( base.OnEnable() ).
    /// </summary>
    protected virtual void OnEnable()
    {
        // if we are in editor, re-initialize when this script gets enabled. This happens
        // during Undo/Redo.
        if (firstEnable)
        {
            if (UISavedLayoutsManager.Instance == null && !Application.isEditor)
            {
                DestroyImmediate(this);
                return;
            }

            OnLayoutChanged();
            firstEnable = false;
            return;
        }

        OnLayoutChanged();
    }

    /// <summary>
    /// Repositions the object based on the current layout type.
    /// </summary>
    public virtual void OnLayoutChanged()
    {
        Reposition(UISavedLayoutsManager.currentLayoutType);
    }

    /// <summary>
    /// This method is the internal method that is overridden by the derived classes in order to handle
    /// specific repositioning for the GameObject the class is attached to.
    /// </summary>
    /// <param name="layout">This is the current layout returned ( for performance purposes as to not call the property
    /// every time for every class that is attached to a GameObject )</param>
    protected virtual void Reposition(UISavedLayoutType layout)
    {

    }

    protected virtual void OnDestroy()
    {
        if (Application.isPlaying && null != UISavedLayoutsManager.Instance)
        {
            this.RemoveEventListener("RaiseOnLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged);
        }
    }
}
