using UnityEngine;

/// <summary>
/// Game-wide settings and flags. Sound, effects, the saved account, the Facebook account and the
/// login type are kept in PlayerPrefs.
/// </summary>
public static class Utils {
	/// <summary>Display ratios between stored part stats and the numbers shown.</summary>
	public static float BURST_RATIO = 10f;
	public static float ACC_RATIO = 10f;
	public static float STA_RATIO = 10f;
	public static float MASS_RATIO = 10f;

	/// <summary>Build edition; editions 1 and 2 have no free capsule draws.</summary>
	public static int Edition = 0;
	public static bool eggMenu;
	public static int flushRankPos;

	public static bool GetSound () {
		return PlayerPrefs.GetInt("sound", 1) == 1;
	}

	public static bool GetFx () {
		return PlayerPrefs.GetInt("fx", 1) == 1;
	}

	public static void SaveLocalAccountInfo (string user, string pwd) {
		PlayerPrefs.SetString("account", user);
		PlayerPrefs.SetString("password", pwd);
	}

	public static void SaveFBAccount (string account, string token) {
		PlayerPrefs.SetString("fbaccount", account);
		PlayerPrefs.SetString("fbtoken", token);
	}

	public static string GetFBAccount () {
		return PlayerPrefs.GetString("fbaccount", "");
	}

	public static string GetFBToken () {
		return PlayerPrefs.GetString("fbtoken", "");
	}

	public static void SaveLoginType (string loginType) {
		PlayerPrefs.SetString("logintype", loginType);
	}

	public static string GetLoginType () {
		return PlayerPrefs.GetString("logintype", "");
	}
}
