using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

// The UI atlases that no scene holds, loaded from Resources once and kept: one per card (by card code),
// the shop items (jokers, tickets, packs and goods, by sprite name), and the boss room of each dungeon's
// boss-rush and limit modes.
public class UITextureManager
{
	private const string CARD_ATLAS_PATH = "Atlas/Card/";
	private const string SHOP_ITEM_ATLAS_PATH = "Atlas/ShopItem";
	private const string BOSSRUSH_ATLAS_PATH = "Atlas/BossRush/BossRush_";
	private const string LIMIT_ATLAS_PATH = "Atlas/Limit/Limit_";

	private static UITextureManager mInstance = null;

	private Dictionary<string, UIAtlas> mAtlases = new Dictionary<string, UIAtlas>();

	public static UITextureManager Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new UITextureManager();
			}
			return mInstance;
		}
	}

	private UIAtlas LoadAtlas(string path)
	{
		UIAtlas atlas;
		if (mAtlases.TryGetValue(path, out atlas) == false || atlas == null)
		{
			atlas = Resources.Load(path, typeof(UIAtlas)) as UIAtlas;
			mAtlases[path] = atlas;
		}
		return atlas;
	}

	// The card's atlas once LoadCardAtlas has loaded it, else null.
	public UIAtlas GetCardAtlas(string cardCode)
	{
		UIAtlas atlas;
		mAtlases.TryGetValue(CARD_ATLAS_PATH + cardCode, out atlas);
		return atlas;
	}

	public IEnumerator LoadCardAtlas(string cardCode)
	{
		LoadAtlas(CARD_ATLAS_PATH + cardCode);
		yield break;
	}

	public IEnumerator LoadCardAtlas(List<string> cardCodes)
	{
		foreach (string cardCode in cardCodes)
		{
			LoadAtlas(CARD_ATLAS_PATH + cardCode);
		}
		yield break;
	}

	public IEnumerator LoadAndGetCardAtlas(string cardCode, Action<UIAtlas> onLoaded)
	{
		onLoaded(LoadAtlas(CARD_ATLAS_PATH + cardCode));
		yield break;
	}

	public UIAtlas GetShopItemAtlas(string spriteName)
	{
		return string.IsNullOrEmpty(spriteName) ? null : LoadAtlas(SHOP_ITEM_ATLAS_PATH);
	}

	public UIAtlas GetBossRushDungeonAtlas(int dungeonIndex)
	{
		return LoadAtlas(BOSSRUSH_ATLAS_PATH + dungeonIndex);
	}

	public UIAtlas GetLimitDungeonAtlas(int dungeonIndex)
	{
		return LoadAtlas(LIMIT_ATLAS_PATH + dungeonIndex);
	}
}
