/*
 * Turns an NGUI sprite into a toggle button: each press-down flips State between Normal and Pushed
 * and swaps the target sprite to match. SetState applies the same changes from code.
 */
using UnityEngine;

// http://www.tasharen.com/games/ngui/docs/?page=class_u_i_button_highlight

[ExecuteInEditMode]
[AddComponentMenu("RPGM/UI/Pushed Button")]
public class Script_PushedButton : MonoBehaviour
{
	public UISprite	target;
	public string	normalSprite;
	public string	hoverSprite;
	public string	pressedSprite;
	public PushedState State;

	public enum PushedState
	{
		Normal = 0,
		Over,
		Pushed,
	}
	
	private void OnEnable()
	{
		// 오버드 상태에서 해제되었을 때 자동으로 이미지 딛오하기.
		if (target != null)
		{
			// Picks the sprite from highlight alone and ignores State, so a button left Pushed
			// shows the normal or hover sprite after being re-enabled.
			target.spriteName = (UICamera.IsHighlighted(gameObject)) ? hoverSprite : normalSprite;
		}
	}

	private void Start()
	{
		if (target == null)
		{
			// OnEnable runs before Start, so on the first enable without an assigned target no
			// sprite is set.
			target = GetComponentInChildren<UISprite>();
		}
	}

	private void OnHover(bool isOver)
	{
	}

	void OnPress(bool pressed)
	{
		// Only press-down toggles; releases are ignored, and a State of Over blocks toggling.
		if (!enabled || target == null) return;

		if (pressed)
		{
			// 꾸욱 눌렀을 때.
			if (State == PushedState.Normal)
			{
				State = PushedState.Pushed;
				target.spriteName = pressedSprite;
				target.MakePixelPerfect();
			}
			else if (State == PushedState.Pushed)
			{
                State = PushedState.Normal;
				target.spriteName = normalSprite;
				target.MakePixelPerfect();
			}
		}
	}

	/// <summary>
	/// Passing Over leaves both State and the sprite unchanged.
	/// </summary>
	public void SetState(PushedState inState)
	{
		if (inState == PushedState.Pushed)
		{
			State = PushedState.Pushed;
			target.spriteName = pressedSprite;
			target.MakePixelPerfect();
		}
		else if (inState == PushedState.Normal)
		{
			State = PushedState.Normal;
			target.spriteName = normalSprite;
			target.MakePixelPerfect();
		}
	}
}
