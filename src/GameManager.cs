using gnet;

/// <summary>
/// The game's GNET manager (MainStart.manager). Every send reconnects to MainStart.host and
/// MainStart.port first while the session is closed (after a log-out); Login sends the login
/// request with the name and password that LoginHelper holds.
/// </summary>
public class GameManager : GNET.IO.Manager {
	public override void SendProtocol (GNET.IO.Protocol p) {
		if (!Connected) {
			Connect(MainStart.host, MainStart.port);
		}
		base.SendProtocol(p);
	}

	public void Login () {
		RequestLogin req = new RequestLogin();
		req.username = LoginHelper.Instance.UserName;
		req.password = LoginHelper.Instance.Password;
		req.version = GameStart.version;
		SendProtocol(req);
	}
}
