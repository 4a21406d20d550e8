/*
 * Fills one chat row from a ChatData entry and an optional PlayerCard, using the child objects
 * Label, Sprite and Sprite_DownLine. With a card, the icon comes from the card's job and rarity,
 * and an underline is sized to the printed message and tinted by rarity. ItemIndex also takes the
 * card's unique ID. Without a card, ItemIndex is cleared and the chat type picks the layout:
 * normal chat shows a grade icon read from the message's first character, notices show a fixed
 * icon, and other types hide the icon.
 */
using UnityEngine;

public class ChattingItem : MonoBehaviour
{
	public GameObject		CurrentScene;
	private GameObject		LabelObj = null;
	private GameObject		SpriteObj = null;
	private GameObject		DownLineSpriteObj = null;
	
	public	string			ItemIndex = string.Empty;

	/// <summary>
	/// NGUI color tags indexed by card rarity, parallel to RarityColorToHex, so a rarity must be 0
	/// to 4 to index both.
	/// </summary>
	string[] RarityColor = 
	{
		"[8d6b57]",
		"[979b84]",
		"[c69b4f]",
		"[8e56d9]",
		"[cf383a]"
	};

	/// <summary>
	/// The same five colors as RGBA values with full alpha, used to tint the underline sprite.
	/// </summary>
	uint[] RarityColorToHex =
	{
	    0x8d6b57FF,
	    0x979b84FF,
	    0xc69b4fFF,
	    0x8e56d9FF,
	    0xcf383aFF
	};
	
	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}


	public string itemIndex
	{
		get { return ItemIndex; }
		set
		{
			ItemIndex = value;
		}
	}

	public void SetItem(ChatData data, PlayerCard card)
	{
		GameObject labelObj = gameObject.transform.Find("Label").gameObject;
		GameObject spriteObj = gameObject.transform.Find("Sprite").gameObject;
		GameObject spriteDownObj = gameObject.transform.Find("Sprite_DownLine").gameObject;

		if (labelObj == null || spriteObj == null || spriteDownObj == null) { return; }

		string nickName = string.Empty;
		// Only normal chat gets the "nick : " prefix; for every other type nickName stays empty in
		// the text built below.
		if (data.type == EChattingType.ECT_NONE)
		{
			nickName = data.nick + " : ";
		}

		UILabel label = labelObj.GetComponent<UILabel>();
		label.IsLineFeed = false;

		if (card != null)
		{
			int rare = card.GetRarity();

			DataCardJob job = DatabaseManager.Instance.GetDataCardJobByUID(card.GetJobGroup());
			UISprite sprite = spriteObj.GetComponent<UISprite>();
			// The icon name is the job icon base plus rarity + 1, so rarity 2 gives a name ending
			// in 3.
			sprite.spriteName = string.Format("{0}{1}", job.GetJobIconName(), rare + 1);
			int nickMax = label.font.PrintedSize(nickName);
			// Puts the icon just past the printed width of the nickname prefix, inside the gap
			// left by the spaces below.
			sprite.transform.localPosition = new Vector3(nickMax, 0, 0);

			sprite = spriteDownObj.GetComponent<UISprite>();
			int messageMax = label.font.PrintedSize(data.message);
			// The underline spans the message's printed width plus 30, starts after the nickname
			// and sits one label height lower.
			sprite.transform.localScale = new Vector3(messageMax + 30, 1, 1);
			int nameTotalMax = label.font.PrintedSize(nickName);
			sprite.transform.localPosition = new Vector3(nameTotalMax, -label.transform.localScale.y, 0);
			sprite.color = NGUIMath.HexToColor(RarityColorToHex[rare]);
			// The four spaces leave room for the icon, and [-] closes the rarity color tag opened
			// before the message.
			label.text = nickName + "    " + RarityColor[rare] + data.message + "[-][end]";
			ItemIndex = card.GetUniqueID().ToString();



			spriteObj.SetActive(true);
			spriteDownObj.SetActive(true);
		}
		else
		{
			ItemIndex = string.Empty;
			spriteDownObj.SetActive(false);

			if (data.type == EChattingType.ECT_NONE)
			{
				label.transform.localPosition = new Vector3(-43, label.transform.localPosition.y, label.transform.localPosition.z);
				UISprite sprite = spriteObj.GetComponent<UISprite>();
				// The message must start with a digit that holds the grade: "3hello" gives sprite
				// Grade04, and the text keeps only "hello".
				sprite.spriteName = string.Format("Grade0{0}", int.Parse(data.message.Substring(0, 1)) + 1);
				sprite.transform.localPosition = new Vector3(-77, sprite.transform.localPosition.y, sprite.transform.localPosition.z);
				sprite.transform.localScale = new Vector3(30, 30, sprite.transform.localScale.z);
				sprite.gameObject.SetActive(true);

				// Substring(1) drops the grade digit that was read above.
				label.text = data.color + nickName + data.message.Substring(1) + "[-][end]";
			}
			else if (data.type == EChattingType.ECT_NOTICE)
			{
				label.transform.localPosition = new Vector3(-43, label.transform.localPosition.y, label.transform.localPosition.z);
				UISprite sprite = spriteObj.GetComponent<UISprite>();
				sprite.spriteName = "PhaseBig05";
				sprite.transform.localPosition = new Vector3(-85, sprite.transform.localPosition.y, sprite.transform.localPosition.z);
				sprite.transform.localScale = new Vector3(40, 25, sprite.transform.localScale.z);
				sprite.gameObject.SetActive(true);
				label.text = data.color + data.message + "[-][end]";
			}
			else
			{
				label.transform.localPosition = new Vector3(-77, label.transform.localPosition.y, label.transform.localPosition.z);
				spriteObj.SetActive(false);
				label.text = data.color + nickName + data.message + "[-][end]";
			}
		}
	}

	/// <summary>
	/// Returns the larger of league and a tier taken from dungeon (below 2 gives 0, 2 gives 1, 3
	/// gives 2, 4 gives 3, 5 or more gives 4). For example, league 1 with dungeon 4 returns 3.
	/// </summary>
	private int GetChttingIcon(int league, int dungeon)
	{
        int leagueMax;

        if (dungeon < 2)
        {
            leagueMax = 0;
        }
        else if (dungeon < 3)
        {
            leagueMax = 1;
        }
        else if (dungeon < 4)
        {
            leagueMax = 2;
        }
        else if (dungeon < 5)
        {
            leagueMax = 3;
        }
        else
        {
            leagueMax = 4;
        }

        return league > leagueMax ? league : leagueMax;
	}

	public void SetItemSprite(long index)
	{
	}
}
