/*
 * Checks the login flow against the server: the plain, Thai and Facebook login buttons, sign-up
 * navigation, third-party binding and log-out. Scene registers the login, sign-up and binding
 * panels as GameStart views in that order and points MainStart at an error dialog; tests read that
 * dialog's label for refusals. Each test clicks through SendMessage and then waits for the request
 * the server should receive. PlayerPrefs, FB.IsLoggedIn and the saved third-party account are
 * static, so they carry over between clicks within a test.
 */
using Facebook;
using gnet;
using UnityEngine;
using Xunit;

public class LoginTests : GameTest
{
	/// <summary>
	/// Filled by Scene; tests that build their own minimal scene leave them unset.
	/// </summary>
	GameObject login, signup, binding;
	UILabel error;
	UIInput id, pw;

	// Login, sign-up and binding views (FBSign on the binding one) and the error dialog.
	void Scene()
	{
		login = Node("UI Root/loginPanel", typeof(UIPanel));
		signup = Node("UI Root/signupPanel", typeof(UIPanel));
		binding = Node("UI Root/bindingPanel", typeof(UIPanel), typeof(FBSign));
		id = Add<UIInput>("UI Root/bindingPanel/bandinginput/idinput");
		pw = Add<UIInput>("UI Root/bindingPanel/bandinginput/pwdinput");
		error = Add<UILabel>("UI Root/errorDialog/text");
		GameObject dialog = error.transform.parent.gameObject;
		dialog.SetActive(false);
		signup.SetActive(false);
		binding.SetActive(false);
		// bandinginput starts hidden, so a later HK_ExistUser call can be seen to reveal it.
		binding.transform.Find("bandinginput").gameObject.SetActive(false);
		// The views array is indexed by ViewIndex, so login must come first, sign-up second and
		// binding third for the Transmit calls below to show the right panel.
		StartGame().views = new[] { login.GetComponent<UIPanel>(), signup.GetComponent<UIPanel>(), binding.GetComponent<UIPanel>() };
		Node("UI Root").GetComponent<MainStart>().errorDialog = dialog;
	}

	[Fact]
	public void LoginClickSendsTrimmedAccountPasswordAndVersion()
	{
		// The spaces around the account check that the username is trimmed; the password is sent
		// exactly as typed.
		Add<UILabel>("UI Root/loginPanel/input/idinput/account/Label").text = " alice ";
		Add<UIInput>("UI Root/loginPanel/input/pwdinput/pwd").value = "pw1";
		Add<UIPanel>("UI Root/loginPanel");
		GameObject button = Node("UI Root/loginPanel/login", typeof(LoginEvents));
		StartGame();

		button.SendMessage("OnClick");

		RequestLogin req = server.WaitFor<RequestLogin>();
		Assert.Equal("alice", req.username);
		Assert.Equal("pw1", req.password);
		Assert.Equal(GameStart.version, req.version);
	}

	[Fact]
	public void TaiLoginRefusesBlankThenSavesAndSendsBase64()
	{
		UILabel acc = Add<UILabel>("UI Root/loginPanel_tai/input/idinput/account/Label");
		UIInput pwd = Add<UIInput>("UI Root/loginPanel_tai/input/pwdinput/pwd");
		Add<UIPanel>("UI Root/loginPanel_tai");
		GameObject button = Node("UI Root/loginPanel_tai/login", typeof(TaiLoginEvents));
		Scene();
		// A space-only account raises the empty-field error, saves nothing and sends nothing. The
		// Single check at the end confirms that only the second click produced a request.
		acc.text = " ";
		pwd.value = "pw1";
		button.SendMessage("OnClick");
		Assert.Equal("Account and password must not be empty.", error.text);
		Assert.Equal("", PlayerPrefs.GetString("account"));

		acc.text = "alice";
		button.SendMessage("OnClick");

		RequestThaiLogin req = server.WaitFor<RequestThaiLogin>();
		// Username and password are sent Base64-encoded, while PlayerPrefs keeps the plain values.
		Assert.Equal("YWxpY2U= cHcx " + GameStart.version, req.username + " " + req.password + " " + req.version);
		Assert.Equal("alice pw1", PlayerPrefs.GetString("account") + " " + PlayerPrefs.GetString("password"));
		Assert.Single(server.Received);
	}

	[Fact]
	public void SignupClickSwapsLoginViewForSignupView()
	{
		GameObject button = Node("UI Root/loginPanel/signup", typeof(SignupEvents));
		Scene();
		button.SendMessage("OnClick");
		Assert.True(signup.activeSelf);
		Assert.False(login.activeSelf);
	}

	[Fact]
	public void FacebookClickSignsInToBindThenLogsInOrReconnects()
	{
		// These environment variables provide the user id and token that the sign-in returns.
		System.Environment.SetEnvironmentVariable("FB_STANDIN_USER_ID", "100001");
		System.Environment.SetEnvironmentVariable("FB_STANDIN_TOKEN", "standin-token");
		GameObject button = Node("UI Root/loginPanel/fb", typeof(FBSignupEvents));
		Scene();
		// The first click signs in, saves the id and token with login type FaceBook, and swaps
		// login for binding without sending anything. A second click while signed in sends
		// RequestLogin with the id and token. After signing out, a click signs in again and
		// reopens binding without a new request.
		button.SendMessage("OnClick");
		Assert.True(FBSignupEvents.FB_Login && FB.IsLoggedIn && binding.activeSelf && !login.activeSelf);
		Assert.Equal("100001 standin-token FaceBook", Utils.GetFBAccount() + " " + Utils.GetFBToken() + " " + Utils.GetLoginType());

		button.SendMessage("OnClick");
		RequestLogin req = server.WaitFor<RequestLogin>();
		Assert.Equal("100001 standin-token", req.username + " " + req.password);

		FB.IsLoggedIn = false;
		binding.SetActive(false);
		button.SendMessage("OnClick");
		Assert.True(FB.IsLoggedIn && binding.activeSelf);
		Assert.Single(server.Received);
	}

	[Fact]
	public void FacebookClickWithTheSignInRefusedSavesSendsAndOpensNothing()
	{
		// With no user id, sign-in is refused: nothing is saved and login stays shown. The sleep
		// gives any stray request time to arrive before the test asserts that none did.
		System.Environment.SetEnvironmentVariable("FB_STANDIN_USER_ID", null);
		System.Environment.SetEnvironmentVariable("FB_STANDIN_TOKEN", "standin-token");
		GameObject button = Node("UI Root/loginPanel/fb", typeof(FBSignupEvents));
		Scene();
		button.SendMessage("OnClick");
		Assert.False(FB.IsLoggedIn || binding.activeSelf || !login.activeSelf);
		Assert.Equal("", Utils.GetFBAccount() + Utils.GetLoginType());
		System.Threading.Thread.Sleep(100);
		Assert.Empty(server.Received);
	}

	[Fact]
	public void BindingNewOrExistingAccountRefusesBlankFields()
	{
		Scene();
		// NewUser sends binding type 1 with an empty account and password. HK_ExistUser only
		// reveals the inputs, and HK_ExistUserBinding refuses a space-only password before sending
		// binding type 2 with the typed account.
		GameStart.Transmit(ViewIndex.BINDINGVIEW);
		Utils.SaveFBAccount("100001", "tok");
		FBSign sign = binding.GetComponent<FBSign>();
		sign.NewUser();
		RequestThirdPartyBinding req = server.WaitFor<RequestThirdPartyBinding>();
		Assert.Equal("100001 tok 1 1  ", $"{req.thirdpartyid} {req.token} {req.thirdpartytype} {req.bindingtype} {req.account} {req.password}");

		sign.HK_ExistUser();
		Assert.True(binding.transform.Find("bandinginput").gameObject.activeSelf);
		id.value = "bob";
		pw.value = " ";
		sign.HK_ExistUserBinding();
		Assert.Equal("Please enter your account and password.", error.text);

		pw.value = "pw2";
		sign.HK_ExistUserBinding();
		req = server.WaitFor<RequestThirdPartyBinding>();
		Assert.Equal("100001 tok 1 2 bob pw2", $"{req.thirdpartyid} {req.token} {req.thirdpartytype} {req.bindingtype} {req.account} {req.password}");
		Assert.Equal(2, server.Received.Count);
	}

	[Fact]
	public void LogOutClearsRankClosesSessionAndShowsLoginThenThaiLoginReconnects()
	{
		UILabel acc = Add<UILabel>("UI Root/loginPanel_tai/input/idinput/account/Label");
		UIInput pwd = Add<UIInput>("UI Root/loginPanel_tai/input/pwdinput/pwd");
		GameObject tai = Node("UI Root/loginPanel_tai/login", typeof(TaiLoginEvents));
		Add<UIPanel>("UI Root/loginPanel_tai");
		// Log-out clears the cached rank, disconnects MainStart.manager and returns to the login
		// view with the binding and option panels hidden. A following Thai login must reconnect to
		// reach the server.
		GameObject button = Node("UI Root/optionPanel/logout", typeof(ButtonEvents));
		Add<UIPanel>("UI Root/optionPanel");
		Scene();
		GameStart.Transmit(ViewIndex.BINDINGVIEW);
		ReturnRankResult.rr = new ReturnRankResult();

		button.SendMessage("OnClick");

		Assert.Null(ReturnRankResult.rr);
		Assert.False(MainStart.manager.Connected);
		Assert.True(login.activeSelf && !binding.activeSelf && !GameStart.optionPanel.gameObject.activeSelf);

		acc.text = "somchai";
		pwd.value = "p@ss 2";
		tai.SendMessage("OnClick");
		RequestThaiLogin req = server.WaitFor<RequestThaiLogin>();
		// The space and @ in the password go through the same encoding as plain letters.
		Assert.Equal("c29tY2hhaQ== cEBzcyAy", req.username + " " + req.password);
	}
}
