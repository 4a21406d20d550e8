/*
 * Fills and empties an NGUI grid of card entries. SetItemList adds an entry for every owned card
 * but one, through the AddCardToGrid coroutine. The add and remove methods set the panel's
 * widgetsAreStatic to false while they change children. After a removal, the panel is held within
 * bounds, the grid is relaid out and any SpringPanel target is pulled back toward the origin.
 * Awake must run first, because every other method uses the panel components it caches from
 * ListItemObj.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Script_ListItemBox : MonoBehaviour
{
	public UIGrid					CardListGrid;
	private UIPanel					CardListPanel;
	private UIDraggablePanel		CardDragPanel;
	public GameObject 				Cardfreb;
	
	public GameObject				ListItemObj;		
	
	void Awake()
	{
		CardListPanel = ListItemObj.GetComponent< UIPanel >();
		CardDragPanel = ListItemObj.GetComponent< UIDraggablePanel >();
	}
	
	void Start () {
	
	}

	void Update ()
	{
	}

	public void Reposition()
	{
		CardListGrid.Reposition();
	}
	public void SetItemList( long gid )
	{
		// set card.
		List<PlayerCard> playerCardList = PlayerPawn.Instance.GetOwnedPlayerList();
		if(playerCardList == null)
			return;
		
		int listCount = playerCardList.Count;
		for( int cardIdx = 0 ; cardIdx < listCount ; ++cardIdx )
		{
			// The card whose unique ID equals gid is left out of the grid.
			if( playerCardList[cardIdx].GetUniqueID() == gid)
			{
				continue;
			}
			// Each coroutine adds its child before its first yield, so the Reposition below
			// already sees every new entry while card atlases may still be loading.
			StartCoroutine(AddCardToGrid(playerCardList[cardIdx]));
		}
		CardListGrid.Reposition();
	}
    public IEnumerator AddCardToGrid(PlayerCard inCard, bool isJokerCard = false)
    {
		// The saved value is put back at the end; for non-joker cards the flag stays false while
		// the atlas loads.
		bool		bw			=	CardListPanel.widgetsAreStatic;
		CardListPanel.widgetsAreStatic				=	false;

        GameObject newCardPrefab = NGUITools.AddChild(CardListGrid.gameObject, Cardfreb);
        SceneManager.SetLevelGradeOnCard(inCard.GetRarity(), inCard.GetLevel(), newCardPrefab, !isJokerCard);
        SceneManager.SetAttributeIconOnCard(inCard, newCardPrefab, !isJokerCard);
        
		GameObject usedObj		=	newCardPrefab.transform.Find("Used").gameObject;
		if ( usedObj != null )
		{
			// A non-negative deck ID shows the Used overlay; a negative one hides it.
			if( inCard.GetDeckID() >= 0 )
			{
				NGUITools.SetActiveSelf(usedObj, true);
			}
			else
			{
				NGUITools.SetActiveSelf(usedObj, false);
			}
		}
		
		UISprite imageSprite	=	newCardPrefab.transform.Find("CardBase/Image").gameObject.GetComponent< UISprite >();
		RPGMListItem item		=	newCardPrefab.GetComponent<RPGMListItem>();
		// RemoveGridItem(long) later matches entries through this ID via GetGID.
		item.GID = inCard.GetUniqueID().ToString();
		Debug.Log(" GID : " + item.GID);
        Vector3 tpos = imageSprite.transform.localPosition;
        // Joker cards take their image from the shop item atlas and show a count label such as "X
        // 3". Other cards wait for their card atlas to load before it is assigned.
        if (isJokerCard)
		{

			imageSprite.atlas				=	UITextureManager.Instance.GetShopItemAtlas( inCard.GetCode() );
			imageSprite.spriteName			=	inCard.GetCode();

			GameObject cardNumObj = newCardPrefab.transform.Find("CardBase/Label_CardNum").gameObject;
			NGUITools.SetActiveSelf(cardNumObj, true);
			
			UILabel numLabel	=	cardNumObj.GetComponent< UILabel >();
            numLabel.text = "X " + PlayerPawn.Instance.GetSpecialCardNum(inCard.GetUniqueID());
        }
		else
		{
			yield return StartCoroutine(UITextureManager.Instance.LoadCardAtlas( inCard.GetCode() ));
			imageSprite.atlas = UITextureManager.Instance.GetCardAtlas(inCard.GetCode());
		}
        tpos.z = -1;
        imageSprite.transform.localPosition = tpos;

		CardListPanel.widgetsAreStatic			=	bw;
    }

	/// <summary>
	/// 사용안함.
	/// </summary>
	public GameObject AddCardToGrid( GameObject Cardfreb )
	{
		bool		bw			=	CardListPanel.widgetsAreStatic;
		CardListPanel.widgetsAreStatic				=	false;

		GameObject	newCardPrefab		=	NGUITools.AddChild( CardListGrid.gameObject, Cardfreb );

		CardListPanel.widgetsAreStatic				=	bw;
		return newCardPrefab;
	}

	/// <summary>
	/// 전부!.
	/// </summary>
	public void RemoveAllGridItem()
	{
		bool		bw			=	CardListPanel.widgetsAreStatic;
		CardListPanel.widgetsAreStatic				=	false;
		
		// Decrementing i revisits the same index. This relies on each destroyed child leaving
		// childCount at once, so the next child shifts into its slot.
		for (int i = 0; i < CardListGrid.transform.childCount; ++i)
		{
			Transform tf = CardListGrid.transform.GetChild(i);
			if ( tf == null ) continue;
            GameObject obj = tf.gameObject;
            if ( obj == null ) continue;
            NGUITools.Destroy(obj);
            i--;
		}
		
		CardDragPanel.RestrictWithinBounds(true);

		CardListGrid.Reposition();
		SpringPanel spr = CardListGrid.GetComponent< SpringPanel >();
		if ( spr )
        {
            // Only x and z of each spring target are reset here, and y is kept.
            Vector3 tvec = spr.target;
            tvec.Set(0, spr.target.y, 0);
            spr.target = tvec;
        }

		spr = ListItemObj.GetComponent< SpringPanel >();
		if ( spr )
        {
            Vector3 tvec = spr.target;
            tvec.Set(0, spr.target.y, 0);
            spr.target = tvec;
        }

		CardListPanel.widgetsAreStatic				=	bw;
	}

	/// <summary>
	/// 리스트에 포함된 아이템인지 체크해서 지움.
	/// </summary>
	private void RemoveGridItem(GameObject inItem)
	{
		bool		bw			=	CardListPanel.widgetsAreStatic;
		CardListPanel.widgetsAreStatic				=	false;
		
		// DestroyImmediate removes the child at once, so the following Reposition no longer lays
		// it out.
		NGUITools.DestroyImmediate( inItem );
		CardDragPanel.RestrictWithinBounds(true);

		CardListGrid.Reposition();
		SpringPanel spr = CardListGrid.GetComponent< SpringPanel >();
		if ( spr )
		{
			Vector3 tvec = spr.target;
			// Here the spring target goes fully to the origin, unlike in RemoveAllGridItem, which
			// keeps y.
			tvec.Set( 0, 0, 0 );
			spr.target = tvec;
		}
		CardListPanel.widgetsAreStatic				=	bw;
	}
	
	public bool RemoveGridItem(long gid) // using Named as UID
	{
		bool		bw			=	CardListPanel.widgetsAreStatic;
		CardListPanel.widgetsAreStatic				=	false;
		
		int childCount			=	CardListGrid.transform.childCount;
		
		for (int i = 0; i < childCount; ++i)
		{
			UnityEngine.Transform tf = CardListGrid.transform.GetChild(i);
			
			GameObject childObj		= tf.gameObject;
			RPGMListItem item		= childObj.GetComponent<RPGMListItem>();
			// Only the first entry with a matching GID is removed; the method returns false when
			// none matches.
			if ( item && item.GetGID() == gid)
			{
				NGUITools.DestroyImmediate( childObj );
				CardDragPanel.RestrictWithinBounds(true);
	
				CardListGrid.Reposition();
				SpringPanel spr = CardListGrid.GetComponent< SpringPanel >();
				if ( spr )
				{
					Vector3 tvec = spr.target;
					tvec.Set( 0, 0, 0 );
					spr.target = tvec;
				}
	
				CardListPanel.widgetsAreStatic				=	bw;
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Re-lays out the grid and resets the spring target without adding or removing entries.
	/// </summary>
	public void RefreshGridItem()
	{
		bool		bw			=	CardListPanel.widgetsAreStatic;
		CardListPanel.widgetsAreStatic				=	false;
		
		CardDragPanel.RestrictWithinBounds(true);

		CardListGrid.Reposition();
		SpringPanel spr = CardListGrid.GetComponent< SpringPanel >();
		if ( spr )
		{
			Vector3 tvec = spr.target;
			tvec.Set( 0, 0, 0 );
			spr.target = tvec;
		}
		CardListPanel.widgetsAreStatic				=	bw;
	}
}
