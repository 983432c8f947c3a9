// The example does Unity's part and no more: it builds the objects the scripts look up (scenes are
// not written), starts the game-server stand-in on 127.0.0.1, plays frames and delivers the clicks
// that NGUI would, and prints what happens: a login, then a chat message and the server's reply.
using System;
using System.Threading;
using GameServer;
using gnet;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Walks the '/'-separated path under parent, reusing a child of that name or creating it, and
	/// returns the last node. For example, "a/b" on an empty parent creates a, then b under a.
	/// Later paths share nodes that already exist, so the chat paths below all land under one
	/// "liaotianPanel".
	/// </summary>
	static GameObject Node(GameObject parent, string path)
	{
		Transform t = parent.transform;
		foreach (string name in path.Split('/'))
		{
			Transform child = t.Find(name);
			if (child == null)
			{
				child = new GameObject(name).transform;
				child.parent = t;
			}
			t = child;
		}
		return t.gameObject;
	}

	/// <summary>
	/// Plays frames with 5 ms pauses until done holds or 500 frames pass. It returns quietly on
	/// timeout, so the exit code at the end decides success.
	/// </summary>
	static void PlayUntil(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
		{
			Engine.Frame();
			Thread.Sleep(5);
		}
	}

	static int Main()
	{
		GameServerStandIn server = new GameServerStandIn(GameServerStandIn.PortSetting());
		server.Start();
		MainStart.port = server.Port;

		// The login panel and the chat panel under the UI root.
		GameObject root = new GameObject("UI Root");
		Node(root, "loginPanel").AddComponent<UIPanel>();
		UILabel account = Node(root, "loginPanel/input/idinput/account/Label").AddComponent<UILabel>();
		UIInput password = Node(root, "loginPanel/input/pwdinput/pwd").AddComponent<UIInput>();
		GameObject loginButton = Node(root, "loginPanel/login");
		loginButton.AddComponent<LoginEvents>();

		GameObject chat = Node(root, "liaotianPanel");
		chat.AddComponent<UIPanel>();
		Node(root, "liaotianPanel/kuangti/input/info").AddComponent<UIInput>();
		UILabel typed = Node(root, "liaotianPanel/kuangti/input/info/Label").AddComponent<UILabel>();
		Node(root, "liaotianPanel/kuangti/jsq").AddComponent<UILabel>();
		GameObject row = new GameObject("chatRow");
		Resources.Register("chatRow", row);
		row.AddComponent<UILabel>();
		Node(row, "wanjiaming").AddComponent<UILabel>();
		Node(row, "info/xinxi").AddComponent<liaotianinfoclick>();
		GameObject grid = Node(root, "liaotianPanel/kuangti/mailsv/mailgrid");
		grid.AddComponent<UIGrid>();
		grid.AddComponent<liaotiangetchatevent>().liaotianPrefeb = row;
		liaotianEvent chatEvents = Node(root, "liaotianPanel/send").AddComponent<liaotianEvent>();

		// Added after the panels exist, so GameStart's lookup by field name can find loginPanel
		// and liaotianPanel under the root.
		root.AddComponent<GameStart>();
		root.AddComponent<MainStart>();
		Engine.Frame();

		Console.WriteLine("== Login: the player types \" alice \" and \"pw1\" and clicks Login");
		// The spaces are deliberate. The exit check expects the server to receive "alice", so the
		// login path must trim them.
		account.text = " alice ";
		password.value = "pw1";
		loginButton.SendMessage("OnClick");
		RequestLogin login = server.WaitFor<RequestLogin>();
		Console.WriteLine("server stand-in received the login of \"" + login.username + "\" with password \"" + login.password + "\", version " + login.version);

		Console.WriteLine("== Chat: the player opens the chat, types \"hello\" and clicks Send");
		chatEvents.OnClickopen();
		typed.text = "hello";
		chatEvents.OnClicksend();
		RequestAddChat sent = server.WaitFor<RequestAddChat>();
		Console.WriteLine("server stand-in received the chat text \"" + sent.chat_text + "\"");

		ReturnGetChat reply = new ReturnGetChat();
		reply.index = 2;
		reply.chats.Add(new ChatInfos { nick = "alice", text = "hello" });
		reply.chats.Add(new ChatInfos { nick = "bob", text = "hi alice" });
		server.Send(reply);
		// Two messages are shown one a second.
		PlayUntil(() => grid.transform.childCount == 2);
		foreach (Transform shown in grid.transform)
		{
			Console.WriteLine("chat row: " + shown.Find("wanjiaming").GetComponent<UILabel>().text + ": " + shown.GetComponent<UILabel>().text);
		}

		MainStart.manager.Close();
		server.Stop();
		// Exit code 0 only when both chat rows were shown, the trimmed name arrived and the chat
		// text matches.
		return grid.transform.childCount == 2 && login.username == "alice" && sent.chat_text == "hello" ? 0 : 1;
	}
}
