// The town's part for the disasters and the events (J30-J32): what "run" holds for it.
// Disasters: on the HUD (TownUI[0], ui_default) the alert Jehai (Icon, TagCount/Count, IconList: Icon1..4, BtnUp, BtnDown),
// CloseJehaiList, the board JehaiBoard (ui_jehai_board: Name, BtnSend, BtnStore, BtnClose), the alert icons by disaster id;
// the monsters on buildings (ProsesAction.mons 100024005, 100024006, inactive, and their leaving looks).
// Garsalio-man: EventGarsalioMan's Wonkiman, road, gift box (GiftBox/Loop opens it), bubbles, flying monsters and drop points;
// TownUI[29] the pay box (gems or hearts); TownUI[25] the hunt (ui_wonkiman_monster: Crood roads, KillCount, monster prefabs
// whose Render is ui_sprite_ani's hit button); Effect/MobDamege.
// Small events: the ship (EventShip, EventShip_Bounce, its coin ticker), the event Pros (root EventPros, EventProsManager,
// with UI/Panel_Event/SocialCommerceUI), the holiday clouds (CloudMoved on a path, CloudRot turning).
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The two disaster ids drive both the HUD's alert sprites (spr_id) and the monster walkers
	/// under ProsesAction, in this order; the two leaving-look prefabs below name the same ids by
	/// hand, so a new id here gets no leaving look.
	/// </summary>
	static readonly string[] DisasterIds = { "100024005", "100024006" };

	/// <summary>Called at the end of the "run" builder.</summary>
	static void RunEvents()
	{
		// TownUI is indexed by fixed slots: 0 is the HUD, 25 the hunt, 29 the pay box.
		var sm = Obj("SceneManager").GetComponent<SceneManager>();
		var town = Obj("SceneManager/Scene_Town/GameObjects");
		// Passing true lets GetComponentInChildren find ProsesAction and EventGarsalioMan even
		// under inactive objects.
		Disasters(sm.TownUI[0].GetComponent<ui_default>(), town.GetComponentInChildren<ProsesAction>(true));

		var ev = town.GetComponentInChildren<EventGarsalioMan>(true);
		var go = ev.gameObject;
		ev.ObjWonkiman = Off(Look(Obj(go, "Wonkiman"), "wonkiman").gameObject);
		ev.anim = ev.ObjWonkiman.AddComponent<Animator>();
		ev.BtnDie = Button(Obj(ev.ObjWonkiman, "BtnDie"), ev, "BtnOnDieAni");
		// Wonkiman's road runs from the upper left (-7, 4.5), past the gift point (-3.5, 2.7),
		// down to (0.5, 0.5).
		ev.transStart = At(go, "Road/Start", -7f, 4.5f);
		ev.transGift = At(go, "Road/Gift", -3.5f, 2.7f);
		ev.transEnd = At(go, "Road/End", 0.5f, 0.5f);
		// The three gift box stages share one spot at (-3.5, 2.2), half a unit below the road's
		// gift point.
		ev.Obj_GiftBox_Start = Off(Look(At(go, "GiftBox/Start", -3.5f, 2.2f).gameObject, "giftbox_throw").gameObject);
		// A tap on the Loop stage is what reaches BtnOpenBox on the event.
		ev.Obj_GiftBox_Loop = Off(Button(Look(At(go, "GiftBox/Loop", -3.5f, 2.2f).gameObject, "giftbox").gameObject, ev, "BtnOpenBox").gameObject);
		ev.Obj_GiftBox_End = Off(Look(At(go, "GiftBox/End", -3.5f, 2.2f).gameObject, "giftbox_open").gameObject);
		// The five drop points make a shallow arc about x = -3.5: outer points at y 2, then 1.7,
		// the middle lowest at 1.5.
		ev.transDropPos1 = At(go, "GiftBox/Drop1", -4.5f, 2f); ev.transDropPos2 = At(go, "GiftBox/Drop2", -4f, 1.7f); ev.transDropPos3 = At(go, "GiftBox/Drop3", -3.5f, 1.5f);
		ev.transDropPos4 = At(go, "GiftBox/Drop4", -3f, 1.7f); ev.transDropPos5 = At(go, "GiftBox/Drop5", -2.5f, 2f);
		ev.ui_stGarsalioCallBubble = Off(Picture(go, "Canvas/CallBubble", "bubble_call").gameObject);
		ev.ui_stMonsterBubble = Picture(go, "Canvas/MonsterBubble", "bubble_monster").gameObject;
		ev.ui_stGiftboxBubble = Picture(go, "Canvas/GiftboxBubble", "bubble_giftbox").gameObject;
		ev._cam = sm.TownCamera.GetComponent<Camera>();
		ev.ui_default = sm.TownUI[0];
		ev.transStartMon1 = At(go, "Monsters/Start1", -8f, 5f); ev.transStartMon2 = At(go, "Monsters/Start2", -8f, 4f); ev.transStartMon3 = At(go, "Monsters/Start3", -8f, 3f);
		ev.transEndMon1 = At(go, "Monsters/End1", 1f, 1f); ev.transEndMon2 = At(go, "Monsters/End2", 1.5f, 0f); ev.transEndMon3 = At(go, "Monsters/End3", 1f, -1f);
		// Flying monsters 1 to 4 each get a two-frame animation: the sprite Look put on _render,
		// then a second sprite, so monster 3 has mob3_1 and mob3_2; ToArray builds each asset once
		// and index 0 to 3 feeds prefab_obj_1 to 4.
		var flying = Enumerable.Range(1, 4).Select(i => Asset("mob_fly_" + i, m =>
		{
			var ani = m.AddComponent<GarsalioMonsterObjSpriteAni>();
			ani._render = Look(m, "mob" + i + "_1");
			ani._frame = new[] { ani._render.sprite, new Sprite { name = "mob" + i + "_2" } };
		})).ToArray();
		ev.prefab_obj_1 = flying[0]; ev.prefab_obj_2 = flying[1]; ev.prefab_obj_3 = flying[2]; ev.prefab_obj_4 = flying[3];

		var menu = sm.TownUI[0].GetComponentInChildren<ui_default_bottomMenu>(true);
		var pay = sm.TownUI[29];
		Label(pay, "Title", "가르살리오맨 호출");
		foreach (var (name, method) in new[] { ("BtnCash", "On_PayCashCall_Yes"), ("BtnHeart", "On_PayHeartCall_Yes") })
			Button(Button(Obj(pay, name), menu, method).gameObject, sm, "SetCloseUI");
		Button(Obj(pay, "BtnClose"), sm, "SetCloseUI");

		Hunt(sm.TownUI[25].GetComponent<ui_wonkiman_monster>());
		Resources.Register("Sound/Farm_Disaster", new AudioClip { name = "Farm_Disaster" });
		Prefab("Effect/MobDamege", m => { m.AddComponent<Image>().sprite = new Sprite { name = "mob_damage" }; m.AddComponent<ui_garsalio_mob_effect>(); });

		var ship = Add<EventShip>(town, "EventShip");
		ship.posStart = At(town, "ShipRoute/Start", 5f, -5f);
		ship.posSEnd = At(town, "ShipRoute/End", 9f, -7f);
		// The ship's own position is copied from the route start, which is placed only on the line
		// before.
		ship.transform.position = ship.posStart.position;
		var hull = Obj(ship.gameObject, "Ship");
		hull.AddComponent<EventShip_Bounce>();
		ship._render = Look(hull, "ship_front");
		// Both hull sprites are kept: the front one is what Look put on the renderer.
		ship._front = ship._render.sprite;
		ship._back = new Sprite { name = "ship_back" };
		ship.btnShip = Button(hull, ship, "BtnEvent");
		// The ticker asset's root is handed to its CoinTicker as _parent; the ticker itself sits
		// on the child "Coin".
		ship.prefabCoinTicker = Asset("CoinTicker", t => Look(Obj(t, "Coin"), "coin_ticker").gameObject.AddComponent<CoinTicker>()._parent = t);

		var pros = Add<EventProsManager>("EventPros");
		foreach (var npc in new[] { "C_businessman_M", "C_albagirl_W", "C_tradespeople_W" }) Look(Obj(pros.gameObject, npc), npc);
		Label(Add<Image>(pros.gameObject, "Canvas/Image_Balloon").gameObject, "Text");
		// Only the panel's existence matters here; nothing keeps the returned object.
		Obj("SceneManager/UI/Panel_Event/SocialCommerceUI");

		var cloud = Add<CloudMoved>(town, "Clouds/Cloud");
		Look(cloud.gameObject, "cloud");
		// The cloud path crosses from (-8, 6) up to (0, 7) and down to (8, 6); the cloud starts at
		// (-10, 5), left of its first point.
		cloud.path = new[] { At(town, "Clouds/Path/1", -8f, 6f), At(town, "Clouds/Path/2", 0f, 7f), At(town, "Clouds/Path/3", 8f, 6f) };
		cloud.transform.position = new Vector3(-10f, 5f, 0f);
		Look(At(Add<CloudRot>(town, "Clouds/Orbit").gameObject, "Cloud", 3f, 0f).gameObject, "cloud_small");
	}

	/// <summary>The HUD's disaster alert, its list and board; the monsters that sit on a building with a disaster.</summary>
	static void Disasters(ui_default d, ProsesAction action)
	{
		var hud = d.gameObject;
		// stJehai and stIconList are read from Jehai as they stand, not made here.
		var j = d.Jehai;
		Button(j.stJehai, d, "BtnJehai");
		j.Icon0 = Add<Image>(j.stJehai, "Icon");
		j.stTagCount = Obj(j.stJehai, "TagCount");
		j.szCount = Label(j.stTagCount, "Count");
		// Icons 1 to 4 each carry a button to the matching BtnIcon method plus an Image; array
		// slot 0 becomes Icon1.
		var icons = Enumerable.Range(1, 4).Select(i => Button(Obj(j.stIconList, "Icon" + i), d, "BtnIcon" + i).gameObject.AddComponent<Image>()).ToArray();
		j.Icon1 = icons[0]; j.Icon2 = icons[1]; j.Icon3 = icons[2]; j.Icon4 = icons[3];
		j.stIcon1 = icons[0].gameObject; j.stIcon2 = icons[1].gameObject; j.stIcon3 = icons[2].gameObject; j.stIcon4 = icons[3].gameObject;
		j.BtnUp = Button(Obj(j.stIconList, "BtnUp"), d, "BtnJehaiListUp");
		j.BtnDown = Button(Obj(j.stIconList, "BtnDown"), d, "BtnJehaiListDown");
		// The close catcher calls the same BtnJehai as the alert itself.
		d.stCloseJeHaiList = Button(Obj(hud, "CloseJehaiList"), d, "BtnJehai").gameObject;
		d.imgDefaultIcon = new Sprite { name = "jehai_list" };
		d.spr_id = DisasterIds.Select(id => new SpriteKey { key = id, name = id, sprite = new Sprite { name = id } }).ToArray();

		var board = Add<ui_jehai_board>(hud, "JehaiBoard");
		d.stJehaiBoard = board.gameObject;
		d.szJahaiName = Label(board.gameObject, "Name");
		board.BtnSendPros = Button(Obj(board.gameObject, "BtnSend"), board, "SendPros");
		Button(Obj(board.gameObject, "BtnStore"), d, "BtnGoToStore");
		Button(Obj(board.gameObject, "BtnClose"), d, "CloseBoard");

		// Each disaster monster is shaped like a mini-Pros walker: ProsMovedCtrl on the root, and
		// an "Ani" child with ProsAniCtrl, an Animator and its look.
		action.mons = DisasterIds.Select(id =>
		{
			var m = Add<ProsMovedCtrl>(action.gameObject, id);
			m._ctrl = Add<ProsAniCtrl>(m.gameObject, "Ani");
			m.ObjAni = m._ctrl.gameObject;
			m.ObjAni.AddComponent<Animator>();
			Look(m.ObjAni, "mon_" + id);
			m.gameObject.SetActive(false);
			return m;
		}).ToArray();
		action.prefab_100024005_out = Asset("mon_100024005_out", m => Look(m, "mon_100024005_out"));
		action.prefab_100024006_out = Asset("mon_100024006_out", m => Look(m, "mon_100024006_out"));
	}

	/// <summary>TownUI[25]: the roads the monsters run (one of each kind), the kill count and the four monster prefabs.</summary>
	static void Hunt(ui_wonkiman_monster hunt)
	{
		hunt.szKillCount = Label(hunt.gameObject, "KillCount");
		hunt.Crood = Add<EventMonstersCrood>(hunt.gameObject, "Crood");
		var c = hunt.Crood.gameObject;
		// Line and Cross are mirror diagonals across (0, 0): (-6, 3) to (6, -3), and (-6, -3) to
		// (6, 3).
		hunt.Crood.Lines = new[] { new Crood_Road1 { TransStart = At(c, "Line/Start", -6f, 3f), TransEnd = At(c, "Line/End", 6f, -3f) } };
		hunt.Crood.Cross = new[] { new Crood_Road1 { TransStart = At(c, "Cross/Start", -6f, -3f), TransEnd = At(c, "Cross/End", 6f, 3f) } };
		// The tilde road's five points step 3 units in x from -6 to 6 and alternate y 0, 2, 0, 2,
		// 0, a zigzag.
		var t = Enumerable.Range(0, 5).Select(i => At(c, "Tilde/" + i, -6f + 3f * i, i % 2 == 0 ? 0f : 2f)).ToArray();
		hunt.Crood.Tilde = new[] { new Crood_Road2 { TransStart = t[0], TransPoint = t[1], TransMiddlee = t[2], TransDestn = t[3], TransEnd = t[4] } };
		// The circle road's nine points lie on an ellipse with radii 4 and 3, at 45° steps from
		// (4, 0) through (0, 3); point 8 comes back to about (4, 0), so start and end meet.
		var o = Enumerable.Range(0, 9).Select(i => At(c, "Circle/" + i, 4f * Mathf.Cos(i * Mathf.PI / 4f), 3f * Mathf.Sin(i * Mathf.PI / 4f))).ToArray();
		hunt.Crood.Circle = new[] { new Crood_Road3 { TransStart = o[0], TransPoint1 = o[1], TransPoint2 = o[2], TransPoint3 = o[3], TransMiddlee = o[4],
			TransDestn1 = o[5], TransDestn2 = o[6], TransDestn3 = o[7], TransEnd = o[8] } };
		// The survival animation reuses the first front sprite alone, for example mob2_front_1.
		var mobs = Enumerable.Range(1, 4).Select(i => Asset("mob" + i, m =>
		{
			m.AddComponent<EventWonkimanRoad>();
			var ani = Add<ui_sprite_ani>(m, "Render");
			ani.image = ani.gameObject.AddComponent<Image>();
			ani.BtnHit = Button(ani.gameObject, ani, "BtnSetPlayToDie");
			ani.ani_run_front = Frames("mob" + i + "_front", 2);
			ani.ani_run_back = Frames("mob" + i + "_back", 2);
			ani.ani_die = Frames("mob" + i + "_die", 2);
			ani.ani_survival = Frames("mob" + i + "_front", 1);
		})).ToArray();
		hunt.prefab_obj_1 = mobs[0]; hunt.prefab_obj_2 = mobs[1]; hunt.prefab_obj_3 = mobs[2]; hunt.prefab_obj_4 = mobs[3];
	}

	/// <summary>
	/// Sprites are named name_1 to name_count, each frame with timeTick 0.2; ("mob1_die", 2) gives
	/// mob1_die_1 and mob1_die_2.
	/// </summary>
	static ui_AniInfo[] Frames(string name, int count)
	{
		return Enumerable.Range(1, count).Select(i => new ui_AniInfo { timeTick = 0.2f, sprite = new Sprite { name = name + "_" + i } }).ToArray();
	}

	/// <summary>The object at path under root, placed at (x, y).</summary>
	static Transform At(GameObject root, string path, float x, float y)
	{
		// The world position is set, with z at 0, not a position local to root; returning the
		// transform lets callers assign it straight to a field.
		var t = Obj(root, path).transform;
		t.position = new Vector3(x, y, 0f);
		return t;
	}
}
