/*
 * A collapsible section inside an NGUI scroll panel. Clicking the header collider flips the
 * collapsed flag, and opening the section springs the view so the contents table comes into sight.
 * Awake needs toggleActive and headerToggle assigned. The enclosing UIDraggablePanel is looked up
 * in the parents and cached.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CollapsableSection : MonoBehaviour {
	public TweenRotation toggleStateIndicator;

	public Transform toggleActive;
	public UITable contentsTable;
	public Collider headerToggle;
	public bool collapsed = true;
	private bool lastCollapsed = false;
	private bool awakeFinished;

	private UIDraggablePanel _draggablePanel;

	public bool containsDragPanel = true;

	private Vector3 rotationWhenOpen = new Vector3(0,0,0);
	private Vector3 rotationWhenClosed = new Vector3(180, 0, 0);
	private float springStrength = 1.25f;
	private bool halfOffset = true;

	void Awake()
	{
		// An inactive toggleActive means the section starts collapsed.
		collapsed = !toggleActive.gameObject.activeSelf;
		lastCollapsed = collapsed;

		UIEventListener.Get(headerToggle.gameObject).onClick +=OnToggle;
		awakeFinished = true;

	}

	public GameObject AddChildToContents(GameObject prefab)
	{
		GameObject result = NGUITools.AddChild(contentsTable.gameObject, prefab);
		return result;
	}

	public void ClearContent()
	{
		// This relies on NGUITools.Destroy detaching the child at once; otherwise childCount would
		// never drop and the loop would not end.
		while (contentsTable.gameObject.transform.childCount > 0)
		{
			NGUITools.Destroy(contentsTable.gameObject.transform.GetChild(0).gameObject);
		}
	}

	void OnToggle(GameObject sender)
	{
		collapsed = !collapsed;

		if (!collapsed)
		{
			// Opening uses onlySpringDown, so a table already more than 80 units above the clip
			// centre is left where it is.
			RecenterOnGameObject(contentsTable.gameObject, true);
		}
	}

	UIDraggablePanel draggablePanel
	{
		get
		{
			// Find the draggable panel responsible for this object
			if (_draggablePanel == null)
			{
				// The search runs only while nothing is cached. On failure it logs, disables this
				// component and returns null, so the search repeats on the next access.
				_draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);

				if (_draggablePanel == null)
				{
					Debug.LogWarning(GetType() + " requires " + typeof(UIDraggablePanel) + " on a parent object in order to work", this);
					enabled = false;
					return null;
				}
			}
			return _draggablePanel;
		}
	}

	public void RecenterOnGameObject(GameObject target, bool onlySpringDown = false)
	{
		if (!containsDragPanel)
		{
			return;
		}

		float yOffset = -160;

		Vector4 clipRange = draggablePanel.panel.clipRange;
		Transform panelTrans = draggablePanel.panel.cachedTransform;

		Vector3 pos = panelTrans.localPosition;
		pos.x += clipRange.x;
		pos.y += clipRange.y;
		// The panel's local position plus the clip centre is taken to world space; halfOffset
		// halves the whole world point, not just the clip offset.
		pos = halfOffset  ? panelTrans.parent.TransformPoint(pos) / 2 :  panelTrans.parent.TransformPoint(pos);

		// Offset this value by the momentum, to make it more accurate
		Vector3 before = pos - draggablePanel.currentMomentum * (draggablePanel.momentumAmount * 0.1f);
		// Momentum is cleared before the early return below, so even a skipped recentre stops the
		// scrolling.
		draggablePanel.currentMomentum = Vector3.zero;

		float min = float.MaxValue;
		Transform panelCenter = transform;

		// Recalculate the offset
		if (target != null)
		{
			Vector3 cp =  panelTrans.InverseTransformPoint(target.transform.position);
			Vector3 cc =  panelTrans.InverseTransformPoint(pos);
			Vector3 offset =  cp - cc;

			// Axes that the panel cannot scroll (scale 0) get no offset.
			if (draggablePanel.scale.x == 0f) offset.x = 0f;
			if (draggablePanel.scale.y == 0f) offset.y = 0f;
			if (draggablePanel.scale.z == 0f) offset.z = 0f;

			if (onlySpringDown && offset.y > 80) return;

			// Example: an offset.y of 50 becomes -110, so the spring targets a panel y that is 110
			// above its current localPosition.
			offset = new Vector3 (offset.x, offset.y + yOffset, offset.z);

			SpringPanel.Begin (draggablePanel.gameObject, panelTrans.localPosition - offset, springStrength);
		}

	}
}
