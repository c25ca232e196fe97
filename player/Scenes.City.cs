// The town's part for the city (J38, J39), and the city's scenes.
// TownUI[14] AllPanel_Transporter (ui_Pros_Transporter): a button a vehicle (its number is the loading screen
// SectorLoadingType0..5) that leaves for the city. Scene "BackToFarm", the trip both ways (TransportManager reads
// DataManager.toWhere): UI/Transport (TransportManager) with the Slider and Panels/SectorLoadingType0..5, GameLoading
// (its CanvasGroups, the last the game loading), UI/Loader (TransportLoader, OverDelay). No place, nothing reaches them:
// LoadingPanelManager and OnGameLoading (no call, SendMessage or Invoke by any name; vehicles are 0..5, GameLoading 6);
// BuildingControl/BuildingCollider (the 3D sector city: no scene, nothing reads SectorInfo.BuildingsInfo or sends
// OnRecieveBuildingInfo; StoreManager does its Store job here); UI_Driver (no listener, no button names it).
// Scene "SceneCityMain": CityManager (CityMain, the stores it makes from Prefab/Store_), the world-space canvases
// (1/72 unit a pixel, at the camera's centre): Canvas-Scene (UILoader) /UIZoom (CanvasZoom) /MapBoard (MAPLoader MAP 1,
// CanvasMove), Canvas-Menu (UILoader) /MenuBoard (MAPLoader disabled: it draws only what LoadMenu opens, its Start would
// draw the cached first MAP over the map; CanvasMove); the pages UI/Panel_City/DefaultUI
// (DefaultUIManager: TownPopup, Option), ProductUI (CityProductList), AdvertisingUI, MyShopUI, OrderPaymentUI (CityMain
// finds them: active at load), Popup_Event (CityEventPopup), Popup_Message, BtnBack.
using System;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>Called at the end of the "run" builder.</summary>
	static void RunCity()
	{
		var sm = Obj("SceneManager").GetComponent<SceneManager>();
		var panel = sm.TownUI[14];
		var t = panel.AddComponent<ui_Pros_Transporter>();
		var vehicles = new[] { "Walk", "Bike", "Train", "Car", "Ship", "Airplane" };
		for (var i = 0; i < vehicles.Length; i++) Button(Obj(panel, vehicles[i]), t, "OnClickGoCity", i);
		Button(Obj(panel, "BtnClose"), sm, "SetCloseUI");
	}

	/// <summary>The trip between the farm and the city: the vehicle's loading screen, then the scene it goes to.</summary>
	static void TransportScene()
	{
		Add<Camera>("Main Camera").tag = "MainCamera";
		for (var i = 0; i < 7; i++) Resources.Register("Loading/Texture/SectorLoading_00/stage" + i, new Sprite { name = "loading0_stage" + i });
		foreach (var (dir, art) in new[] { ("01", "background"), ("01", "pros"), ("02", "landscape"), ("02", "train"), ("02", "zzz") })
			Resources.Register("Loading/Texture/SectorLoading_" + dir + "/" + art, new Sprite { name = "loading" + dir[1] + "_" + art });
		Resources.Register("City/GameData/SectorInfo/City", new SectorInfo { SectorName = "City", Advertisements = new[] { new Sprite { name = "ad_0" } } });

		var tm = Add<TransportManager>("UI/Transport");
		var loader = Add<TransportLoader>("UI/Loader");
		tm.targetLoader = loader.transform;
		loader.slider = Add<Slider>("UI/Transport/Slider");
		// each screen's parts (an Image each; "*": with an Animator), as its Awake finds them
		var screens = new (Type type, string parts)[]
		{
			(typeof(SectorLoadingType0), "background pros*"),
			(typeof(SectorLoadingType1), "background* background/pros*"),
			(typeof(SectorLoadingType2), "landscape* train zzz adsPanel_00/productAds adsPanel_01/productAds adsPanel_02/productAds adsPanel_03/productAds"),
			(typeof(SectorLoadingType3), "background* carMove/pros* carMove/emission* background/productAds_00 background/productAds_01 background/productAds_02 background/productAds_03 background/productAds_04 background/productAds_05"),
			(typeof(SectorLoadingType4), "background ship* ship/eye* background/riverFlow* background/productAds_00 background/productAds_01 background/productAds_02"),
			(typeof(SectorLoadingType5), "background panel_girl/hand* panel_girl/puppyGirl panel_girlBack/tale* panel_girlBack/puppyGirl panel_girlBack/eye* airPlane* panel_ads/productAds_00 panel_ads/productAds_01 panel_ads/productAds_02"),
			(typeof(GameLoading), "background logo*"),
		};
		foreach (var (type, parts) in screens)
		{
			var screen = Obj(tm.gameObject, "Panels/" + type.Name);
			screen.AddComponent<CanvasGroup>();
			foreach (var part in parts.Split(' '))
			{
				var path = part.TrimEnd('*');
				for (var i = path.IndexOf('/'); i > 0; i = path.IndexOf('/', i + 1)) Add<Image>(screen, path.Substring(0, i));
				Add<Image>(screen, path);
				if (part.EndsWith("*")) Add<Animator>(screen, path);
			}
			var loading = screen.AddComponent(type);
			var sector = type.GetField("sectorName");
			if (sector != null) sector.SetValue(loading, "City");
		}
	}

	/// <summary>The city: the map screens the server describes, the pages and the stores.</summary>
	static void CityScene()
	{
		Add<Camera>("Main Camera").tag = "MainCamera";
		Prefab("Prefabs/RawImage", go => go.AddComponent<RawImage>());
		Prefab("Prefabs/Text", go => go.AddComponent<Text>());
		Prefab("Prefab/Store_", go => go.AddComponent<StoreManager>());
		foreach (var canvas in new[] { "Canvas-Background", "Canvas-Scene", "Canvas-Menu", "Canvas-Popup" })
		{
			Obj(canvas).transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
			Obj(canvas).transform.localScale = new Vector3(1 / 72f, 1 / 72f, 1f);
		}
		Add<UILoader>("Canvas-Scene");
		Add<CanvasZoom>("Canvas-Scene/UIZoom");
		Add<MAPLoader>("Canvas-Scene/UIZoom/MapBoard").MAP = 1;
		Add<CanvasMove>("Canvas-Scene/UIZoom/MapBoard");
		Add<UILoader>("Canvas-Menu");
		Add<MAPLoader>("Canvas-Menu/MenuBoard").enabled = false;
		Add<CanvasMove>("Canvas-Menu/MenuBoard");

		var city = Add<CityMain>("CityManager");
		var ui = Obj("UI/Panel_City");
		Button(Obj(ui, "BtnBack"), city, "OnBackButton");
		var d = Add<DefaultUIManager>(ui, "DefaultUI");
		city.Level = new ui_LevInfo { LevNum = new[] { Add<Image>(d.gameObject, "Level/Num1"), Add<Image>(d.gameObject, "Level/Num2") } };
		city.Num = new Sprite[10];
		for (var i = 0; i < 10; i++) city.Num[i] = new Sprite { name = "num_" + i };
		Button(Obj(d.gameObject, "BtnTown"), city, "OnTownPopupButton");
		Button(Obj(d.gameObject, "BtnOption"), city, "OnOptionButton");
		d.TownPopup = Obj(d.gameObject, "TownPopup");
		Button(Obj(d.TownPopup, "BtnYes"), city, "OnReturnTown");
		Button(Obj(d.TownPopup, "BtnNo"), city, "OnBackButton");
		d.TownPopup.SetActive(false);
		// the town's option popup (Scenes.Options), its close button wired to the city's way back
		var option = Add<ui_option_popup>(d.gameObject, "Option");
		OptionPanel(option.gameObject);
		var close = option.transform.Find("BtnClose").GetComponent<Button>();
		close.onClick.m_PersistentCalls.Clear();
		Button(close.gameObject, option, "SetCloseUI");
		option.gameObject.SetActive(false);

		var list = Add<CityProductList>(ui, "ProductUI/ProductSelect/ScrollRect/ScrollContents");
		list.szStoreName = Add<Text>(ui, "ProductUI/ProductSelect/StoreName");
		list.itemPrefab = Add<Text>(ui, "ProductUI/ProductSelect/Item").gameObject;
		Obj(ui, "AdvertisingUI/AdsSelect/ScrollRect/ScrollContents");
		foreach (var page in new[] { "MyShopUI", "OrderPaymentUI", "Popup_Message" }) Obj(ui, page);
		var popup = Add<CityEventPopup>(ui, "Popup_Event");
		popup.gameObject.AddComponent<Animator>();
		popup.board = Obj(popup.gameObject, "Board");
		popup.imgNotice = Add<Image>(popup.board, "Notice");
		Button(Obj(popup.board, "BtnClose"), popup, "OnClickClose");
		popup.board.SetActive(false);
	}
}
