// Stand-in for NGUI 2 (assembly NGUI): widgets (labels, sprites), atlases and fonts; nothing is drawn.
using System.Text.RegularExpressions;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	// Would scale the widget to its image's pixel size; the placeholder images have none.
	public virtual void MakePixelPerfect()
	{
	}
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	// The text as set, colour codes ([rrggbb], [-]) included.
	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	// Labels share one default font (fonts are assets, not scene objects).
	public UIFont font
	{
		get { return (UIFont)Resources.Load("NGUI/DefaultFont", typeof(UIFont)); }
	}

	// Whether a text longer than the label's line width goes on onto new lines (this stand-in prints no lines).
	public bool IsLineFeed = true;
}

public class UIFont : MonoBehaviour
{
	static readonly Regex sCodes = new Regex(@"\[([0-9a-fA-F]{6}|-)\]");

	// The width in pixels of the text printed in this font (colour codes are not printed): lines are 20 pixels
	// high and every character is half of that wide.
	public int PrintedSize(string text)
	{
		return string.IsNullOrEmpty(text) ? 0 : sCodes.Replace(text, "").Length * 10;
	}
}

public class UIAtlas : MonoBehaviour
{
}

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName = "";

	public UIAtlas atlas { get; set; }

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value ?? ""; }
	}
}

public class UISlicedSprite : UISprite
{
}

public class UITiledSprite : UISprite
{
}

public class UIFilledSprite : UISprite
{
	[SerializeField] float mFillAmount = 1f;

	// The shown part of the sprite, 0..1.
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
