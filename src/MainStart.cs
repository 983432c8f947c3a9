using UnityEngine;

/// <summary>
/// Network start-up: connects the game's GNET manager to the server given by host and port, polls
/// it every frame so replies are processed on the game's thread, and shows errors and the loading
/// indicator.
/// </summary>
public class MainStart : MonoBehaviour {
	public static GameManager manager = new GameManager();
	public static string host = "127.0.0.1";
	public static int port = 29100;

	private static MainStart instance;
	/// <summary>Error dialog: shown with its UILabel set to the message.</summary>
	public GameObject errorDialog;
	public GameObject loading;

	void Awake () {
		instance = this;
	}

	void Start () {
		manager.Connect(host, port);
	}

	void Update () {
		manager.Poll();
	}

	public static void ShowError (string msg, object extra = null) {
		Debug.Log("ShowError: " + msg);
		if (instance != null && instance.errorDialog != null) {
			instance.errorDialog.SetActive(true);
			instance.errorDialog.GetComponentInChildren<UILabel>().text = msg;
		}
	}

	public static void Loading (bool show, int n) {
		if (instance != null && instance.loading != null) {
			instance.loading.SetActive(show);
		}
	}

	/// <summary>Logs out: closes the session and goes back to the login view.</summary>
	public static void Shutdown (bool closeSession, bool showLogin) {
		if (closeSession) {
			manager.Close();
		}
		if (showLogin) {
			GameStart.Transmit(ViewIndex.LOGINVIEW);
		}
	}
}
