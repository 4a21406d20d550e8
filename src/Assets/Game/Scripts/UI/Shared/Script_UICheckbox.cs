using System.Collections.Generic;
using UnityEngine;

namespace RPGMDefine
{
	// A checkbox; with sibling checkboxes under the same parent it is a radio button (the shop tabs, the 3/7/30-day
	// choice): checking one unchecks the others, and a click on a checked radio button keeps it checked.
	// CheckedObject (the check mark) is shown while checked.
	[AddComponentMenu("RPGM/UI/UICheckbox")]
	public class Script_UICheckbox : MonoBehaviour
	{
		public GameObject CheckedObject;

		private bool mChecked = false;

		public bool isChecked
		{
			get { return mChecked; }
			set
			{
				mChecked = value;
				if (CheckedObject != null)
					CheckedObject.SetActive(value);

				if (value)
				{
					foreach (Script_UICheckbox other in GetSiblings())
					{
						if (other.mChecked)
							other.isChecked = false;
					}
				}
			}
		}

		void Start()
		{
			if (CheckedObject != null)
				CheckedObject.SetActive(mChecked);
		}

		void OnClick()
		{
			isChecked = !mChecked || GetSiblings().Count > 0;
		}

		private List<Script_UICheckbox> GetSiblings()
		{
			List<Script_UICheckbox> siblings = new List<Script_UICheckbox>();
			if (transform.parent != null)
			{
				foreach (Script_UICheckbox other in transform.parent.GetComponentsInChildren<Script_UICheckbox>(true))
				{
					if (other != this && other.transform.parent == transform.parent)
						siblings.Add(other);
				}
			}
			return siblings;
		}
	}
}
