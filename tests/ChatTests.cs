/*
 * Each test gets a fresh chat panel. It has a hidden row prefab with a label, nickname, button and
 * info tween, the input and countdown nodes under kuangti, and a mailgrid driven by
 * liaotiangetchatevent. Tests open and close polling through liaotianEvent, answer polls with
 * Reply, and step game time with Frames.
 */
using System.Linq;
using gnet;
using UnityEngine;
using Xunit;

public class ChatTests : GameTest
{
	const string K = "UI Root/liaotianPanel/kuangti/";
	liaotianEvent ev;
	Transform grid;

	public ChatTests()
	{
		GameObject row = Prefab("row");
		row.AddComponent<UILabel>();
		Node(row, "wanjiaming", typeof(UILabel));
		Node(row, "btn", typeof(liaotianclick));
		Node(row, "info", typeof(UIPlayTween));
		Node(row, "info/xinxi", typeof(liaotianinfoclick));
		row.SetActive(false);
		Add<UIPanel>("UI Root/displayPanel").gameObject.AddComponent<OnDisplayInit>();
		Add<UIPanel>("UI Root/liaotianPanel");
		ev = Add<liaotianEvent>("UI Root/liaotianPanel");
		Add<UIInput>(K + "input/info");
		Add<UILabel>(K + "input/info/Label");
		Add<UILabel>(K + "jsq");
		grid = Node(K + "mailsv/mailgrid", typeof(UIGrid), typeof(liaotiangetchatevent)).transform;
		grid.GetComponent<liaotiangetchatevent>().liaotianPrefeb = row;
		StartGame();
	}

	int Polls() => server.Received.Count(p => p is RequestGetChat);

	/// <summary>
	/// Each chat's nick is n plus its text, so row a has nickname na. Waiting on the static
	/// liaotianEvent.index ensures the reply was processed.
	/// </summary>
	void Reply(int index, params string[] texts)
	{
		ReturnGetChat r = new ReturnGetChat { index = index };
		foreach (string t in texts) r.chats.Add(new ChatInfos { nick = "n" + t, text = t });
		server.Send(r);
		PlayUntil(() => liaotianEvent.index == index);
	}

	void Type(string text)
	{
		Node(K + "input/info").GetComponent<UIInput>().value = text;
		Node(K + "input/info/Label").GetComponent<UILabel>().text = text;
	}

	string Rows() => string.Join(",", grid.Cast<Transform>().Select(t => t.GetComponent<UILabel>().text));

	/// <summary>
	/// Sending RequestRankResult and waiting for it acts as a barrier: once it arrives, every
	/// RequestGetChat sent before it has arrived too, so the count is current.
	/// </summary>
	int PollsNow()
	{
		MainStart.manager.SendProtocol(new RequestRankResult());
		server.WaitFor<RequestRankResult>();
		return server.Received.Count(p => p is RequestGetChat);
	}

	[Fact]
	public void OpenPollsEveryFiveSecondsCloseStopsReopenPollsAtOnce()
	{
		float t = Time.time;
		ev.OnClickopen();
		// Opening polls at once with index -1. After the reply, each poll carries the last index,
		// 42, every five seconds: one poll by 4.9 s, a second by 5.1 s, still two at 9.9 s, and a
		// third by 10.1 s.
		Assert.Equal(-1, server.WaitFor<RequestGetChat>().index);
		Reply(42);
		Frames(1, t + 4.9f - Time.time);
		Assert.Equal(1, PollsNow());
		Frames(1, 0.2f);
		Assert.Equal(42, server.WaitFor<RequestGetChat>().index);
		Frames(1, 4.8f);
		Assert.Equal(2, PollsNow());
		Frames(1, 0.2f);
		Assert.Equal(42, server.WaitFor<RequestGetChat>().index);
		// After close, twenty seconds pass with no poll, and reopening polls on the next frame,
		// still with 42.
		ev.OnClickclose();
		Frames(20, 1f);
		Assert.Equal(3, PollsNow());
		ev.OnClickopen();
		Frames(1);
		Assert.Equal(42, server.WaitFor<RequestGetChat>().index);
	}

	[Fact]
	public void SendChecksTextSendsRestartsPollingAndCountsDown()
	{
		UILabel jsq = Node(K + "jsq").GetComponent<UILabel>();
		jsq.gameObject.SetActive(false);
		ev.OnClickopen();
		server.WaitFor<RequestGetChat>();
		// Whitespace-only text and a 35-character message are both rejected, and the long one also
		// clears the input. A padded message is trimmed, sent and cleared.
		Type("  ");
		Assert.Contains("ShowError: Please enter a message.", Output(ev.OnClicksend));
		Type(new string('x', 35));
		Assert.Contains("ShowError: 输入内容超过指定长度", Output(ev.OnClicksend));
		Assert.Equal("|", Node(K + "input/info").GetComponent<UIInput>().value + "|" + Node(K + "input/info/Label").GetComponent<UILabel>().text);
		Type(" hi ");
		ev.OnClicksend();
		Assert.Equal("hi", server.WaitFor<RequestAddChat>().chat_text);
		Assert.Equal("|", Node(K + "input/info").GetComponent<UIInput>().value + "|" + Node(K + "input/info/Label").GetComponent<UILabel>().text);
		// Sending restarts polling on the next frame and starts a countdown on jsq from 10 down to
		// 1, one step per second, after which jsq is hidden.
		Frames(1);
		server.WaitFor<RequestGetChat>();
		string seen = jsq.text;
		for (int i = 0; i < 9; i++)
		{
			Assert.True(jsq.gameObject.activeSelf);
			Frames(1, 1f);
			seen += "," + jsq.text;
		}
		Assert.Equal("10,9,8,7,6,5,4,3,2,1", seen);
		Frames(1, 1f);
		Assert.False(jsq.gameObject.activeSelf);
	}

	[Fact]
	public void RepliesAddTenAtOnceOthersOneASecondKeepingTwentyRows()
	{
		// Split(' ') gives ten entries with an empty one between h and j, yet only the eight
		// before it become rows.
		Reply(5, "a b c d e f g h  j".Split(' '));
		Assert.Equal("a,b,c,d,e,f,g,h", Rows());
		Transform row = grid.GetChild(0);
		Assert.True(row.gameObject.activeSelf);
		Assert.Equal("na|na", row.Find("wanjiaming").GetComponent<UILabel>().text + "|" + row.Find("info/xinxi").GetComponent<liaotianinfoclick>().nickname);
		// A reply of three adds its first row at once and one more each second.
		Reply(6, "x", "y", "z");
		Assert.EndsWith("h,x", Rows());
		Frames(1, 1f);
		Assert.EndsWith("h,x,y", Rows());
		Frames(1, 1f);
		Assert.EndsWith("h,x,y,z", Rows());
		// Ten at once brings the total to 8 + 3 + 10 = 21 rows, so the oldest, a, is dropped to
		// keep twenty.
		Reply(7, "0 1 2 3 4 5 6 7 8 9".Split());
		Assert.Equal("b,c,d,e,f,g,h,x,y,z,0,1,2,3,4,5,6,7,8,9", Rows());
	}

	[Fact]
	public void InfoClickTweensRowsBackAndRequestsPeerByNickname()
	{
		Reply(1, "a b c d e f g h i j".Split());
		// Clicking the third row's info sends RequestViewPeer for nc, passes nc to the display
		// panel, and plays every row's tween back.
		grid.GetChild(2).Find("info/xinxi").SendMessage("OnClick");
		Assert.Equal("nc", server.WaitFor<RequestViewPeer>().nickname);
		Assert.Equal("nc", Node("UI Root/displayPanel").GetComponent<OnDisplayInit>().nickName);
		Assert.All(grid.GetComponentsInChildren<UIPlayTween>(), p => Assert.False(p.lastPlayed));
	}

	[Fact]
	public void RowClickTweensOthersBackAndItselfOnlyWhenOpen()
	{
		Reply(1, "a b c d e f g h i j".Split());
		Transform row = grid.GetChild(1);
		// A zero info scale marks the row closed: the click plays the nine other tweens back and
		// leaves its own unplayed. At full scale it plays its own back too.
		row.Find("info").localScale = Vector3.zero;
		row.Find("btn").SendMessage("OnClick");
		Assert.Equal(9, grid.GetComponentsInChildren<UIPlayTween>().Count(p => p.lastPlayed == false));
		Assert.Null(row.GetComponentInChildren<UIPlayTween>().lastPlayed);
		row.Find("info").localScale = Vector3.one;
		row.Find("btn").SendMessage("OnClick");
		Assert.False(row.GetComponentInChildren<UIPlayTween>().lastPlayed);
	}
}
