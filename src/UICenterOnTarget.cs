/*
 * Springs the nearest parent draggable panel so a chosen target lands at the panel's clip center.
 * The panel is looked up lazily on first recenter and cached. The panel's center and the target
 * are both converted into the panel's local space, and their difference becomes the spring's
 * destination offset.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a child of the draggable panel lets it spring the panel to center on a given target.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Center On Target (velvavia)")]
public class UICenterOnTarget : MonoBehaviour
{
    public GameObject centeredObject { get { return mCenteredObject; } }
    private UIDraggablePanel mDrag;
    private GameObject mCenteredObject;

    public float springStrength = 8f;
    public bool halfOffset = true;

    /// <summary>
    /// Recenter the draggable panel on the given target.
    /// </summary>

    public void RecenterOnGameObject(GameObject target)
    {
        // On the first call the panel is searched for among the parents; if none is found the
        // component disables itself.
        if (mDrag == null)
        {
            mDrag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);

            if (mDrag == null)
            {
                Debug.LogWarning(GetType() + " requires " + typeof(UIDraggablePanel) + " on a parent object in order to work", this);
                enabled = false;
                return;
            }
        }

        if (mDrag.panel == null)
        {
            //No panel yet.
            return;
        }

        // Figure out the difference between the chosen child and the panel's center in local coordinates

        Vector4 cr = mDrag.panel.clipRange;
        Transform dt = mDrag.panel.cachedTransform;

        Vector3 cp = dt.localPosition;
        cp.x += cr.x;
        cp.y += cr.y;

        // The clip-range offset added to the local position gives the clip center in the parent's
        // space, which is then moved into world space. With halfOffset set, that world point is
        // halved before use.
        Vector3 cc = halfOffset ? dt.parent.TransformPoint(cp)/2f : dt.parent.TransformPoint(cp);

        // Clearing momentum stops any drag that is still coasting from fighting the spring.
        mDrag.currentMomentum = Vector3.zero;

        if (target != null)
        {
            mCenteredObject = target;
            Vector3 co = dt.InverseTransformPoint(target.transform.position);
            Vector3 cp2 = dt.InverseTransformPoint(cc);
            // This is the target's local offset from the center. For example, a target at (120,0)
            // and a center at (20,0) give (100,0), so the panel moves 100 left.
            Vector3 cr2 = co - cp2;

            // Axes the panel cannot scroll on are zeroed, so the spring never moves it along them.
            if (mDrag.scale.x == 0f) cr2.x = 0f;
            if (mDrag.scale.y == 0f) cr2.y = 0f;
            if (mDrag.scale.z == 0f) cr2.z = 0f;

            SpringPanel.Begin(mDrag.gameObject, dt.localPosition - cr2, springStrength);
        }
        else
        {
            // A null target only clears the centered object; the panel is not moved.
            mCenteredObject = null;
        }
    }
}
