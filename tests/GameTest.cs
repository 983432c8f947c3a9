using System;
using System.IO;
using System.Reflection;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The shared scene helper: every test starts from an empty engine with the game's static state
/// back at its start values and a server stand-in on loopback; it builds the objects it needs with
/// Node, then StartGame adds GameStart and MainStart under "UI Root" as the scene would.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly GameServerStandIn server = new GameServerStandIn(0);

	protected GameTest()
	{
		Engine.Reset();
		foreach (Type t in typeof(GameStart).Assembly.GetTypes())
		{
			if (t.Namespace == null || t.Namespace == "Facebook" || t.Namespace == "AssemblyCSharp")
				ResetStatics(t);
		}
		ResetStatics(typeof(Singleton<GameUser>));
		ResetStatics(typeof(Singleton<Facebook.FBManager>));
		server.Start();
		MainStart.port = server.Port;
	}

	static readonly System.Collections.Generic.Dictionary<FieldInfo, object> start = new System.Collections.Generic.Dictionary<FieldInfo, object>();

	/// <summary>Puts t's static fields back to the values they had when the first test began (emptied, for lists and dictionaries).</summary>
	static void ResetStatics(Type t)
	{
		if (t.Name.Contains('<') || t.ContainsGenericParameters || typeof(GNET.IO.Protocol).IsAssignableFrom(t)) return;
		foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			if (f.IsLiteral || f.IsInitOnly) continue;
			if (!start.TryGetValue(f, out object v)) start[f] = v = f.GetValue(null);
			if (v is System.Collections.IList list && !(v is Array)) list.Clear();
			if (v is System.Collections.IDictionary dict) dict.Clear();
			f.SetValue(null, v);
		}
	}

	public void Dispose()
	{
		MainStart.manager.Close();
		server.Stop();
	}

	/// <summary>The object at path ("root/child/..."), made where missing, with the components added.</summary>
	protected static GameObject Node(string path, params Type[] components)
	{
		string[] names = path.Split('/');
		GameObject go = GameObject.Find(names[0]) ?? new GameObject(names[0]);
		return Node(go, string.Join("/", names, 1, names.Length - 1), components);
	}

	protected static GameObject Node(GameObject parent, string path, params Type[] components)
	{
		Transform t = parent.transform;
		foreach (string name in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
		{
			Transform child = t.Find(name);
			if (child == null)
			{
				child = new GameObject(name).transform;
				child.parent = t;
			}
			t = child;
		}
		foreach (Type c in components) typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(c).Invoke(t.gameObject, null);
		return t.gameObject;
	}

	protected static T Add<T>(string path) where T : Component
	{
		return Node(path, typeof(T)).GetComponent<T>();
	}

	/// <summary>A prefab asset named name (registered with the engine before anything is added to it).</summary>
	protected static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		Resources.Register(name, go);
		return go;
	}

	/// <summary>Adds GameStart (which finds its panels under "UI Root") and MainStart, and starts them.</summary>
	protected static GameStart StartGame()
	{
		GameStart gs = Add<GameStart>("UI Root");
		Add<MainStart>("UI Root");
		Engine.Frame();
		return gs;
	}

	/// <summary>Plays frames until done holds (replies come in over loopback); fails after 5 s.</summary>
	protected static void PlayUntil(Func<bool> done)
	{
		DateTime end = DateTime.Now.AddSeconds(5);
		while (!done())
		{
			Assert.True(DateTime.Now < end, "timed out playing frames");
			Engine.Frame();
			Thread.Sleep(5);
		}
	}

	protected static void Frames(int n, float seconds = 0.02f)
	{
		for (int i = 0; i < n; i++) Engine.Frame(seconds);
	}

	/// <summary>What the console shows while action runs.</summary>
	protected static string Output(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try { action(); }
		finally { Console.SetOut(old); }
		return w.ToString();
	}
}
