// Stand-in for NGUI 2 (assembly NGUI): NGUITools and NGUIMath, the helpers the scripts call.
using UnityEngine;

static public class NGUITools
{
	static public void SetActiveSelf(GameObject go, bool state)
	{
		go.SetActive(state);
	}

	// Turns the object on or off; turning it on also turns on its children when none of them is on
	// (objects made for Unity 3.5's flat active state).
	static public void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
		if (!state || go.transform.childCount == 0)
			return;
		foreach (Transform child in go.transform)
			if (child.gameObject.activeSelf)
				return;
		foreach (Transform child in go.transform)
			SetActive(child.gameObject, true);
	}

	static public bool GetActive(GameObject go)
	{
		return go && go.activeInHierarchy;
	}

	// A copy of the prefab under the parent, at the parent's origin with unit scale.
	static public GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localEulerAngles = Vector3.zero;
			t.localScale = Vector3.one;
		}
		return go;
	}

	// A game object leaves its parent at once (grids stop counting it), then is destroyed at the end of the frame.
	static public void Destroy(Object obj)
	{
		GameObject go = obj as GameObject;
		if (go != null)
			go.transform.parent = null;
		if (obj != null)
			Object.Destroy(obj);
	}

	static public void DestroyImmediate(Object obj)
	{
		if (obj != null)
			Object.DestroyImmediate(obj);
	}

	// The component on the object or its nearest parent that has one (never added to a blank object).
	static public T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			T c = Own<T>(t.gameObject);
			if (c != null)
				return c;
		}
		return null;
	}

	static internal T Own<T>(GameObject go) where T : Component
	{
		foreach (T c in go.GetComponentsInChildren<T>(true))
			if (c.gameObject == go)
				return c;
		return null;
	}
}

static public class NGUIMath
{
	// 0xRRGGBBAA to a colour.
	static public Color HexToColor(uint val)
	{
		return new Color(((val >> 24) & 0xFF) / 255f, ((val >> 16) & 0xFF) / 255f, ((val >> 8) & 0xFF) / 255f, (val & 0xFF) / 255f);
	}

	// The box around the active widgets under child, in root's local space (a widget covers -0.5..0.5 of its own
	// space, so its size is its scale, as in NGUI 2); no widgets: child's origin.
	static internal Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
	{
		bool any = false;
		Bounds b = new Bounds(root.InverseTransformPoint(child.position), Vector3.zero);
		foreach (UIWidget w in child.GetComponentsInChildren<UIWidget>())
		{
			for (int i = 0; i < 4; i++)
			{
				Vector3 p = root.InverseTransformPoint(w.transform.TransformPoint(new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, 0f)));
				if (!any)
					b = new Bounds(p, Vector3.zero);
				else
					b.Encapsulate(p);
				any = true;
			}
		}
		return b;
	}
}
