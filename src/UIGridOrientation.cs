/*
 * Switches a UIGrid between portrait and landscape settings, and also a draggable panel and a
 * clipped panel when they are assigned. The choice follows
 * UISavedLayoutsManager.currentLayoutType, and any layout type other than Portrait uses the
 * landscape values. Settings are applied on Start, on each layout-change event and on later
 * enables. Each time, the grid is laid out again and the drag position is reset.
 */
using UnityEngine;

public class UIGridOrientation : MonoBehaviour {

    public float widthPortrait;
    public float heightPortrait;
    public float widthLandscape;
    public float heightLandscape;

    public int landscapeMaxPerLine = 3;
    public int portraitMaxPerLine = 3;

    public UIGrid.Arrangement portraitView = UIGrid.Arrangement.Vertical;
    public UIGrid.Arrangement landscapeView;
    public UIGrid grid;
    public UIDraggablePanel dragPanel;

    public Vector3 dragScalePortrait = Vector3.up;
    public Vector3 dragScaleLandscape = Vector3.right;

    public UIPanel panel;
    public Vector4 panelClipPosLandscape = Vector4.zero;
    public Vector4 panelClipPosPortait = Vector4.zero;

    /// <summary>
    /// Stops OnEnable from applying the settings before Start has registered the listener and
    /// applied them once.
    /// </summary>
    private bool initialized = false;

    void Start()
    {
        this.AddEventListener("RaiseOnLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged, Com.QuanoVan.Util.Events.GalviliaEvents.HandlerPriority.IMMEDIATE);
        OnLayoutChange();
        initialized = true;
    }

    void OnEnable()
    {
        // A later enable only reapplies the settings when a drag panel is assigned.
        if (dragPanel != null && initialized)
        {
            OnLayoutChange();
        }
    }

    void HandleOnLayoutChanged(IEventObject obj)
    {
        OnLayoutChange();
    }

    void OnLayoutChange()
    {
        if (dragPanel != null)
        {
            dragPanel.scale = (UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait) ?
                                dragScalePortrait :
                                dragScaleLandscape;
        }

        grid.maxPerLine = (UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait) ? portraitMaxPerLine : landscapeMaxPerLine;
        grid.arrangement = (UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait) ? portraitView : landscapeView;
        grid.cellWidth = (UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait) ? widthPortrait : widthLandscape;
        grid.cellHeight = (UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait) ? heightPortrait : heightLandscape;

        if (panel != null)
        {
            panel.clipRange = (UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait) ? panelClipPosPortait : panelClipPosLandscape;
        }

        // Runs after the new cell size and arrangement are set. The grid is laid out now and is
        // also flagged to lay out again on its own update.
        grid.Reposition(false);
        grid.repositionNow = true;

        if (dragPanel != null)
        {
            // Reset last, so the scroll position matches the new layout.
            dragPanel.ResetPosition();
        }
    }

    void OnDestroy()
    {
        // Skips removal in edit mode, or when the manager no longer exists, such as during scene
        // teardown.
        if (Application.isPlaying && null != UISavedLayoutsManager.Instance)
        {
            this.RemoveEventListener("RaiseOnLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged);
        }
    }
}
