/*
 * Tests on the GameTest harness. Each test builds the scene nodes a component looks up, starts the
 * game, and drives the component either directly or through the fake server. Send delivers a
 * protocol to the client, and WaitFor blocks until the client has sent one. The tests cover
 * reading a mail award, the seven-day log-on panel, the award grid, and crediting awards to
 * GameUser.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using gnet;
using UnityEngine;
using Xunit;

public class AwardTests : GameTest
{
	[Fact]
	public void GetAwardReadsMailAndPlaysPanelTweenBack()
	{
		// getAwards plays the UIPlayTween on mailPanel, and the test reads its lastPlayed to see
		// which way it was played.
		Node("UI Root/mailPanel", typeof(UIPanel), typeof(UIPlayTween));
		getAwards get = Add<getAwards>("UI Root/mailPanel/box/get");
		UIPlayTween tween = GameObject.Find("mailPanel").GetComponent<UIPlayTween>();
		StartGame();

		get.mail = new MH { id = 12 };
		get.getAward();
		Assert.Equal(12, server.WaitFor<RequestReadMail>().mailid);
		Assert.Equal(false, tween.lastPlayed);

		// With no mail the tween still plays back, but no RequestReadMail is sent, so WaitFor with
		// 300 throws TimeoutException. Resetting lastPlayed to null first makes the false check
		// prove a new play.
		get.mail = null;
		tween.lastPlayed = null;
		get.getAward();
		Assert.Equal(false, tween.lastPlayed);
		Assert.Throws<System.TimeoutException>(() => server.WaitFor<RequestReadMail>(300));
	}

	/// <summary>
	/// Each day node's shuliang text is i * 100 and its coin sprite is coin plus i, so the confirm
	/// box's values show which day it copied: day 3 gives coin3 and 300.
	/// </summary>
	logonaward LogonPanel()
	{
		logonaward la = Add<logonaward>("UI Root/logonawardPanel");
		la.gameObject.AddComponent<UIPanel>();
		for (int i = 1; i <= 7; i++)
		{
			GameObject day = Node(la.gameObject, "center/day" + i);
			Node(day, "yilingqu", typeof(UISprite));
			Node(day, "ylq", typeof(UILabel));
			Node(day, "shuliang", typeof(UILabel)).GetComponent<UILabel>().text = i * 100 + "";
			Node(day, "coin", typeof(UISprite)).GetComponent<UISprite>().spriteName = "coin" + i;
		}
		Node(la.gameObject, "center/queren/Sprite/Sprite", typeof(UISprite));
		Node(la.gameObject, "center/queren/Sprite/Label", typeof(UILabel));
		StartGame();
		return la;
	}

	static bool On(logonaward la, int day, string name) => la.transform.Find("center/day" + day + "/" + name).gameObject.activeSelf;

	static void AssertQueren(logonaward la, string sprite, string amount)
	{
		Assert.Equal(sprite, la.transform.Find("center/queren/Sprite/Sprite").GetComponent<UISprite>().spriteName);
		Assert.Equal(amount, la.transform.Find("center/queren/Sprite/Label").GetComponent<UILabel>().text);
	}

	[Fact]
	public void LogonAwardsNoticeMarksDaysAndFillsConfirmBox()
	{
		logonaward la = LogonPanel();
		GameObject click = Node("UI Root/logonawardPanel/get", typeof(logonClick));
		GameObject queren = la.transform.Find("center/queren").gameObject;
		queren.SetActive(false);

		server.Send(new NotifyLogonAwards { logdays = 3 });
		PlayUntil(() => la.m_nla != null);

		// With logdays 3, days 1 and 2 show ylq, only day 3 shows yilingqu, and days 3 to 7 keep
		// shuliang. Day 2, for example, has ylq on and the other two off.
		for (int i = 1; i <= 7; i++)
		{
			Assert.Equal(i < 3, On(la, i, "ylq"));
			Assert.Equal(i == 3, On(la, i, "yilingqu"));
			Assert.Equal(i >= 3, On(la, i, "shuliang"));
		}
		AssertQueren(la, "coin3", "300");

		// The click opens queren, and disabling the panel must both hide queren again and clear
		// m_nla.
		click.SendMessage("OnClick");
		Assert.True(queren.activeSelf);
		la.gameObject.SetActive(false);
		Assert.False(queren.activeSelf);
		Assert.Null(la.m_nla);
	}

	[Fact]
	public void LogonDaysZeroHighlightsDayOneAndEightClaimsAll()
	{
		logonaward la = LogonPanel();
		server.Send(new NotifyLogonAwards { logdays = 0 });
		PlayUntil(() => la.m_nla != null);
		for (int i = 1; i <= 7; i++)
		{
			Assert.False(On(la, i, "ylq"));
			Assert.Equal(i == 1, On(la, i, "yilingqu"));
			Assert.True(On(la, i, "shuliang"));
		}
		AssertQueren(la, "coin1", "100");

		// A count past seven marks all seven days ylq with yilingqu and shuliang off, while the
		// confirm box still reads coin1 and 100.
		server.Send(new NotifyLogonAwards { logdays = 8 });
		PlayUntil(() => la.m_nla.logdays == 8);
		for (int i = 1; i <= 7; i++)
			Assert.True(On(la, i, "ylq") && !On(la, i, "yilingqu") && !On(la, i, "shuliang"));
		AssertQueren(la, "coin1", "100");
	}

	static GuanHuaiDeLWYAward Award(int type, int num, int id = 0, Acc acc = null) => new GuanHuaiDeLWYAward { award_type = type, num = num, id = id, acc = acc };

	static Acc Part() => new Acc { id = 103, property = { [100] = 2 } };

	[Fact]
	public void ItemsGridShowsEachAwardTypeAndRebuildsOnEnable()
	{
		Node("UI Root/itemsPanel", typeof(UIPanel));
		GameStart gs = StartGame();
		gs.atalas_4wdngui = Node("ngui", typeof(UIAtlas)).GetComponent<UIAtlas>();
		UIAtlas parts = Prefab("Atlas/CarPart3").AddComponent<UIAtlas>();
		UIAtlas chips = Prefab("Atlas/CarPart12").AddComponent<UIAtlas>();
		GameObject row = Prefab("row");
		for (int j = 0; j < 3; j++)
		{
			Node(row, j + "/itemimg", typeof(UISprite));
			Node(row, j + "/suipian", typeof(UILabel));
			Node(row, j + "/number", typeof(UILabel));
			Node(row, j + "/lvda", typeof(UISprite));
		}
		GameObject grid = Node("UI Root/itemsPanel/grid", typeof(UIGrid));
		grid.SetActive(false);
		grid.AddComponent<BuildShowItemsGrid>().itemsPrefab = row;
		BuildShowItemsGrid.dataList.AddRange(new[] { Award(1, 100), Award(7, 5), Award(2, 1, 0, Part()), Award(8, 3, 401) });

		grid.SetActive(true);

		// With three slots per row, four awards make two rows. The second row is named 3, after
		// the index of its first award, and its slots 1 and 2 stay hidden.
		Assert.Equal(2, grid.transform.childCount);
		Assert.True(grid.GetComponent<UIGrid>().repositionNow);
		Assert.False(grid.transform.Find("3/1").gameObject.activeSelf || grid.transform.Find("3/2").gameObject.activeSelf);
		void Slot(string path, UIAtlas atlas, string sprite, string number, string lvda)
		{
			Transform s = grid.transform.Find(path);
			Assert.Same(atlas, s.Find("itemimg").GetComponent<UISprite>().atlas);
			Assert.Equal(sprite, s.Find("itemimg").GetComponent<UISprite>().spriteName);
			Assert.Equal(number, s.Find("number").GetComponent<UILabel>().text);
			Assert.Equal(lvda, s.Find("lvda").GetComponent<UISprite>().spriteName);
		}
		// Types 1 and 7 use sprites from gs.atalas_4wdngui with the count as text. Type 2 uses the
		// CarPart3 atlas with the part's name and lvda lan da, and type 8 uses CarPart12 with a
		// chip label.
		Slot("0/0", gs.atalas_4wdngui, "金币", "100", "");
		Slot("0/1", gs.atalas_4wdngui, "宝石", "5", "");
		Slot("0/2", parts, "icon_wheel", "Slick wheel", "lan da");
		Slot("3/0", chips, "chip_speed", "Speed chip x3", "");
		Assert.False(grid.transform.Find("0/0/suipian").gameObject.activeSelf);

		BuildShowItemsGrid.dataList.Clear();
		BuildShowItemsGrid.dataList.Add(Award(9, 2, 303));
		// Disabling and re-enabling rebuilds from the new list, leaving one row in which type 9
		// with id 303 shows a blueprint label and a visible suipian.
		grid.SetActive(false);
		grid.SetActive(true);
		Assert.Equal(1, grid.transform.childCount);
		Slot("0/0", parts, "icon_wheel", "Slick wheel blueprint x2", "lv da");
		Assert.Equal("Wheel mould", grid.transform.Find("0/0/suipian").GetComponent<UILabel>().text);
		Assert.True(grid.transform.Find("0/0/suipian").gameObject.activeSelf);
	}

	[Fact]
	public void SaveAwardsCreditsGameUser()
	{
		GameUser user = GameUser.Instance;
		user.m_br.id = 7;
		// Slot 4 is already taken, so the test expects the new part in slot 5 and accslot[0] to
		// fall from 10 to 9.
		user.m_vehicles.accs[4] = new Acc();
		user.m_vehicles.accslot[0] = 10;
		Acc part = Part();

		BuildShowItemsGrid.saveGuanHuaiDeLWYAward(new List<GuanHuaiDeLWYAward> { Award(1, 100), Award(7, 5), Award(2, 1, 0, part), Award(9, 2, 303), Award(8, 3, 401) });

		Assert.Equal(100, user.money);
		Assert.Equal(5, user.gem);
		Assert.Same(part, user.m_vehicles.accs[5]);
		Assert.Equal(1, PlayerPrefs.GetInt("57"));
		Assert.Equal(9, user.m_vehicles.accslot[0]);
		Assert.Equal(2, user.m_designs[303]);
		Assert.Equal(3, user.m_chips[401]);
	}
}
