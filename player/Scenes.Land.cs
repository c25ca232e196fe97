// The town's part for the farm land and real goods (J34, J36): what "run" holds for it.
// MapExtra/1..12 (MapExta): the lot's grid sprite and collider, its parts and the sign (Canvas/BtnBuy) that opens
// TownUI[32] BuyMapExtra (ui_buyMapExtra). The charge shop's real-event slot prefab (ui_realItem_recipe) and its buy
// popup (BuyRealRecipe, ui_realItem_buyPopup); the castle's real-goods popups: ProduceDetailInfo (ui_Produce_Detail_Info),
// AskDelivery (ui_ask_Delivery) and DeliveryBoard (ui_realitem_delivery).
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>Called at the end of the "run" builder.</summary>
	static void RunLand()
	{
		var sm = Obj("SceneManager").GetComponent<SceneManager>();
		foreach (var lot in Object.FindObjectOfType<GameManager>().exta)
		{
			lot.gameObject.AddComponent<tk2dSprite>(); lot.gameObject.AddComponent<PolygonCollider2D>();
			foreach (var (part, art) in new[] { ("EF_expand_zone", "expand_zone"), ("GridData", "grid"), ("ObjTreeBottom", "trees"), ("EF_construction", "construction") })
				Add<SpriteRenderer>(lot.gameObject, part).sprite = new Sprite { name = art };
			Add<Image>(lot.gameObject, "Canvas/BtnBuy").sprite = new Sprite { name = "sign_buy_land" };
			Button(Obj(lot.gameObject, "Canvas/BtnBuy"), lot, "BtnBuyEmpty");
		}
		BuyMapExtra(sm.TownUI[32].GetComponent<ui_buyMapExtra>());
		RealRecipes(sm.TownUI[1].GetComponent<ui_allpanel_chargeShop>());
		RealGoodsPopups(sm.TownUI[11].GetComponent<ui_allpanel_inventory>());
	}

	/// <summary>The farm-land window: a row each for the level, the two materials and the coins (price, buy button, "okay" mark).</summary>
	static void BuyMapExtra(ui_buyMapExtra w)
	{
		var p = w.gameObject;
		w.szApperLv = Label(p, "Level/Text");
		w.btnBuyLev = Button(Obj(p, "Level/BtnBuy"), w, "BtnCashToLevel");
		w.szUseCashLev = Label(p, "Level/BtnBuy/Cash");
		w.stOkayLev = Obj(p, "Level/Okay");
		w.imgUseItem1 = Add<Image>(p, "Item1/Icon");
		w.szCountItem1 = Label(p, "Item1/Count");
		w.btnBuyItem1 = Button(Obj(p, "Item1/BtnBuy"), w, "BtnCashToItem1");
		w.szUseCashItem1 = Label(p, "Item1/BtnBuy/Cash");
		w.stOkayItem1 = Obj(p, "Item1/Okay");
		w.imgUseItem2 = Add<Image>(p, "Item2/Icon");
		w.szCountItem2 = Label(p, "Item2/Count");
		w.btnBuyItem2 = Button(Obj(p, "Item2/BtnBuy"), w, "BtnCashToItem2");
		w.szUseCashItem2 = Label(p, "Item2/BtnBuy/Cash");
		w.stOkayItem2 = Obj(p, "Item2/Okay");
		w.szUseCoin = Label(p, "Coin/Text");
		w.btnBuyCoin = Button(Obj(p, "Coin/BtnBuy"), w, "OnOpen_ChargeCoin");
		w.stOkayCoin = Obj(p, "Coin/Okay");
		foreach (var okay in new[] { w.stOkayLev, w.stOkayItem1, w.stOkayItem2, w.stOkayCoin }) Add<Image>(okay, "Mark").sprite = new Sprite { name = "okay" };
		Button(Obj(p, "BtnExtend"), w, "BtnBuyCheckToMapExtra");
		Button(Obj(p, "BtnClose"), w, "SetCloseUI");
	}

	/// <summary>The charge shop's real-event tab: the recipe slot prefab and the recipe buy popup.</summary>
	static void RealRecipes(ui_allpanel_chargeShop shop)
	{
		shop.PrefabRecipeUI = Asset("ui_realItem_recipe", p =>
		{
			var r = p.AddComponent<ui_realItem_recipe>();
			p.AddComponent<Toggle>();
			r.szName = Label(p, "Name");
			r.ItemIcon = Add<Image>(p, "Icon");
			Button(Obj(p, "BtnMemo"), r, "BtnItemMemo");
			r.stItemMemo = Obj(p, "Memo");
			r.szItemMemo = Label(r.stItemMemo, "Text");
			r.ItemCash_sz = Label(p, "Price/Cash");
			r.stHeartTag = Obj(p, "Heart");
			r.ItemHeart_sz = Label(r.stHeartTag, "Text");
			r.szCountTag = Label(p, "Count");
			r.szDateTag = Label(p, "Date");
			r.stApperRock = Obj(p, "Lock");
			r.szRock = Label(r.stApperRock, "Text");
			Button(Obj(p, "BtnBuy"), r, "OnBtnBuy");
		});
		var b = Add<ui_realItem_buyPopup>(shop.gameObject, "BuyRealRecipe");
		shop.stBuyRealRecipe = b.gameObject;
		b.szName = Label(b.gameObject, "Name");
		b.ItemIcon = Add<Image>(b.gameObject, "Icon");
		b.szDate = Label(b.gameObject, "Date");
		b.ItemCash_sz = Label(Button(Obj(b.gameObject, "BtnCash"), b, "OnBtnBuyCash").gameObject, "Text");
		b.stHeartBuy = Button(Obj(b.gameObject, "BtnHeart"), b, "OnBtnBuyHeart").gameObject;
		b.ItemHeart_sz = Label(b.stHeartBuy, "Text");
		Button(Obj(b.gameObject, "BtnClose"), b, "OnCloseUI");
		b.gameObject.SetActive(false);
	}

	/// <summary>The castle's real-goods popups: the detail (name, three images, the scrolled description), the delivery
	/// question and the delivery form (phone, name, the terms box and their link).</summary>
	static void RealGoodsPopups(ui_allpanel_inventory inv)
	{
		var d = inv.stProuceDetailInfo.GetComponent<ui_Produce_Detail_Info>();
		d.iTemName = Label(d.gameObject, "Name");
		d.stTypeOne = Obj(d.gameObject, "One");
		d.imgOneItem = Add<Image>(d.stTypeOne, "Image1");
		d.stTypeTwo = Obj(d.gameObject, "Two");
		d.imgTwoItem1 = Add<Image>(d.stTypeTwo, "Image1"); d.imgTwoItem2 = Add<Image>(d.stTypeTwo, "Image2");
		d.stTypeThree = Obj(d.gameObject, "Three");
		d.imgThreeItem1 = Add<Image>(d.stTypeThree, "Image1"); d.imgThreeItem2 = Add<Image>(d.stTypeThree, "Image2"); d.imgThreeItem3 = Add<Image>(d.stTypeThree, "Image3");
		d._RectContent = (RectTransform)Obj(d.gameObject, "Scroll/Content").transform;
		d.iTemMemo = Label(d._RectContent.gameObject, "Memo");
		d._scrollbar = Add<Scrollbar>(d.gameObject, "Scroll/Scrollbar");
		d._scrollImage = Add<Image>(d.gameObject, "Scroll/Scrollbar/Sliding Area/Handle");
		Button(Obj(d.gameObject, "BtnClose"), d, "OnCloseUI");

		var ask = inv.stAskDeliver.GetComponent<ui_ask_Delivery>();
		ask.szItemName = Label(ask.gameObject, "Name");
		ask.imgItem = Add<Image>(ask.gameObject, "Image");
		Button(Obj(ask.gameObject, "BtnYes"), ask, "OnDeliveryYes");
		Button(Obj(ask.gameObject, "BtnNo"), ask, "OnCloseUI");

		var form = inv.stDeliveryBoard.GetComponent<ui_realitem_delivery>();
		form.ipPhone = Add<InputField>(form.gameObject, "Phone");
		form.ipName = Add<InputField>(form.gameObject, "Name");
		form.terms = Add<Toggle>(form.gameObject, "Terms");
		Button(Obj(form.gameObject, "BtnTerms"), form, "OnDrawUI_Terms");
		Button(Obj(form.gameObject, "BtnOk"), form, "OnDelivery");
		Button(Obj(form.gameObject, "BtnClose"), form, "OnCloseUI");
	}
}
