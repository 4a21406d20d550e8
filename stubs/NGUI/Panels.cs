// Stand-in for NGUI 2 (assembly NGUI): panels and scrolling (draggable panel, scroll bar, spring, centering), grids and tables.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public bool widgetsAreStatic = false;
}

public class UIScrollBar : MonoBehaviour
{
	[SerializeField] float mScroll;

	// 0 = top (left), 1 = bottom (right).
	public float scrollValue
	{
		get { return mScroll; }
		set { mScroll = Mathf.Clamp01(value); }
	}
}

// Scrolls its content by moving itself; the view (the panel's clip area, of no size here) stays where the
// panel was when it awoke. Drag amount 0..1 = where the view centre lies on the content, from top-left.
[RequireComponent(typeof(UIPanel))]
public class UIDraggablePanel : MonoBehaviour
{
	public UIScrollBar verticalScrollBar;

	Vector3 mViewPosition;
	Vector3 mLastPosition;

	void Awake()
	{
		mViewPosition = mLastPosition = transform.localPosition;
	}

	// The panel moved (dragged, sprung or recentred): the scroll bars follow.
	void Update()
	{
		if (transform.localPosition != mLastPosition)
			UpdateScrollbars(false);
	}

	// The box around the widgets of the content, in the panel's space.
	public Bounds bounds
	{
		get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); }
	}

	// Where the view centre is, in the world.
	internal Vector3 ViewCenter
	{
		get { return transform.parent != null ? transform.parent.TransformPoint(mViewPosition) : mViewPosition; }
	}

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UpdateScrollbars(false);
	}

	// The move (in the panel's parent space) that brings the view centre to the given point of the content.
	internal Vector3 MoveTo(Vector3 contentPoint)
	{
		Vector3 d = transform.InverseTransformPoint(ViewCenter) - contentPoint;
		return Vector3.Scale(new Vector3(d.x, d.y, 0f), transform.localScale);
	}

	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		Bounds b = bounds;
		transform.localPosition += MoveTo(new Vector3(b.min.x + x * b.size.x, b.max.y - y * b.size.y, 0f));
		if (updateScrollbars)
			UpdateScrollbars(false);
	}

	public void UpdateScrollbars(bool recalculateBounds)
	{
		mLastPosition = transform.localPosition;
		if (verticalScrollBar == null)
			return;
		Bounds b = bounds;
		Vector3 view = transform.InverseTransformPoint(ViewCenter);
		verticalScrollBar.scrollValue = b.size.y > 0f ? (b.max.y - view.y) / b.size.y : 0f;
	}

	// Brings the view back onto the content when it has left it: at once or with a spring. Whether it had to.
	public bool RestrictWithinBounds(bool instant)
	{
		Bounds b = bounds;
		Vector3 view = transform.InverseTransformPoint(ViewCenter);
		Vector3 inside = new Vector3(Mathf.Clamp(view.x, b.min.x, b.max.x), Mathf.Clamp(view.y, b.min.y, b.max.y), view.z);
		if (inside == view)
			return false;
		Vector3 target = transform.localPosition + MoveTo(inside);
		if (instant)
			MoveRelative(target - transform.localPosition);
		else
			SpringPanel.Begin(gameObject, target, 13f);
		return true;
	}
}

// Moves its object's local position towards target each frame until there, then turns itself off.
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	bool mBegun;

	void Awake()
	{
		if (!mBegun)
			target = transform.localPosition;
	}

	void Update()
	{
		Vector3 pos = transform.localPosition;
		Vector3 next = pos + (target - pos) * (1f - (float)System.Math.Exp(-strength * Time.deltaTime));
		if ((target - next).magnitude < 0.01f)
		{
			next = target;
			enabled = false;
		}
		transform.localPosition = next;
	}

	static public SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = NGUITools.Own<SpringPanel>(go);
		if (sp == null)
			sp = go.AddComponent<SpringPanel>();
		sp.mBegun = true;
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}

// Springs the draggable panel above it so that the child of this object nearest the view centre is centred.
public class UICenterOnChild : MonoBehaviour
{
	GameObject mCenteredObject;

	public GameObject centeredObject
	{
		get { return mCenteredObject; }
	}

	void OnEnable()
	{
		Recenter();
	}

	public void Recenter()
	{
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (drag == null)
			return;
		Vector3 center = drag.ViewCenter;
		Transform closest = null;
		float min = float.MaxValue;
		foreach (Transform t in transform)
		{
			float d = (t.position - center).magnitude;
			if (t.gameObject.activeInHierarchy && d < min)
			{
				min = d;
				closest = t;
			}
		}
		mCenteredObject = closest != null ? closest.gameObject : null;
		if (closest != null)
			SpringPanel.Begin(drag.gameObject, drag.transform.localPosition + drag.MoveTo(drag.transform.InverseTransformPoint(closest.position)), 8f);
	}
}

public class UIDraggableCamera : MonoBehaviour
{
	// How much a drag moves the camera on each axis.
	public Vector2 scale = new Vector2(1f, 1f);
}

// Lays the active children out in cells of cellWidth x cellHeight, in child (or name) order.
public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow = false;
	public bool sorted = false;
	public bool hideInactive = true;

	bool mStarted;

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

	public void Reposition()
	{
		if (!mStarted)
		{
			repositionNow = true;
			return;
		}
		int x = 0, y = 0;
		foreach (Transform t in UITable.Children(transform, sorted, hideInactive))
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (drag != null)
			drag.UpdateScrollbars(true);
	}
}

// Lays the active children out in rows of columns (0 = one row), each column as wide and each row as high as its
// largest child's widgets, with padding around each; downwards from this object.
public class UITable : MonoBehaviour
{
	public int columns = 0;
	public Vector2 padding = new Vector2(0f, 0f);
	public bool sorted = false;
	public bool hideInactive = true;
	public bool repositionNow = false;

	bool mStarted;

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

	static internal List<Transform> Children(Transform parent, bool sorted, bool hideInactive)
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform t in parent)
			if (!hideInactive || NGUITools.GetActive(t.gameObject))
				list.Add(t);
		if (sorted)
			list.Sort((a, b) => string.Compare(a.name, b.name));
		return list;
	}

	public void Reposition()
	{
		if (!mStarted)
		{
			repositionNow = true;
			return;
		}
		List<Transform> list = Children(transform, sorted, hideInactive);
		int cols = columns > 0 ? columns : list.Count;
		int rows = cols > 0 ? (list.Count + cols - 1) / cols : 0;
		Bounds[] b = new Bounds[list.Count];
		float[] width = new float[cols], height = new float[rows];
		for (int i = 0; i < list.Count; i++)
		{
			b[i] = NGUIMath.CalculateRelativeWidgetBounds(transform, list[i]);
			b[i].center -= list[i].localPosition;
			width[i % cols] = Mathf.Max(width[i % cols], b[i].size.x);
			height[i / cols] = Mathf.Max(height[i / cols], b[i].size.y);
		}
		float x = 0f, y = 0f;
		for (int i = 0; i < list.Count; i++)
		{
			list[i].localPosition = new Vector3(x + padding.x - b[i].min.x, -y - padding.y - b[i].max.y, list[i].localPosition.z);
			x += width[i % cols] + padding.x * 2f;
			if (i % cols == cols - 1)
			{
				x = 0f;
				y += height[i / cols] + padding.y * 2f;
			}
		}
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (drag != null)
			drag.UpdateScrollbars(true);
	}
}
