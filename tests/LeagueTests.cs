/*
 * Drives the league ranking panel through a built scene. Scene assembles the panel hierarchy, a
 * row prefab and the view, then starts the game. Reply pushes a ReturnRankResult through the
 * server and plays frames until ReturnRankResult.rr holds that phase. The tests then read labels
 * and sprites by path through L and S. They check how a phase fills the title, the rank rows and
 * the right-hand panel, how a phase of -1 shows the rules box, and how clicking a row's info
 * button collapses row tweens and requests a peer.
 */
using gnet;
using UnityEngine;
using Xunit;

public class LeagueTests : GameTest
{
	/// <summary>
	/// Path prefixes: P is the panel root, T the title block of the ranking list, R this week's
	/// record block and N the next-tier block inside R; the helpers join them with child names.
	/// </summary>
	const string P = "UI Root/liansaiPanel/", T = P + "paiminglist/title/", R = P + "benzhouzhanji/", N = R + "xiayiji/";
	static string L(string path) => Node(path).GetComponent<UILabel>().text;
	static string S(string path) => Node(path).GetComponent<UISprite>().spriteName;

	/// <summary>
	/// Every node LianSaiView and LSItem look up must exist before StartGame runs. The view is
	/// wired only through the fields set below, and the row prefab carries the labels, background
	/// sprite, info click, tween and LSItem that each filled row needs.
	/// </summary>
	LianSaiView Scene()
	{
		GameObject row = Prefab("LSItem");
		foreach (string n in "paiming wanjianichen shenglicishu defen info/wanjiaming".Split()) Node(row, n, typeof(UILabel));
		Node(row, "bg_color", typeof(UISprite));
		Node(row, "info/xinxi", typeof(infoClick));
		row.AddComponent<UIPlayTween>();
		row.AddComponent<LSItem>();
		foreach (string n in "wanjianichen defenjieduan jjd gold gem".Split()) Add<UILabel>(T + n);
		foreach (string n in "dangqianpaiming dangqiandefen duizhancishu shenglicishu".Split()) Add<UILabel>(R + n);
		foreach (string n in "Label xiayiji jjd gold gem".Split()) Add<UILabel>(N + n);
		Add<UISprite>(T + "jiangbei");
		Add<UISprite>(N + "xia_yi_ji_jiang_bei_icon");
		// The display panel's OnDisplayInit is where a row's info click leaves the clicked
		// nickname.
		Add<UIPanel>("UI Root/displayPanel").gameObject.AddComponent<OnDisplayInit>();
		Add<UIPanel>(P);
		LianSaiView v = Add<LianSaiView>(P);
		v.grid = Node(P + "paiminglist/sv/Grid", typeof(UIGrid), typeof(UIBetterGrid)).GetComponent<UIGrid>();
		v.guiZhe = Node(P + "guiZhe/back").transform.parent;
		v.prefab = row;
		Node("UI Root/kanban", typeof(KanBanClick));
		StartGame();
		return v;
	}

	/// <summary>
	/// Sends rank 1 with three players: player i has id 7i, name pi, 10-i wins and 300-i scores, so
	/// the rows show 9/299, 8/298 and 7/297. Waiting on the phase rather than on rr being non-null
	/// keeps a second Reply from returning on the previous reply's data.
	/// </summary>
	ReturnRankResult Reply(int phase)
	{
		ReturnRankResult r = new ReturnRankResult { phase = phase, rank = 1, scores = 250, challenges = 9, wins = 4 };
		for (int i = 1; i <= 3; i++) r.all.Add(new PhaseItemBean { id = i * 7, name = "p" + i, wins = 10 - i, scores = 300 - i });
		server.Send(r);
		PlayUntil(() => ReturnRankResult.rr != null && ReturnRankResult.rr.phase == phase);
		return r;
	}

	[Fact]
	public void KanBanClickFlagsAndRequestsRank()
	{
		Scene();
		Node("UI Root/kanban").SendMessage("OnClick");
		Assert.Equal(1, Utils.flushRankPos);
		server.WaitFor<RequestRankResult>();
	}

	[Fact]
	public void ReplyFillsTitleRowsAndRightPanel()
	{
		LianSaiView v = Scene();
		Reply(2);
		Assert.False(v.guiZhe.gameObject.activeSelf);
		Assert.True(v.guiZhe.Find("back").gameObject.activeSelf);
		Assert.Same(ReturnRankResult.rr, LianSaiView.data);
		// Phase 2 gives trophy zhousailv2 and the Gold tier with its 200-299 score band and
		// rewards, while the next-tier block shows phase 3 as Platinum with zhousailv3.
		Assert.Equal("zhousailv2", S(T + "jiangbei"));
		Assert.Equal("Gold|200-299|15|1500|15", string.Join("|", L(T + "wanjianichen"), L(T + "defenjieduan"), L(T + "jjd"), L(T + "gold"), L(T + "gem")));
		Transform grid = v.grid.transform;
		Assert.Equal(3, grid.childCount);
		for (int i = 0; i < 3; i++)
		{
			Transform row = grid.GetChild(i);
			Assert.Equal((i + 1) + ".|p" + (i + 1) + "|" + (9 - i) + "|" + (299 - i) + "|p" + (i + 1),
				string.Join("|", L(row, "paiming"), L(row, "wanjianichen"), L(row, "shenglicishu"), L(row, "defen"), L(row, "info/wanjiaming")));
			// Only the second row, index 1, gets the highlight colour; the other rows stay white.
			Assert.Equal(i == 1 ? (Color)new Color32(255, 195, 0, 255) : Color.white, row.Find("bg_color").GetComponent<UISprite>().color);
			infoClick ic = row.Find("info/xinxi").GetComponent<infoClick>();
			// Each row's info button holds map id 1, the player's id and the player's name.
			Assert.Equal((1, (i + 1) * 7, "p" + (i + 1)), (ic.mapid, ic.uid, ic.nickname));
			// Rows are stacked 100 units apart, so row i sits at y = -100·i.
			Assert.Equal(-100f * i, row.localPosition.y);
		}
		Assert.Equal("2|250|9|4|NextMatch|Platinum|20|2000|20|zhousailv3", string.Join("|", L(R + "dangqianpaiming"), L(R + "dangqiandefen"),
			L(R + "duizhancishu"), L(R + "shenglicishu"), L(N + "Label"), L(N + "xiayiji"), L(N + "jjd"), L(N + "gold"), L(N + "gem"), S(N + "xia_yi_ji_jiang_bei_icon")));
	}

	/// <summary>
	/// Reads a label under a row transform rather than by absolute path.
	/// </summary>
	static string L(Transform t, string path) => t.Find(path).GetComponent<UILabel>().text;

	[Fact]
	public void ChampionTierThenPhaseMinusOneKeepsLists()
	{
		LianSaiView v = Scene();
		// Phase 6 is the top tier: both next-tier labels read Champion and the next icon repeats
		// the current trophy.
		Reply(6);
		Assert.Equal("Champion|Champion|zhousailv6|zhousailv6", string.Join("|", L(N + "Label"), L(N + "xiayiji"), S(N + "xia_yi_ji_jiang_bei_icon"), S(T + "jiangbei")));
		// A phase -1 reply carries no player list, so the grid keeps its three rows. The rules box
		// is shown with its back child hidden, the rank label reads 2 and the title tier reads
		// Grand master.
		server.Send(new ReturnRankResult { phase = -1, rank = 5 });
		PlayUntil(() => ReturnRankResult.rr.phase == -1);
		Assert.True(v.guiZhe.gameObject.activeSelf);
		Assert.False(v.guiZhe.Find("back").gameObject.activeSelf);
		Assert.Equal(3, v.grid.transform.childCount);
		Assert.Equal("2|Grand master", L(R + "dangqianpaiming") + "|" + L(T + "wanjianichen"));
	}

	[Fact]
	public void InfoClickTweensRowsBackAndRequestsPeer()
	{
		LianSaiView v = Scene();
		Reply(2);
		infoClick ic = v.grid.transform.GetChild(0).Find("info/xinxi").GetComponent<infoClick>();
		// With uid 0, the click collapses every row tween (lastPlayed false), sends nothing and
		// leaves the display nickname null. With uid 7, it sends RequestViewPeer with the row's
		// map id and nickname and records that nickname on the display panel.
		ic.uid = 0;
		ic.SendMessage("OnClick");
		Assert.All(v.grid.GetComponentsInChildren<UIPlayTween>(), t => Assert.False(t.lastPlayed));
		Assert.Null(Node("UI Root/displayPanel").GetComponent<OnDisplayInit>().nickName);
		ic.uid = 7;
		ic.SendMessage("OnClick");
		RequestViewPeer p = server.WaitFor<RequestViewPeer>();
		Assert.Equal((7, (short)1, "p1"), (p.uid, p.map, p.nickname));
		Assert.Equal("p1", Node("UI Root/displayPanel").GetComponent<OnDisplayInit>().nickName);
	}
}
