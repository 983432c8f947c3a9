using gnet;

/// <summary>
/// The game's GNET manager (MainStart.manager). Login sends the login request with the name and
/// password that LoginHelper holds, reconnecting first after a log-out.
/// </summary>
public class GameManager : GNET.IO.Manager {
	public void Login () {
		if (!Connected) {
			Connect(MainStart.host, MainStart.port);
		}
		RequestLogin req = new RequestLogin();
		req.username = LoginHelper.Instance.UserName;
		req.password = LoginHelper.Instance.Password;
		req.version = GameStart.version;
		SendProtocol(req);
	}
}
