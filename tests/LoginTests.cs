using gnet;
using UnityEngine;
using Xunit;

public class LoginTests : GameTest
{
	[Fact]
	public void LoginClickSendsTrimmedAccountPasswordAndVersion()
	{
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
}
