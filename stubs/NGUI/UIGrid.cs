// Stands in for NGUI's containers (UIGrid, UITable, UIScrollView, centering, drag and drop): grids and tables place their children.
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
	protected static List<Transform> Children(Transform t)
	{
		var list = new List<Transform>();
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf) list.Add(t.GetChild(i));
		return list;
	}
}

public class UIGrid : UIWidgetContainer
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	bool mReposition;
	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	void Start() { Reposition(); enabled = false; }

	void Update()
	{
		if (mReposition) Reposition();
		enabled = false;
	}

	// One horizontal line: cell i goes cellWidth * i to the right.
	public virtual void Reposition()
	{
		mReposition = false;
		int x = 0;
		foreach (Transform t in Children(transform))
			t.localPosition = new Vector3(cellWidth * x++, 0f, t.localPosition.z);
	}
}

public class UITable : UIWidgetContainer
{
	bool mReposition;
	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	void Start() { Reposition(); enabled = false; }

	void Update()
	{
		if (mReposition) Reposition();
		enabled = false;
	}

	// One column: each child goes below the last, by its widget's height.
	public virtual void Reposition()
	{
		mReposition = false;
		float y = 0f;
		foreach (Transform t in Children(transform)) {
			UIWidget w = t.GetComponent<UIWidget>();
			t.localPosition = new Vector3(0f, y, t.localPosition.z);
			y -= w != null ? w.height : 0;
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical }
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
	protected Collider mCollider;
	bool mDragging;

	protected virtual void Start() { mTrans = transform; mCollider = GetComponent<Collider>(); }

	// NGUI's camera sends OnDragStart, OnDrag and OnDragEnd to the pressed object; the release lands on the hovered one.
	protected virtual void OnDragStart()
	{
		if (!enabled || mDragging) return;
		mDragging = true;
		OnDragDropStart();
	}
	protected virtual void OnDrag(Vector2 delta) { if (mDragging) OnDragDropMove(delta); }
	protected virtual void OnDragEnd()
	{
		if (!mDragging) return;
		mDragging = false;
		OnDragDropRelease(UICamera.hoveredObject);
	}

	protected virtual void OnDragDropStart()
	{
		if (mTrans == null) mTrans = transform;
		if (mCollider != null) mCollider.enabled = false;
		mParent = mTrans.parent;
	}

	protected virtual void OnDragDropMove(Vector2 delta) { mTrans.localPosition += new Vector3(delta.x, delta.y, 0f); }

	// Drops the item back under mParent (its slot, or the one the override chose).
	protected virtual void OnDragDropRelease(GameObject surface)
	{
		if (mTrans == null) mTrans = transform;
		if (mCollider != null) mCollider.enabled = true;
		if (mParent != null) mTrans.parent = mParent;
	}
}
