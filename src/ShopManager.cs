/*
 * A Unity singleton component that builds in-memory shop catalogues from the card, item and
 * package data tables and answers lookups by shop id. Instance finds an existing ShopManager in
 * the scene or creates a GameObject carrying one, and Awake keeps it across scene loads and
 * allocates the three lists. LoadShopDataFromFile must run after Awake. It fills cards, then
 * items, then packages, and later calls return early. Card and item lists are sorted by Order.
 * Lookups that miss log and return an entry whose Id or Index is -1, or null for packages.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShopManager : MonoBehaviour 
{
    public enum MonetaryType
    {
        GOLD = 0,
        RUNE = 1,
        CASH = 2,
    }

    public class PackageData
    {
        public class ItemData
        {
            public int Id;
            public int Type;
            public int Count;
        }

        public int Id;
        public List<ItemData> items;
    }

    /// <summary>
    /// Set after the first full load, so LoadShopDataFromFile reads the tables only once.
    /// </summary>
    private bool bInitedManager = false;

    List<stShop_ItemData> ShopDataCardList;

    List<stShop_ItemData> ShopDataItemList;

    /// <summary>
    /// Normal package data doesn't contain json "package_item" table. Its body is stored against stShop_ItemData::ItemValue.
    /// But Event/Special package data contained json "package_item" table. Its body is stored in 'this' independently.
    /// </summary>
    List<PackageData> ShopDataPackageList;

    /// <summary>
    /// Cleared when the application quits, so a later Instance call searches or creates again.
    /// </summary>
    private static ShopManager _instance = null;
    public static ShopManager Instance
    {
        get
        { 
            if (_instance == null)
            {
                // A component already in the scene is preferred; a new GameObject named
                // ShopManager is created only when none is found.
                _instance = FindObjectOfType (typeof(ShopManager)) as ShopManager;
                if (_instance == null)
                {
                    var obj = new GameObject ("ShopManager", typeof(ShopManager));
                    _instance = obj.GetComponent<ShopManager> ();
                }
            }
            return _instance;
        }
    }

    void OnApplicationQuit ()
    {
        _instance = null;
    }

    void Awake ()
    {
        // Keeps this object across scene loads, so the loaded lists persist.
        DontDestroyOnLoad (gameObject);

        ShopDataCardList = new List<stShop_ItemData> ();

        ShopDataItemList = new List<stShop_ItemData> ();

        ShopDataPackageList = new List<PackageData>();
    }

    void Start ()
    {
    }

    void Update () 
    {
    }

    public void LoadShopDataFromFile ()
    {
        if (true == bInitedManager)
        {
            return;
        }

        LoadCardData();

        LoadItemData ();

        LoadPackageData();

        bInitedManager = true;
    }

    void LoadCardData()
    {
        // Rows are fetched by position, from 0 to GetDataCount() - 1. Each card's single value
        // entry has Day 0 and the row's Rune.
        for (int Count = 0; Count < DataShopCard.GetDataCount (); Count++) 
        {
            DataShopCard tableShopCard = DataShopCard.GetByID(Count);
            stShop_ItemData stName = new stShop_ItemData(true);
            
            stName.Index = tableShopCard.GetUniqueID();
            stName.Order = tableShopCard.GetOrder();
            stName.Id = (int)tableShopCard.GetID();
            stName.Name = RPGMLocalization.instance.Get(0, tableShopCard.GetItemName());
            stName.IsShownInShop = tableShopCard.GetShopShow();
            stName.IsSelling = tableShopCard.GetOnSale();
            stName.IsRecommend = tableShopCard.GetRecommend();
            stName.SpriteName = tableShopCard.GetTexture();
            stName.Type = tableShopCard.GetItemType();
            stName.PurchaseLimit = tableShopCard.GetLimit();
            stName.DiscountPercentage = tableShopCard.GetDiscount();
            stName.Gold = tableShopCard.GetGold();
            stName.nNormalCards = tableShopCard.GetNormalCard();
            stName.nJokerCards = tableShopCard.GetJokerCard();
            stName.WebViewID = tableShopCard.GetWebview();

            stShop_ItemValue tableShopValue = new stShop_ItemValue(true);
            int Date = 0;
            int Rune = 0;
            Rune = tableShopCard.GetRune();

            tableShopValue.Day = Date;
            tableShopValue.Rune = Rune;
            
            // 카드샵은 Value 값이 언제나 하나만 저장됩니다.
            stName.ItemValue.Add(tableShopValue);

            stName.ItemInfo = RPGMLocalization.instance.Get(0, tableShopCard.GetItemDesc());
            
            ShopDataCardList.Add(stName);

            Debug.Log("LoadShopCardData : " + stName.Name);
        }

        // List.Sort is not stable, so cards with equal Order may end up in any relative order.
        ShopDataCardList.Sort((stShop_ItemData x, stShop_ItemData y) =>
            {
                return x.Order.CompareTo(y.Order);
            });
    }
    
    void LoadItemData()
    {
        int Count = 0;

        for (int i = 0; i < DataShopItem.GetDataCount(); i++)
        {
            DataShopItem tableShopItem = DataShopItem.GetByID(i);
            stShop_ItemData itemData = new stShop_ItemData(true);

            itemData.Index = tableShopItem.GetUniqueID();
            itemData.Order = tableShopItem.GetOrder();
            itemData.Id = (int)tableShopItem.GetID();
            itemData.Name = RPGMLocalization.instance.Get(0, tableShopItem.GetItemName());
            itemData.IsShownInShop = tableShopItem.GetShopShow();
            itemData.IsSelling = tableShopItem.GetOnSale();
            itemData.IsRecommend = tableShopItem.GetRecommend();
            itemData.SpriteName = tableShopItem.GetTexture();
            itemData.Type = (int)tableShopItem.GetItemType();
            itemData.PurchaseLimit = tableShopItem.GetLimit();
            itemData.DiscountPercentage= tableShopItem.GetDiscount();
            itemData.Cash = tableShopItem.GetCash();
            itemData.WebViewID = tableShopItem.GetWebview();
            
            // Each pass reads the row's GetValue as Day and GetRune as Rune, so all entries for
            // one row are equal. An Index above 40000 yields one entry; otherwise there are five.
            for (int nSet = 0; nSet < 5; nSet++)
            {
                stShop_ItemValue itemValue = new stShop_ItemValue(true);
                int Date = 0;
                int Rune = 0;

                Date = tableShopItem.GetValue();
                Rune = tableShopItem.GetRune();

                itemValue.Day = Date;
                itemValue.Rune = Rune;

                itemData.ItemValue.Add(itemValue);

                // 기간제가 아니다
                if (itemData.Index > 40000)
                {
                    break;
                }
            }

            itemData.ItemInfo = RPGMLocalization.instance.Get(0, tableShopItem.GetItemDesc());
            // The result text is looked up under the description key with "_RESULT" appended.
            itemData.ItemInfoResult = RPGMLocalization.instance.Get(0, tableShopItem.GetItemDesc() + "_RESULT");

            ShopDataItemList.Add(itemData);

            Count++;
        }

        ShopDataItemList.Sort((stShop_ItemData x, stShop_ItemData y) =>
            {
                return x.Order.CompareTo(y.Order);
            });

        Debug.Log("ShopItemCount : " + Count);
    }

    /// <summary>
    /// Packages with no items are skipped. Each remaining package is matched to the first shop item
    /// of type 1001 whose GetValue equals the package ID, and that shop item's ID becomes
    /// PackageData.Id, which GetPackageDataByShopId searches. A package with no match is logged and
    /// left out.
    /// </summary>
    void LoadPackageData()
    {
        for (int i=0; i<DataPackage.m_PackageObjects.Count; i++)
        {
            DataPackage package = DataPackage.m_PackageObjects[i];
            int nItemId = package.GetItemIdCount();

            if (nItemId <= 0)
                continue;

            PackageData data = new PackageData();
            int nShopItemId = -1;
            for (int j=0; j<DataShopItem.GetDataCount(); j++)
            {
                DataShopItem tableShopItem = DataShopItem.GetByID(j);
                if (tableShopItem.GetItemType() != 1001)
                    continue;
                if ((int)package.GetID() == tableShopItem.GetValue())
                {
                    nShopItemId = (int)tableShopItem.GetID();
                    break;
                }
            }
            if (nShopItemId == -1)
            {
                Debug.LogError(string.Format("Package {0} is not in item data", package.GetID()));
                continue;
            }
            data.Id = nShopItemId;

            // The capacity is preset to the item count, and entries keep the package's own order,
            // with GetItemValue stored as Count.
            data.items = new List<PackageData.ItemData>(nItemId);
            for (int nPackItem=0; nPackItem<nItemId; nPackItem++)
            {
                PackageData.ItemData itemData = new PackageData.ItemData();
                itemData.Id = package.GetItemId(nPackItem);
                itemData.Type = package.GetItemType(nPackItem);
                itemData.Count = package.GetItemValue(nPackItem);
                data.items.Add(itemData);
            }

            ShopDataPackageList.Add(data);
        }
    }

    public stShop_ItemData GetCardOrItemDataByShopId(int itemType, int shopId)
    {
        // Types 7000 and 7777 are looked up in the card list; any other type is looked up in the
        // item list.
        if (itemType == 7000 || itemType == 7777)
        {
            return GetCardDataByShopId(shopId);
        }
        else
        {
            return GetItemDataByShopId(shopId);
        }
    }

    /// <summary>
    /// It will resolve by id(unique id). We should find item by shopId. refs. GetCardDataByShopId
    /// </summary>
    public stShop_ItemData Legacy_GetCardData_DoNoUseThisFunction_ShouldBeEliminatedSoon(int index)
    {
        // Starts from a default entry with Index -1, so a miss can be detected after the loop.
        stShop_ItemData itemData = new stShop_ItemData();
        itemData.Index = -1;

        for (int i = 0; i < ShopDataCardList.Count; i++)
        {
            if (ShopDataCardList[i].Index == index)
            {
                itemData = ShopDataCardList[i];
                break;
            }
        }

        if (itemData.Index == -1)
        {
            Debug.LogError(string.Format("Fail to get card with uid {0} in ShopCard list", index));
        }

        return itemData;
    }
    
    /// <summary>
    /// A linear search returning the first card whose Id equals shopId. On a miss the returned
    /// entry has Id -1, and only a warning is logged.
    /// </summary>
    public stShop_ItemData GetCardDataByShopId(int shopId)
    {
        stShop_ItemData itemData = new stShop_ItemData();
        itemData.Id = -1;

        for (int i = 0; i < ShopDataCardList.Count; i++)
        {
            if (ShopDataCardList[i].Id == shopId)
            {
                itemData = ShopDataCardList[i];
                break;
            }
        }

        if (itemData.Id == -1)
        {
            Debug.LogWarning(string.Format("Fail to get card with Id(shopId) {0} in ShopCard list", shopId));
        }

        return itemData;
    }

    /// <summary>
    /// Matches on Id but signals a miss through Index -1, unlike GetCardDataByShopId, so callers
    /// must test Index here.
    /// </summary>
    public stShop_ItemData GetItemDataByShopId(int shopId)
    {        
        stShop_ItemData itemData = new stShop_ItemData();
        itemData.Index = -1;

        for (int i = 0; i < ShopDataItemList.Count; i++)
        {
            if (ShopDataItemList[i].Id == shopId)
            {
                itemData = ShopDataItemList[i];
                break;
            }
        }

        if (itemData.Index == -1)
        {
            Debug.LogError(string.Format("Fail to get item with uid {0} in ShopItem list", shopId));
        }

        return itemData;
    }

    /// <summary>
    /// Returns null when no package was loaded for shopId, including packages skipped during
    /// loading.
    /// </summary>
    public PackageData GetPackageDataByShopId(int shopId)
    {
        for (int i=0; i<ShopDataPackageList.Count; i++)
        {
            if (shopId == ShopDataPackageList[i].Id)
            {
                return ShopDataPackageList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the live list, so changes made by callers affect later lookups.
    /// </summary>
    public List<stShop_ItemData> GetCardList()
    {
        return ShopDataCardList;
    }

    public List<stShop_ItemData> GetItemList()
    {
        return ShopDataItemList;
    }
}
