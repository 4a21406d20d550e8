/*
 * Controls the dungeon floor screen. It registers the scene with PlayerPawn on enable and finds
 * its floor list panel, grid and row template by tag. It adds rows by filling in the template and
 * cloning it into the grid. Other handlers switch to the deck scene, or to the battle scene when
 * battle record data loads.
 */
using UnityEngine;

public class DungeonScene : MonoBehaviour
{
    UIPanel FloorListPanel;
    RPGMUIGrid FloorListGrid;
    GameObject FloorPrefab;

    void OnEnable()
    {
        PlayerPawn.Instance.SetCurrentScene(ESCENE_STATUS.ESS_DUNGEON);
    }

    // Use this for initialization
    void Awake()
    {
        FloorListPanel = GameObject.FindWithTag("FloorListPanel").GetComponent("UIPanel") as UIPanel;
        FloorListGrid = GameObject.FindWithTag("FloorListGrid").GetComponent("RPGMUIGrid") as RPGMUIGrid;
        FloorPrefab = GameObject.FindWithTag("FloorContent");
    }

	// Use this for initialization
	void Start()
    {
    }
	
	// Update is called once per frame
	void Update()
    {
    }

    void AddPanelToGrid(int inFloor, string inFloorName, string inSubject, bool bClear)
    {
        // widgetsAreStatic is cleared while the row is added so the panel picks up the new
        // widgets, and the previous setting is restored afterward.
        bool bWidgetsAreStatic = FloorListPanel.widgetsAreStatic;
        FloorListPanel.widgetsAreStatic = false;

        FloorPrefab.transform.Find("FloorLabel").GetComponent<UILabel>().text = inFloorName;
        FloorPrefab.transform.Find("SubjectLabel").GetComponent<UILabel>().text = inSubject;
        Script_FloorInfo info = FloorPrefab.GetComponent<Script_FloorInfo>();
        info.Floor = inFloor;
        info.bClear = bClear;
        // Each row is a clone of the filled-in template, so every call overwrites the template's
        // labels and floor info first.
        NGUITools.AddChild(FloorListGrid.gameObject, FloorPrefab);

        FloorListPanel.widgetsAreStatic = bWidgetsAreStatic;
    }


    void OnAddFloor()
    {
        AddPanelToGrid(0, "1", "123", false);
        FloorListGrid.Reposition();
    }

    public void SelectFloor(int inFloor)
    {
    }


    void OnOpenDeck()
    {
        Application.LoadLevel("DeckScene");
    }

    void OnPlayGame()
    {
        // The battle scene loads only when the record data loads successfully; otherwise nothing
        // happens.
        if (BattleSimulator.Instance.LoadRecordData() == true)
        {
            Application.LoadLevel("Battle(ko)");
        }
    } 
}
