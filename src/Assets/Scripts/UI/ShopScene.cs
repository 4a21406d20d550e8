/*
 * Drives the shop screen: it builds the scrolling list of cards, deck cases and other items for
 * the checked tab, shows one selected entry in a detail panel, and opens purchase popups that end
 * in a network buy request. Every lookup goes through ShopManager with the pair held in
 * SelectedItemType and SelectedItemShopId, which SetSelectItem sets when called from OnEnable, the
 * recommended-item button or OnTestItemClick. PlayerPawn purchase counts and ownership checks
 * decide which entries are listed and how many remain. Awake must run before any handler because
 * it caches the child objects the other methods use, and Start then hides the popups. Prices
 * everywhere go through SetPriceLabel and GetDiscountPrice, so list, detail panel and popups
 * agree.
 */
using UnityEngine;
using RPGMDefine;
/// <summary>
/// One priced option of a shop entry; SelectDayCheckBox reads Day and Rune from index 0, 1 or 2,
/// and SetPriceLabel and OnBuyItem read the Rune price from index 0.
/// </summary>
public struct stShop_ItemValue
{

	public int Day;
	public int Rune;
	public int BonusGold;

	/// <summary>
	/// The bool argument only picks this constructor so every field is zeroed explicitly; its value
	/// is not read.
	/// </summary>
	public stShop_ItemValue(bool bNew)
	{
		Day = 0;
		Rune = 0;
		BonusGold = 0;
	}
};

/// <summary>
/// One shop entry as ShopManager returns it; -1 in Index or Id is the "no entry" value that
/// OnBuyPackage, OnBuyItemPopupOpen, CheckAndUpdateSelectedItemToRecommended and
/// SetPackagePopupSubitem test for.
/// </summary>
public struct stShop_ItemData
{

	public int Index;
	public int Order;

	public int Id;		// Card Id or Item Id
	public string Name;
	public bool IsShownInShop;
	public bool IsSelling;
	public bool IsRecommend;
	public string SpriteName;
	public int Type;
	public int PurchaseLimit;	// 0 : infinite, >0 : limited

	/// <summary>
	/// Stored as a whole percent, since GetDiscountPrice multiplies it by 0.01; 20 means 20 percent
	/// off.
	/// </summary>
	public float DiscountPercentage;	// Sale percentage (ex 20%)

	public int Gold;
	public int Cash;

	public string ItemInfo;
	public string ItemInfoResult;

	public int nNormalCards;
	public int nJokerCards;
	public string WebViewID;

	public System.Collections.Generic.List<stShop_ItemValue> ItemValue;

	/// <summary>
	/// Sets the -1 sentinels for Index, Order, Id and Type and creates an empty ItemValue list;
	/// ItemInfoResult is left null while the other strings start empty.
	/// </summary>
	public stShop_ItemData(bool bNew)
	{
		Index = -1;
		Order = -1;

		Id = -1;
		Name = string.Empty;
		IsShownInShop = false;
		IsSelling = false;
		IsRecommend = false;
		SpriteName = string.Empty;
		Type = -1;
		PurchaseLimit = 0;

		DiscountPercentage = 0;

		Gold = 0;
		Cash = 0;

		ItemInfo = string.Empty;
		ItemInfoResult = null;

		nNormalCards = 0;
		nJokerCards = 0;

		ItemValue = new System.Collections.Generic.List<stShop_ItemValue>();
		WebViewID = string.Empty;
	}
};

public class ShopScene : MonoBehaviour
{
	/// <summary>
	/// Tab indices returned by GetItemRadioBtnIndex; SetItemList treats 1 and 2 as the item list
	/// and anything else, including -1, as the card list.
	/// </summary>
	private const int RADIOBUTTONINDEX_CARD_TAB = 0;
	private const int RADIOBUTTONINDEX_DECK_TAB = 1;
	private const int RADIOBUTTONINDEX_ETC_TAB = 2;

	// for new package item
	private const int MAX_PACKAGE_SUBITEM_COUNT_IN_UI = 3;

	/// <summary>
	/// Last tab the list was built for; -1 until the first OnItemRadioBtnClick, so the first click
	/// always builds the list.
	/// </summary>
	int SelectRadioBtnIndex;
	/// <summary>
	/// Template grid cell: SetItemList edits its labels and sprite for each entry and then hands it
	/// to ListItemBox.AddCardToGrid to make the visible copy.
	/// </summary>
	GameObject Cardfreb;

	GameObject BuyItemPopupObj;
	GameObject GetItemPopupObj;
	GameObject GetItemPackPopupObj;

	GameObject ItemRadioBtnObj;

	public GameObject CardRarityEffectPrefab;
	GameObject BuyPackagePopupObj;
	Script_ListItemBox ListItemBox;

	Script_UICheckbox CardCheckbox;
	Script_UICheckbox DeckCheckbox;
	Script_UICheckbox ItemCheckbox;

	UISprite SelectItemSprite;
	UILabel SelectItemName;
	UILabel SelectItemInfo;
	UILabel SelectItemPriceLabel;

	/// <summary>
	/// Together these key the current selection; -1 in either means nothing is selected and the buy
	/// handlers return early.
	/// </summary>
	int SelectedItemType = -1;
	int SelectedItemShopId = -1;

	/// <summary>
	/// Reset to -1 by OnCardConfirmClick, which only logs it.
	/// </summary>
	long GetItemGID = -1;

	/// <summary>
	/// Set by OnApplicationQuit, which Unity calls before OnDisable on quit, so closing the app
	/// does not start the main theme music.
	/// </summary>
	bool isShuttingDown = false;

	/// <summary>
	/// Registers shop entry with the network and scene state, then preselects the recommended item;
	/// the recommendation is refreshed first so the selection reflects current purchase counts.
	/// </summary>
	void OnEnable()
	{
		NetworkManager.Instance.OnEnterShop();
		SceneManager.Instance.SetCurrentHelpStatus(EHELP_STATUS.EHSTATUS_HELP_SHOP);
		PlayerPawn.Instance.SetCurrentScene(ESCENE_STATUS.ESS_SHOP);
		SceneManager.Instance.RefreshGameUserInfo();

		// Buy buttons are only switched on here after the tutorial; during it they keep whatever
		// state they had.
		if (TutorialManager.Instance.IsFinishedTutorial())
		{
			SetBuyButtonEnable(true);
		}
		SceneManager.Instance.OnPlayShopTheme();

		PlayerPawn.Instance.UpdateRecommendedItem(); // 구매 가능한 추천 상품으로 갱신
		SetSelectItem(PlayerPawn.Instance.recommendedItemType, PlayerPawn.Instance.recommendedItemShopId); // 추천 상품의 정보가 보이도록 
	}

	void OnDisable()
	{
		if (!isShuttingDown) {
			SceneManager.Instance.OnPlayMainThemeStatic();
		}
		NetworkManager.Instance.OnLeaveShop();
	}

	/// <summary>
	/// Called after purchase counts change: if the selected entry is unknown (negative Index) or
	/// its limit is now used up, the selection moves to the recommended item. Example: limit 1 and
	/// one purchase made gives 1 &gt;= 1, so the selection is replaced.
	/// </summary>
	public void CheckAndUpdateSelectedItemToRecommended()
	{
		// 만약 선택되어있는 상품이 현재 도달한 구매 가능개수 제한에 걸리면 추천 상품이 보이도록
		stShop_ItemData itemData = ShopManager.Instance.GetCardOrItemDataByShopId(SelectedItemType, SelectedItemShopId);
		int useCount;
		// These two types count against card purchases; every other type counts against item
		// purchases, matching SetItemList.
		if (itemData.Type == 7000 || itemData.Type == 7777) {
			useCount = PlayerPawn.Instance.GetCardPurchaseCount(itemData.Id);
		}
		else {
			useCount = PlayerPawn.Instance.GetItemPurchaseCount(itemData.Id);
		}

		if ((0 > itemData.Index) || (0 < itemData.PurchaseLimit && useCount >= itemData.PurchaseLimit)) {
			SetSelectItem(PlayerPawn.Instance.recommendedItemType, PlayerPawn.Instance.recommendedItemShopId);
		}
	}

	void OnApplicationQuit()
	{
		isShuttingDown = true;
	}

	void Awake()
	{
		SelectRadioBtnIndex = -1;
		GetItemGID = -1;

		SelectedItemType = -1;
		SelectedItemShopId = -1;

		// Each Find path must exist under this object; a missing child makes .gameObject throw and
		// leaves the later fields unset.
		Cardfreb = gameObject.transform.Find("GridItem").gameObject;

		SelectItemSprite = gameObject.transform.Find("Obj_SelectItem/Sprite_SelectItem").gameObject.GetComponent<UISprite>() as UISprite;
		SelectItemName = gameObject.transform.Find("Label_PackName").gameObject.GetComponent<UILabel>() as UILabel;
		SelectItemInfo = gameObject.transform.Find("Label_SelectItemInfo").gameObject.GetComponent<UILabel>() as UILabel;
		SelectItemPriceLabel = gameObject.transform.Find("Label_SelectItemPrice").gameObject.GetComponent<UILabel>() as UILabel;

		// 상품 구매 확인 팝업 오브젝트
		BuyItemPopupObj = gameObject.transform.Find("Obj_BuyItemPopup").gameObject;
		GetItemPopupObj = gameObject.transform.Find("Obj_GetItemPopup").gameObject;
		GetItemPackPopupObj = gameObject.transform.Find("Obj_GetItemPackPopup").gameObject;

		ItemRadioBtnObj = gameObject.transform.Find("Obj_ItemRadioButton").gameObject;

		// new package item
		BuyPackagePopupObj = gameObject.transform.Find("Obj_BuyPackagePopup").gameObject;

		// Tab checkboxes are looked up under the radio button group, so ItemRadioBtnObj has to be
		// cached before them.
		ListItemBox = gameObject.GetComponent("Script_ListItemBox") as Script_ListItemBox;

		CardCheckbox = ItemRadioBtnObj.transform.Find("CheckBox_Card").gameObject.GetComponent<Script_UICheckbox>(); ;
		DeckCheckbox = ItemRadioBtnObj.transform.Find("CheckBox_Deck").gameObject.GetComponent<Script_UICheckbox>(); ;
		ItemCheckbox = ItemRadioBtnObj.transform.Find("CheckBox_Item").gameObject.GetComponent<Script_UICheckbox>(); ;
	}

	// Use this for initialization
	void Start()
	{
		// Popups start hidden and are only shown by OnBuyItemPopupOpen and OnBuyPackage.
		BuyItemPopupObj.SetActive(false);
		GetItemPopupObj.SetActive(false);
		GetItemPackPopupObj.SetActive(false);

		// new package item
		BuyPackagePopupObj.SetActive(false);
	}

	// Update is called once per frame
	void Update()
	{
	}

	void OnOpenDeck()
	{
		Application.LoadLevel("DeckScene");
	}

	void OnItemClick(int index)
	{

	}





	//  Set Lists
	public void SetItemList()
	{
		var itemList = new System.Collections.Generic.List<stShop_ItemData>();
		if (1 == SelectRadioBtnIndex || 2 == SelectRadioBtnIndex) {
			itemList = ShopManager.Instance.GetItemList();
		}
		else {
			itemList = ShopManager.Instance.GetCardList();
		}

		ListItemBox.RemoveAllGridItem();

		int cnt = 0;
		for (int i = 0; i < itemList.Count; i++) {

			if (!itemList[i].IsSelling) continue;
			if (!itemList[i].IsShownInShop) continue;

			// Deck list
			if (1 == GetItemRadioBtnIndex()) {
				if (6000 != itemList[i].Type) continue;
			}
			// Other item list
			else if (2 == GetItemRadioBtnIndex()) {
				if (6000 == itemList[i].Type) continue;
			}

			int useCount;
			if (itemList[i].Type == 7000 || itemList[i].Type == 7777) {
				useCount = PlayerPawn.Instance.GetCardPurchaseCount(itemList[i].Id);
			}
			else {
				useCount = PlayerPawn.Instance.GetItemPurchaseCount(itemList[i].Id);
			}

			// Skip items whose purchase limit is reached.
			if (itemList[i].PurchaseLimit > 0 && useCount >= itemList[i].PurchaseLimit) {
				continue;
			}

			// Deck item
			if (1 == GetItemRadioBtnIndex()) {
				// TypeOfDeck returning anything but -1 hides the deck entry from the list.
				if (-1 != PlayerPawn.Instance.TypeOfDeck(itemList[i].Id))
					continue;
			}

			if (PlayerPawn.Instance.FindOneTimeItem(itemList[i].Index))
				continue;

			// The template's RPGMGridItem carries the type and id so a click on the copy can
			// report which entry it is.
			RPGMGridItem SettingItem = Cardfreb.GetComponent<RPGMGridItem>();

			SettingItem.itemType = itemList[i].Type;
			SettingItem.itemShopId = itemList[i].Id;

			// Item Name
			UILabel NameLabel = Cardfreb.transform.Find("Label").gameObject.GetComponent<UILabel>();
			NameLabel.text = itemList[i].Name;

			// Item Icon
			UISprite sprite = Cardfreb.transform.Find("Sprite_Item").gameObject.GetComponent<UISprite>();
			Vector3 spritePos = sprite.transform.localPosition;
			sprite.atlas = UITextureManager.Instance.GetShopItemAtlas(itemList[i].SpriteName);
			sprite.spriteName = itemList[i].SpriteName;
			sprite.MakePixelPerfect();
			// z is forced to -1 after MakePixelPerfect so the icon keeps the same depth in every
			// copy.
			spritePos.z = -1;
			sprite.transform.localPosition = spritePos;

			GameObject itemBox = ListItemBox.AddCardToGrid(Cardfreb);
			// Names are numbered only over listed entries, so skipped entries leave no gaps:
			// GridItem0, GridItem1, and so on.
			itemBox.name = Cardfreb.name + cnt;
			cnt++;

			// The sale badge is set both ways because the cell comes from a template whose state
			// could carry over.
			if (itemList[i].DiscountPercentage > 0.0f) {
				itemBox.transform.Find("Sprite (Sale_20%off)").gameObject.SetActive(true);
			}
			else {
				itemBox.transform.Find("Sprite (Sale_20%off)").gameObject.SetActive(false);
			}

			Transform quantityLabelTransform = itemBox.transform.Find("Label_Remainder");
			UILabel itemCountLabel = quantityLabelTransform.GetComponent<UILabel>();
			if (0 < itemList[i].PurchaseLimit) {
				// Shows what is left, not the limit: limit 3 with 1 bought shows 2.
				itemCountLabel.text = string.Format(RPGMLocalization.instance.Get(0, "STR_SHOP_ITEM_QUANTITY_REMAIN"), itemList[i].PurchaseLimit - useCount);
				itemCountLabel.gameObject.SetActive(true);
			}
			else {
				itemCountLabel.gameObject.SetActive(false);
			}
		}

		ListItemBox.Reposition();

		// Scrolls the list panel back to a fixed resting position after rebuilding.
		SpringPanel.Begin(ListItemBox.ListItemObj, new Vector3(250.0f, -635.0f, 0.0f), 8.0f);
	}

	/// <summary>
	/// Stores the selection and fills the detail panel; a -1 in either argument leaves both the
	/// selection and the panel unchanged.
	/// </summary>
	private void SetSelectItem(int itemType, int itemShopId)
	{
		if (-1 == itemType || -1 == itemShopId) return;

		SelectedItemType = itemType;
		SelectedItemShopId = itemShopId;

		stShop_ItemData itemData = ShopManager.Instance.GetCardOrItemDataByShopId(SelectedItemType, SelectedItemShopId);

		SelectItemName.text = itemData.Name;
		SelectItemInfo.text = itemData.ItemInfo;
		SetPriceLabel(itemData, SelectItemPriceLabel);

		SelectItemSprite.atlas = UITextureManager.Instance.GetShopItemAtlas(itemData.SpriteName);
		SelectItemSprite.spriteName = itemData.SpriteName;
		SelectItemSprite.MakePixelPerfect();

		if (itemData.DiscountPercentage > 0.0f) {
			gameObject.transform.Find("Obj_SelectItem/Sprite (Sale_20%off)").gameObject.SetActive(true);
		}
		else {
			gameObject.transform.Find("Obj_SelectItem/Sprite (Sale_20%off)").gameObject.SetActive(false);
		}

		// The description button only works for entries with a WebViewID, which OnItemDescOpen
		// needs to build its URL.
		SetItemDescButtonEnable(!string.IsNullOrEmpty(itemData.WebViewID));
	}

	/// <summary>
	/// Turns off the collider so the button cannot be clicked, and swaps its sprite to show the
	/// state.
	/// </summary>
	private void SetItemDescButtonEnable(bool enable)
	{
		transform.Find("DescItem").GetComponent<BoxCollider>().enabled = enable;
		transform.Find("DescItem").GetComponentInChildren<UISlicedSprite>().spriteName = enable ? "Radio_On" : "Radio_Off";
	}

	public void OnRecommendItemClick()
	{
		SetSelectItem(PlayerPawn.Instance.recommendedItemType, PlayerPawn.Instance.recommendedItemShopId);
	}

	/// <summary>
	/// Resets the duration choice in the buy popup to its first option each time the popup opens.
	/// </summary>
	private void InitCheckBox()
	{
		BuyItemPopupObj.transform.Find("Obj_DayGroup/Button_3Day").gameObject.GetComponent<Script_UICheckbox>().isChecked = true;
	}

	//new package item
	public void OnBuyPackagePopupClosed()
	{
		BuyPackagePopupObj.SetActive(false);
	}

	/// <summary>
	/// Writes the price and colour for one entry, choosing the currency by priority: cash if above
	/// 0, else the rune price in ItemValue[0] if above 0, else gold. Cash is stored in hundredths
	/// and shown with one decimal: 1250 becomes "12.5" and 1200 becomes "12". With the "#" formats
	/// a price of 0 prints as an empty string.
	/// </summary>
	public static void SetPriceLabel(stShop_ItemData ItemData, UILabel label)
	{
		if (null == label) return;

		string strPrice, strDiscountPrice, strFormat, strDiscountFormat;
		Color labelColor;
		if (ItemData.Cash > 0) {
			strPrice = (ItemData.Cash / 100f).ToString("#.#");
			strDiscountPrice = (GetDiscountPrice(ItemData.Cash, ItemData.DiscountPercentage) / 100f).ToString("#.#");
			strFormat = RPGMLocalization.instance.Get(0, "STR_TEXT_PRICE_CASH");
			strDiscountFormat = RPGMLocalization.instance.Get(0, "STR_TEXT_SALEPRICE_CASH");
			labelColor = NGUIMath.HexToColor(0x90FDB7FF);
		}
		else if (ItemData.ItemValue[0].Rune > 0) {
			stShop_ItemValue itemValue = ItemData.ItemValue[0];
			strPrice = itemValue.Rune.ToString("#");
			strDiscountPrice = GetDiscountPrice(ItemData.ItemValue[0].Rune, ItemData.DiscountPercentage).ToString("#");
			strFormat = RPGMLocalization.instance.Get(0, "STR_TEXT_PRICE_RUNE");
			strDiscountFormat = RPGMLocalization.instance.Get(0, "STR_TEXT_SALEPRICE_RUNE");
			labelColor = NGUIMath.HexToColor(0xEB0390FF);
		}
		else {
			strPrice = ItemData.Gold.ToString("#");
			strDiscountPrice = GetDiscountPrice(ItemData.Gold, ItemData.DiscountPercentage).ToString("#");
			strFormat = RPGMLocalization.instance.Get(0, "STR_TEXT_PRICE_GOLD");
			strDiscountFormat = RPGMLocalization.instance.Get(0, "STR_TEXT_SALEPRICE_GOLD");
			labelColor = NGUIMath.HexToColor(0xFFB231FF);
		}

		// Discount format arguments are {0} discounted price, {1} percentage, {2} original price;
		// without a discount only {0} is filled.
		if (ItemData.DiscountPercentage > 0.0f) {
			label.text = string.Format(strDiscountFormat, strDiscountPrice, ItemData.DiscountPercentage, strPrice);
		}
		else {
			label.text = string.Format(strFormat, strPrice);
		}
		label.color = labelColor;
	}

	/// <summary>
	/// Fills and shows the package popup for the selected entry; for type 1001 it fills the Item1
	/// to Item3 slots from the package contents. Example: a package with 2 items fills Item1 and
	/// Item2 and hides Item3; items past the third are not shown.
	/// </summary>
	private void OnBuyPackage()
	{
		if (-1 == SelectedItemType || -1 == SelectedItemShopId) return;

		stShop_ItemData itemData = ShopManager.Instance.GetCardOrItemDataByShopId(SelectedItemType, SelectedItemShopId);
		if (-1 == itemData.Index) return;

		BuyPackagePopupObj.transform.Find("Label_ItemName").GetComponent<UILabel>().text = itemData.Name; ;
		UILabel labelItemInfo = BuyPackagePopupObj.transform.Find("Label_ItemInfo").GetComponent<UILabel>();
		labelItemInfo.text = itemData.ItemInfo;
		Transform labelPriceTransform = BuyPackagePopupObj.transform.Find("Label_ItemPrice");
		if (null != labelPriceTransform) {
			SetPriceLabel(itemData, labelPriceTransform.GetComponent<UILabel>());
		}

		if (1001 == itemData.Type) {
			var packageData = ShopManager.Instance.GetPackageDataByShopId(itemData.Id);
			if (null != packageData) {
				for (int i = 0; i < MAX_PACKAGE_SUBITEM_COUNT_IN_UI; i++) {
					Transform subItemTransform = BuyPackagePopupObj.transform.Find(string.Format("Item{0}", i + 1));
					if (null == subItemTransform) continue;

					if (packageData.items.Count <= i)
						subItemTransform.gameObject.SetActive(false);
					else {
						SetPackagePopupSubitem(subItemTransform, packageData.items[i].Type, packageData.items[i].Id, packageData.items[i].Count);
					}
				}
			}
		}

		BuyPackagePopupObj.SetActive(true);
	}

	/// <summary>
	/// Fills one package slot; type 0 or an entry ShopManager cannot resolve (Id -1) hides the
	/// slot, and a missing child or component is skipped rather than failing.
	/// </summary>
	public static void SetPackagePopupSubitem(Transform subItemRootTransform, int itemType, int itemShopId, int itemCount)
	{
		if (null == subItemRootTransform) return;

		if (0 == itemType)
			subItemRootTransform.gameObject.SetActive(false);
		else {
			subItemRootTransform.gameObject.SetActive(true);
			// item icon
			stShop_ItemData itemShopData = ShopManager.Instance.GetCardOrItemDataByShopId(itemType, itemShopId);
			if (-1 == itemShopData.Id) {
				// JOKER 처럼 온라인에서 아이템 정보를 못 가지는 상황이니 숨겨주자.
				subItemRootTransform.gameObject.SetActive(false);
				return;
			}

			Transform icon = subItemRootTransform.Find("Sprite_Item");
			if (null != icon) {
				UISprite itemSprite = icon.GetComponent<UISprite>();
				if (null != itemSprite) {
					itemSprite.atlas = UITextureManager.Instance.GetShopItemAtlas(itemShopData.SpriteName);
					itemSprite.spriteName = itemShopData.SpriteName;
					itemSprite.MakePixelPerfect();
				}
			}
			// item count
			Transform itemCountTransform = subItemRootTransform.Find("Label_Item");
			if (null != itemCountTransform) {
				UILabel itemCountLabel = itemCountTransform.GetComponent<UILabel>();
				if (null != itemCountLabel) {
					// A single item shows no count; 3 items show "x3".
					itemCountLabel.text = 1 < itemCount ? string.Format("x{0}", itemCount) : string.Empty;
				}
			}
			// itme name
			Transform itemNameTransform = subItemRootTransform.Find("Label_ItemName");
			if (null != itemNameTransform) {
				UILabel itemNameLabel = itemNameTransform.GetComponent<UILabel>();
				if (null != itemNameLabel) {
					itemNameLabel.text = itemShopData.Name;
				}
			}
		}
	}

	/// <summary>
	/// Opens the entry's detail page in a web view; entries with a negative Id or no WebViewID do
	/// nothing.
	/// </summary>
	private void OnItemDescOpen()
	{
		stShop_ItemData itemData = ShopManager.Instance.GetCardOrItemDataByShopId(SelectedItemType, SelectedItemShopId);
		if ((0 > itemData.Id) || string.IsNullOrEmpty(itemData.WebViewID)) {
			return;
		}

		string url = AppConstants.Urls.WebFrontGet("RPGM/products/detail/" + itemData.WebViewID);
		SceneManager.Instance.OpenWebViewCallback(url);
	}

	/// <summary>
	/// Opens the right buy popup for the selection: packages go to OnBuyPackage, all others to the
	/// regular popup, unless the entry adds normal cards and the inventory has no room, in which
	/// case the inventory prompt is shown instead.
	/// </summary>
	private void OnBuyItemPopupOpen()
	{
		if (-1 == SelectedItemType ||
			-1 == SelectedItemShopId) return;

		stShop_ItemData itemData = ShopManager.Instance.GetCardOrItemDataByShopId(SelectedItemType, SelectedItemShopId);

		if (-1 == itemData.Index) return;

		if (1001 == itemData.Type) {
			// new package item
			OnBuyPackage();
		}
		else {
			InitCheckBox();

			//check if inventory is full
			if (itemData.nNormalCards > 0 && !PlayerPawn.Instance.CanBuyNewCard()) {
				VerifyInvenSize();
				return;
			}

			UISprite sprite = BuyItemPopupObj.transform.Find("Sprite_Item").gameObject.GetComponent<UISprite>();
			BuyItemPopupObj.transform.Find("Label_ItemName").gameObject.GetComponent<UILabel>().text = itemData.Name;
			sprite.atlas = UITextureManager.Instance.GetShopItemAtlas(itemData.SpriteName);
			sprite.spriteName = itemData.SpriteName;
			sprite.MakePixelPerfect();

			BuyItemPopupObj.transform.Find("Label_ItemInfo").gameObject.GetComponent<UILabel>().text = itemData.ItemInfo;
			Transform labelTransform = BuyItemPopupObj.transform.Find("Label_ItemPrice");
			if (null != labelTransform) {
				SetPriceLabel(itemData, labelTransform.GetComponent<UILabel>());
			}

			BuyItemPopupObj.SetActive(true);
		}
	}

	private void OnBuyItemPopupClosed()
	{
		BuyItemPopupObj.SetActive(false);
	}

	/// <summary>
	/// Both charge handlers close the card pack popup first, then open the matching top-up popup.
	/// </summary>
	void OnAcceptToChargeRune()
	{
		OnCardConfirmClick();
		PopupScene.Instance.ShowBuyPopupRune();
	}

	void OnAcceptToChargeMoney()
	{
		OnCardConfirmClick();
		PopupScene.Instance.ShowBuyPopupGold();
	}

	/// <summary>
	/// Sends the inventory expansion request; the result is handled outside this class.
	/// </summary>
	void OnAcceptToBuyExpansion()
	{
		NetworkManager.RPGMInterface.SendExtendInventory();
		Debug.Log("OnAcceptToBuyExpansion");
	}

	/// <summary>
	/// Offers an inventory expansion when the selected entry adds normal cards: an accept/decline
	/// dialog when expansion is possible, otherwise an alert that only closes; entries with no
	/// normal cards show nothing.
	/// </summary>
	private void VerifyInvenSize()
	{
		stShop_ItemData card_data = ShopManager.Instance.GetCardDataByShopId(SelectedItemShopId); //no package item.

		int nCardCount = card_data.nNormalCards;
		if (0 < nCardCount) {
			if (PlayerPawn.Instance.CanBuyInvenExpansion()) {

				string msg = PlayerPawn.Instance.GetMessageTextForBuyingExpansion(nCardCount);
				PopupManager.Instance.PushPopupDialogLocalized(msg, "STR_POPUP_TITL_ALERT", 6, OnAcceptToBuyExpansion, OnCardConfirmClick);
			}
			else {				// Unable to expand because it exceeds the total card ownership limit.
				PopupManager.Instance.PushPopupDialogLocalized("STR_POPUP_MSG_INVEN_CANTEXPANTION", "STR_POPUP_TITL_ALERT", 2, OnCardConfirmClick);
			}
		}
	}

	/// <summary>
	/// Checks the local balance and sends the buy request matching the selection's type. Cash
	/// entries skip the balance check; rune and gold entries compare the discounted price against
	/// the player's balance and, when short, only show a top-up dialog and send nothing. Both
	/// popups are closed in every case.
	/// </summary>
	public void OnBuyItem()
	{
		// Check for charging
		bool needCharge = false;
		stShop_ItemData data = ShopManager.Instance.GetCardOrItemDataByShopId(SelectedItemType, SelectedItemShopId);


		if (0 < data.Cash) {
			needCharge = false;
		}
		else if (data.ItemValue[0].Rune > 0) {
			// Example: rune price 500 at 20 percent is 400, so a player with 399 runes gets the
			// top-up dialog.
			if (PlayerPawn.Instance.MyRune < ShopScene.GetDiscountPrice(data.ItemValue[0].Rune, data.DiscountPercentage)) {
				PopupManager.Instance.PushPopupDialogLocalized("STR_POPUP_MSG_RECHARGE_RUNE", "STR_POPUP_TITL_ALERT", 6, OnAcceptToChargeRune, OnCardConfirmClick);
				needCharge = true;
			}
		}
		else if (data.Gold > 0) {
			if (PlayerPawn.Instance.MyGold < ShopScene.GetDiscountPrice(data.Gold, data.DiscountPercentage)) {
				PopupManager.Instance.PushPopupDialogLocalized("STR_POPUP_MSG_RECHARGE_GOLD", "STR_POPUP_TITL_ALERT", 6, OnAcceptToChargeMoney, OnCardConfirmClick);
				needCharge = true;
			}
		}

		if (needCharge) {
			// do fail
		}
		else if (SelectedItemType == 7000) {
			if (PlayerPawn.Instance.CanBuyNewCard()) {
				NetworkManager.RPGMInterface.SendPktBuyCardPack(data.Id);
			}
			else {
				VerifyInvenSize();
			}
		}
		else if (data.Type == 7777) {
			if (PlayerPawn.Instance.CanBuyNewJokerCard()) {
				NetworkManager.RPGMInterface.SendPktBuyJoker(data.Id);
			}
			else {
				PopupManager.Instance.PushPopupDialogLocalized("STR_POPUP_MSG_JOKER_CANTBUY", "STR_POPUP_TITL_ALERT", 2);
			}
		}
		else if (SelectedItemType == 6000) {
			NetworkManager.RPGMInterface.SendPktBuyDeckCase(data.Id);
		}
		else if (SelectedItemType == 1001) {
			// new package item
			NetworkManager.RPGMInterface.SendPktCheckPurchaseConditionAsync(delegate () {
				if (0 < data.Cash) {
					BillingService.Instance.Purchase(data.Id, (success, shopId, orderId) => {
						Debug.Log(string.Format("Purchase {0} shopId:{1} orderId:{2}", success, shopId, orderId));
						if (success) {
							NetworkManager.RPGMInterface.SendPktBuyPackage(shopId, orderId);
						}
					});
				}
				else {
					NetworkManager.RPGMInterface.SendPktBuyPackageRune(data.Id);
				}
			},
			null);
		}
		else {
			NetworkManager.RPGMInterface.SendPktBuyItem(data.Id, string.Empty);
		}

		OnBuyItemPopupClosed();
		OnBuyPackagePopupClosed();
	}

	private void CardPackEffectAllOff()
	{
	}

	/// <summary>
	/// Resets the pending card id and closes the card pack popup; also used as the decline callback
	/// of the alert dialogs.
	/// </summary>
	public void OnCardConfirmClick()
	{
		Debug.Log("OnCardConfirmClick : " + GetItemGID + " card : " + PlayerPawn.Instance.GetOwnedPlayerCardByGID(GetItemGID));

		GetItemGID = -1;
		PopupScene.Instance.OnCloseCardPackPopup();
	}

	/// <summary>
	/// Waits fDelay seconds before applying the button state, so the coroutine runs only while this
	/// component stays active.
	/// </summary>
	System.Collections.IEnumerator DoSetBuyButtonEnable(bool bSet, float fDelay)
	{
		yield return new WaitForSeconds(fDelay);

		SetBuyButtonEnable(bSet);
	}

	public void SetBuyButtonEnable(bool bSet, float fDelay)
	{
		StartCoroutine(DoSetBuyButtonEnable(bSet, fDelay));
	}

	/// <summary>
	/// Enables or disables clicks on both the main buy button and the popup's confirm button
	/// together.
	/// </summary>
	public void SetBuyButtonEnable(bool bSet)
	{
		transform.Find("BuyItem").GetComponent<BoxCollider>().enabled = bSet;
		BuyItemPopupObj.transform.Find("Button_Confirm").GetComponent<BoxCollider>().enabled = bSet;
	}

	public void OnTestItemClick(int itemType, int itemShopId)
	{
		Debug.Log(string.Format("OnTestItemClick : type {0}, Shop ID in list {1}", itemType, itemShopId));
		SetSelectItem(itemType, itemShopId);
	}

	/// <summary>
	/// Rebuilds the list only when the checked tab differs from the one last built, so repeated
	/// clicks on the same tab do nothing.
	/// </summary>
	public void OnItemRadioBtnClick()
	{
		Debug.Log(SelectRadioBtnIndex + " " + GetItemRadioBtnIndex());

		if (SelectRadioBtnIndex == GetItemRadioBtnIndex()) {
			return;
		}

		SelectRadioBtnIndex = GetItemRadioBtnIndex();

		SetItemList();
	}

	/// <summary>
	/// Returns the first checked tab in card, deck, item order, or -1 when none is checked.
	/// </summary>
	private int GetItemRadioBtnIndex()
	{
		if (CardCheckbox.isChecked) return RADIOBUTTONINDEX_CARD_TAB;
		else if (DeckCheckbox.isChecked) return RADIOBUTTONINDEX_DECK_TAB;
		else if (ItemCheckbox.isChecked) return RADIOBUTTONINDEX_ETC_TAB;
		return -1;
	}

	/// <summary>
	/// Rewrites the popup's info text from the entry's ItemInfo used as a format: {0} is the
	/// option's day count and {1} its discounted rune price; index 0, 1 and 2 come from the three
	/// duration buttons below.
	/// </summary>
	private void SelectDayCheckBox(int index)
	{
		stShop_ItemData itemData = ShopManager.Instance.GetCardOrItemDataByShopId(SelectedItemType, SelectedItemShopId);

		BuyItemPopupObj.transform.Find("Label_ItemInfo").gameObject.GetComponent<UILabel>().text =
				string.Format(itemData.ItemInfo, itemData.ItemValue[index].Day, GetDiscountPrice(itemData.ItemValue[index].Rune, itemData.DiscountPercentage));

	}

	private void On3DayCheckBoxClick()
	{
		SelectDayCheckBox(0);
	}

	private void On7DayCheckBoxClick()
	{
		SelectDayCheckBox(1);
	}

	private void On30DayCheckBoxClick()
	{
		SelectDayCheckBox(2);
	}

	/// <summary>
	/// Returns the price after discount, truncating the discount amount so the customer pays the
	/// rounded-up remainder. Example: 333 at 15 percent gives 333 - (int)49.95 = 333 - 49 = 284.
	/// </summary>
	public static int GetDiscountPrice(int price, float discount)
	{
		if (discount == 0) return price;
		return price - (int)(price * discount * 0.01);
	}
}
