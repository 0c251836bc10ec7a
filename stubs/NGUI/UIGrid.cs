// Stands in for NGUI's containers (UIGrid, UITable, UIScrollView, centering, drag and drop): grids and tables place their children.
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
	// The active children (all of them when hideInactive is off), by name when sorted.
	protected static List<Transform> Children(Transform t, bool sorted, bool hideInactive)
	{
		var list = new List<Transform>();
		for (int i = 0; i < t.childCount; i++) {
			Transform c = t.GetChild(i);
			if (!hideInactive || c.gameObject.activeSelf) list.Add(c);
		}
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return list;
	}
}

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted;
	public bool hideInactive = true;

	bool mReposition;
	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	void Start() { Reposition(); enabled = false; }

	void Update()
	{
		if (mReposition) Reposition();
		enabled = false;
	}

	// Cell i goes to column x, row y (top-left first): x right by cellWidth, y down by cellHeight.
	public virtual void Reposition()
	{
		mReposition = false;
		int x = 0, y = 0;
		foreach (Transform t in Children(transform, sorted, hideInactive)) {
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class UITable : UIWidgetContainer
{
	public int columns;
	public Vector2 padding;
	public bool sorted;
	public bool hideInactive = true;

	bool mReposition;
	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	void Start() { Reposition(); enabled = false; }

	void Update()
	{
		if (mReposition) Reposition();
		enabled = false;
	}

	// Rows stack downward, each as tall as its tallest widget; columns sit side by side (one column when columns is 0).
	public virtual void Reposition()
	{
		mReposition = false;
		List<Transform> list = Children(transform, sorted, hideInactive);
		int cols = columns > 0 ? columns : 1;
		float y = 0f;
		for (int i = 0; i < list.Count; i += cols) {
			float x = 0f, rowH = 0f;
			for (int j = i; j < i + cols && j < list.Count; j++) {
				UIWidget w = list[j].GetComponent<UIWidget>();
				list[j].localPosition = new Vector3(x + padding.x, y - padding.y, list[j].localPosition.z);
				x += (w != null ? w.width : 0) + padding.x * 2f;
				if (w != null && w.height > rowH) rowH = w.height;
			}
			y -= rowH + padding.y * 2f;
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public OnDragNotification onDragFinished;

	bool mHasStart;
	Vector3 mStart;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }
	public virtual Bounds bounds { get { return new Bounds(); } }

	void Awake() { mStart = transform.localPosition; mHasStart = true; }

	// Back to where the view began, with the panel's clipping unshifted.
	public void ResetPosition()
	{
		if (mHasStart) transform.localPosition = mStart;
		UIPanel p = panel;
		if (p != null) p.clipOffset = new Vector2(0f, 0f);
	}

	public virtual void UpdateScrollbars(bool recalculateBounds) { }
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);
	public OnCenterCallback onCenter;
}

public class UIWrapContent : MonoBehaviour
{
}

public class UIDragScrollView : MonoBehaviour
{
}

public class UIDragObject : MonoBehaviour
{
}

public class UIDragDropItem : MonoBehaviour
{
	protected Transform mTrans;
	protected Transform mParent;

	protected virtual void Start() { mTrans = transform; }

	protected virtual void OnDragDropStart()
	{
		if (mTrans == null) mTrans = transform;
		mParent = mTrans.parent;
	}

	// Drops the item back under mParent (its slot, or the one the override chose).
	protected virtual void OnDragDropRelease(GameObject surface)
	{
		if (mTrans == null) mTrans = transform;
		if (mParent != null) mTrans.parent = mParent;
	}
}
