// The scenes that the code loads by name, built as their scene files would hold them: the root objects with the real
// components, plus the wiring the code needs beyond the engine's fill (blank children for empty serialized fields).
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("Intro", Intro);
		EngineHost.RegisterScene(SceneTransition.LOADING_SCENE, Loading);
		EngineHost.RegisterScene("MainScene", MainScene);
		EngineHost.RegisterScene("CardBack", CardBack);
		EngineHost.RegisterScene("ChattingScene", Chatting);
		EngineHost.RegisterScene("Help", Help);
		EngineHost.RegisterScene("Battle(ko)", Battle);
		EngineHost.RegisterScene("ResultScene", Result);
	}

	// IntroScene finds its control tower beside it and the camera by its tag; the download starts as the scene's own event did.
	static void Intro()
	{
		new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
		GameObject intro = new GameObject("Intro");
		Child(intro, "00_ControllTower").AddComponent<Script_ObjectActiveSet>();
		IntroScene scene = Child(intro, "IntroScene").AddComponent<IntroScene>();
		scene.CompleteObj.SetActive(false);
		scene.GradeMark.SetActive(false);
		scene.LoginButtonSet.SetActive(false);
		scene.gameObject.AddComponent<SceneEvent>().Message = "StartDownLoad";
		Popups();
	}

	static void Loading()
	{
		GameObject root = new GameObject("LoadingScene");
		Set(root.AddComponent<LoadingScene>(), "SceneRootObject", root);
	}

	// The main menu: its screens hidden until the menu opens them; the card backs, chat and help come with their own
	// scenes (found by tag), the battle and result screens are not in it.
	static void MainScene()
	{
		GameObject root = new GameObject("MainScene");
		SceneInstance scene = root.AddComponent<SceneInstance>();
		Empty(scene, "battleScene", "resultScene", "CardBack", "JokerBack", "ReadOnlyBack", "ChattingSceneObj", "HelpSceneObj");
		MonoBehaviour[] screens = { scene.DeckScene, scene.DeckSelectScene, scene.ShopScene, scene.DungeonScene1, scene.DungeonScene2,
			scene.RankingScene, scene.questScene, scene.FriendScene, scene.LimitedPVEScene };
		foreach (MonoBehaviour screen in screens)
			screen.gameObject.SetActive(false);
		scene.DeckScene.tag = "DeckEditScene";
		Child(scene.DeckScene.gameObject, "Label_TotalCardSellPrice").AddComponent<UILabel>().tag = "TotalCardSellPrice";
		Child(scene.DeckScene.gameObject, "Label_TradeRewardItem").AddComponent<UILabel>().tag = "TradeRewardItem";
		foreach (GameObject hidden in new GameObject[] { scene.CardEffectObj, scene.LoadingPopupObj, scene.CardSellObj, scene.CardTradeObj })
			hidden.SetActive(false);

		Set(scene.DungeonScene1, "SlotGridGameObject", Scrolled(scene.DungeonScene1, "Panel_DungeonSelect"));
		scene.DungeonScene1.SlotGridGameObject.transform.localPosition = new Vector3(1.5f * 419.9996f, 0f, 0f);	// its first card 2 steps right of the view: the first scroll counts from card -2
		Set(scene.DungeonScene2, "SlotGridGameObject", Scrolled(scene.DungeonScene2, "Panel_StageSelect"));
		Card(scene.DungeonScene1.SlotPrefab, "Image", 419.9996f);		// the width the screens scroll by, a card a step
		Card(scene.DungeonScene1.WantedSlotPrefab, "Image", 419.9996f);
		Card(scene.DungeonScene2.SlotPrefab, "Image_Stage", 419.5f);
		Card(scene.DungeonScene2.WantedSlotPrefab, "Image_Stage", 419.5f);

		GameObject menu = Child(root, "MainMenu");
		menu.tag = "MainMenu";
		menu.AddComponent<MenuMainNewMark>();
		GameObject triggers = Child(root, "Triggers");
		GameObject[] all = System.Array.ConvertAll(screens, (s) => s.gameObject);
		Button(triggers, "Trigger_Dungeon1", all, scene.DungeonScene1, "InitDungeon", scene.DeckSelectScene);
		Set(scene.DungeonScene1, "TriggerNextDungeon2", Button(triggers, "Trigger_Dungeon2", all, scene.DungeonScene2, "InitFloorGrid", scene.DeckSelectScene));
		Button(triggers, "Trigger_CloseMenu", all, null, null, null);
		Trigger(triggers, "Trigger_Ranking", DelayTargetList.ObjectActiveType.OnlyActive, scene.RankingScene.gameObject);
		Trigger(triggers, "Trigger_Shop", DelayTargetList.ObjectActiveType.OnlyActive, scene.ShopScene.gameObject);
		Trigger(triggers, "Trigger_Quest", DelayTargetList.ObjectActiveType.OnlyActive, Child(Child(menu, "07_Quest"), "Selected"), scene.questScene.gameObject);
		Trigger(triggers, "Trigger_ChallengeMode", DelayTargetList.ObjectActiveType.OnlyActive, scene.LimitedPVEScene.gameObject);
		Trigger(triggers, "Trigger_Off_MainPanel", DelayTargetList.ObjectActiveType.Disable, menu);
		// the menu's dungeon, wanted, arena and challenge buttons; the quests' jumps to the first two are triggers that click themselves
		Button(menu, "02_Dungeon", all, scene.DungeonScene1, "InitDungeonGrid", scene.DeckSelectScene);
		Button(menu, "03_Wanted", all, scene.DungeonScene1, "InitWantedGrid", scene.DeckSelectScene);
		Button(menu, "04_Ranking", all, scene.RankingScene, null, null);
		Button(menu, "06_ChallengeMode", all, scene.LimitedPVEScene, null, null);
		Set(scene.LimitedPVEScene, "DeckObj", scene.DeckScene.gameObject);		// its deck is edited in the deck editor
		GameObject enter = Button(triggers, "Trigger_Enter_Dungeon", all, scene.DungeonScene1, "InitDungeonGrid", scene.DeckSelectScene);
		Play(enter, DelayTargetList.ObjectActiveType.OnlyClick, enter);
		enter = Button(triggers, "Trigger_Enter_Wanted", all, scene.DungeonScene1, "InitWantedGrid", scene.DeckSelectScene);
		Play(enter, DelayTargetList.ObjectActiveType.OnlyClick, enter);
		Popups();
	}

	// A button the code clicks (OnClick): it closes the other screens and opens its own (the dungeon screens with the
	// deck choice beside them) with the screen's init message.
	static GameObject Button(GameObject parent, string name, GameObject[] screens, MonoBehaviour screen, string message, MonoBehaviour beside)
	{
		SceneButton button = Child(parent, name).AddComponent<SceneButton>();
		GameObject[] shown = screen == null ? new GameObject[0] : beside == null ? new GameObject[] { screen.gameObject } : new GameObject[] { screen.gameObject, beside.gameObject };
		Set(button, "Hide", System.Array.FindAll(screens, (s) => System.Array.IndexOf(shown, s) < 0));
		Set(button, "Show", shown);
		Set(button, "Target", screen != null ? screen.gameObject : null);
		button.Message = message;
		return button.gameObject;
	}

	// The grid of a screen's draggable panel, filled with cards by the screen.
	static GameObject Scrolled(MonoBehaviour screen, string panel)
	{
		GameObject grid = screen.transform.Find(panel).gameObject.AddComponent<UIDraggablePanel>().transform.Find("UIGrid").gameObject;
		EngineHost.FilledByScripts(grid);
		return grid;
	}

	// A card's picture, as wide as the card (the screen's table lays its cards out by their widgets).
	static void Card(GameObject card, string picture, float width)
	{
		card.transform.Find(picture).gameObject.AddComponent<UISprite>().transform.localScale = new Vector3(width, 1f, 1f);
	}

	// The three card backs (cards, jokers, read-only), each a CardBackPanel at the path SceneManager finds it.
	static void CardBack()
	{
		foreach (string tag in new string[] { "CardBackObj", "CardBackJokerObj", "CardBackReadOnlyObj" })
		{
			GameObject root = new GameObject(tag);
			root.tag = tag;
			GameObject panel = root.transform.Find("BaseCardBack/CardBack/CardPopup/CardBackPanel").gameObject;
			panel.AddComponent<CardBackPanel>();
			if (tag == "CardBackObj")
			{
				panel.tag = "CardBackPanel";
				GameObject upgrade = Child(panel, "UpGradeGroup");
				upgrade.tag = "UpGradeGroup";
				upgrade.AddComponent<RPGMUpGradeItem>();
			}
		}
	}

	static void Chatting()
	{
		GameObject root = new GameObject("ChattingScene");
		root.tag = "ChattingScene";
		root.AddComponent<ChattingScene>();
	}

	static void Help()
	{
		GameObject root = new GameObject("HelpScene");
		root.tag = "HelpScene";
		root.AddComponent<HelpScene>();
	}

	static void Battle()
	{
		GameObject root = new GameObject("Battle");
		SceneInstance scene = root.AddComponent<SceneInstance>();
		Empty(scene, "DeckScene", "DeckSelectScene", "ShopScene", "DungeonScene1", "DungeonScene2", "RankingScene", "questScene",
			"BasicBackScene", "resultScene", "FriendScene", "LimitedPVEScene", "CardBack", "JokerBack", "ReadOnlyBack", "ChattingSceneObj", "HelpSceneObj");
		scene.battleScene.tag = "BattleMainPanel";
		UIBattleManager manager = Child(root, "UIBattleManager").AddComponent<UIBattleManager>();
		Set(manager, "BattleScene", scene.battleScene);
		Set(manager, "UIRedCards", Slots(scene.battleScene.gameObject, "RedCard"));
		Set(manager, "UIBlueCards", Slots(scene.battleScene.gameObject, "BlueCard"));
		Set(manager, "RedPhaseObject", Children(manager.gameObject, "RedPhase", 6));		// phases 0..5
		Set(manager, "BluePhaseObject", Children(manager.gameObject, "BluePhase", 6));
		Popups();
	}

	static void Result()
	{
		GameObject root = new GameObject("Result");
		SceneInstance scene = root.AddComponent<SceneInstance>();
		Empty(scene, "DeckScene", "DeckSelectScene", "ShopScene", "DungeonScene1", "DungeonScene2", "RankingScene", "questScene",
			"battleScene", "FriendScene", "LimitedPVEScene", "CardBack", "JokerBack", "ReadOnlyBack", "ChattingSceneObj", "HelpSceneObj");
		scene.resultScene.tag = "ResultScene";
		Set(scene.resultScene, "RedPlayerSlotObj", System.Array.ConvertAll(Slots(scene.resultScene.gameObject, "RedPlayerSlot"), (slot) => slot.gameObject));
		Set(scene.resultScene, "BluePlayerSlotObj", System.Array.ConvertAll(Slots(scene.resultScene.gameObject, "BluePlayerSlot"), (slot) => slot.gameObject));
		Set(scene.resultScene, "OutComeObjects", Children(scene.resultScene.gameObject, "OutCome", 3));		// best of three
		for (int i = 1; i <= 4; i++)
			Set(scene.resultScene, "GraphTab" + i, Tab(scene.resultScene, "GraphRadioButton/Checkbox" + i, "OnGraphTap" + i));
		Set(scene.resultScene, "RedPlayerTab", Tab(scene.resultScene, "PlayerRadioButton/RedCheckbox", "OnRedPlayerTabClick"));
		Set(scene.resultScene, "BluePlayerTab", Tab(scene.resultScene, "PlayerRadioButton/BlueCheckbox", "OnBluePlayerTabClick"));
		Popups();
	}

	// A tab of a screen: a checkbox that tells the screen it was clicked.
	static UICheckbox Tab(MonoBehaviour screen, string path, string message)
	{
		GameObject tab = screen.transform.Find(path).gameObject;
		UICheckbox checkbox = tab.AddComponent<UICheckbox>();
		SceneButton button = tab.AddComponent<SceneButton>();
		Set(button, "Target", screen.gameObject);
		button.Message = message;
		return checkbox;
	}

	// A side's five card slots.
	static UIBattleCardSlot[] Slots(GameObject parent, string name)
	{
		return System.Array.ConvertAll(Children(parent, name, 5), (slot) => slot.AddComponent<UIBattleCardSlot>());
	}

	// The popups of every scene (PopupScene, tagged as the web view and daily popups look it up), all closed; the dialog's
	// input field shows what is typed in the label PopupScene reads.
	static void Popups()
	{
		GameObject root = new GameObject("Popup");
		root.tag = "MainPopupObj";
		UIInput input = root.transform.Find("Obj_Popup/Dialog/Input").gameObject.AddComponent<UIInput>();
		Set(input, "label", Child(input.gameObject, "Label_Input").AddComponent<UILabel>());
		root.AddComponent<PopupScene>();
		foreach (string closed in new string[] { "Obj_Popup", "Obj_Notice", "Obj_Popup_Reward", "Obj_SelectAuthType", "Obj_AccountRestoreOrBindNew", "Web_Notice", "Web_Notice2" })
			root.transform.Find(closed).gameObject.SetActive(false);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// An array field's objects: a deck's five slots, ...
	static GameObject[] Children(GameObject parent, string name, int count)
	{
		GameObject[] children = new GameObject[count];
		for (int i = 0; i < count; i++)
			children[i] = Child(parent, name + i);
		return children;
	}

	// Sets a serialized field as the scene file would (private ones too); the blank the fill made for it goes.
	static void Set(Component c, string field, object value)
	{
		FieldInfo f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		Object old = f.GetValue(c) as Object;
		f.SetValue(c, value);
		GameObject blank = old is Component ? ((Component)old).gameObject : old as GameObject;
		if (blank != null && blank.name == field)
			Object.DestroyImmediate(blank);
	}

	// Fields that the scene leaves empty.
	static void Empty(Component c, params string[] fields)
	{
		foreach (string field in fields)
			Set(c, field, null);
	}

	// An inactive trigger: activated, its Script_ObjectActiveSet plays on the targets.
	static void Trigger(GameObject triggers, string name, DelayTargetList.ObjectActiveType type, params GameObject[] targets)
	{
		Play(Child(triggers, name), type, targets);
	}

	static void Play(GameObject trigger, DelayTargetList.ObjectActiveType type, params GameObject[] targets)
	{
		DelayTargetList[] list = new DelayTargetList[targets.Length];
		for (int i = 0; i < targets.Length; i++)
			list[i] = new DelayTargetList { Target = targets[i], ActiveType = type };
		Set(trigger.AddComponent<Script_ObjectActiveSet>(), "Targets", list);
		trigger.SetActive(false);
	}
}

// What a scene's animation event did: a message to its object once the scene has started.
public class SceneEvent : MonoBehaviour
{
	public string Message;

	void Start()
	{
		SendMessage(Message);
	}
}

// What a scene's button did on a click (NGUI's UIButtonActivate and UIButtonMessage on one object): hides and shows
// its objects, then sends its target the message.
public class SceneButton : MonoBehaviour
{
	public GameObject[] Hide;
	public GameObject[] Show;
	public GameObject Target;
	public string Message;

	void OnClick()
	{
		foreach (GameObject go in Hide)
			go.SetActive(false);
		foreach (GameObject go in Show)
			go.SetActive(true);
		if (Target != null && Message != null)
			Target.SendMessage(Message, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
