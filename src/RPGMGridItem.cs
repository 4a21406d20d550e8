using UnityEngine;

/// <summary>
/// Attach this script as a parent of the draggable object.
/// </summary>

[AddComponentMenu("RPGM/RPGMListItem")]
public class RPGMGridItem : MonoBehaviour
{
	public string GID = "-1";
	public int itemType = -1;
	public int itemShopId = -1;
	
	Vector3 Origin;
	bool bDragging;
	float MovingDeltaY;
	float MovingDelta;
	float ClickedTime;
				
	public bool bStaticMoving = false;
	public int StaticIndex = -1;
	
	public UISprite SelectSprite;
	
	public GameObject SceneObj;		// 화면 전환 체크용

	void Awake()
	{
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
		Debug.Log("GridItem Click() : Shop ID " + itemShopId);
		
		if(SceneObj != null)
		{
			ShopScene shopScript = SceneObj.GetComponent<ShopScene>();
			if(null != shopScript)
			{
				shopScript.OnTestItemClick(itemType, itemShopId);
			}			
		}
	}
	
	#endregion
}
