/*
 * Lays out the active children of this object as chat lines, grouped by an "[end]" marker in each
 * child's "Label" text. Each child moves down one cellHeight below a fixed 200 offset. When a
 * child's label contains "[end]", the next child starts a new group: the group counter increases
 * and the row counter resets. With Horizontal arrangement, y depends only on the group. With
 * Vertical arrangement, each group shifts right by maxWidth and each row moves down. Example:
 * Vertical, cellHeight 20, third child of group 1 lands at x=maxWidth, y=-20*2-200=-240.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Simple tool script that will automatically order all children on X and Y based on the specified arrangement.
/// </summary>

[ExecuteInEditMode]
public class UIChattingGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public float maxWidth = 200.0f;
	public float cellHeight = 20.0f;

	public bool hideInactive = true;
	public bool repositionNow = false;
	public bool sorted = false;

	bool mStarted = false;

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

	public static int SortByName(Transform a, Transform b) { return string.Compare(a.name, b.name); }

	public void Reposition()
	{
		// Before Start has run, the call only sets the flag, and Update performs the layout later.
		if (!mStarted) { repositionNow = true; return; }

		Transform myTrans = transform;
		int index = 0;
		int line = 0;

		// When sorted, the children are ordered by name through string.Compare. Otherwise they
		// keep their hierarchy order.
		if (sorted)
		{
			List<Transform> list = new List<Transform>();

			for (int i = 0; i < myTrans.childCount; ++i)
			{
				Transform t = myTrans.GetChild(i);
				if (t)
				{
					if (!hideInactive || NGUITools.GetActive(t.gameObject))
					{
						list.Add(t);
					}
				}
			}

			list.Sort(SortByName);

			for (int i = 0, listmax = list.Count; i < listmax; ++i)
			{
				Transform t = list[i];
				if (!NGUITools.GetActive(t.gameObject) && hideInactive) continue;

				float z = t.localPosition.z;

				t.localPosition = (arrangement == Arrangement.Horizontal) ?
						new Vector3(0f, -cellHeight * line - 200f, z) :
						new Vector3(maxWidth * line, -cellHeight * index - 200f, z);
				++index;


				// Each laid-out child must have a "Label" child holding a UILabel, and the "[end]"
				// check reads that label's text.
				UILabel label = t.Find("Label").gameObject.GetComponent<UILabel>();
				if (label.text.Contains("[end]"))
				{
					index = 0;
					++line;
				}
			}
		}
		else
		{
			for (int i = 0; i < myTrans.childCount; ++i)
			{
				Transform t = myTrans.GetChild(i);
				if (!NGUITools.GetActive(t.gameObject) && hideInactive) continue;

				float z = t.localPosition.z;

				t.localPosition = (arrangement == Arrangement.Horizontal) ?
						new Vector3(0f, -cellHeight * line - 200f, z) :
						new Vector3(maxWidth * line, -cellHeight * index - 200f, z);
				++index;

				UILabel label = t.Find("Label").gameObject.GetComponent<UILabel>();
				if (label.text.Contains("[end]"))
				{
					index = 0;
					++line;
				}
			}
		}

		// A UIDraggablePanel among the parents gets its scrollbars updated for the new content
		// size.
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (drag != null) drag.UpdateScrollbars(true);
	}
}
