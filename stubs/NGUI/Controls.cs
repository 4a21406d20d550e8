// Stand-in for NGUI 2 (assembly NGUI): controls (input, checkbox, slider, buttons), animations played at once, UICamera.
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Forward = 1,
	}
}

// A text field: the host types into it by setting text; its label shows what was typed.
public class UIInput : MonoBehaviour
{
	public UILabel label;

	[SerializeField] string mText = "";

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			if (label != null)
				label.text = mText;
		}
	}
}

// A click (OnClick) turns it on or off.
public class UICheckbox : MonoBehaviour
{
	public bool isChecked;

	void OnClick()
	{
		if (enabled)
			isChecked = !isChecked;
	}
}

public class UISlider : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	// 0..1
	public float sliderValue
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UIButton : MonoBehaviour
{
}

// A click turns its target on (a menu button that opens its screen).
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;

	void OnClick()
	{
		if (target != null)
			NGUITools.SetActive(target, true);
	}
}

// Plays the tweens of its object; the stand-in's tweens have nothing to move, and NGUI's default is to leave the
// object on or off as it is, so nothing changes.
public class UIButtonTween : MonoBehaviour
{
	public void Play(bool forward)
	{
	}
}

// Plays an animation to its end at once: the stand-in's animations have no clips, so nothing changes.
public class ActiveAnimation : MonoBehaviour
{
	static public ActiveAnimation Play(Animation anim, AnimationOrTween.Direction playDirection)
	{
		ActiveAnimation aa = NGUITools.Own<ActiveAnimation>(anim.gameObject);
		return aa != null ? aa : anim.gameObject.AddComponent<ActiveAnimation>();
	}
}

// The touch/mouse state; the host drives objects by their messages (OnClick ...), no pointer is over anything.
public class UICamera : MonoBehaviour
{
	// -1 = left mouse button (or the touch being handled, 0 and up).
	static public int currentTouchID = -1;

	static public bool IsHighlighted(GameObject go)
	{
		return false;
	}
}
