/*
 * Tests the niudan shop panel. The constructor builds the panel's menu rows, each with its click
 * component, price labels and sprite, plus the free and buy buttons, the countdown labels and four
 * result views. Each is injected into the niudanpanelInit field of the same name by reflection
 * before StartGame. Opening the panel requests offers, and server replies then fill eggsInfo,
 * prices, click prices and result views while charging or crediting GameUser.Instance. S packs
 * active flags into a string of 0s and 1s for compact assertions.
 */
using System;
using System.Linq;
using gnet;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	const string P = "UI Root/shangchengPanel/niudanpanel/", C1 = "niudanfenyePanel/center_part", C2 = "niudanfenyePanel/center_car";
	/// <summary>
	/// rows and clicks are paired by index, and each row's last path segment names its price
	/// fields.
	/// </summary>
	static readonly string[] rows = { "menu/all_nor", "menu/all_adv", "menu/ten", C1 + "/acc_power", C1 + "/acc_wheel", C1 + "/acc_balance", C2 + "/v_burst", C2 + "/v_ghost", C2 + "/v_blade", C2 + "/v_flame" };
	static readonly Type[] clicks = { typeof(dijiniudanclick), typeof(dijiniudanclick), typeof(tenfoldeggclick), typeof(PartEggClick), typeof(PartEggClick), typeof(PartEggClick), typeof(EggCar), typeof(EggCar), typeof(EggCar), typeof(EggCar) };
	/// <summary>
	/// Labels of a result view in the order R reads them; R(v, n) joins the first n.
	/// </summary>
	static readonly string[] labels = "itemname guowan jiasu jisu papo zhixian zhongliang jiedian naimo leibie cp jiashuxing1 jiashuxing1shuzhi jiashuxing2 jiashuxing2shuzhi jiashuxing3 jiashuxing3shuzhi jiashuxing4 jiashuxing4shuzhi suipian suipianname".Split(' ');
	readonly GameObject np;
	readonly niudanpanelInit ni;
	readonly UIAtlas atlas3, bpAtlas;

	public ShopTests()
	{
		Add<UIPanel>("UI Root/shangchengPanel");
		Add<UIPanel>("UI Root/BlueprintPanel");
		Add<UISprite>("UI Root/BlueprintPanel/showItem/pic").atlas = bpAtlas = Add<UIAtlas>("bp");
		atlas3 = Prefab("Atlas/CarPart3").AddComponent<UIAtlas>();
		np = Node(P);
		np.SetActive(false);
		ni = np.AddComponent<niudanpanelInit>();
		Node(P + C1, typeof(PartEggPanel));
		Node(P + C2, typeof(CarEggPanel));
		for (int i = 0; i < 10; i++)
		{
			Node(P + rows[i], clicks[i]);
			Add<UISprite>(P + rows[i] + "/Sprite");
			// For example acc_wheel gives price_acc_wheel and price_acc_wheel2, which must be
			// niudanpanelInit field names or Set throws.
			string f = "price_" + rows[i].Split('/').Last();
			Set(f, Add<UILabel>(P + rows[i] + "/p"));
			Set(f + "2", Add<UILabel>(P + rows[i] + "/p2"));
		}
		foreach (string b in "free_nor goumai_nor free_adv goumai_adv free_allegg goumai_allegg".Split(' ')) Set(b, Add<UIButton>(P + "menu/" + b));
		Set("time_nor", Add<UILabel>(P + "menu/time_nor"));
		Set("time_allegg", Add<UILabel>(P + "menu/all/time_allegg"));
		foreach (string v in new[] { "gaoji", "diji", "xinpiangaoji", "suipianniudan" })
		{
			foreach (string l in labels) Add<UILabel>(P + v + "/right/" + l).text = "x";
			Add<UISprite>(P + v + "/right/itembg/itemimg");
			Add<UISprite>(P + v + "/right/dengjibiaoqian");
		}
		StartGame();
	}

	void Set(string f, object v) => typeof(niudanpanelInit).GetField(f).SetValue(ni, v);
	static T C<T>(string p) where T : Component => Node(P + p).GetComponent<T>();
	static string L(string p) => C<UILabel>(p).text;
	static string S(params string[] ps) => string.Concat(ps.Select(p => Node(P + p).activeSelf ? "1" : "0"));
	static string R(string v, int n) => string.Join("|", labels.Take(n).Select(l => L(v + "/right/" + l)));
	static string Pr(eggPrice p) => p.price + "/" + p.type;
	/// <summary>
	/// Runs f while capturing output and appends ! to its result when the log shows server code
	/// 20000's error, so one string records both the value and whether the error was raised.
	/// </summary>
	static string E(Func<string> f)
	{
		string v = null;
		return Output(() => v = f()).Contains("ShowError: " + ServerCodeDB.GetCodeInfo(20000)) ? v + "!" : v;
	}

	/// <summary>
	/// Activating the panel runs its OnEnable, which must send RequestEggsInfos.
	/// </summary>
	void Open()
	{
		np.SetActive(true);
		server.WaitFor<RequestEggsInfos>();
	}

	[Fact]
	public void OnEnableResetsMenuRequestsOffersAndSetsButtonsFromTimers()
	{
		// A normal-egg timer still running shows buy, while the zero all-egg timer shows free.
		// Opening also resets to the menu and clears Utils.eggMenu, and with Edition 2 the all-egg
		// free button and its block stay hidden.
		TimeCount.egg_nor_remain = 10;
		Utils.eggMenu = true;
		Open();
		Assert.Equal("10", S("menu", "niudanfenyePanel"));
		Assert.False(Utils.eggMenu);
		Assert.Equal("0110", S("menu/free_nor", "menu/goumai_nor", "menu/free_allegg", "menu/goumai_allegg"));
		np.SetActive(false);
		Utils.Edition = 2;
		Open();
		Assert.Equal("00", S("menu/free_allegg", "menu/all"));
	}

	[Fact]
	public void OffersReplyFillsEggsInfoAndSetsPricesSpritesAndClickPrices()
	{
		Open();
		ReturnEggsInfos r = new ReturnEggsInfos { nor_prob = 30, adv_prob = 20, veh_prob = 10 };
		int i = 0;
		// Gives every EggsInfos field money1 = 100, 101, … in declaration order and money2 50,
		// with a sale window long past. eggAllNor alone stays on sale, eggTen becomes gem-only and
		// eggVehFlame gets a gem price.
		foreach (var f in typeof(ReturnEggsInfos).GetFields())
			if (f.GetValue(r) is EggsInfos e) { e.money1 = 100 + i++; e.money2 = 50; e.time_start = "2000-01-01"; e.time_end = "2000-01-02"; }
		r.eggAllNor.time_end = "2100-01-01";
		r.eggTen.money1 = 0;
		r.eggTen.gem1 = 7;
		r.eggVehFlame.gem1 = 9;
		string log = Output(() => { server.Send(r); PlayUntil(() => ni.price_v_flame2.text == "50"); });
		Assert.Equal("101 30 20 10", eggsInfo.eggAllAdv.money1 + " " + eggsInfo.nor_prob + " " + eggsInfo.adv_prob + " " + eggsInfo.veh_prob);
		Assert.Equal("100 50 金币 7 宝石 108", ni.price_all_nor.text + " " + ni.price_all_nor2.text + " " + C<UISprite>("menu/all_nor/Sprite").spriteName
			+ " " + ni.price_ten.text + " " + C<UISprite>("menu/ten/Sprite").spriteName + " " + ni.price_v_blade.text);
		// Click prices follow the real price with type 0 for money and 1 for gems: all_nor on sale
		// takes money2 50, ten takes gem1 7, acc_balance off sale takes money1 105, and flame's
		// gem1 9 wins over money.
		Assert.Equal("50/0", Pr(C<dijiniudanclick>(rows[0]).ep));
		Assert.Equal("7/1", Pr(C<tenfoldeggclick>(rows[2]).ep));
		Assert.Equal("105/0", Pr(C<PartEggClick>(rows[5]).ep));
		Assert.Equal("9/1", Pr(C<EggCar>(rows[9]).ep));
		Assert.Equal("", ni.price_v_flame.text);
		Assert.Contains("ShowError: " + ServerCodeDB.GetCodeInfo(20000), log);
	}

	[Fact]
	public void PartDrawSendsEggTypeAndReplyChargesInstallsAndShowsPart()
	{
		Open();
		// OnClickPart opens the part page. The click sends its egg_type and hands its price to
		// ni.ep, which the reply charges: 100 - 30 = 70. The accessory is installed, gaoji opens
		// over C1 and its labels and icon come from accessory 103 and the properties set here.
		ni.OnClickPart();
		PartEggClick click = C<PartEggClick>(rows[4]);
		click.egg_type = 5;
		click.ep = new eggPrice { price = "30", type = 0 };
		GameUser.Instance.money = 100;
		click.gameObject.SendMessage("OnClick");
		Assert.Equal(5, server.WaitFor<RequestAccEgg>().egg_type);
		Assert.Same(click.ep, ni.ep);
		ReturnAccEgg r = new ReturnAccEgg();
		r.acc.id = 103;
		r.acc.property[4] = 2.5f;
		r.acc.property[100] = 3;
		server.Send(r);
		PlayUntil(() => GameUser.Instance.money == 70);
		Assert.Equal(103, Assert.Single(GameUser.Instance.m_vehicles.accs).Value.id);
		Assert.Equal("01", S(C1, "gaoji"));
		Assert.Equal("Slick wheel|30|20|15|20|20|20|0|20|Wheel|CP:2|PT_ACC|2.5||||||", R("gaoji", 19));
		UISprite pic = C<UISprite>("gaoji/right/itembg/itemimg");
		Assert.Same(atlas3, pic.atlas);
		Assert.Equal("icon_wheel zi da", pic.spriteName + " " + C<UISprite>("gaoji/right/dengjibiaoqian").spriteName);
	}

	/// <summary>
	/// Sends a ReturnEgg of one award type and item, then waits until the given label shows the
	/// expected text; acc.id 101 serves accessory awards.
	/// </summary>
	void Egg(int type, int item, string label, string text)
	{
		ReturnEgg r = new ReturnEgg { item_type = type, item = item };
		r.acc.id = 101;
		server.Send(r);
		PlayUntil(() => L(label) == text);
	}

	[Fact]
	public void EggReplyShowsPartChipAndDesigns()
	{
		Open();
		// Each of the four draws charges ni.ep, one gem, leaving 6 of 10.
		ni.ep = new eggPrice { price = "1", type = 1 };
		GameUser.Instance.gem = 10;
		Egg((int)AwardType.Award_Acc, 0, "diji/right/itemname", "Light chassis");
		Assert.Equal("Light chassis|20|10|0|10|30|50|0|50|Chassis|CP:4", R("diji", 11));
		Egg((int)AwardType.Award_Chip, 401, "xinpiangaoji/right/itemname", "Speed chip");
		Assert.Equal("Speed chip|1|2|3|4|5|6|7|8|Chip|CP:9", R("xinpiangaoji", 11));
		Assert.Equal("chip_speed", C<UISprite>("xinpiangaoji/right/itembg/itemimg").spriteName);
		Assert.Equal(1, GameUser.Instance.m_chips[401]);
		UISprite pic = C<UISprite>("suipianniudan/right/itembg/itemimg");
		// Design 301 is a vehicle blueprint drawn from bpAtlas and 303 a wheel part from the
		// CarPart3 atlas; each design count ends at 1.
		Egg((int)AwardType.Award_Design, 301, "suipianniudan/right/leibie", "Vehicle");
		Assert.Equal("Thunder blueprint|Thunder body|Thunder blueprint(Thunder body)|car_thunder|lan da", L("suipianniudan/right/itemname") + "|"
			+ L("suipianniudan/right/suipian") + "|" + L("suipianniudan/right/suipianname") + "|" + pic.spriteName + "|" + C<UISprite>("suipianniudan/right/dengjibiaoqian").spriteName);
		Assert.Same(bpAtlas, pic.atlas);
		Egg((int)AwardType.Award_Design, 303, "suipianniudan/right/leibie", "Wheel");
		Assert.Equal("icon_wheel", pic.spriteName);
		Assert.Same(atlas3, pic.atlas);
		Assert.Equal("1 1 6", GameUser.Instance.m_designs[301] + " " + GameUser.Instance.m_designs[303] + " " + GameUser.Instance.gem);
	}

	[Fact]
	public void UpdateCountsDownAndSwapsBuyForFreeAtZero()
	{
		// After a 0.1 s frame, 3725.5 s shows as 01:02:05 and 65.5 s as 00:01:05, with both buy
		// buttons shown. Two 4000 s frames run both timers out and swap to free.
		TimeCount.egg_nor_remain = 3725.5f;
		TimeCount.egg_all_remain = 65.5f;
		Open();
		Add<TimeCount>("UI Root/clock");
		Frames(1, 0.1f);
		Assert.Equal("01:02:05 00:01:05", ni.time_nor.text + " " + ni.time_allegg.text);
		Assert.Equal("0101", S("menu/free_nor", "menu/goumai_nor", "menu/free_allegg", "menu/goumai_allegg"));
		Frames(2, 4000);
		Assert.Equal("1010", S("menu/free_nor", "menu/goumai_nor", "menu/free_allegg", "menu/goumai_allegg"));
	}

	[Fact]
	public void CarAndPartPagesOpenFreshAndInitEggPanelResets()
	{
		Open();
		// The car page shows the paging panel and C2, hides every result view and sets
		// Utils.eggMenu. The part page shows C1 and hides an open result view, and InitEggPanel
		// returns to the menu and clears the flag.
		ni.OnClickCar();
		Assert.Equal("01010000", S("menu", "niudanfenyePanel", C1, C2, "gaoji", "diji", "xinpiangaoji", "suipianniudan"));
		Assert.True(Utils.eggMenu);
		Node(P + "diji").SetActive(true);
		ni.OnClickPart();
		Assert.Equal("01100", S("menu", "niudanfenyePanel", C1, C2, "diji"));
		ni.InitEggPanel();
		Assert.Equal("10", S("menu", "niudanfenyePanel"));
		Assert.False(Utils.eggMenu);
	}

	[Fact]
	public void EggsInfoSaleWindowAndPriceRules()
	{
		// The window includes both ends: at 10:00 and at 11:00 the real price is price 2, gem2
		// before money2. One second past the end, it falls back to price 1, where gem1 wins over
		// money1 and also stands in when money1 is 0.
		TimeCount.dt = new DateTime(2020, 1, 1, 10, 0, 0);
		EggsInfos e = new EggsInfos { time_start = "2020-01-01 10:00:00", time_end = "2020-01-01 11:00:00", money1 = 8, gem2 = 3 };
		Assert.True(eggsInfo.isOnSale(e));
		Assert.Equal("3/1", Pr(eggsInfo.GetRealPrice(e)));
		Assert.Equal("3/1", Pr(eggsInfo.GetPrice2(e)));
		Assert.Equal("8/0", Pr(eggsInfo.GetPrice1(e)));
		TimeCount.dt = new DateTime(2020, 1, 1, 11, 0, 0);
		e.gem2 = 0;
		e.money2 = 4;
		Assert.Equal("4/0", Pr(eggsInfo.GetRealPrice(e)));
		TimeCount.dt = TimeCount.dt.AddSeconds(1);
		Assert.False(eggsInfo.isOnSale(e));
		Assert.Equal("8/0", Pr(eggsInfo.GetRealPrice(e)));
		e.gem1 = 6;
		Assert.Equal("6/1", Pr(eggsInfo.GetRealPrice(e)));
		e.money1 = 0;
		Assert.Equal("6/1", Pr(eggsInfo.GetPrice1(e)));
		// An empty EggsInfos raises error 20000 for price 1, returning an empty price, and for the
		// sale check, while price 2 quietly gives 0/0. A start without an end still errors, and
		// with both second prices set to 1, price 2 errors too.
		EggsInfos z = new EggsInfos();
		Assert.Equal("/0!", E(() => Pr(eggsInfo.GetPrice1(z))));
		Assert.Equal("0/0", E(() => Pr(eggsInfo.GetPrice2(z))));
		Assert.Equal("False!", E(() => eggsInfo.isOnSale(z) + ""));
		z.time_start = "2020-01-01";
		Assert.Equal("False!", E(() => eggsInfo.isOnSale(z) + ""));
		z.gem2 = z.money2 = 1;
		Assert.Equal("/0!", E(() => Pr(eggsInfo.GetPrice2(z))));
	}
}
