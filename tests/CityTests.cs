// The city (J38, J39): the trip there by the transporter and back, the city screen the server describes (MAP, MAPLayer)
// with its stores, web shop, links and pages, and the rules they rest on: ClickManager's scripts, the city-move
// check, a layer's placement and text.
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CityTests
{
	/// <summary>
	/// Board is the scrolled map under the zoom node of the scene canvas, and City is the city
	/// scene's UI root.
	/// </summary>
	const string P = "SceneManager/UI/Panel_Town/", Menu = P + "Default/BottomSlideMenu/", Board = "Canvas-Scene/UIZoom/MapBoard/", City = "UI/Panel_City/";
	/// <summary>
	/// Opens the bottom menu and taps the go-to-city icon. Within the 2 s wait the city-move check
	/// is sent, and the transporter panel shows when the check allows it.
	/// </summary>
	const string Transporter = Play.InTown + "\ntap " + Menu + "BtnToggle\nwait 1\ntap " + Menu + "stUiIcon_GoToCity\nwait 2";
	/// <summary>
	/// Walking takes the player through loading into the city; the 11 s wait matches the 5 s plus 6
	/// s the car trip in J38 takes.
	/// </summary>
	const string InCity = Transporter + "\ntap " + P + "AllPanel_Transporter/Walk\nwait 11";

	/// <summary>MAP.json and MAPLayer.json: for each map number, the default MAP1 and its first layer with these values over them.</summary>
	static (string, string)[] Maps(params (int map, string values, string[] layers)[] maps)
	{
		// Folder holding the game server's default data, where MAP.json and MAPLayer.json are read
		// from.
		var data = GameServer.DefaultData;
		// Copies basis and sets each top-level key of values on the copy, so keys not named keep
		// MAP1's or Row0's value, and a JSON null is stored as null.
		JsonObject Over(JsonNode basis, string values)
		{
			// The clone is needed because a JsonNode can have only one parent, and the same basis
			// is reused for every map and row.
			var o = basis.DeepClone().AsObject();
			// The value is cloned too, because it still belongs to the object just parsed from
			// values.
			foreach (var p in JsonNode.Parse(values).AsObject()) o[p.Key] = p.Value?.DeepClone();
			return o;
		}
		// Only MAP1 and its first layer row serve as bases; no other map or row of the default
		// files is copied.
		var map = JsonNode.Parse(File.ReadAllText(Path.Combine(data, "MAP.json")))["MAP1"];
		var layer = JsonNode.Parse(File.ReadAllText(Path.Combine(data, "MAPLayer.json")))["MAPLayer1"]["Row0"];
		JsonObject mapFile = new JsonObject(), layerFile = new JsonObject();
		// For example (2, Page, ["{\"Code\":\"21\"}"]) gives MAP2 as MAP1 with Page's keys over
		// it, and MAPLayer2.Row0 as MAPLayer1.Row0 with Code 21.
		foreach (var (n, values, rows) in maps)
		{
			mapFile["MAP" + n] = Over(map, values);
			var r = new JsonObject();
			// Rows are numbered in array order from Row0.
			for (var i = 0; i < rows.Length; i++) r["Row" + i] = Over(layer, rows[i]);
			layerFile["MAPLayer" + n] = r;
		}
		// Returned as file name and content pairs, in the form ServerData.With takes.
		return new[] { ("MAP.json", mapFile.ToJsonString()), ("MAPLayer.json", layerFile.ToJsonString()) };
	}

	[Fact]
	public void J38_the_transporter_takes_the_player_to_the_city_and_the_town_popup_back_to_the_farm()
	{
		using var play = new Play();
		Assert.Contains("AllPanel_Transporter\n        Walk [button]", play.Do(Transporter + "\nscreen"));
		// The check is sent with the device id and game number 1.
		Assert.Contains(play.Server.Requests, r => r.Key == "CityCheckUpTime" && r.Value.StartsWith("{\"DeviceUniqueId\":\"standin-device-0001\",\"Game_no\":1"));
		// Taking the car leads to the loading scene, which 5 s later shows the car loading panel
		// with its slider at half.
		var trip = play.Do("tap " + P + "AllPanel_Transporter/Car\nwait 5\nscreen");
		Assert.Contains("== BackToFarm ==\nUI\n  Transport\n    Slider [slider 0.5]\n    Panels\n      SectorLoadingType3\n        background <loading3_back_1>\n        carMove\n          pros <loading3_car>", trip);
		// On the way to the city the background plays bgScrollBack; on the way back below it plays
		// bgScroll.
		Assert.Equal("bgScrollBack", Engine.FindAny("UI/Transport/Panels/SectorLoadingType3/background").GetComponent<Animator>().stateName);
		Assert.Contains("== SceneCityMain ==", play.Do("wait 6\nscreen"));

		// Town button, then yes in its popup; 0.05 s later the loading scene is already up.
		var back = play.Do("tap " + City + "DefaultUI/BtnTown\nwait 1\ntap " + City + "DefaultUI/TownPopup/BtnYes\nwait 0.05\nscreen");
		Assert.Contains("== BackToFarm ==", back);
		Assert.Equal("bgScroll", Engine.FindAny("UI/Transport/Panels/SectorLoadingType3/background").GetComponent<Animator>().stateName);
		// A second later the town scene, named run, is loaded and toWhere is back to 0.
		Assert.Contains("== run ==", play.Do("wait 1\nscreen"));
		Assert.Equal(0, DataManager.Instance.toWhere);
	}

	[Fact]
	public void J39_the_city_is_drawn_from_MAP_and_its_layers_open_a_store_a_web_shop_a_link_and_the_options()
	{
		using var play = new Play();
		var city = play.Do(InCity + "\nscreen");
		// The layers are requested with the user id.
		Assert.Contains(play.Server.Requests, r => r.Key == "MAPLayer" && r.Value == "{\"User_ID\":\"tester\"}");
		// Layers are named Image_ or Text_ followed by the map number and layer code, so
		// Image_1_100002 is map 1's layer 100002. Tappable layers carry buttons.
		Assert.Contains("MapBoard\n      Image_1_100002 [button]\n      Image_1_100003 [button]\n      Image_1_100004 [button]\n      Text_1_200001 \"가르살리오 시티\"", city);
		Assert.Contains("Level\n        Num1 <num_0>\n        Num2 <num_2>", city);
		// The background picture is fetched from the server.
		Assert.Contains("[Server] GET /Data/PNG/1001.png", city);
		var background = Engine.FindAny(Board + "Image_1_100001").GetComponent<RawImage>();
		// The background layer has its texture, stays enabled and carries AutoHide.
		Assert.True(background.texture != null && background.enabled && background.GetComponent<AutoHide>() != null);
		// The board is 2560 by 1440, and the zoom node starts at 0.65.
		Assert.Equal(new Vector2(2560, 1440), Engine.FindAny(Board.TrimEnd('/')).GetComponent<RectTransform>().sizeDelta);
		Assert.Equal(0.65f, Engine.FindAny("Canvas-Scene/UIZoom").transform.localScale.x, 3);
		Assert.True(Engine.FindAny(Board + "Image_1_100005").GetComponent<RectTransform>().anchoredPosition.x < 600);	// ScrollLeft:2
		Assert.Equal(0.25f, Engine.FindAny(Board + "Image_1_100006").GetComponent<RawImage>().uvRect.width);			// Ani 4 frames
		Assert.NotNull(Engine.FindAny("EF_Fountain(Clone)"));																// PlayEffect after 500 ms

		// the flower shop, then the same store again without a request
		var store = play.Do("tap " + Board + "Image_1_100002\nwait 1\nscreen");
		// The Store request's body is just the store code, as a JSON string.
		Assert.Contains(play.Server.Requests, r => r.Key == "Store" && r.Value == "\"S0001\"");
		Assert.Contains("ScrollContents\n            M0001 \"장미 꽃다발 12,000\"\n            M0002 \"미니 화분 5,000\"\n        StoreName \"가르살리오 꽃집\"", store);
		Assert.Contains("Toast: 가르살리오 꽃집에 오신 것을 환영합니다.", store);
		// Back closes the product list.
		Assert.DoesNotContain("ProductUI", play.Do("tap " + City + "BtnBack\nwait 1\nscreen"));
		Assert.Contains("StoreName \"가르살리오 꽃집\"", play.Do("tap " + Board + "Image_1_100002\nwait 1\nscreen\ntap " + City + "BtnBack\nwait 1"));
		// Still a single Store request, so the second visit was answered without the server.
		Assert.Single(play.Server.Requests, r => r.Key == "Store");

		// the web shop's address from the server in the web view, then the homepage link
		var web = play.Do("tap " + Board + "Image_1_100003\nwait 1\ntap " + Board + "Image_1_100004\nwait 1");
		// The web shop's address is requested with the user and store code S0002.
		Assert.Contains(play.Server.Requests, r => r.Key == "Get_Store_URL" && r.Value == "{\"User_ID\":\"tester\",\"Store_Code\":\"S0002\"}");
		// The returned address is shown in the web view, and the homepage layer opens its link
		// through OpenURL.
		Assert.Contains("UniWebView.Show http://shop.garsalio.example/S0002", web);
		Assert.Contains("OpenURL http://www.garsalio.example/", web);

		// The options panel opens with a close button, and closing it removes it from the screen.
		Assert.Contains("Option\n        BtnClose [button]\n        Default", play.Do("tap " + City + "DefaultUI/BtnOption\nwait 1\nscreen"));
		Assert.DoesNotContain("Option\n", play.Do("tap " + City + "DefaultUI/Option/BtnClose\nwait 1\nscreen"));
	}

	[Fact]
	public void J39_the_city_map_moves_by_a_drag_and_zooms_by_a_pinch()
	{
		using var play = new Play();
		// Drags the board by 100 and 50.
		play.Do(InCity + "\ndrag Canvas-Scene/UIZoom/MapBoard 100 50\nwait 1");
		var map = Engine.FindAny("Canvas-Scene/UIZoom/MapBoard").GetComponent<RectTransform>();
		// The board moves by the finger's distance divided by the zoom: 100 / 0.65 ≈ 153.85 and 50
		// / 0.65 ≈ 76.92, compared after rounding to two places.
		Assert.Equal((153.85, 76.92), (System.Math.Round(map.anchoredPosition.x, 2), System.Math.Round(map.anchoredPosition.y, 2)));	// by the finger, at the zoom 0.65
		play.Do("pinch Canvas-Scene/UIZoom/MapBoard 1.5\nwait 1");
		// A pinch of 1.5 from 0.65 ends at 0.75, not at the product 0.975.
		Assert.Equal(0.75f, Engine.FindAny("Canvas-Scene/UIZoom").transform.localScale.x, 3);
	}

	[Fact]
	public void ClickManager_runs_each_command_of_a_script_and_nothing_after_a_leading_null()
	{
		// Map values shared by all three maps: code 1 and a 1280 by 720 page.
		const string Page = "{\"Code\":\"1\",\"Width\":\"1280\",\"Height\":\"720\"}";
		// Map 1 has three scripted layers, map 2 a plain layer 21, and map 3 a layer 31 that
		// closes the menu and loads map 2. Commands within a script are separated by semicolons.
		using var play = new Play(ServerData.With(Maps(
			(1, Page, new[] { "{\"Code\":\"1\",\"EventClick\":\"null;Store:S0001\"}", "{\"Code\":\"2\",\"EventClick\":\"ShopID:S0002\"}", "{\"Code\":\"3\",\"EventClick\":\"LoadMenu:3;Advertise\"}" }),
			(2, Page, new[] { "{\"Code\":\"21\"}" }),
			(3, Page, new[] { "{\"Code\":\"31\",\"EventClick\":\"CloseMenu;LoadScene:2\"}" }))));
		// Layer 1's script begins with null, so the Store:S0001 after it never runs.
		play.Do(InCity + "\ntap " + Board + "Image_1_1\nwait 1");
		Assert.DoesNotContain(play.Server.Requests, r => r.Key == "Store");

		// Layer 2 is tapped twice with no wait between.
		var twice = play.Do("tap " + Board + "Image_1_2\ntap " + Board + "Image_1_2\nwait 1");
		// Only the first tap asks for the shop's address, and the toast comes with the second.
		Assert.Single(play.Server.Requests, r => r.Key == "Get_Store_URL");
		Assert.Contains("Toast: 유료광고 진행 중에는 선택이 불가능합니다.", twice);

		// Layer 3 loads map 3 into the menu board, and Advertise switches the city UI to the
		// advertising state.
		var menu = play.Do("tap " + Board + "Image_1_3\nwait 1\nscreen");
		Assert.Contains("MenuBoard\n    Image_3_31 [button]", menu);
		Assert.Equal(CityUI.AdvertisingUI, Object.FindObjectOfType<CityMain>().curCityUI);

		// Layer 31's script runs CloseMenu, then LoadScene:2.
		play.Do("tap Canvas-Menu/MenuBoard/Image_3_31\nwait 1");
		// The menu is gone, map 2's layer is on the board, and map 1's layers are removed.
		Assert.Null(Engine.FindAny("Canvas-Menu/MenuBoard/Image_3_31"));
		Assert.NotNull(Engine.FindAny(Board + "Image_2_21"));
		Assert.Null(Engine.FindAny(Board + "Image_1_3"));
	}

	[Fact]
	public void The_city_move_check_refuses_on_1_and_warns_but_lets_go_on_2()
	{
		// Here the check's reply is 1.
		using (var play = new Play(ServerData.With(("CityCheckUpTime.json", "1"))))
		{
			var refused = play.Do(Transporter + "\nscreen");
			// Refused: the memo shows and the transporter does not open.
			Assert.Contains("TextMemo \"지금은 도시를 점검 중입니다. 잠시 후 다시 시도해 주세요.\"", refused);
			Assert.DoesNotContain("AllPanel_Transporter", refused);
		}
		// Each Play is disposed before the next starts, since each has its own using block.
		using (var play = new Play(ServerData.With(("CityCheckUpTime.json", "2"))))
		{
			var warned = play.Do(Transporter + "\nscreen");
			// With 2 the message is logged as a system message, and the transporter opens anyway.
			Assert.Contains("SystemMessage:  지금은 도시를 점검 중입니다. 잠시 후 다시 시도해 주세요.", warned);
			Assert.Contains("AllPanel_Transporter", warned);
		}
	}

	[Fact]
	public void A_layer_is_placed_by_its_alignment_and_shows_its_Korean_text_and_the_map_its_notice()
	{
		// Map 1 gets a notice text and image. Its three layers are a centred and flipped image, a
		// hidden image aligned to the bottom-right, and a text layer.
		using var play = new Play(ServerData.With(Maps((1, "{\"Notice_KR\":\"봄 축제\",\"Notice_KR_url\":\"http://x/Data/PNG/Notice/1.png\"}", new[]
		{
			"{\"Code\":\"1\",\"AlignX\":\"1\",\"AlignY\":\"1\",\"PosX\":\"10\",\"PosY\":\"20\",\"Width\":\"200\",\"Height\":\"100\",\"ScaleX\":\"2\",\"FlipX\":\"1\"}",
			"{\"Code\":\"2\",\"AlignX\":\"2\",\"AlignY\":\"2\",\"PosX\":\"10\",\"PosY\":\"20\",\"Width\":\"100\",\"Height\":\"50\",\"Visible\":\"0\"}",
			"{\"Code\":\"3\",\"Type\":\"1\",\"PosX\":\"40\",\"PosY\":\"30\",\"Text_KR\":\"안녕\",\"Text_EN\":\"Hello\",\"FontSize\":\"30\",\"ColorR\":\"128\",\"ColorG\":\"64\"}",
		}))));
		var city = play.Do(InCity + "\nscreen");
		// AlignX and AlignY 1 centre the layer on the 1280 by 720 page, and ScaleX 2 doubles its
		// width from 200 to 400 before centring.
		var center = Engine.FindAny(Board + "Image_1_1").GetComponent<RawImage>();
		Assert.Equal(new Vector2(450, -330), center.rectTransform.anchoredPosition);		// 10 + 640 - 400/2, -20 - 360 + 100/2
		Assert.Equal(new Vector2(400, 100), center.rectTransform.sizeDelta);
		// FlipX 1 mirrors the image with a uv width of -1.
		Assert.Equal(-1f, center.uvRect.width);
		// AlignX and AlignY 2 measure from the right and bottom edges.
		var corner = Engine.FindAny(Board + "Image_1_2").GetComponent<RawImage>();
		Assert.Equal(new Vector2(1170, -650), corner.rectTransform.anchoredPosition);		// 1280 - 10 - 100, 20 - 720 + 50
		// Visible 0 leaves the image disabled and without AutoHide.
		Assert.False(corner.enabled || corner.GetComponent<AutoHide>() != null);
		// Type 1 makes a text layer, named Text_ rather than Image_.
		var text = Engine.FindAny(Board + "Text_1_3").GetComponent<Text>();
		// Text_KR is shown rather than Text_EN. ColorR 128 and ColorG 64 come out as 0.5 and 0.25;
		// the blue left unset is 0, and alpha is 1.
		Assert.Equal(("안녕", 30, new Color(0.5f, 0.25f, 0f, 1f)), (text.text, text.fontSize, text.color));
		// With no alignment set, the position is PosX across and minus PosY down.
		Assert.Equal(new Vector2(40, -30), text.rectTransform.anchoredPosition);

		// The map's notice opens the event popup, with its image fetched from the server.
		Assert.Contains("Popup_Event\n      Board\n        Notice <", city);
		Assert.Contains("[Server] GET /Data/PNG/Notice/1.png", city);
		Assert.DoesNotContain("Popup_Event", play.Do("tap " + City + "Popup_Event/Board/BtnClose\nwait 1\nscreen"));
	}
}
