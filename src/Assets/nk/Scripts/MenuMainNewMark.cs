using UnityEngine;

// "New" marks on the main menu (the object tagged "MainMenu"): dungeon, shop and deck marks stay until the player has
// opened that menu once (PlayerPawn.bDungeonNotice4 / bShopNotice3 / bDeckNotice3, kept in config.txt); the challenge
// mode mark shows while the server has it open (PlayerPawn.MyLimitedPvEOpen).
[AddComponentMenu("RPGM/UI/Menu Main New Mark")]
public class MenuMainNewMark : MonoBehaviour
{
    public GameObject DungeonNewMark;
    public GameObject ShopNewMark;
    public GameObject DeckNewMark;
    public GameObject ChallengeModeNewMark;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        DungeonNewMark.SetActive(!PlayerPawn.bDungeonNotice4);
        ShopNewMark.SetActive(!PlayerPawn.bShopNotice3);
        DeckNewMark.SetActive(!PlayerPawn.bDeckNotice3);
        ChallengeModeNewMark.SetActive(PlayerPawn.Instance.MyLimitedPvEOpen);
    }

    void OnDungeonMenuClick()
    {
        PlayerPawn.bDungeonNotice4 = true;
        SaveSeen();
    }

    void OnShopMenuClick()
    {
        PlayerPawn.bShopNotice3 = true;
        SaveSeen();
    }

    void OnDeckMenuClick()
    {
        PlayerPawn.bDeckNotice3 = true;
        SaveSeen();
    }

    private void SaveSeen()
    {
        GameOption.SaveConfigFile();
        Init();
    }
}
