/*
 * Lets a deck-editor item be dragged and clicked through NGUI's OnPress, OnDrag and OnClick
 * events. A press saves the start position and resets the movement totals. Drag events add
 * screen-scaled movement, and the item starts moving only when CanDrag allows it and either
 * bStaticMoving is set or the y total passes 50. On release, Drop puts a dragged item back at
 * Origin, and then the drag state is cleared. Message handlers add or remove itemId in the
 * player's sell or trade list and toggle the item's mark.
 */
using UnityEngine;

/// <summary>
/// Attach this script as a parent of the draggable object.
/// </summary>

[AddComponentMenu("RPGM/RPGMDragDropItem")]
public class RPGMDragDropItem : MonoBehaviour
{
	Vector3 Origin;
	bool bDragging;
	/// <summary>
	/// Sum of the scaled y movement since the press, reset in OnPress; without bStaticMoving,
	/// dragging starts only after it passes 50.
	/// </summary>
	float MovingDeltaY;
	float MovingDelta;
	float ClickedTime;
	
	//	카드 타입
	public DeckEditScene.EDeckEditorItemType itemType;
	public long itemId;
			
	public bool bStaticMoving = false;
	public int StaticIndex = -1;
	public int GridIndex = -1;
		
	//	윈도우 재배치
	void UpdateTable ()
	{
		UITable mTable = NGUITools.FindInParents<UITable>(gameObject);
		
		if (mTable != null)
		{
			mTable.repositionNow = true;
		}
	}
	
	//	드롭
	bool Drop ()
	{
		if (SceneManager.Instance.DeckScene != null && SceneManager.Instance.DeckScene.IsAddedDeck(gameObject))
		{
			SceneManager.Instance.DeckScene.SetDeckModified (true);
		}
		
		if (SceneManager.Instance.resultScene != null && SceneManager.Instance.resultScene.IsAddedDeck(gameObject))
		{
		}	
		
		transform.localPosition = Origin;
		// Sends CheckParent to this object and all its children; objects without that method are
		// skipped rather than raising an error.
		BroadcastMessage("CheckParent", SendMessageOptions.DontRequireReceiver);
		
		return false;
	}
	
	void SetMovingItem (bool bDrag)
	{
		if (SceneManager.Instance.DeckScene != null)
		{
			SceneManager.Instance.DeckScene.SetDragCard (bDrag);
		}
		
		bDragging = bDrag;
	}
				
	bool CanDrag ()
	{
		// Dragging is refused only while a result scene exists and its red slot is not draggable.
		if (SceneManager.Instance.resultScene != null && !SceneManager.Instance.resultScene.bIsDraggableRedSlot)
		{
			return false;
		}
			
		return true;
	}
	
	//	드래그
    void OnDrag (Vector2 delta)
    {
        // Touch IDs of -2 and below are ignored.
        if (UICamera.currentTouchID > -2)
        {
			// Scales the delta to an 800-unit screen height: on a 1600-high screen the factor is
			// 0.5, so a 100-pixel drag counts as 50.
			float yfactor = 800f/SceneManager.GameScreenHeight;
			delta *= yfactor;
			MovingDelta += delta.SqrMagnitude();
			MovingDeltaY += delta.y;
			                     
			if (!bDragging)				//	잡고 있을때 아래로 마우스를 당기면 카드가 떨어짐
			{   				
				if (!CanDrag())
					return;
								
				// Without bStaticMoving, the item keeps waiting until the scaled y total is above
				// 50; a total of exactly 50 still waits.
				if (!bStaticMoving && MovingDeltaY <= 50)
					return;
				
				SetMovingItem(true);
				
				Vector3 pos = gameObject.transform.localPosition;
				// While dragging, the item sits at z -1000; Drop later restores Origin, which also
				// restores the original z.
				pos.z = -1000;
				gameObject.transform.localPosition = pos;
			}
			else
			{	
				transform.localPosition += (Vector3)delta;  	
		
				if (PlayerPawn.Instance.GetCurrentScene () == ESCENE_STATUS.ESS_RESULT)
				{
    				if (SceneManager.Instance.resultScene != null)
					{
						SceneManager.Instance.resultScene.DraggingCardOnSlot ();
					}
				}	
				else	
				if (PlayerPawn.Instance.GetCurrentScene () == ESCENE_STATUS.ESS_DECKEDIT)
				{
    				if (SceneManager.Instance.DeckScene != null)
					{
						SceneManager.Instance.DeckScene.DraggingCardOnSlot ();
					}
				}
			}
        }
    }

	//	마우스 프레스
    void OnPress (bool isPressed)
    {
		Collider col = collider;
		
		if (isPressed)
		{
			Origin = transform.localPosition;
			bDragging = false;

			MovingDeltaY = 0;
			MovingDelta = 0;
			
			ClickedTime = Time.time;
		}
		else
		{
			if (bDragging)
			{
				bool bLegal = Drop();
			}
		
			SetMovingItem(false);
			
			//	원래 위치로 복귀
			UISprite obj = (UISprite)gameObject.transform.Find("CardBase/Image").GetComponent<UISprite>();
			// Resets the card image under CardBase/Image to z -1 and depth 1; Find returns null if
			// that child is missing, and the GetComponent call above then throws.
			Vector3 ImgPos = obj.transform.localPosition;
			ImgPos.z = -1;
			
			obj.transform.localPosition = ImgPos;
			obj.depth = 1;
			
			//	클릭 타임
			ClickedTime = Time.time - ClickedTime;
			if (ClickedTime < 0.15f)
			{
			}
		}
		
		if (col != null) 
			col.enabled = !isPressed;
    }
	
	//	마우스 클릭
	void OnClick()
	{				
		//	카드 나무는 온클릭 없음
		if (itemType == DeckEditScene.EDeckEditorItemType.Card)
		{
			return;
		}
		
		//	판매모드일때는 온클릭 없음
		if (SceneManager.Instance.DeckScene != null && SceneManager.Instance.DeckScene.GetDeckEditType () == DeckEditScene.EDeckEditType.CardSell)
		{
			return;
		}
							
		//	덱 튜툐리얼에서 클릭 방지
		if (SceneManager.Instance.DeckScene != null && SceneManager.Instance.DeckScene.IsInDeckTutorial ())
		{
			return;
		}
		
		// Card items, sell mode and the deck tutorial have already returned above, so here card
		// packs open the pack popup and every other type goes to the scene's card view.
		if (itemType == DeckEditScene.EDeckEditorItemType.CardPack)
		{
			// itemId is cast to int here, so ids above int.MaxValue wrap around.
			PopupScene.Instance.OpenUseCardPackPopup((int)itemId);
		}
		else
		{
			SceneManager.Instance.OnCardClick (itemId, false, false);
		}
	}
	
	void OpenCardConfirmPopup ()
	{	
		if (PlayerPawn.Instance.CanBuyNewCard())
		{
			PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID (itemId );
    		if (card != null)
    		{
				NetworkManager.RPGMInterface.SendPktOpenCardPack((int)itemId);
    		}
		}
		else
		{
    		Global.VerifyInvenSize ((int)itemId, null, null, null, null);
		}
	}
	
	void OnAddForSell ()
	{
		// The sell panel is checked first; the trade list is used only when the sell panel is
		// inactive.
		if (SceneManager.Instance.GetSceneInstance().CardSellObj.activeSelf)
		{
			PlayerPawn.Instance.AddCardForSell (itemId);
			SceneManager.Instance.DeckScene.SetToggleCardForSell (gameObject, itemId, true);
		}
		else if (SceneManager.Instance.GetSceneInstance().CardTradeObj.activeSelf)
		{
			OnAddCardTrade ();
		}
	}
	
	void OnRemoveCard ()
	{
		if (SceneManager.Instance.GetSceneInstance().CardSellObj.activeSelf)
		{
			PlayerPawn.Instance.RemoveCardForSell (itemId);
			SceneManager.Instance.DeckScene.SetToggleCardForSell (gameObject, itemId, false);
		}
		else if (SceneManager.Instance.GetSceneInstance().CardTradeObj.activeSelf)
		{
			OnRemoveCardTrade ();
		}
	}
	
	void OnAddCardTrade ()
	{
		// The trade selection holds at most six cards: once six are listed, further adds are
		// ignored and the item is not marked.
		if (PlayerPawn.Instance.GetCardTradeList ().Count >= 6)
		{
			return;
		}
		
		PlayerPawn.Instance.AddCardTrade (itemId);
		SceneManager.Instance.DeckScene.SetToggleCardForSell (gameObject, itemId, true);
	}
	
	void OnRemoveCardTrade ()
	{
		PlayerPawn.Instance.RemoveCardTrade (itemId);
		SceneManager.Instance.DeckScene.SetToggleCardForSell (gameObject, itemId, false);
	}
}
