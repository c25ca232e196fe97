// The town's part for the farm (J9-J13): what "run" holds for it.
// Prefabs: the buildings, fields and decorations CtrlBuilding places (Builds/<Build_ID>, Decos/<Deco_ID>, each tagged
// with its id: CropActive, BuildActive or Deco_Obj with their iso check, menus, construction and crop stages), the
// effects they load (Effect/...). Scene: CtrlBuilding's lists, the grid, the castle and shop buildings (BuildShop),
// and the content of TownUI[2] farmer, [3] engineer, [12] crop-build info, [21] fest-build info.
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>Called at the end of the "run" builder.</summary>
	static void RunFarm()
	{
		var sm = Obj("SceneManager").GetComponent<SceneManager>();
		var town = Obj("SceneManager/Scene_Town/GameObjects");
		var ctrl = Obj(town, "Builds").GetComponent<CtrlBuilding>();

		Prefab("Effect/AniCropStartSpray", go => Look(go, "spray").gameObject.AddComponent<ani_CropStartSpray>());
		Prefab("Effect/AniLiveStockSpray", go => Look(go, "feed").gameObject.AddComponent<ani_CropStartSpray>());
		Prefab("Effect/AddExp", go => go.AddComponent<ui_addexp>().szExp = Add<Text>(go, "Text"));
		Prefab("Effect/IconFly", go => go.AddComponent<IconFlyEffect>()._renderer = go.AddComponent<SpriteRenderer>());

		var field = Field("100002001");
		var factory = Building("100002401", CreateObjectType.fty_snack);
		ctrl.build = new[] { field, Field("100002003"), Field("100002009"), factory, Building("100002025", CreateObjectType.livestock_100002025) };
		ctrl.deco = new[] { Deco("100006000", "tree"), Deco("100006002", "fence") };
		Look(Obj(town, "Zone/No1/GridData"), "grid").gameObject.SetActive(false);

		foreach (var (name, type) in new[] { ("Castle", CreateObjectType.Castle), ("ShopItem", CreateObjectType.ShopItem), ("ShopDeco", CreateObjectType.ShopDeco) })
		{
			var shop = Add<BuildShop>(town, "Shops/" + name);
			shop.ShopType = type;
			Look(shop.gameObject, name.ToLower()).gameObject.AddComponent<BoxCollider2D>();
			if (type != CreateObjectType.Castle) continue;
			shop.lev0Spr = Look(Obj(shop.gameObject, "Lev0"), "castle_0").gameObject;
			shop.lev5Spr = Look(Obj(shop.gameObject, "Lev15"), "castle_15").gameObject;
			shop.lev10Spr = Look(Obj(shop.gameObject, "Lev30"), "castle_30").gameObject;
		}

		FarmerPanel(sm, sm.TownUI[2].GetComponent<ui_Pros_Farmer>(), ctrl.transform, field);
		EngineerPanel(sm, sm.TownUI[3].GetComponent<ui_Pros_Engineer>(), ctrl.transform, factory);
		CropBuildPanel(sm.TownUI[12].GetComponent<ui_CropBuild_info>());
		var fest = sm.TownUI[21].GetComponent<ui_FestBuild_info>();
		fest.Switch = fest.gameObject;
		fest.szName = Label(fest.gameObject, "Name");
		fest.szTime = Label(fest.gameObject, "Time");
		fest.szCoin = Label(fest.gameObject, "BtnBuy/Cash");
		Button(Obj(fest.gameObject, "BtnBuy"), fest, "BtnBuy");
		Button(Obj(fest.gameObject, "BtnClose"), fest, "ButtonClose");
	}

	/// <summary>A SpriteRenderer showing the named sprite on go.</summary>
	static SpriteRenderer Look(GameObject go, string sprite)
	{
		var r = Get<SpriteRenderer>(go);
		r.sprite = new Sprite { name = sprite };
		return r;
	}

	static GameObject Off(GameObject go) { go.SetActive(false); return go; }

	/// <summary>A panel of buttons under parent, each (name, method) wired to target.</summary>
	static GameObject Menu(GameObject parent, string name, Component target, params string[] buttons)
	{
		var panel = Off(Obj(parent, name));
		for (var i = 0; i < buttons.Length; i += 2) Button(Obj(panel, buttons[i]), target, buttons[i + 1]);
		return panel;
	}

	/// <summary>A touchable world object: tagged with its id, its look, the Collider2D TouchCamera hits, the iso check: the child
	/// "Iso", tagged "Iso", whose trigger is the object's footprint, the diamond of one tile of the town's grid (PointerGridCheck).</summary>
	static BuildIsoCheck Placed(GameObject go, string id, string look)
	{
		go.tag = id;
		Look(go, look);
		go.AddComponent<BoxCollider2D>();
		var iso = Add<BuildIsoCheck>(go, "Iso");
		iso.gameObject.tag = "Iso";
		iso.Coll = iso.gameObject.AddComponent<PolygonCollider2D>();
		iso.Coll.isTrigger = true;
		iso.Coll.points = new[] { new Vector2(-0.64f, 0f), new Vector2(0f, 0.32f), new Vector2(0.64f, 0f), new Vector2(0f, -0.32f) };
		return iso;
	}

	/// <summary>A crop field (CropActive): construction tent, the crop's three stages, the ready mark, its menus.</summary>
	static GameObject Field(string id)
	{
		return Prefab("Builds/" + id, go =>
		{
			var c = go.AddComponent<CropActive>();
			c.Coll = Placed(go, id, "field");
			c.IsoCollider = c.Coll.gameObject;
			c.parent = go.transform;
			Look(Obj(go, "bottom/panel"), "soil");
			c.CreateField = Off(Look(Obj(go, "CreateField"), "tent").gameObject);
			c.Crops = new GameObject[3];
			for (var i = 0; i < 3; i++) c.Crops[i] = Off(Look(Obj(go, "Crop" + (i + 1)), "crop_" + id + "_" + (i + 1)).gameObject);
			c.CropedEffect = Off(Look(Obj(go, "CropedEffect"), "ready").gameObject);
			var stages = go.AddComponent<CropFieldAction>();
			stages.Step1 = c.Crops[0]; stages.Step2 = c.Crops[1]; stages.Step3 = c.Crops[2];
			stages.CropTimeSec = 120;
			c.UiCanvas = Off(Obj(go, "UiCanvas"));
			c.UiPanelCreate = Menu(c.UiCanvas, "Create", c, "Ok", "BtnCreateOkay", "Cancel", "BtnCreateCancel");
			c.UiPanelMenu = Menu(c.UiCanvas, "Menu", c, "Add", "MB_Yes_BtnMenuAdd", "Move", "BtnMenuMove", "Delete", "BtnMenuDelete", "Cancel", "BtnMenuCancel");
			c.UiPanelMove = Menu(c.UiCanvas, "Move", c, "Ok", "BtnMoveOkay", "Cancel", "BtnMoveCancel");
		});
	}

	/// <summary>A factory or livestock building (BuildActive): idle and working looks, construction bubble, done mark, menus.</summary>
	static GameObject Building(string id, CreateObjectType type)
	{
		var prefab = Prefab("Builds/" + id, go =>
		{
			var b = go.AddComponent<BuildActive>();
			b.objType = type;
			b.Coll = Placed(go, id, "build_" + id);
			b.IsoCollider = b.Coll.gameObject;
			b.rndsort = go.AddComponent<RenderSorting>();
			b.set_default = Obj(go, "Set_default");
			var pause = Look(Obj(b.set_default, "Sprite_pause"), "pause");
			pause.enabled = false;
			Button(pause.gameObject, b, "OpenProcessUI");	// the waiting factory's sign opens its production scene
			b.set_work = Off(Look(Obj(go, "Set_work"), "working").gameObject);
			if (type == CreateObjectType.livestock_100002025) b._aniLiveStock = Add<Animator>(go, "Animals");
			b._switch = new SwitchGameObject
			{
				EffectCreator = Off(Look(Obj(go, "EffectCreator"), "construction").gameObject),
				EffectComplete = Off(Look(Obj(go, "EffectComplete"), "ready").gameObject),
				Item = new EndWorkItem[0],
				MenuCreate = Menu(go, "MenuCreate", b, "Ok", "BtnCreateOkay", "Cancel", "BtnCreateCancel"),
				MenuSelect = Menu(go, "MenuSelect", b, "Move", "BtnMenuMove", "Delete", "BtnMenuDelete", "Cancel", "BtnMenuCancel"),
				MenuMove = Menu(go, "MenuMove", b, "Ok", "BtnMoveOkay", "Cancel", "BtnMoveCancel"),
			};
			Add<Animator>(b._switch.EffectCreator, "bubble");
		});
		if (type != CreateObjectType.livestock_100002025) prefab.GetComponent<BuildActive>()._aniLiveStock = null;	// None: no animals
		return prefab;
	}

	/// <summary>A decoration (Deco_Obj), named and tagged with its Deco_ID, with its menus.</summary>
	static GameObject Deco(string id, string look)
	{
		return Prefab("Decos/" + id, go =>
		{
			var d = go.AddComponent<Deco_Obj>();
			d.Coll = Placed(go, id, look);
			d.rndsort = go.AddComponent<RenderSorting>();
			d._switch = new SwitchGameObject
			{
				Item = new EndWorkItem[0],
				MenuCreate = Menu(go, "MenuCreate", d, "Ok", "BtnCreateOkay", "Cancel", "BtnCreateCancel"),
				MenuSelect = Menu(go, "MenuSelect", d, "Move", "BtnMenuMove", "Delete", "BtnMenuDelete", "Cancel", "BtnMenuCancel"),
				MenuMove = Menu(go, "MenuMove", d, "Ok", "BtnMoveOkay", "Cancel", "BtnMoveCancel"),
			};
		});
	}

	/// <summary>TownUI[2]: the farmer's fields: a new one to build (AddBuilding), an owned one to plant (StartCroped).</summary>
	static void FarmerPanel(SceneManager sm, ui_Pros_Farmer f, Transform builds, GameObject field)
	{
		var p = f.gameObject;
		f.PrefabParent = builds;
		var img = Add<Image>(p, "List/100002001");
		f.build = new[] { new farmer_Build { Build_ID = "100002001", PrefabObj = field, imgBuild = img, uiBuild = img.gameObject } };
		var right = Obj(p, "Right");
		f.LabelRight = new farmer_LabelRight_Info
		{
			ImgTrans = Obj(right, "Image").GetComponent<RectTransform>(), ImgBuildInfo = Add<Image>(right, "Image"), TextBuildInfo = Label(right, "Name"),
			newBuild = new farmer_New_Build
			{
				UIPanel = Obj(right, "New"), btnNewBuild = Button(Obj(right, "New/BtnBuild"), f, "AddBuilding", "100002001"),
				btnTextNewBuild = Label(right, "New/BtnBuild/Text"), TextCreatedTime = Label(right, "New/Time"), TextCreatedBuyGold = Label(right, "New/Gold"),
			},
			addBuild = new farmer_Add_Build
			{
				UIPanel = Obj(right, "Add"), isIngClock = Obj(right, "Add/Clock"), TextIngTime = Label(right, "Add/Clock/Time"), BuildCount = Label(right, "Add/Count"),
				TextCreatedTime = Label(right, "Add/Time"), TextCreatedBuyGold = Label(right, "Add/Gold"),
			},
		};
		Button(Obj(right, "Add/BtnPlus"), f, "AddCountPlus");
		Button(Obj(right, "Add/BtnMinus"), f, "AddCountMinus");
		f.btnOkay = Button(Obj(right, "Add/BtnOkay"), f, "StartCroped").gameObject;
		f.LabelLeft = new farmer_LabelLeft_Info[3];
		for (var i = 0; i < 3; i++)
		{
			var left = Obj(p, "Left/Item" + i);
			f.LabelLeft[i] = new farmer_LabelLeft_Info { isImageObj = Obj(left, "Image"), img = Add<Image>(left, "Image"), isNameTag = Obj(left, "Name"), nameInfo = Label(left, "Name") };
		}
		f.MsgBox = new farmer_MessageBox_Info { UIPanel = Off(Obj(p, "MsgBox")), Title = Label(p, "MsgBox/Title"), buyGold = Label(p, "MsgBox/Gold") };
		Button(Obj(p, "BtnClose"), sm, "SetCloseUI");
	}

	/// <summary>TownUI[3]: the engineer's buildings: price in gold (below 3 owned) or gems, AddBuilding.</summary>
	static void EngineerPanel(SceneManager sm, ui_Pros_Engineer e, Transform builds, GameObject factory)
	{
		var p = e.gameObject;
		e.PrefabParent = builds;
		var img = Add<Image>(p, "List/100002401");
		img.gameObject.AddComponent<uiAct_ProsDataList>();
		e.build = new[] { new engineer_Build { Build_ID = "100002401", PrefabObj = factory, imgBuild = img, uiBuild = img.gameObject } };
		var right = Obj(p, "Right");
		e.LabelRight = new engineer_LabelRight_Info
		{
			ImgBuildInfo = Add<Image>(right, "Image"), TextBuildInfo = Label(right, "Name"),
			newBuild = new engineer_New_Build
			{
				btnNewBuild = Button(Obj(right, "BtnBuild"), e, "AddBuilding", "100002401"), btnTextNewBuild = Label(right, "BtnBuild/Text"),
				TextCreatedTime = Label(right, "Time"), OnGold = Obj(right, "Gold"), TextCreatedBuyGold = Label(right, "Gold/Text"),
				OnCash = Obj(right, "Cash"), TextCreatedBuyCash = Label(right, "Cash/Text"),
			},
		};
		e.LabelLeft = new engineer_LabelLeft_Info[3];
		for (var i = 0; i < 3; i++)
		{
			var left = Obj(p, "Left/Item" + i);
			e.LabelLeft[i] = new engineer_LabelLeft_Info { isImageObj = Obj(left, "Image"), img = Add<Image>(left, "Image"), isNameTag = Obj(left, "Name"), nameInfo = Label(left, "Name") };
		}
		e.MsgBox = new farmer_MessageBox_Info { UIPanel = Off(Obj(p, "MsgBox")), Title = Label(p, "MsgBox/Title"), buyGold = Label(p, "MsgBox/Gold") };
		Button(Obj(p, "BtnClose"), sm, "SetCloseUI");
	}

	/// <summary>TownUI[12]: plant or produce (coin, material or, while growing, gems) and the fatigue toggle.</summary>
	static void CropBuildPanel(ui_CropBuild_info c)
	{
		var p = c.gameObject;
		c.Switch = p;
		c.szName = Label(p, "Name");
		c.szTime = Label(p, "Time");
		c.Icon = Add<Image>(p, "Price/Icon");
		c.szCoin = Label(p, "Price/Text");
		c.iconCoin = new Sprite { name = "icon_coin" };
		c.iconCash = new Sprite { name = "icon_cash" };
		c.fatigueInfo = Obj(p, "Fatigue");
		c.szFatigue = Label(c.fatigueInfo, "Text");
		c.Usefatigue = Add<Toggle>(c.fatigueInfo, "UseFatigue");
		c.Usefatigue.m_IsOn = true;
		c.Usefatigue.onValueChanged.AddPersistentListener(c, "CheckUseFatigue");
		c.btnConfirm = Button(Obj(p, "BtnBuy"), c, "BtnBuy");
		c.BtnText = Label(p, "BtnBuy/Text");
		Button(Obj(p, "BtnClose"), c, "ButtonClose");
	}
}
