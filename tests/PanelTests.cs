/*
 * Covers small UI behaviours that each sit on one button or panel. They include back navigation,
 * show and hide toggles, URL opening, panel init messages, grid reset, property-driven visibility
 * and values, platform play buttons, toggled tweens, ladder row expansion, quantity and notice
 * buttons, audio muting and the shop accessory page. Most tests build only the nodes a script
 * looks up. They then send the message it handles or rerun OnEnable through Reenable, and read
 * active flags, labels or UIPlayTween.lastPlayed. StartGame is called only where a script reaches
 * panels through GameStart.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Receiver for PanelInitialize: each handler appends its message name and the sender's transform
/// name to got, so the call order can be read back.
/// </summary>
public class PanelRoot : MonoBehaviour
{
	public string got = "";
	void shopStart(Transform t) { got += "Start:" + t.name; }
	void shopOnEnable(Transform t) { got += "OnEnable:" + t.name; }
}

public class PanelTests : GameTest
{
	/// <summary>
	/// Switching enabled off and on runs OnDisable and then OnEnable, which reruns a script's
	/// enable-time work without rebuilding it.
	/// </summary>
	static void Reenable(Behaviour b) { b.enabled = false; b.enabled = true; }

	[Fact]
	public void BackShowsTheViewUnderTheTop()
	{
		UIPanel a = Add<UIPanel>("UI Root/A"), b = Add<UIPanel>("UI Root/B");
		StartGame().views = new[] { a, b };
		// Transmit stacks views: after login and then sign-up only B is shown, and Back pops to A.
		GameStart.Transmit(ViewIndex.LOGINVIEW);
		GameStart.Transmit(ViewIndex.SIGNUPVIEW);
		Assert.False(a.gameObject.activeSelf);

		Node("UI Root/B/back", typeof(Back)).SendMessage("OnClick");

		Assert.True(a.gameObject.activeSelf);
		Assert.False(b.gameObject.activeSelf);
	}

	[Fact]
	public void GZBackHidesParentAndGuiZheClickShowsIt()
	{
		GameObject box = Node("UI Root/box");
		// GZBack hides its own parent; GuiZheClick shows whatever guiZhe points at.
		Node("UI Root/box/close", typeof(GZBack)).SendMessage("OnClick");
		Assert.False(box.activeSelf);
		GuiZheClick g = Add<GuiZheClick>("UI Root/open");
		g.guiZhe = box.transform;
		g.SendMessage("OnClick");
		Assert.True(box.activeSelf);
	}

	[Fact]
	public void OnClickActiveSetsTargetsAndPlaysTweens()
	{
		OnClickActive c = Add<OnClickActive>("UI Root/btn");
		GameObject x = Node("UI Root/x", typeof(UIPlayTween)), y = Node("UI Root/y");
		c.activeGOs = new[] { x, y };
		// With active false, every listed target is hidden and its tween plays forward. Setting
		// activeGO and active true then shows both the single target and the listed ones.
		c.SendMessage("OnClick");
		Assert.False(x.activeSelf || y.activeSelf);
		Assert.Equal(true, x.GetComponent<UIPlayTween>().lastPlayed);
		x.GetComponent<UIPlayTween>().lastPlayed = null;

		c.activeGO = x;
		c.activeGOs = new[] { y };
		c.active = true;
		c.SendMessage("OnClick");
		Assert.True(x.activeSelf && y.activeSelf);
		Assert.Equal(true, x.GetComponent<UIPlayTween>().lastPlayed);
	}

	[Fact]
	public void OpenURLOpensUrlOrSystemProperty()
	{
		OpenURL o = Add<OpenURL>("UI Root/url");
		o.url = "https://example.com/news";
		Assert.Contains("OpenURL: https://example.com/news", Output(() => o.SendMessage("OnClick")));
		// With useSystemPreperty, url holds a system property id, here 1, and the opened address
		// is that property's value.
		o.type = OpenURL.Type.useSystemPreperty;
		o.url = "1";
		Assert.Contains("OpenURL: https://forum.example.com/", Output(() => o.SendMessage("OnClick")));
	}

	[Fact]
	public void PanelInitializeTellsRootOrLogsError()
	{
		PanelRoot root = Add<PanelRoot>("root");
		PanelInitialize p = Add<PanelInitialize>("UI Root/shop");
		p.root = root.gameObject;
		// Enabling sends shopOnEnable and, a frame later, shopStart, each with the panel's
		// transform. The expected string is OnEnable:shop followed by Start:shop. A root without
		// those methods makes Unity log the no-receiver error.
		Reenable(p);
		Engine.Frame();
		Assert.Equal("OnEnable:shopStart:shop", root.got);

		p.root = Node("empty");
		Assert.Contains("Error: SendMessage shopOnEnable has no receiver", Output(() => Reenable(p)));
	}

	[Fact]
	public void ResetGridRepositionsOnlyAGrid()
	{
		// ResetGrid asks a UIGrid on its object to reposition, and on an object without one it
		// logs no error.
		Assert.True(Node("UI Root/grid", typeof(UIGrid), typeof(ResetGrid)).GetComponent<UIGrid>().repositionNow);
		Assert.DoesNotContain("Error", Output(() => Node("UI Root/plain", typeof(ResetGrid))));
	}

	[Fact]
	public void SystemPropertyScriptsHideAndShowValues()
	{
		SPControlActive off = Add<SPControlActive>("UI Root/off"), on = Add<SPControlActive>("UI Root/on");
		// Property 2 hides its object and property 3 leaves it shown. SPShowValueTools keeps its
		// label unchanged until the game is started, then writes property 1's value.
		off.id = 2;
		on.id = 3;
		Reenable(off);
		Reenable(on);
		Assert.False(off.gameObject.activeSelf);
		Assert.True(on.gameObject.activeSelf);

		UILabel label = Add<UILabel>("UI Root/value");
		label.text = "-";
		SPShowValueTools sp = Add<SPShowValueTools>("UI Root/value");
		sp.id = 1;
		Reenable(sp);
		Assert.Equal("-", label.text);
		Add<UIPanel>("UI Root/CDMPanel");
		StartGame();
		Reenable(sp);
		Assert.Equal("https://forum.example.com/", label.text);
	}

	[Fact]
	public void ShowPlayShowsOnlyEng()
	{
		ShowPlay s = Add<ShowPlay>("UI Root/play");
		GameObject eng = Node("UI Root/eng");
		eng.SetActive(false);
		s.eng = eng;
		s.ios = Node("UI Root/ios");
		s.android = Node("UI Root/android");
		s.iosHK = Node("UI Root/iosHK");
		// Only eng is shown; the ios, android and iosHK objects are hidden.
		Reenable(s);
		Assert.True(eng.activeSelf);
		Assert.False(s.ios.activeSelf || s.android.activeSelf || s.iosHK.activeSelf);
	}

	[Fact]
	public void ToggleLockPlaysOpenOrMove()
	{
		UIToggle toggle = Add<UIToggle>("UI Root/lock");
		ToggleLock t = Add<ToggleLock>("UI Root/lock");
		t.open = Add<UIPlayTween>("UI Root/open");
		t.move = Add<UIPlayTween>("UI Root/move");
		// With haveOpen false, switching the toggle on plays open and leaves it disabled, and
		// switching it off enables move and plays it.
		t.haveOpen = false;
		toggle.value = true;
		t.SendMessage("ToggleValueChange");
		Assert.False(t.open.enabled);
		Assert.Equal(true, t.open.lastPlayed);
		toggle.value = false;
		t.SendMessage("ToggleValueChange");
		Assert.True(t.move.enabled);
		Assert.Equal(true, t.move.lastPlayed);
	}

	[Fact]
	public void TiantiRowsExpandCollapseAndResetOnDrag()
	{
		GameObject r1 = Node("UI Root/list/r1", typeof(UIPlayTween), typeof(tiantiItemClick));
		GameObject r2 = Node("UI Root/list/r2", typeof(UIPlayTween), typeof(tiantiItemClick));
		UIPlayTween t1 = r1.GetComponent<UIPlayTween>(), t2 = r2.GetComponent<UIPlayTween>();
		// Clicking a row plays its tween forward and the other rows' tweens back, and a second
		// click collapses it. Dragging any row collapses every row, after which one click expands
		// again.
		r1.SendMessage("OnClick");
		Assert.Equal(true, t1.lastPlayed);
		Assert.Equal(false, t2.lastPlayed);
		r1.SendMessage("OnClick");
		Assert.Equal(false, t1.lastPlayed);
		r1.SendMessage("OnClick");
		t2.lastPlayed = null;
		r2.SendMessage("OnDrag", new Vector2());
		Assert.Equal(false, t1.lastPlayed);
		Assert.Equal(false, t2.lastPlayed);
		r1.SendMessage("OnClick");
		Assert.Equal(true, t1.lastPlayed);
	}

	[Fact]
	public void ButtonsActOnGameStartPanels()
	{
		UILabel qty = Add<UILabel>("UI Root/scdetailPanel/ietm/shuliang");
		qty.text = "3";
		Add<UIPanel>("UI Root/scdetailPanel");
		UILabel mail = Add<UILabel>("UI Root/youjianxiangxiPanel/windows/sv/Grid/youjianneirong");
		Add<UIPanel>("UI Root/youjianxiangxiPanel").gameObject.SetActive(false);
		GameObject queren = Node("UI Root/logonawardPanel/center/queren");
		queren.SetActive(false);
		Add<UIPanel>("UI Root/logonawardPanel");
		StartGame();

		GameObject minus = Node("UI Root/scdetailPanel/minus", typeof(jian));
		// jian lowers the quantity by one; at 1 it stays at 1.
		minus.SendMessage("OnClick");
		Assert.Equal("2", qty.text);
		qty.text = "1";
		minus.SendMessage("OnClick");
		Assert.Equal("1", qty.text);

		// The notice click opens the mail detail panel showing the notice text, and logonClick
		// shows the confirm button.
		Node("UI Root/gonggao", typeof(gonggaoItemClickEvent)).SendMessage("OnClick");
		Assert.True(GameStart.youjianxiangxiPanel.gameObject.activeSelf);
		Assert.Equal("The league season starts on Monday. Good luck on the track!", mail.text);

		Node("UI Root/logon", typeof(logonClick)).SendMessage("OnClick");
		Assert.True(queren.activeSelf);
	}

	[Fact]
	public void AudioControllerPlaysOrMutesGroups()
	{
		Add<UIPanel>("UI Root/optionPanel");
		StartGame();
		// bgm keeps the default group and sfx is in group fx. Sound 0 mutes only the default
		// group, fx 0 also mutes the fx group, and on its first frame the controller plays its own
		// source.
		AudioSource bgm = Node("bgm", typeof(AudioSource), typeof(music)).GetComponent<AudioSource>();
		music fx = Node("sfx", typeof(AudioSource), typeof(music)).GetComponent<music>();
		fx.group = "fx";
		AudioController a = Add<AudioController>("UI Root/audio");
		a.source = Add<AudioSource>("UI Root/audio");
		Engine.Frame();
		Assert.True(a.source.isPlaying);

		PlayerPrefs.SetInt("sound", 0);
		Reenable(a);
		Assert.True(bgm.mute);
		Assert.False(fx.source.mute);
		PlayerPrefs.SetInt("fx", 0);
		Reenable(a);
		Assert.True(fx.source.mute);
	}

	[Fact]
	public void PeijianClickShowsAccessoryPageAndRelaysItsList()
	{
		GameObject shop = Node("UI Root/shangchengPanel", typeof(UIPanel), typeof(shangchengInit));
		GameObject[] pages = { Node(shop, "niudanpanel"), Node(shop, "apshangdian"), Node(shop, "center4wd") };
		GameObject page = Node(shop, "centerpeijian");
		Node(shop, "centerpeijian/sv/Grid/a");
		Transform row2 = Node(shop, "centerpeijian/sv/Grid/b").transform;
		Node(shop, "centerpeijian/sv/Grid", typeof(UIGrid));
		page.SetActive(false);
		StartGame();

		// The other three shop pages are hidden and centerpeijian is shown. The grid repositions a
		// frame later, which puts the second row at y = -100.
		string log = Output(() => Node("UI Root/peijian", typeof(peijianclick)).SendMessage("OnClick"));
		Engine.Frame();

		Assert.DoesNotContain("Error", log);
		Assert.All(pages, p => Assert.False(p.activeSelf));
		Assert.True(page.activeSelf);
		Assert.Equal(-100f, row2.localPosition.y);
	}
}
