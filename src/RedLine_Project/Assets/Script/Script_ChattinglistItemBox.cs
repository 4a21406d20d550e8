/*
 * Builds and maintains a scrollable grid of card items under CardListGrid. SetItemList reads the
 * player's owned cards, skips the card whose unique ID equals gid, and starts one AddCardToGrid
 * coroutine per remaining card. Each coroutine dresses the shared Cardfreb template, waits for the
 * card's atlas, then clones the template into the grid. Every method that changes the grid first
 * clears the panel's widgetsAreStatic and later restores the saved value. Awake must run before
 * any of these calls, because it caches the panel and drag components from ListItemObj.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Script_ChattingListItemBox : MonoBehaviour
{
	public UIChattingGrid	CardListGrid;
	private UIPanel			CardListPanel;
	private UIDraggablePanel CardDragPanel;
	public GameObject		Cardfreb;
	public GameObject		ListItemObj;

	private void Awake()
	{
		CardListPanel = ListItemObj.GetComponent<UIPanel>();
		CardDragPanel = ListItemObj.GetComponent<UIDraggablePanel>();
	}
	private void Start()
	{

	}
	private void Update()
	{

	}

    public void Reposition()
    {
        CardListGrid.Reposition();
    }

	public void SetItemList(long gid)
	{
		// An owned list of null leaves the grid untouched; an empty list adds nothing but still
		// repositions.
		List<PlayerCard> cardList = PlayerPawn.Instance.GetOwnedPlayerList();
		if (cardList == null) { return; }

		int listMax = cardList.Count;
		for (int i = 0; i < listMax; ++i)
		{
			if (cardList[i].GetUniqueID() == gid) { continue; }
			StartCoroutine(AddCardToGrid(cardList[i]));
		}

		// This runs as soon as the coroutines start, so cards whose coroutine is still waiting on
		// its atlas are added after this layout pass.
		CardListGrid.Reposition();
	}
	public IEnumerator AddCardToGrid(PlayerCard inCard)
	{
		// The previous widgetsAreStatic value is saved here and put back at the end, so only the
		// time spent editing runs with static widgets off.
		bool bPanel = CardListPanel.widgetsAreStatic;
		CardListPanel.widgetsAreStatic = false;
		
		SceneManager.SetLevelGradeOnCard(inCard.GetRarity(), inCard.GetLevel(), Cardfreb, true);
		SceneManager.SetAttributeIconOnCard(inCard, Cardfreb, true);

		
		GameObject usedObj = Cardfreb.transform.Find("Used").gameObject;
		if (usedObj != null)
		{
			// A deck ID of -1 hides the "Used" marker, and any other value shows it.
			if (inCard.GetDeckID() != -1)
			{
				NGUITools.SetActiveSelf(usedObj, true);
			}
			else
			{
				NGUITools.SetActiveSelf(usedObj, false);
			}
		}


		UISprite sp = Cardfreb.transform.Find("CardBase/Image").gameObject.GetComponent<UISprite>();
		RPGMListItem item = Cardfreb.GetComponent<RPGMListItem>();
		// The unique ID is stored on the template as a string, so every clone made from it carries
		// this card's GID.
		item.GID = inCard.GetUniqueID().ToString();
		Debug.Log(" GID : " + item.GID);
		
		Vector3 tpos = sp.transform.localPosition;

		// Execution resumes only after the card's atlas has loaded, so GetCardAtlas on the next
		// line reads an atlas that has been loaded.
		yield return StartCoroutine(UITextureManager.Instance.LoadCardAtlas(inCard.GetCode()));

		sp.atlas = UITextureManager.Instance.GetCardAtlas(inCard.GetCode());
		
		// The image's z is set to -1 on the template before cloning, so the clone inherits that
		// depth.
		tpos.z = -1;
		sp.transform.localPosition = tpos;

		NGUITools.AddChild(CardListGrid.gameObject, Cardfreb);

		CardListPanel.widgetsAreStatic = bPanel;
	}

	/// <summary>
	/// This overload clones the GameObject passed in, not the Cardfreb field, and needs no atlas
	/// loading.
	/// </summary>
	public void AddCardToGrid(GameObject Cardfreb)
	{
		int gridCount = CardListGrid.transform.childCount;
		// The grid is capped: at 65 or more children, the first valid child is destroyed before
		// the new one is added.
		if (gridCount > 64)
		{
			for (int i = 0; i < gridCount; ++i)
			{
				Transform itemTransform = CardListGrid.transform.GetChild(i);
				if (itemTransform == null) { continue; }
				GameObject itemObject = itemTransform.gameObject;
				if (itemObject == null) { continue; }
				NGUITools.Destroy(itemObject);
				break;
			}
		}

		bool bPanel = CardListPanel.widgetsAreStatic;
		CardListPanel.widgetsAreStatic = false;
		

		NGUITools.AddChild(CardListGrid.gameObject, Cardfreb);

		CardListPanel.widgetsAreStatic = bPanel;
	}

	public void RemoveAllGridItem()
	{
		bool bPanel = CardListPanel.widgetsAreStatic;
		CardListPanel.widgetsAreStatic = false;

		// Stepping i back after each destroy rechecks index 0, because this loop expects a
		// destroyed child to leave the hierarchy at once.
		for (int i = 0; i < CardListGrid.transform.childCount; ++i)
		{
			Transform itemTransform = CardListGrid.transform.GetChild(i);
			if (itemTransform == null) { continue; }
			GameObject itemObject = itemTransform.gameObject;
			if (itemObject == null) { continue; }
			NGUITools.Destroy(itemObject);
			--i;
		}

		CardDragPanel.RestrictWithinBounds(true);

		CardListGrid.Reposition();

		// When a SpringPanel is present, its target is reset to the origin after the layout pass.
		SpringPanel sp = CardListGrid.GetComponent<SpringPanel>();
		if (sp)
		{
			Vector3 target = sp.target;
			target.Set(0f, 0f, 0f);
			sp.target = target;
		}
		CardListPanel.widgetsAreStatic = bPanel;
	}

	private void RemoveGridItem(GameObject inItem)
	{
		bool bPanel = CardListPanel.widgetsAreStatic;
		CardListPanel.widgetsAreStatic = false;

		// DestroyImmediate removes the item before Reposition runs, so the layout no longer counts
		// it.
		NGUITools.DestroyImmediate(inItem);

		CardDragPanel.RestrictWithinBounds(true);

		CardListGrid.Reposition();

		SpringPanel sp = CardListGrid.GetComponent<SpringPanel>();
		if (sp)
		{
			Vector3 target = sp.target;
			target.Set(0f, 0f, 0f);
			sp.target = target;
		}
		CardListPanel.widgetsAreStatic = bPanel;

	}

	/// <summary>
	/// Returns true after removing the first child whose GID matches, and returns false when no
	/// child matches.
	/// </summary>
	public bool RemoveGridItem(long gid)
	{
		bool bPanel = CardListPanel.widgetsAreStatic;
		CardListPanel.widgetsAreStatic = false;

		int count = CardListGrid.transform.childCount;
		for (int i = 0; i < count; ++i)
		{
			GameObject itemChild = CardListGrid.transform.GetChild(i).gameObject;
			RPGMListItem listItem = itemChild.GetComponent<RPGMListItem>();
			if (listItem && listItem.GetGID() == gid)
			{
				NGUITools.DestroyImmediate(itemChild);

				CardDragPanel.RestrictWithinBounds(true);

				CardListGrid.Reposition();

				SpringPanel sp = CardListGrid.GetComponent<SpringPanel>();
				if (sp)
				{
					Vector3 target = sp.target;
					target.Set(0f, 0f, 0f);
					sp.target = target;
				}
				CardListPanel.widgetsAreStatic = bPanel;

				return true;
			}
		}
		return false;
	}

	public void RefreshGridItem()
	{
		bool bPanel = CardListPanel.widgetsAreStatic;
		CardListPanel.widgetsAreStatic = false;

		CardDragPanel.RestrictWithinBounds(true);

		CardListGrid.Reposition();

		SpringPanel sp = CardListGrid.GetComponent<SpringPanel>();
		if (sp)
		{
			Vector3 target = sp.target;
			target.Set(0f, 0f, 0f);
			sp.target = target;
		}
		CardListPanel.widgetsAreStatic = bPanel;
	}
}
