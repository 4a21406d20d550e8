// Stand-in for NGUI 2 (assembly NGUI): panels and scrolling (draggable panel, scroll bar, spring, centering), grids and tables.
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

// Stand-in only, not an NGUI class: what UIGrid and UITable share. They lay out their active children in one row,
// in child order, when they start, on Reposition and on the next frame after repositionNow is set; a draggable panel
// above them then updates its scroll bars.
public abstract class UILayout : MonoBehaviour
{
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

	public void Reposition()
	{
		if (!mStarted)
		{
			repositionNow = true;
			return;
		}
		float x = 0f;
		foreach (Transform t in transform)
			if (NGUITools.GetActive(t.gameObject))
				x = Place(t, x);
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (drag != null)
			drag.UpdateScrollbars(true);
	}

	// Places the child at x along the row; returns where the next one goes.
	internal abstract float Place(Transform t, float x);
}

// Cells of NGUI's default size, 200 wide.
public class UIGrid : UILayout
{
	internal override float Place(Transform t, float x)
	{
		t.localPosition = new Vector3(x, 0f, t.localPosition.z);
		return x + 200f;
	}
}

// Each child as wide as its widgets, downwards from this object.
public class UITable : UILayout
{
	internal override float Place(Transform t, float x)
	{
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, t);
		b.center -= t.localPosition;
		t.localPosition = new Vector3(x - b.min.x, -b.max.y, t.localPosition.z);
		return x + b.size.x;
	}
}
