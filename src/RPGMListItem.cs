/*
 * Represents one owned card, identified by its GID string, that opens the card view on click and
 * toggles its selection through OnAdd. Selection rules are shared with ScriptObj by SendMessage.
 * OnAdd first sends GetIsAddItem, which a receiver such as RPGMSubMixCard answers at once by
 * calling IsAddItem. OnSelectItem or OnDeselectItem then reports the new state.
 */
using UnityEngine;

/// <summary>
/// Attach this script as a parent of the draggable object.
/// </summary>

[AddComponentMenu("RPGM/RPGMListItem")]
public class RPGMListItem : MonoBehaviour
{
	Vector3 Origin;
	bool bDragging;
	float MovingDeltaY;
	float MovingDelta;
	float ClickedTime;
			
	public bool bStaticMoving = false;
	public string GID = "-1";
	public int StaticIndex = -1;
	
	public GameObject SelectSpriteObj;
	public GameObject DeselectSpriteObj;
	
	public GameObject ScriptObj;
		
	private bool bIsAddItem;
	
	public CardBackPanel CardBack;
	public CardBackPanel JokerBack;
	
	void Awake ()
	{
		bIsAddItem = true;
	}

	//	윈도우 재배치
	void UpdateTable ()
	{
		UITable mTable = NGUITools.FindInParents<UITable>(gameObject);
		
		if (mTable != null)
		{
			mTable.repositionNow = true;
		}
	}
	
	#region Mouse,Touch Event
	
	//	마우스 클릭
	void OnClick()
	{				
		// long.Parse throws if GID is not a number; the click acts only when the player owns a
		// card with that id.
		long gid = long.Parse(GID);			
		PlayerCard card = PlayerPawn.Instance.GetOwnedPlayerCardByGID (gid);
    	if (card != null)
    	{
			SceneManager.Instance.OnCardClick (gid, true, false);
		}
	}
		
	//	제물 선택, 취소
	public void OnAdd ()
	{
		long gid = long.Parse(GID);
		
		ScriptObj.SendMessage ("GetIsAddItem", gameObject, SendMessageOptions.DontRequireReceiver);
				
		// A new selection needs bIsAddItem to be true, but an entry that is already selected can
		// always be deselected.
		if (bIsAddItem || SelectSpriteObj.activeSelf)	
		{
			SelectSpriteObj.SetActive (!SelectSpriteObj.activeSelf);				
			DeselectSpriteObj.SetActive (!SelectSpriteObj.activeSelf);
			
			if (SelectSpriteObj.activeSelf)	
			{
				ScriptObj.SendMessage ("OnSelectItem", gid, SendMessageOptions.DontRequireReceiver);		
			}
			else
			{
				ScriptObj.SendMessage ("OnDeselectItem", gid, SendMessageOptions.DontRequireReceiver);	
			}
		}
	}
	
	#endregion
			
	public long GetGID ()
	{
		return long.Parse (GID);
	}
	
	public void IsAddItem (bool stat)
	{
		bIsAddItem = stat;
	}
}
