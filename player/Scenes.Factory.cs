// The town's part for the factory (J14) and its production scenes: what "run" holds for it.
// TownUI[13] AllPanel_Factory: ui_allpanel_factory (items, materials, count, produce, slots, real tab) and the older
// snack popup ui_fty_snack (WorkHouse) on the same panel; their item and content prefabs.
// TownUI[23] Producing_Process: ui_Producing_Process and the production scenes it loads ("Process/<IP_MainProcess_ID>").
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>Called at the end of the "run" builder.</summary>
	static void RunFactory()
	{
		var sm = Obj("SceneManager").GetComponent<SceneManager>();
		// FactoryPanel and WorkHouse both fill in components on the same panel object, TownUI[13],
		// so the factory panel and the snack popup share one hierarchy.
		FactoryPanel(sm.TownUI[13]);
		WorkHouse(sm.TownUI[13]);

		var producing = Get<ui_Producing_Process>(sm.TownUI[23]);
		// The production window's "Contents" child is handed to ui_Producing_Process as its
		// Contents transform.
		producing.Contents = Obj(sm.TownUI[23], "Contents").transform;
		Button(Obj(sm.TownUI[23], "BtnClose"), sm, "SetCloseUI");
		// ProcessScenes only registers the "Process/..." prefabs and doesn't use sm, so it could
		// run at any point in this method.
		ProcessScenes();
	}

	/// <summary>A toggle at path (in group, if any), on or off, wired to target.method(isOn) as in the Inspector.</summary>
	static Toggle ToggleAt(GameObject root, string path, Component target, string method, bool on = false, ToggleGroup group = null)
	{
		var t = Add<Toggle>(root, path);
		// The starting state is set on m_IsOn; the listener is attached in the next step.
		t.m_IsOn = on;
		// A null method means no listener at all; WorkHouse's count toggles pass null target and
		// method, so they only take part in their group.
		if (method != null) t.onValueChanged.AddPersistentListener(target, method);
		// Without a group the toggle switches on its own, as the preview's UseFatigue toggle does.
		if (group != null) t.group = group;
		return t;
	}

	/// <summary>
	/// Wires ui_allpanel_factory: title and close, the two tabs, the list prefabs, three material
	/// boards, the make preview, the count toggles and the real-item view. The boards and
	/// everything for real items start hidden.
	/// </summary>
	static void FactoryPanel(GameObject p)
	{
		var f = p.GetComponent<ui_allpanel_factory>();
		f.Build_Name = Label(p, "Title");
		Button(Obj(p, "BtnClose"), f, "SetCloseUI");
		// This toggle is added but kept in no field or group here.
		Add<Toggle>(p, "Toggle");	// the item's process display (tglJoinProcess)
		var tabs = Add<ToggleGroup>(p, "Tabs");
		// Both tabs share the "Tabs" group, and Items starts on, so turning on RealItems turns
		// Items off.
		f.Tab_Items = ToggleAt(tabs.gameObject, "Tab_Items", f, "OnToggleItems", true, tabs);
		f.Tab_RealItems = ToggleAt(tabs.gameObject, "Tab_RealItems", f, "OnToggleRealItems", false, tabs);

		f.objScrollView = Add<ScrollRect>(p, "ScrollView").gameObject;
		// The content prefab carries its own ToggleGroup.
		f.prefabScrollContent = Prefab("Prefabs/UI/fty_contents", go => go.AddComponent<ToggleGroup>());
		// Both item prefabs are built by FactoryItem, so normal and real items have the same
		// children and component.
		f.PrefabUI = Prefab("Prefabs/UI/fty_item", FactoryItem);
		f.PrefabRealUI = Prefab("Prefabs/UI/fty_realitem", FactoryItem);

		f.ItemBoard = new Fty_TopBoardInfo[3];
		// Board i+1 gets i+1 item slots: Board1 has one, Board2 two, Board3 three, six slots in
		// all under paths "Materials/BoardN/ItemM".
		for (var i = 0; i < f.ItemBoard.Length; i++)
		{
			var board = Obj(p, "Materials/Board" + (i + 1));
			f.ItemBoard[i] = new Fty_TopBoardInfo { Switch = board, Item = new Fty_TopBoardItem[i + 1] };
			// The bound is o <= i, not o < i, so each board's Item array is filled completely.
			for (var o = 0; o <= i; o++)
			{
				var item = Obj(board, "Item" + (o + 1));
				f.ItemBoard[i].Item[o] = new Fty_TopBoardItem { ItemImage = Add<Image>(item, "Icon"), ItemName = Label(item, "Name"), ItemCount = Label(item, "Count") };
			}
			// Every board is hidden after its slots are wired.
			board.SetActive(false);
		}

		var pv = Obj(p, "Preview");
		f.preview = new FtyMakeItemPreview
		{
			ItemImage = Add<Image>(pv, "Icon"), ItemCoin = Label(pv, "Coin"), ItemTimeSec = Label(pv, "Time"), ItemBuyFatigue = Label(pv, "Fatigue"),
			ItemMakeBTN = Button(Obj(pv, "BtnMake"), f, "BuyBtn"), ItemBtnCash = Button(Obj(pv, "BtnCash"), f, "BuyLackAllMaterial"), ItemBuyCash = Label(pv, "BtnCash/Text"),
		};
		Button(Obj(pv, "BtnMemo"), f, "ToggleItemMemo");
		f.stItemMemo = Obj(pv, "Memo");
		f.szItemMemo = Label(f.stItemMemo, "Text");
		// UseFatigue starts on and is in no group.
		f.Usefatigue = ToggleAt(pv, "UseFatigue", f, "CheckUseFatigue", true);

		f.normal_sets = Obj(p, "Normal");
		var counts = Add<ToggleGroup>(f.normal_sets, "Count");
		// Count1 starts on and is the only count toggle kept in a field; Count2 and Count3 are
		// reached only through their Lock buttons below.
		f.FirstToggle = ToggleAt(counts.gameObject, "Count1", f, "SetItemCount1", true, counts);
		ToggleAt(counts.gameObject, "Count2", f, "SetItemCount2", false, counts);
		ToggleAt(counts.gameObject, "Count3", f, "SetItemCount3", false, counts);
		// Each lock is a button child of its count toggle, wired to SetCountBtn2 or SetCountBtn3,
		// with a "Cash" label kept beside it.
		f.Btn2Lock = Button(Obj(counts.gameObject, "Count2/Lock"), f, "SetCountBtn2").gameObject;
		f.szBtn2Cash = Label(f.Btn2Lock, "Cash");
		f.Btn3Lock = Button(Obj(counts.gameObject, "Count3/Lock"), f, "SetCountBtn3").gameObject;
		f.szBtn3Cash = Label(f.Btn3Lock, "Cash");

		f.real_sets = Obj(p, "Real");
		f.imgRealIcon = Add<Image>(f.real_sets, "Icon");
		f.RealImageRC = f.imgRealIcon.rectTransform;
		f.stBtn_RealInfo = Button(Obj(p, "BtnRealInfo"), f, "OnBtnRealInfo").gameObject;
		var info = Add<ui_tempRealItemsInfo>(p, "RealInfo");
		info.BackImage = Add<Image>(info.gameObject, "Image");
		// The info popup's close is wired to the popup itself, not to the factory panel.
		Button(Obj(info.gameObject, "BtnClose"), info, "OnCloseUI");
		f.stTempRealsInfo = info.gameObject;
		// The temp info popup, the real-item set and the real-info button all start hidden, so the
		// panel opens on normal items.
		f.stTempRealsInfo.SetActive(false);
		f.real_sets.SetActive(false);
		f.stBtn_RealInfo.SetActive(false);
	}

	/// <summary>An item of the factory's list: a toggle (in the content's group) that selects it, its icon and name, the level lock.</summary>
	static void FactoryItem(GameObject go)
	{
		var it = go.AddComponent<ui_allpanel_factory_item>();
		// The selecting toggle is wired to SelectItem; no group is assigned to it here.
		it.rock = new ftyItemRock { Button = ToggleAt(go, "Toggle", it, "SelectItem"), Switch = Obj(go, "Lock") };
		it.rock.TextLev = Label(it.rock.Switch, "Level");
		it.item = new ftyItemDefault { ItemImage = Add<Image>(go, "Toggle/Icon"), ItemName = Label(go, "Toggle/Name") };
		// The icon's RectTransform is kept as imageRc.
		it.imageRc = it.item.ItemImage.rectTransform;
	}

	/// <summary>ui_fty_snack's popup on the factory panel: the snack carousel, count, time and coin, the materials, the work button.</summary>
	static void WorkHouse(GameObject p)
	{
		var s = Get<ui_fty_snack>(p);
		var w = Obj(p, "WorkHouse");
		// The popup has a single IP, id "100004001", and its image's path uses the same id.
		var ip = Add<Image>(w, "Ip/100004001");
		ip.gameObject.AddComponent<uiAct_ProsDataList>();
		s.ip = new[] { new fty_ip { Ip_ID = "100004001", imgIp = ip, uiIp = ip.gameObject } };
		var counts = Add<ToggleGroup>(w, "Count");
		s.LabelRight = new fty_LabelRight_Info { ImgBuildInfo = Add<Image>(w, "Info/Icon"), TextBuildInfo = Label(w, "Info/Name"), SetTime = Label(w, "Time"), SetCoin = Label(w, "Coin"), count = new Toggle[3] };
		// Count1 (i == 0) starts on; all three share the "Count" group and have no listener.
		for (var i = 0; i < 3; i++) s.LabelRight.count[i] = ToggleAt(counts.gameObject, "Count" + (i + 1), null, null, i == 0, counts);
		s.LabelLeft = new fty_LabelLeft_Info[3];
		// Three material slots, "Material1" to "Material3", each with its own switchable root.
		for (var m = 0; m < 3; m++)
		{
			var mat = Obj(w, "Material" + (m + 1));
			s.LabelLeft[m] = new fty_LabelLeft_Info { OnUi = mat, Icon = Add<Image>(mat, "Icon"), Name = Label(mat, "Name"), Count = Label(mat, "Count") };
		}
		s.OnButtonWork = Button(Obj(w, "BtnWork"), s, "SetWorkAction").gameObject;
	}

	/// <summary>The production scenes (Resources "Process/<IP_MainProcess_ID>"), each ending with OnCompleteProcess to its grandparent.</summary>
	static void ProcessScenes()
	{
		Prefab("Process/BlackBellFlower", go =>
		{
			var m = go.AddComponent<UI_BlackBalloonFlowerManager>();
			// Both arrays hold three sprites: card_gold_01..03 and card_gray_01..03.
			m.goldCards = new Sprite[3]; m.grayCards = new Sprite[3];
			for (var i = 1; i <= 3; i++)
			{
				m.goldCards[i - 1] = new Sprite { name = "card_gold_0" + i };
				m.grayCards[i - 1] = new Sprite { name = "card_gray_0" + i };
				// Every ProcessType_0N image starts with its gray card.
				Add<Image>(go, "ProcessType_0" + i).sprite = m.grayCards[i - 1];
			}
			FlowerStep<Panel_BlackBellFlower_1>(go, "Panel_BlackBellFlower_1", "Image_Bowl+", "Image_BellFlower+");
			// Only the first of the three flower panels stays active; panels 2 and 3 start hidden.
			// The jam scene below leaves all three panels active.
			FlowerStep<Panel_BlackBellFlower_2>(go, "Panel_BlackBellFlower_2", "Image_BellFlower+", "Image_Steamer+", "Image_Fire", "Image_Steam").gameObject.SetActive(false);
			FlowerStep<Panel_BlackBellFlower_3>(go, "Panel_BlackBellFlower_3", "Image_DryingMachine+", "Image_BellFlower+").gameObject.SetActive(false);
		});
		Prefab("Process/BlackBellFlowerJam", go =>
		{
			FlowerStep<Panel_BlackBellFlowerJam_1>(go, "Panel_BlackBellFlowerJam_1", "Image_BlackBellFlower+", "Image_Blender+");
			FlowerStep<Panel_BlackBellFlowerJam_2>(go, "Panel_BlackBellFlowerJam_2", "Image_Oligo+", "Image_Blender+");
			FlowerStep<Panel_BlackBellFlowerJam_3>(go, "Panel_BlackBellFlowerJam_3", "Image_MixOligo+", "Image_Saucepan+", "Image_Fire", "Image_BlackLiquefy", "Image_Steam");
		});
		string[] fivePipes = { "Pipe_0_Vertical", "Pipe_1_Horizontal", "Pipe_2_Vertical", "Pipe_3_Horizontal", "Pipe_4_Vertical" };
		string[] fourPipes = { "Pipe_0_Vertical", "Pipe_1_Horizontal", "Pipe_2_Horizontal", "Pipe_3_Vertical" };
		// Step codes become children "ProcessType_NN" in list order, and the button of the n-th
		// gets n: for GarsalioPouch, ProcessType_06 calls OnClickProcess(0) and ProcessType_08
		// calls OnClickProcess(4).
		PipeScene<UI_GarsalioPouch>("Process/GarsalioPouch", new[] { "06", "03", "07", "04", "08" }, fivePipes);
		PipeScene<UI_BrisatraCoffee>("Process/BrisatraCoffee", new[] { "01", "02", "03", "04", "05" }, fivePipes);
		PipeScene<UI_Jam>("Process/Jam", new[] { "06", "08", "05", "13", "12" }, fivePipes);
		// Liquid and Food have four steps and use the four-pipe layout; the others have five.
		PipeScene<UI_Liquid>("Process/Liquid", new[] { "06", "08", "05", "13" }, fourPipes);
		// Only Food passes effect paths; the other scenes get no effect children.
		PipeScene<UI_Food>("Process/Food", new[] { "06", "03", "12", "10" }, fourPipes,
			"Container_Effect_Back/Image_06_1", "Container_Effect_Back/Image_03_1", "Container_Effect_Back/Image_10_2", "Container_Effect_Back/Image_10_4",
			"Container_Effect_Front/Image_12_1", "Container_Effect_Front/Image_12_3", "Container_Effect_Front/Image_12_4", "Container_Effect_Front/Image_10_1", "Container_Effect_Front/Image_Product");
	}

	/// <summary>A tap-to-step panel: title, slider, and in Container_bg its animated parts ("+": a button too) and the stamp.</summary>
	static T FlowerStep<T>(GameObject root, string name, params string[] parts) where T : MonoBehaviour
	{
		var panel = Add<Image>(root, name).gameObject;
		// The panel's sprite is named after the panel itself.
		panel.GetComponent<Image>().sprite = new Sprite { name = name };
		Obj(panel, "Panel_Inner");
		Label(panel, "Text_Title", name);
		Add<Slider>(panel, "Slider");
		var bg = Add<Image>(panel, "Container_bg").gameObject;
		foreach (var part in parts)
		{
			// A trailing '+' is only a marker: "Image_Bowl+" gives the child "Image_Bowl", a
			// sprite of the same name and a Button; "Image_Fire" gives no Button.
			var obj = Add<Animator>(bg, part.TrimEnd('+')).gameObject;
			obj.AddComponent<Image>().sprite = new Sprite { name = part.TrimEnd('+') };
			if (part.EndsWith("+")) obj.AddComponent<Button>();
		}
		// Each panel ends with a stamp under Container_bg after its listed parts.
		Add<Animator>(bg, "Image_Stamp").gameObject.AddComponent<Image>().sprite = new Sprite { name = "stamp" };
		// The panel's component is added after all its children exist.
		return panel.AddComponent<T>();
	}

	/// <summary>A pipe scene: ProcessType_NN steps whose Button is wired to OnClickProcess(n), the pipes, the result image.</summary>
	static void PipeScene<T>(string path, string[] steps, string[] pipes, params string[] effects) where T : MonoBehaviour
	{
		Prefab(path, go =>
		{
			// The scene component is added first because each step's button targets it.
			var scene = go.AddComponent<T>();
			for (var n = 0; n < steps.Length; n++)
			{
				Add<Animator>(go, "ProcessType_" + steps[n]);
				Button(Obj(go, "ProcessType_" + steps[n] + "/Button"), scene, "OnClickProcess", n);
			}
			foreach (var part in pipes) Add<Animator>(go, part);
			foreach (var part in effects) Add<Animator>(go, part);
			Add<Image>(go, "Image_Result");
		});
	}
}
