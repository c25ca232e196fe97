// The town's part for the shops, charge shop and dealer (J17-J19): what "run" holds for it.
using System;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>Called at the end of the "run" builder.</summary>
	static void RunShops()
	{
		var sm = UnityEngine.Object.FindObjectOfType<SceneManager>();
		ChargeShop(sm, sm.TownUI[1]);
		Dealer(sm, sm.TownUI[5]);
		// the deco store: trees, fences; the item store: materials, and the fatigue drinks it opens on as the Pros store
		var deco = Get<ui_store_deco>(sm.TownUI[9]);
		deco.Category = new[] { "100006000", "100006002" }.Select((id, n) => new store_deco_category
			{ Switch = Obj(deco.gameObject, "List" + n), Content = Obj(deco.gameObject, "List" + n + "/Content").GetComponent<RectTransform>(), Item = new[] { DecoRow(deco, n, id) } }).ToArray();
		Store(sm, sm.TownUI[9]).storeDeco = deco;
		var item = Get<ui_store_item>(sm.TownUI[10]);
		item.Category = new[] { "100005001", "100005500" }.Select((id, n) => new store_item_category
			{ Switch = Obj(item.gameObject, "List" + n), Content = Obj(item.gameObject, "List" + n + "/Content").GetComponent<RectTransform>(), Item = new[] { ItemRow(item, n, id) } }).ToArray();
		var store = Store(sm, sm.TownUI[10]);
		store.storeItem = item;
		store.ProsCategory = 1;
		store.ProsTab = Add<Toggle>(sm.TownUI[10], "Tabs/Tab1");
	}

	/// <summary>A store panel: ui_allpanel_store with a tab per list, and a close button.</summary>
	static ui_allpanel_store Store(SceneManager sm, GameObject panel)
	{
		var store = Get<ui_allpanel_store>(panel);
		Add<ToggleGroup>(panel, "Tabs");
		for (var n = 0; n < 2; n++) Tab(panel, "Tabs/Tab" + n, n).store = store;
		Add<Toggle>(panel, "Tabs/Tab0").m_IsOn = true;
		Button(Obj(panel, "BtnClose"), sm, "DrawDefaultGUI");
		return store;
	}

	/// <summary>A tab: a toggle of the group at its parent, wired to ui_store_toggleMenu.SelectItem(isOn).</summary>
	static ui_store_toggleMenu Tab(GameObject panel, string path, int value)
	{
		var t = Add<Toggle>(panel, path);
		t.group = t.transform.parent.GetComponent<ToggleGroup>();
		var menu = Add<ui_store_toggleMenu>(panel, path);
		menu.value = value;
		t.onValueChanged.AddPersistentListener(menu, "SelectItem");
		Add<Text>(panel, path + "/Label").text = path.Substring(path.LastIndexOf('/') + 1);
		return menu;
	}

	static ui_store_deco_item DecoRow(ui_store_deco deco, int n, string id)
	{
		var row = Add<ui_store_deco_item>(deco.gameObject, "List" + n + "/Content/" + id);
		row.parent = deco;
		row.Deco_ID = id;
		row.ItemName = Add<Text>(row.gameObject, "Name");
		row.ItemMemo = Add<Text>(row.gameObject, "Memo");
		row.ItemCoin = Add<Text>(row.gameObject, "Coin");
		row.BuyButton = Button(Obj(row.gameObject, "BtnBuy"), row, "BuyItem");
		return row;
	}

	static ui_store_item_item ItemRow(ui_store_item store, int n, string id)
	{
		var row = Add<ui_store_item_item>(store.gameObject, "List" + n + "/Content/" + id);
		row.parent = store;
		row.Deco_ID = id;
		row.ItemName = Add<Text>(row.gameObject, "Name");
		row.ItemMemo = Add<Text>(row.gameObject, "Memo");
		row.ItemCoin = Add<Text>(row.gameObject, "Coin");
		row.ItemCount = Add<Text>(row.gameObject, "Count");
		Button(Obj(row.gameObject, "BtnPlus"), row, "BtnCountPlus");
		Button(Obj(row.gameObject, "BtnMinus"), row, "BtnCountMinus");
		row.BuyButton = Button(Obj(row.gameObject, "BtnBuy"), row, "BuyItem");
		row.isClose = Obj(row.gameObject, "Closed");
		row.szClosed = Add<Text>(row.gameObject, "Closed/Text");
		return row;
	}

	/// <summary>The charge shop: tabs (coins, gems, fatigue, real event), the product list and its item prefabs.</summary>
	static void ChargeShop(SceneManager sm, GameObject panel)
	{
		var shop = Get<ui_allpanel_chargeShop>(panel);
		Add<ToggleGroup>(panel, "Tabs");
		var tabs = new[] { "Tab_Coin", "Tab_Cash", "Tab_Fatigue", "Tab_RealEvent" }.Select((name, n) => Tab(panel, "Tabs/" + name, n + 1)).ToArray();
		foreach (var tab in tabs) tab.charge = shop;
		(shop.Tab_Coin, shop.Tab_Cash, shop.Tab_Fatigue, shop.Tab_RealEvent) = (tabs[0].GetComponent<Toggle>(), tabs[1].GetComponent<Toggle>(), tabs[2].GetComponent<Toggle>(), tabs[3].GetComponent<Toggle>());
		shop.ContentRect = Add<ToggleGroup>(panel, "Products").GetComponent<RectTransform>();
		Button(Obj(panel, "BtnClose"), sm, "DrawDefaultGUI");
		// product icons: the coin and Google packs by id, the Naver packs from the seventh on
		shop.itemsInfo = new[] { "100015001", "90001", "", "", "", "", "100016001", "100016002" }.Select(id => new ChargeItemInfo { id = id, icon = new Sprite { name = "icon" + id } }).ToArray();
		shop.PrefabUI = Asset("ui_allpanel_chargeShop_item", p =>
		{
			var it = p.AddComponent<ui_allpanel_chargeShop_item>();
			ChargeSlot(p, out it.ItemIcon, out it.ItemName, out it.ItemMoney_sz, out it.ItemMoney_icon, out it.stItemMemo, out it.szItemMemo);
			it.btnConfirm = Button(Obj(p, "BtnBuy"), it, "AddButton");
			it.btnConfirm2 = Button(Obj(p, "BtnMemo"), it, "BtnItemMemo");
			it.BonusMark = Obj(p, "BonusMark");
			it.BounsImg = Obj(p, "BonusImg");
		});
		shop.PrefabNIAP_UI = Asset("ui_niap_item", p =>
		{
			var it = p.AddComponent<ui_niap_item>();
			ChargeSlot(p, out it.ItemIcon, out it.ItemName, out it.ItemMoney_sz, out it.ItemMoney_icon, out it.stItemMemo, out it.szItemMemo);
			it.btnConfirm = Button(Obj(p, "BtnBuy"), it, "AddButton");
			Button(Obj(p, "BtnMemo"), it, "BtnItemMemo");
		});
	}

	static void ChargeSlot(GameObject p, out Image icon, out Text name, out Text price, out Image priceIcon, out GameObject memo, out Text memoText)
	{
		Get<Toggle>(p);
		icon = Add<Image>(p, "Icon");
		name = Add<Text>(p, "Name");
		price = Add<Text>(p, "Price");
		priceIcon = Add<Image>(p, "Price/Icon");
		memo = Obj(p, "Memo");
		memoText = Add<Text>(p, "Memo/Text");
		// the 1+1 event marks that ui_allpanel_chargeShop.SetShopEvent shows by name
		Add<Text>(p, "BonusMark/Text").text = "1+1";
		Add<Image>(p, "BonusImg").sprite = new Sprite { name = "bonus" };
		Obj(p, "BonusMark").SetActive(false);
		Obj(p, "BonusImg").SetActive(false);
	}

	/// <summary>The dealer (ui_Pros_Dealer): its Pros page and its sell page, nine offers each with its sell button, the refresh
	/// button and the lock skipped for gems.</summary>
	static void Dealer(SceneManager sm, GameObject panel)
	{
		var pros = panel.GetComponent<ui_Pros_Dealer>();
		pros.Item1 = Obj(panel, "Pros");
		var d = Add<ui_allpanel_dealer>(panel, "Sell");
		pros.Item2 = d.gameObject;
		Button(Obj(panel, "TabPros"), pros, "SelectItem1List");
		Button(Obj(panel, "TabSell"), pros, "SelectItem2List");
		Button(Obj(panel, "BtnClose"), sm, "DrawDefaultGUI");
		d.ItemList = new DealerItemInfo[9];
		for (var i = 0; i < d.ItemList.Length; i++)
		{
			var slot = Obj(d.gameObject, "Item" + i);
			var it = Get<ui_allpanel_dealer_item>(slot);
			it._parent = d;
			it.RockSwitch = Obj(slot, "Lock");
			it.szTime = Add<Text>(slot, "Lock/Time");
			it.szQuickCash = Add<Text>(slot, "Lock/BtnQuick/Cash");
			Button(Obj(slot, "Lock/BtnQuick"), it, "QuickResetItem");
			var info = d.ItemList[i] = new DealerItemInfo
			{
				Switch = slot, ItemIcon = Add<Image>(slot, "Icon"), ItemName = Add<Text>(slot, "Name"), ItemBuyCoin = Add<Text>(slot, "Coin"),
				ItemReqExp = Add<Text>(slot, "Exp"), ItemCount = Add<Text>(slot, "Count"), stItemBuyButton = Obj(slot, "Sell"), stDelayImg = Obj(slot, "Delay"),
				ItemBuyButton = Button(Obj(slot, "Sell/BtnSell"), d, "SellItemIndex", i), RefreshSwitch = Obj(slot, "BtnRefresh"),
			};
			Button(info.RefreshSwitch, d, "RefreshItemIndex", i);
			Add<Image>(slot, "Delay").sprite = new Sprite { name = "delay" };
			it.RockSwitch.SetActive(false);
		}
	}

	/// <summary>
	/// The game's Naver store build (the player's is the Google one): its networkCheck scene carries DeviceChecker.AppVersion
	/// 2048 (GameManager.Start then picks InAppType.naver) and a DataManager with the Naver public key set in the Inspector.
	/// Started by the setting GAME_STORE=naver (Program.Boot).
	/// </summary>
	public static void NaverBuild()
	{
		Register("networkCheck", () =>
		{
			NetworkCheck();
			UnityEngine.Object.FindObjectOfType<DeviceChecker>().AppVersion = 2048;
			var dm = Add<DataManager>("DataManager");
			typeof(DataManager).GetField("szNiapKey", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dm, "NIAPKEY000naver-public-key-of-the-appNIAPKEY000");
		});
	}

}
