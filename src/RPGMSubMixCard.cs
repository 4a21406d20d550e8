/*
 * Builds the list of owned cards that can be spent as material on the card being upgraded, tracks
 * the one material the player picks, and sends the upgrade request. SetSubMixCard filters the
 * owned list by RPGMUpGradeItem's state, fills ListItemBox.Cardfreb for each card, and adds it to
 * the grid. List entries report back through OnSelectItem, OnDeselectItem and GetIsAddItem.
 * SelectItemGID and JokerType hold the pick and are cleared on rebuild, deselection or removal.
 * OnUpGrade takes its material ids from RPGMUpGradeItem.GetSelectItem, not from SelectItemGID.
 */
using UnityEngine;
using System.Xml.Linq;
using System.Collections.Generic;

using SimpleJSON;
using PacketDef;

public class RPGMSubMixCard : MonoBehaviour 
{	
	public Script_ListItemBox ListItemBox;
	public GameObject CardNoneObj;
	
	private long SelectItemGID;
	private int JokerType;	
	private RPGMUpGradeItem UpGradeItem;
	
	void Awake()
	{
		SelectItemGID = -1;
		JokerType = 0;
		
		if (null == UpGradeItem)
		{
			// Needs an active object tagged UpGradeGroup that carries RPGMUpGradeItem; otherwise
			// FindWithTag returns null and the next line throws.
			GameObject upGradeObj = (GameObject)GameObject.FindWithTag("UpGradeGroup");
			UpGradeItem = upGradeObj.GetComponent("RPGMUpGradeItem") as RPGMUpGradeItem;
		}
	}
	
	void Start()
	{
	}

	void Update()
	{
	}
	
	private void SetCardNoneLevel (int count)
	{
		if (count == 0)
		{
			 CardNoneObj.SetActive (true);
		}
		else
		{
			CardNoneObj.SetActive (false);
		}
	}
	
	/// <summary>
	/// Returns true when index is a stat material id from 301 to 306 and the target card's added
	/// stat is still below its cap, which is the base stat times the rarity's multiplier, truncated
	/// to int. Ids 301 to 306 map in order to Str, Dex, Agi, Int, Wis and Con; any other id returns
	/// false. Example: base Str 40 at rarity 2 gives 40 × 0.35 = 14, so AddStr 10 returns true and
	/// AddStr 14 returns false.
	/// </summary>
	private bool IsUsedJokerStat (PlayerCard card, long index )
	{
		// Indexed by GetRarity, so a rarity outside 0 to 4 throws IndexOutOfRangeException.
		float[] mulValue = new float[5]{ 0.25f, 0.3f, 0.35f, 0.4f, 0.5f };
		
		long stat_index = index;
		
		if (stat_index >= 301 && stat_index <= 306)
		{
			switch ((int)(stat_index - 301))
			{
				case 0:
					{
						int value = 	(int)(card.GetBaseStr () * mulValue[card.GetRarity ()]);										

						if (value > card.GetAddStr ())
						{
							return true;
						}
					}
					break;
				case 1:
					{
						int value = (int)(card.GetBaseDex () * mulValue[card.GetRarity ()]);										

						if (value > card.GetAddDex ())
						{
							return true;
						}
					}
					break;
			 	case 2:
					{
						int value = (int)(card.GetBaseAgi () * mulValue[card.GetRarity()]);										

						if (value > card.GetAddAgi ())
						{
							return true;
						}
					}
					break;
			 	case 3:
					{
						int value = (int)(card.GetBaseInt () * mulValue[card.GetRarity ()]);										

						if (value > card.GetAddInt ())
						{
							return true;
						}
					}
					break;
			 	case 4:
					{
						int value = (int)(card.GetBaseWis () * mulValue[card.GetRarity ()]);										

						if (value > card.GetAddWis ())
						{
							return true;
						}
					}
					break;
			 	case 5:
					{
						int value = (int)(card.GetBaseCon () * mulValue[card.GetRarity ()]);										

						if (value > card.GetAddCon ())
						{
							return true;
						}
					}
					break;
			}
		}
	
		return false;
	}

	public void SetSubMixCard(PlayerCard card, UPGRADE_STATE state)
	{
		// Clears the previous selection, because the grid is rebuilt from scratch.
		SelectItemGID = -1;
		JokerType = 0;
		
  		ListItemBox.RemoveAllGridItem();
	
		List<PlayerCard>cardList = PlayerPawn.Instance.GetOwnedPlayerList ();	
		
		int viewCount = 0;
		int maxCount = cardList.Count;
		for (int j = 0; j < maxCount ; j++)
		{
			// Stat mode keeps stat materials the target can still use, skill mode keeps attribute
			// materials, and grade mode keeps joker cards of the target's rarity. Any other state
			// returns before the grid is repositioned or the empty marker is updated.
			if (state == UPGRADE_STATE.US_STAT)
			{
				if (Global.IsSubMixStatCard (cardList[j].GetCode ()) == false)
					continue;
					
				if (IsUsedJokerStat (card, cardList[j].GetUniqueID ()) == false)
					continue;
			}
			else if (state == UPGRADE_STATE.US_SKILL)
			{
				if (Global.IsSubMixAttrCard (cardList[j].GetCode ()) == false)
					continue;
			}
			else if (state == UPGRADE_STATE.US_GRADE)
			{
				if (Global.IsSubMixJokerCard (cardList[j].GetCode ()) == false)
					continue;
					
				if (card.GetRarity () != cardList[j].GetRarity ())
					continue;
			}
			else
			{
				return;
			}
								
			// The same Cardfreb prefab is reconfigured for each card and then passed to
			// AddCardToGrid, so every field must be set before that call.
			GameObject cardObj = ListItemBox.Cardfreb.transform.Find("Image").gameObject;
    		UISprite CardSpriteObj = cardObj.GetComponent<UISprite>();
			
    		CardSpriteObj.atlas = UITextureManager.Instance.GetShopItemAtlas (cardList[j].GetCode ());
    		CardSpriteObj.spriteName =  cardList[j].GetCode ();
			
		    Vector3 ImgPos = CardSpriteObj.transform.localPosition;
		    ImgPos.z = -1;
			CardSpriteObj.transform.localPosition = ImgPos;

    		RPGMListItem uiListItem = ListItemBox.Cardfreb.GetComponent<RPGMListItem>();
			uiListItem.GID = string.Format ("{0}", cardList[j].GetUniqueID ());
			
			RPGMListItem itemScript = ListItemBox.Cardfreb.GetComponent<RPGMListItem>();
			// StaticIndex is the card's position in the owned list, not its position in the grid.
			itemScript.StaticIndex = j;
			
			UILabel CardNum = ListItemBox.Cardfreb.transform.Find("Label_CardNum").gameObject.GetComponent<UILabel>();
			CardNum.text =  "X " + PlayerPawn.Instance.GetSpecialCardNum (cardList[j].GetUniqueID ());
			
			ListItemBox.AddCardToGrid (ListItemBox.Cardfreb);
			++viewCount;
		}
		
		ListItemBox.Reposition ();
		
		//	리스트 없음 표시
		SetCardNoneLevel (viewCount);
		
		// In grade mode, the OK button stays hidden until OnSelectItem picks a material.
		if (UpGradeItem.GetCurrentState() == UPGRADE_STATE.US_GRADE)
		{
			gameObject.transform.Find ("Button_Ok").gameObject.SetActive (false);
		}
		else
		{
			gameObject.transform.Find ("Button_Ok").gameObject.SetActive (true);
		}
	}
			
	/// <summary>
	/// Scans random skill slots 0 to 7 and returns true on the first whose attribute equals attr.
	/// </summary>
	private bool CheckRandomSkillAttr (PlayerCard card, ESKILL_ATTRIBUTE attr)
	{
		for (int j = 0; j < 8; ++ j)
		{
	   		SkillData skillData = card.GetRandomSkillData (j);
			if (skillData.Brief.Attr == (int)attr)
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Produces the same listing as the skill branch of SetSubMixCard, without the state check or
	/// the OK button update.
	/// </summary>
	public void SetSubMixAttrCard(PlayerCard card)
	{
		SelectItemGID = -1;
		JokerType = 0;
		
  		ListItemBox.RemoveAllGridItem();
	
		List<PlayerCard>cardList = PlayerPawn.Instance.GetOwnedPlayerList ();	
		
		int viewCount = 0;
		int maxCount = cardList.Count;
		for (int j = 0; j < maxCount ; j++)
		{
			if (Global.IsSubMixAttrCard (cardList[j].GetCode ()) == false)
				continue;
								
			GameObject cardObj = ListItemBox.Cardfreb.transform.Find("Image").gameObject;
    		UISprite CardSpriteObj = cardObj.GetComponent<UISprite>();
			
    		CardSpriteObj.atlas = UITextureManager.Instance.GetShopItemAtlas (cardList[j].GetCode ());
    		CardSpriteObj.spriteName =  cardList[j].GetCode ();
			
		    Vector3 ImgPos = CardSpriteObj.transform.localPosition;
		    ImgPos.z = -1;
			CardSpriteObj.transform.localPosition = ImgPos;

    		RPGMListItem uiListItem = ListItemBox.Cardfreb.GetComponent<RPGMListItem>();
			uiListItem.GID = string.Format ("{0}", cardList[j].GetUniqueID ());
			
			UILabel CardNum = ListItemBox.Cardfreb.transform.Find("Label_CardNum").gameObject.GetComponent<UILabel>();
			CardNum.text =  "X " + PlayerPawn.Instance.GetSpecialCardNum (cardList[j].GetUniqueID ());

			RPGMListItem itemScript = ListItemBox.Cardfreb.GetComponent<RPGMListItem>();
			itemScript.StaticIndex = j;
			
			ListItemBox.AddCardToGrid (ListItemBox.Cardfreb);
			++viewCount;
		}
		
		ListItemBox.Reposition ();
		
		//	리스트 없음 표시
		SetCardNoneLevel (viewCount);
	}

	/// <summary>
	/// Sends the upgrade packet for the card held by the CardBackPanel-tagged object. Stat and
	/// skill modes send only the first entry of RPGMUpGradeItem's selection, together with
	/// JokerType, and throw if that list is empty. Grade mode sends the whole list, and other
	/// states send nothing.
	/// </summary>
	public void OnUpGrade()
	{
		//1등록된 카드 주스탯 변경
		CardBackPanel CardBack = (CardBackPanel)GameObject.FindWithTag("CardBackPanel").
			GetComponent("CardBackPanel");		
		
		//2제물리스트
		if (UpGradeItem.GetCurrentState() == UPGRADE_STATE.US_STAT)
		{			
			List<long>selectItemList = UpGradeItem.GetSelectItem ();
			NetworkManager.RPGMInterface.SendPktStatUp (CardBack.GetCardData ().GetUniqueID (), selectItemList[0], JokerType);
		}
		else if (UpGradeItem.GetCurrentState() == UPGRADE_STATE.US_SKILL)
		{
			List<long>selectItemList = UpGradeItem.GetSelectItem ();
			NetworkManager.RPGMInterface.SendPktRSkillChange (CardBack.GetCardData ().GetUniqueID (), selectItemList[0], JokerType);
		}
		else if (UpGradeItem.GetCurrentState() == UPGRADE_STATE.US_GRADE)
		{
			List<long>selectItemList = UpGradeItem.GetSelectItem ();					    		
			NetworkManager.RPGMInterface.SendPktCardUpgrade (CardBack.GetCardData ().GetUniqueID (), selectItemList);
		}
	}															
	public void OnExit ()
	{
		gameObject.SetActive (false);
	}
	
	public void OnSelectItem (long gid)
	{
		// Picking the already selected gid again clears the selection, so one call both selects
		// and deselects.
		if (gid == SelectItemGID)
		{
			SelectItemGID = -1;
			JokerType = 0;
			
			if (UpGradeItem.GetCurrentState() == UPGRADE_STATE.US_GRADE)
			{
				gameObject.transform.Find ("Button_Ok").gameObject.SetActive (false);
			}
		}
		else
		{
			SelectItemGID = gid;
			
			// JokerType records gid as an int only when gid has a joker card code.
			if (Global.GetJokerCardCode(gid) != string.Empty)
			{
				JokerType = (int)gid;
			}	
			
			if (UpGradeItem.GetCurrentState() == UPGRADE_STATE.US_GRADE)
			{
				gameObject.transform.Find ("Button_Ok").gameObject.SetActive (true);
			}
		}
	}
	
	public void OnDeselectItem (long gid)
	{
		SelectItemGID = -1;
		JokerType = 0;
		
		if (UpGradeItem.GetCurrentState() == UPGRADE_STATE.US_GRADE)
		{
			gameObject.transform.Find ("Button_Ok").gameObject.SetActive (false);
		}
	}
	
	public void RemoveGridItem (long gid)
	{
		// The selection is reset only if ListItemBox reports that it removed the item.
		if (ListItemBox.RemoveGridItem (gid))
		{			
			SelectItemGID = -1;
			JokerType = 0;
		}
	}
	
	public void OnRemoveAllSelectGridItem ()
	{
		SelectItemGID = -1;
		JokerType = 0;
	}
	
	public bool IsAddItem ()
	{
		// True while nothing is selected; list items use it to decide whether a new selection is
		// allowed.
		if (SelectItemGID > -1)
		{
			return false;
		}
		
		return true;
	}
	
	public void GetIsAddItem (GameObject obj)
	{
		// Replies to the asking item by SendMessage, which runs IsAddItem on it before this method
		// returns.
		obj.SendMessage ("IsAddItem", IsAddItem (), SendMessageOptions.DontRequireReceiver);
	}	
}
