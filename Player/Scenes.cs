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
		DeckSlots(scene, scene.DeckScene, "MainDeck/Panel_deck/Grid/subcard", 5, 200f);
		DeckSlots(scene, scene.DeckScene, "SubDeck/Panel_deck/Grid/subcard", 5, 200f);		// shown instead of the main deck
		Child(scene.DeckScene.gameObject, "Label_TotalCardSellPrice").AddComponent<UILabel>().tag = "TotalCardSellPrice";
		Child(scene.DeckScene.gameObject, "Label_TradeRewardItem").AddComponent<UILabel>().tag = "TradeRewardItem";
		foreach (GameObject hidden in new GameObject[] { scene.CardEffectObj, scene.LoadingPopupObj, scene.CardSellObj, scene.CardTradeObj })
			hidden.SetActive(false);
		// the shop's goods item (its copies in the list tell the shop which goods were picked) and the description button's sprite
		Set(scene.ShopScene.transform.Find("GridItem").gameObject.AddComponent<RPGMGridItem>(), "SceneObj", scene.ShopScene.gameObject);
		scene.ShopScene.transform.Find("DescItem/Background").gameObject.AddComponent<UISlicedSprite>();
		// the quest screen's quests and books, as wide as it scrolls them, in grids in the panels it scrolls
		QuestScene quests = scene.questScene;
		Set(quests, "SlotGridGameObject", quests.transform.Find("Panel_QuestPage/UIGrid").gameObject);
		Set(quests, "BookGridGameObject", quests.transform.Find("Panel_QuestBookSelect/UIGrid").gameObject);
		quests.SlotPrefab.transform.Find("Background").gameObject.AddComponent<UISlicedSprite>().transform.localScale = new Vector3(422.5603f, 600f, 1f);
		quests.BookPrefab.transform.Find("Background").gameObject.AddComponent<UISlicedSprite>().transform.localScale = new Vector3(339f, 100f, 1f);
		quests.BookGridGameObject.transform.localPosition = new Vector3(852.4f - 169.5f, 0f, 0f);	// the first book where the first scroll (2.51 books) centres it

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
		DeckScreens(scene, menu);
		Open(Child(menu, "08_Friend"), scene.FriendScene.gameObject);
		Open(Child(menu, "09_Option"), Options(root));
		GameObject triggers = Child(root, "Triggers");
		GameObject[] all = System.Array.ConvertAll(screens, (s) => s.gameObject);
		Button(triggers, "Trigger_Dungeon1", all, scene.DungeonScene1, "InitDungeon", scene.DeckSelectScene);
		Set(scene.DungeonScene1, "TriggerNextDungeon2", Button(triggers, "Trigger_Dungeon2", all, scene.DungeonScene2, "InitFloorGrid", scene.DeckSelectScene));
		Button(triggers, "Trigger_CloseMenu", all, null, null, null);
		Trigger(triggers, "Trigger_Ranking", DelayTargetList.ObjectActiveType.OnlyActive, scene.RankingScene.gameObject);
		Trigger(triggers, "Trigger_Shop", DelayTargetList.ObjectActiveType.OnlyActive, scene.ShopScene.gameObject);
		// the menu's shop button opens the shop by its trigger (SceneManager.TriggerMenu_Shop) and marks the shop seen
		Press(Child(menu, "05_Shop"), new GameObject[] { triggers.transform.Find("Trigger_Shop").gameObject },
			System.Array.FindAll(all, (s) => s != scene.ShopScene.gameObject), menu, "OnShopMenuClick");
		// the quest menu button opens the quest screen, which then fills itself; its trigger marks it and clicks it
		GameObject quest = Child(menu, "07_Quest");
		Press(quest, new GameObject[] { scene.questScene.gameObject }, new GameObject[0], scene.questScene.gameObject, "InitQuest");
		Trigger(triggers, "Trigger_Quest", DelayTargetList.ObjectActiveType.OnlyActive, Child(quest, "Selected"), quest)[1].ActiveType = DelayTargetList.ObjectActiveType.OnlyClick;
		Trigger(triggers, "Trigger_ChallengeMode", DelayTargetList.ObjectActiveType.OnlyActive, scene.LimitedPVEScene.gameObject);
		Trigger(triggers, "Trigger_Off_MainPanel", DelayTargetList.ObjectActiveType.Disable, menu);
		// the menu's dungeon, wanted, arena and challenge buttons; the quests' jumps to the first two are triggers that click themselves
		Press(Button(menu, "02_Dungeon", all, scene.DungeonScene1, "InitDungeonGrid", scene.DeckSelectScene), new GameObject[0], new GameObject[0], menu, "OnDungeonMenuClick");	// marked seen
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
		GameObject[] shown = screen == null ? new GameObject[0] : beside == null ? new GameObject[] { screen.gameObject } : new GameObject[] { screen.gameObject, beside.gameObject };
		return Press(Child(parent, name), shown, System.Array.FindAll(screens, (s) => System.Array.IndexOf(shown, s) < 0), screen != null ? screen.gameObject : null, message);
	}

	// What a click on the object does (SceneButton): hide, show, then the message to the target.
	static GameObject Press(GameObject go, GameObject[] show, GameObject[] hide, GameObject target, string message)
	{
		SceneButton button = go.AddComponent<SceneButton>();
		button.Hide = hide;
		button.Show = show;
		Set(button, "Target", target);
		button.Message = message;
		return go;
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

	// The options window, closed. Each setting shows its state with one of its marks (contorl/<mark>, hidden until the window
	// shows the current one); its choice buttons hold the value that GameOption's handlers read (chat invitations and frame
	// rate: the option's index; language: its key).
	static GameObject Options(GameObject parent)
	{
		GameObject options = Child(parent, "Option");
		options.AddComponent<GameOption>();
		string[][] settings = { new string[] { "social/Chat", "on", "off", "none" }, new string[] { "social/Frame", "30", "20" },
			new string[] { "social/Language", "en", "ko", "fr" }, new string[] { "sound/BGM", "on", "off" }, new string[] { "sound/Effect", "on", "off" } };
		foreach (string[] setting in settings)
			for (int i = 1; i < setting.Length; i++)
			{
				options.transform.Find(setting[0] + "/contorl/" + setting[i]).gameObject.SetActive(false);
				if (setting[0].StartsWith("sound"))
					continue;		// turned on and off by their own handlers (MainThemeOn ...)
				VariableStorage value = options.transform.Find(setting[0] + "/Button_" + setting[i]).gameObject.AddComponent<VariableStorage>();
				value.IntType = i - 1;
				value.StringType = setting[i];
			}
		options.SetActive(false);
		return options;
	}

	// The buttons that open the deck screens and their panels (and close them), the five rarity counts of the cards chosen
	// to sell (shown once one is chosen) and the deck name field of the deck list's rename popup.
	static void DeckScreens(SceneInstance scene, GameObject menu)
	{
		GameObject deck = scene.DeckScene.gameObject;
		GameObject select = scene.DeckSelectScene.gameObject;
		Press(Press(Child(menu, "04_Deck"), new GameObject[] { deck }, new GameObject[0], deck, "ChangeMainDeck"), new GameObject[0], new GameObject[0], menu, "OnDeckMenuClick");	// the main deck's tab (its help page); marked seen
		Open(Child(deck, "Button_DeckSelect"), select, deck);
		Open(Child(select, "Button_DeckEdit"), deck, select);
		Open(Child(deck, "Button_Cardsell"), scene.CardSellObj);
		Open(Child(scene.CardSellObj, "Button_Close"), null, scene.CardSellObj);
		Open(Child(deck, "Button_Card_Trade"), scene.CardTradeObj);
		Open(Child(scene.CardTradeObj, "Button_Close"), null, scene.CardTradeObj);
		GameObject[] rarities = Children(deck, "RarityForSell", 5);
		Set(scene.DeckScene, "RarityObjectForSell", rarities);
		foreach (GameObject rarity in rarities)
			rarity.SetActive(false);
		// the inventory's filter buttons (all, the five rarities, jokers, tickets, card packs): each shows it is chosen by its mark,
		// turned on or off by its SelectOn and SelectOff triggers
		GameObject[] filters = Children(deck.transform.Find("Inventory").gameObject, "Filter_Rarity", 9);
		Set(scene.DeckScene, "RarityBtnObject", filters);
		for (int i = 0; i < filters.Length; i++)
		{
			GameObject mark = Child(filters[i], "Selected");
			mark.SetActive(i < 6);
			Trigger(filters[i], "SelectOn", DelayTargetList.ObjectActiveType.OnlyActive, mark);
			Trigger(filters[i], "SelectOff", DelayTargetList.ObjectActiveType.Disable, mark);
		}
		GameObject name = select.transform.Find("Obj_Popup/Name/Label_DeckName").gameObject;
		Set(name.AddComponent<UIInput>(), "label", Child(name, "Label_ItemName").AddComponent<UILabel>());
	}

	// A button that opens a screen (or none) and closes others.
	static void Open(GameObject button, GameObject show, params GameObject[] hide)
	{
		Press(button, show != null ? new GameObject[] { show } : new GameObject[0], hide, null, null);
	}

	// The card back scene (kept across scenes): the three card backs (cards, jokers, read-only), each a CardBackPanel of its
	// type at the path SceneManager finds it, with the item slots and the five phases' power of its card, closed until a
	// card is shown. The card back of cards holds the upgrade panel, whose two lists' items (not chosen yet) report to it.
	static void CardBack()
	{
		GameObject scene = new GameObject("2D UI_CardBack");
		scene.AddComponent<CardBack>();
		Press(scene.transform.Find("Anchor/Window/CardPopUp_MainMenu/TutorialExit").gameObject, new GameObject[0], new GameObject[0], scene, "OnTutorialExitClick");
		string[] tags = { "CardBackObj", "CardBackJokerObj", "CardBackReadOnlyObj" };
		ECARDBACK_TYPE[] types = { ECARDBACK_TYPE.ECBTYPE_CARD, ECARDBACK_TYPE.ECBTYPE_JOKERCARD, ECARDBACK_TYPE.ECBTYPE_SUBCARD };
		for (int i = 0; i < tags.Length; i++)
		{
			GameObject root = Child(scene, tags[i]);
			root.tag = tags[i];
			GameObject panel = root.transform.Find("BaseCardBack/CardBack/CardPopup/CardBackPanel").gameObject;
			CardBackPanel back = panel.AddComponent<CardBackPanel>();
			back.CardBackType = types[i];
			Set(back, "CardBackObj", root.transform.Find("BaseCardBack").gameObject);
			Set(back.ItemSlotObj.AddComponent<ItemSlot>(), "CardBack", back);
			for (int slot = 0; slot < ItemSlot.MAX_ITEM_SLOT; slot++)
				back.ItemSlotObj.transform.Find("Obj_ItemSlot" + (slot + 1)).gameObject.AddComponent<UICommonParam>().SetIntParam(0, slot);
			Set(back, "PowerPointObject", Children(panel, "PowerPoint", 5));
			if (i == 0)
			{
				panel.tag = "CardBackPanel";
				GameObject upgrade = Child(panel, "UpGradeGroup");
				upgrade.tag = "UpGradeGroup";
				RPGMUpGradeItem up = upgrade.AddComponent<RPGMUpGradeItem>();
				foreach (Script_ListItemBox box in new Script_ListItemBox[] { up.ListItemBox, up.SubMixCard.ListItemBox })
				{
					RPGMListItem item = box.Cardfreb.AddComponent<RPGMListItem>();
					Empty(item, "CardBack", "JokerBack");
					Set(item, "ScriptObj", upgrade);
					item.SelectSpriteObj.SetActive(false);
				}
			}
			back.CardBackObj.SetActive(false);
		}
	}

	// The chat window (SceneManager finds it under the tagged root) with its text fields: the message and a private channel's name.
	static void Chatting()
	{
		GameObject root = new GameObject("ChattingScene");
		root.tag = "ChattingScene";
		ChattingScene chat = root.transform.Find("Anchor/Window").gameObject.AddComponent<ChattingScene>();
		chat.InputObj.AddComponent<UIInput>();
		chat.transform.Find("channel/channel/Obj_Input").gameObject.AddComponent<UIInput>();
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
		GameObject[] red = DeckSlots(scene, scene.resultScene, "RedPlayerSlot", 5, 200f);
		GameObject[] sub = DeckSlots(scene, scene.resultScene, "Graph1Back_GameObject/SubDeck/Panel_deck/Grid/subcard", 3, 60f);
		// each slot a card item at its place in the screen's DeckSlots (red, then sub deck), moved at once by a drag; a sub
		// deck slot clicked opens its card
		for (int i = 0; i < 8; i++)
		{
			GameObject slot = i < 5 ? red[i] : sub[i - 5];
			RPGMDragDropItem item = slot.AddComponent<RPGMDragDropItem>();
			item.itemType = DeckEditScene.EDeckEditorItemType.Card;
			item.StaticIndex = i;
			item.bStaticMoving = true;
			if (i >= 5)
				Press(slot, new GameObject[0], new GameObject[0], scene.resultScene.gameObject, "OnSubSlotClick");
		}
		Set(scene.resultScene, "BluePlayerSlotObj", System.Array.ConvertAll(Slots(scene.resultScene.gameObject, "BluePlayerSlot"), (slot) => slot.gameObject));
		Set(scene.resultScene, "OutComeObjects", Children(scene.resultScene.gameObject, "OutCome", 3));		// best of three
		for (int i = 1; i <= 4; i++)
			Set(scene.resultScene, "GraphTab" + i, Tab(scene.resultScene, "GraphRadioButton/Checkbox" + i, "OnGraphTap" + i));
		Set(scene.resultScene, "RedPlayerTab", Tab(scene.resultScene, "PlayerRadioButton/RedCheckbox", "OnRedPlayerTabClick"));
		Set(scene.resultScene, "BluePlayerTab", Tab(scene.resultScene, "PlayerRadioButton/BlueCheckbox", "OnBluePlayerTabClick"));
		Popups();
	}

	// A deck's card slots (PATH0, PATH1, ... under the screen) that a card is dragged onto: a row at the height above the middle
	// of the screen, each with a collider of its size, that FindDeckIndex finds under the pointer through the view camera,
	// which shows the screen a unit a pixel. Returns the slots.
	static GameObject[] DeckSlots(SceneInstance scene, MonoBehaviour screen, string path, int count, float height)
	{
		scene.ViewCamera.transform.localScale = new Vector3(Screen.height / 2f, Screen.height / 2f, 1f);
		GameObject[] slots = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			Transform slot = screen.transform.Find(path + i);
			slot.localPosition = new Vector3((i - 2) * 90f, height, 0f);
			slot.gameObject.AddComponent<BoxCollider>().size = new Vector3(80f, 110f, 1f);
			slots[i] = slot.gameObject;
		}
		return slots;
	}

	// A tab of a screen: a checkbox that tells the screen it was clicked.
	static UICheckbox Tab(MonoBehaviour screen, string path, string message)
	{
		GameObject tab = screen.transform.Find(path).gameObject;
		UICheckbox checkbox = tab.AddComponent<UICheckbox>();
		Press(tab, new GameObject[0], new GameObject[0], screen.gameObject, message);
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
		foreach (string path in new string[] { "Obj_Popup/Dialog/Input", "Obj_Coupon/Panel/Input1" })
		{
			UIInput input = root.transform.Find(path).gameObject.AddComponent<UIInput>();
			Set(input, "label", Child(input.gameObject, "Label_Input").AddComponent<UILabel>());
		}
		// the quest-complete popup opens and closes by its triggers
		GameObject questPopup = root.transform.Find("Obj_Popup_Reward").gameObject;
		GameObject rewardTriggers = root.transform.Find("ControllTower/Reward_controll").gameObject;
		Trigger(rewardTriggers, "On_Reward", DelayTargetList.ObjectActiveType.OnlyActive, questPopup);
		Trigger(rewardTriggers, "OFF_Reward", DelayTargetList.ObjectActiveType.Disable, questPopup);
		root.AddComponent<PopupScene>();
		// the notice's end (its animation's event), played when PopupScene turns it on
		GameObject noticeEnd = Press(Child(root, "Trigger_Notice_End"), new GameObject[0], new GameObject[0], root, "OnEndOfNoticeAnim");
		Play(noticeEnd, DelayTargetList.ObjectActiveType.OnlyClick, noticeEnd);
		// the card pack popup's use, card and pack popups are the ones PopupScene opens
		CardPackPopup packs = root.transform.Find("Obj_Card").gameObject.AddComponent<CardPackPopup>();
		foreach (string[] popup in new string[][] { new string[] { "UseItemPopupObj", "Obj_BuyItemPopup" },
			new string[] { "GetItemPopupObj", "Obj_GetItemPopup" }, new string[] { "GetItemPackPopupObj", "Obj_GetItemPackPopup" } })
		{
			Set(packs, popup[0], packs.transform.Find(popup[1]).gameObject);
			packs.transform.Find(popup[1]).gameObject.SetActive(false);
		}
		foreach (string closed in new string[] { "Obj_Popup", "Obj_Notice", "Obj_Popup_Reward", "Obj_SelectAuthType", "Obj_AccountRestoreOrBindNew", "Web_Notice", "Web_Notice2", "Obj_Coupon" })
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
	static DelayTargetList[] Trigger(GameObject triggers, string name, DelayTargetList.ObjectActiveType type, params GameObject[] targets)
	{
		return Play(Child(triggers, name), type, targets);
	}

	static DelayTargetList[] Play(GameObject trigger, DelayTargetList.ObjectActiveType type, params GameObject[] targets)
	{
		DelayTargetList[] list = new DelayTargetList[targets.Length];
		for (int i = 0; i < targets.Length; i++)
			list[i] = new DelayTargetList { Target = targets[i], ActiveType = type };
		Set(trigger.AddComponent<Script_ObjectActiveSet>(), "Targets", list);
		trigger.SetActive(false);
		return list;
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
