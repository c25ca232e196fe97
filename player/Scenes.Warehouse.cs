// The town's part for the warehouse and gift box (J15, J16): what "run" holds for it.
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>Called at the end of the "run" builder: the castle's panel (TownUI[11]), its slot prefabs and Panel_Effect.</summary>
	static void RunWarehouse()
	{
		// Obj makes a root named SceneManager if none exists, so GetComponent can only find the
		// component when an earlier builder put it there.
		var sm = Obj("SceneManager").GetComponent<SceneManager>();
		var p = sm.TownUI[11];
		var inv = Get<ui_allpanel_inventory>(p);
		// Unlike the store panels, which close through DrawDefaultGUI, this close button calls
		// SetCloseUI.
		Button(Obj(p, "BtnClose"), sm, "SetCloseUI");
		inv.szToggleTitle = Add<Text>(p, "Title");

		// tabs: warehouse, gift box, real goods
		var tabs = Add<ToggleGroup>(p, "Tabs");
		// Order matters: InvenTab turns a tab on only while the group has one child, so Inven,
		// added first, starts on, and GiftBox and RealBox, at two and three children, start off.
		inv.Tab_Inven = InvenTab(tabs, "Inven", inv, "OnTabInven");
		inv.Tab_GiftBox = InvenTab(tabs, "GiftBox", inv, "OnTabGiftbox");
		inv.Tab_RealBox = InvenTab(tabs, "RealBox", inv, "OnTabRealBox");
		inv.UiCount = new AllInven_Count
		{
			szNowCount = Add<Text>(p, "Count/Now"), szMaxCount = Add<Text>(p, "Count/Max"),
			stGiftCount = Obj(p, "Tabs/GiftBox/Count"), szGiftCount = Add<Text>(p, "Tabs/GiftBox/Count/Text"),
		};
		// This badge object is made under the GiftBox tab, not under Tabs, so it does not change
		// the child count InvenTab checks.
		inv.UiCount.stGiftCount.SetActive(false);
		inv.szRealCount = Add<Text>(p, "Tabs/RealBox/Count");
		// Button returns the Button component; the field keeps its GameObject.
		inv.expandButton = Button(Obj(p, "BtnExpand"), inv, "OnButtonExpand").gameObject;
		inv.szExCashCount = Add<Text>(p, "BtnExpand/Text");

		// the three lists; the warehouse one with its sort drop-down
		inv._stScrollParent_Inven = Obj(p, "Inven");
		inv.ContentRect_Inven = (RectTransform)Obj(p, "Inven/Content").transform;
		// The drop-down object carries both ui_dropdown_menu and a Toggle whose isOn goes to
		// OnMenu.
		var sort = Add<ui_dropdown_menu>(p, "Inven/SortDropdown");
		Add<Toggle>(p, "Inven/SortDropdown").onValueChanged.AddPersistentListener(sort, "OnMenu");
		sort.szDropTitle = Add<Text>(p, "Inven/SortDropdown/Title");
		sort.transArrow = Obj(p, "Inven/SortDropdown/Arrow").transform;
		sort.stMenuObj = Obj(p, "Inven/SortDropdown/Menu");
		// The index i is the argument each toggle passes to SetDropMode, so this order fixes the
		// numbers: All sends 0, Materials sends 3, Coupons sends 4.
		var modes = new[] { "All", "Crops", "Goods", "Materials", "Coupons" };
		sort.item = new Toggle[modes.Length];
		for (var i = 0; i < modes.Length; i++)
		{
			sort.item[i] = Add<Toggle>(sort.stMenuObj, modes[i]);
			// Get adds the ToggleGroup on the first pass and returns that same group for the other
			// four items.
			sort.item[i].group = Get<ToggleGroup>(sort.stMenuObj);
			sort.item[i].onValueChanged.AddPersistentListener(sort, "SetDropMode", i);
		}
		// The menu is hidden only after all its items are built under it.
		sort.stMenuObj.SetActive(false);
		inv._srScrollParent_Gift = Obj(p, "Gift");
		inv.ContentRect_Gift = (RectTransform)Obj(p, "Gift/Content").transform;
		inv.szNowTime = Add<Text>(p, "Gift/Now");
		inv.ui_BtnGiftGetAll = Button(Obj(p, "Gift/BtnGetAll"), inv, "BtnGiftGetAll");
		inv._srScrollParent_Real = Obj(p, "Real");
		inv.ContentRect_Real = (RectTransform)Obj(p, "Real/Content").transform;
		inv.szNowTime_Real = Add<Text>(p, "Real/Now");
		// Only the warehouse list stays visible, matching the Inven tab that starts on.
		inv._srScrollParent_Gift.SetActive(false);
		inv._srScrollParent_Real.SetActive(false);

		// the selected item: sell (with the long-press counter), claim, use, place, real goods
		var left = inv.UiLeft = new AllInven_Left
		{
			SelectItemImage = Add<Image>(p, "Left/Image"), SelectItemName = Add<Text>(p, "Left/Name"),
			Switch_Sell = Obj(p, "Left/Sell"), SelectItemCoin = Add<Text>(p, "Left/Sell/Coin"), SelectItemCount = Add<Text>(p, "Left/Sell/Count/Text"),
			Switch_Gift = Obj(p, "Left/Gift"), SelectGiftTime = Add<Text>(p, "Left/Gift/Time"),
			Switch_Use = Obj(p, "Left/Use"), SelectUseTime = Add<Text>(p, "Left/Use/Time"),
			Switch_Build = Obj(p, "Left/Build"), SelectBuildTime = Add<Text>(p, "Left/Build/Time"),
			Switch_Recipe = Obj(p, "Left/Recipe"), SelectRecipeTime = Add<Text>(p, "Left/Recipe/Time"),
			Switch_Real = Obj(p, "Left/Real"), SelectRealPrice = Add<Text>(p, "Left/Real/Price"),
		};
		// szRealMny is the same Text as SelectRealPrice, not a second label.
		inv.szRealMny = left.SelectRealPrice;
		inv.imgMny = Add<Image>(p, "Left/Real/Price/Icon");
		Button(Obj(p, "Left/BtnMemo"), inv, "ToggleItemMemo");
		inv.stItemMemo = Obj(p, "Left/Memo");
		inv.szItemMemo = Add<Text>(p, "Left/Memo/Text");
		// The long-press plus and minus buttons get only a component and a label here; no listener
		// is wired.
		Get<ui_button_longPressed>(Obj(p, "Left/Sell/Count/Plus"));
		Add<Text>(p, "Left/Sell/Count/Plus/Label").text = "+";
		Get<ui_button_longPressed>(Obj(p, "Left/Sell/Count/Minus"));
		Add<Text>(p, "Left/Sell/Count/Minus/Label").text = "-";
		Button(Obj(p, "Left/Sell/BtnSell"), inv, "SelectItemSelling");
		Button(Obj(p, "Left/Gift/BtnGet"), inv, "BtnGiftGet");
		Button(Obj(p, "Left/Use/BtnUse"), inv, "BtnGiftUse");
		Button(Obj(p, "Left/Build/BtnBuild"), inv, "BtnGiftBuild");
		Button(Obj(p, "Left/Recipe/BtnInfo"), inv, "OnBtnRecipeInfo");
		Button(Obj(p, "Left/Real/BtnInfo"), inv, "OnBtnRealInfo");
		// Every section of the selected-item side, and the memo, starts hidden.
		foreach (var g in new[] { left.Switch_Sell, left.Switch_Gift, left.Switch_Use, left.Switch_Build, left.Switch_Recipe, left.Switch_Real, inv.stItemMemo }) g.SetActive(false);

		// the tooltip, and the real-goods popups (their content is the real-goods part's)
		inv.SwitchUi_ToolTips = Button(Obj(p, "ToolTip"), inv, "test_close_tooltip").gameObject;
		// The tooltip rect is the transform of the ToolTip button object itself.
		inv._tooltipRect = (RectTransform)inv.SwitchUi_ToolTips.transform;
		inv.tooltip_title = Add<Text>(p, "ToolTip/Title");
		inv.tooltip_memo = Add<Text>(p, "ToolTip/Memo");
		inv.stProuceDetailInfo = Get<ui_Produce_Detail_Info>(Obj(p, "ProduceDetailInfo")).gameObject;
		inv.stDeliveryBoard = Get<ui_realitem_delivery>(Obj(p, "DeliveryBoard")).gameObject;
		inv.stAskDeliver = Get<ui_ask_Delivery>(Obj(p, "AskDelivery")).gameObject;
		// The tooltip and the three real-goods popups start hidden.
		foreach (var g in new[] { inv.SwitchUi_ToolTips, inv.stProuceDetailInfo, inv.stDeliveryBoard, inv.stAskDeliver }) g.SetActive(false);

		// the slot prefabs the lists instantiate
		inv.PrefabUI = Asset("ui_inven_item", item =>
		{
			// The prefab root is itself the slot's button, calling SelectItem on the slot
			// component.
			var s = Get<ui_inven_item>(item);
			Button(item, s, "SelectItem");
			s.iTemIcon = Add<Image>(item, "Icon"); s.iTemName = Add<Text>(item, "Name"); s.iTemCount = Add<Text>(item, "Count");
			s.stNot = Obj(item, "Not");
			s.stBtnDelete = Button(Obj(item, "BtnDelete"), s, "DeleteItem").gameObject;
			s.stDisTimeTag = Obj(item, "DisTime"); s.szDisTime = Add<Text>(item, "DisTime/Text");
			Button(Obj(item, "BtnInfo"), s, "BtnToolTip");
		});
		// The real-goods slot mirrors the warehouse slot but has no delete or info button and adds
		// a delivery button.
		inv.PrefabRealUI = Asset("ui_inven_realitem", item =>
		{
			var r = Get<ui_inven_realitem>(item);
			Button(item, r, "SelectItem");
			r.iTemIcon = Add<Image>(item, "Icon"); r.iTemName = Add<Text>(item, "Name"); r.iTemCount = Add<Text>(item, "Count");
			r.stNot = Obj(item, "Not");
			r.stDisTimeTag = Obj(item, "DisTime"); r.szDisTime = Add<Text>(item, "DisTime/Text");
			r.stDeliveryTag = Button(Obj(item, "BtnDelivery"), r, "OnBtnDelivery").gameObject;
		});

		// the buff-time popup the buff gift (and the bell tower) sends "ReadyToBuffTime" to
		var fx = Add<EffectUI>("SceneManager/UI/Panel_Effect");
		// Add returns an EffectUI already on Panel_Effect, so a BuffTime set there before this
		// builder ran is kept and not rebuilt.
		if (fx.animBuffTime == null)
		{
			fx.animBuffTime = Add<Animator>("SceneManager/UI/Panel_Effect/BuffTime");
			fx.txtBuffDesc = Add<Text>("SceneManager/UI/Panel_Effect/BuffTime/Desc");
			// The buff-time popup starts hidden.
			fx.animBuffTime.gameObject.SetActive(false);
		}
	}

	/// <summary>A tab of the panel: a toggle of the group wired to method(isOn); the first one starts on.</summary>
	static Toggle InvenTab(ToggleGroup group, string name, Component target, string method)
	{
		var t = Add<Toggle>(group.gameObject, name);
		// childCount includes the toggle just made, so only a tab added to an empty group starts
		// on.
		t.m_IsOn = group.transform.childCount == 1;
		t.group = group;
		// The listener receives the toggle's isOn value.
		t.onValueChanged.AddPersistentListener(target, method);
		return t;
	}
}
