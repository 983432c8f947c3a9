/*
 * Handles a Facebook sign-up click. It raises the static FB_Login flag and points the FBManager
 * singleton's checkCall at SendLogin and its loginCall at CheckBindingState, then checks the
 * existing session or starts a new connection.
 */
using UnityEngine;
using Facebook;

public class FBSignupEvents : MonoBehaviour {
	public static bool FB_Login = false;
	void OnClick(){
		FBEvent();
	}

	void FBEvent()
	{
		FB_Login = true;

		// Both callbacks are assigned before either branch below runs.
		Singleton<FBManager>.Instance.checkCall = Singleton<FBManager>.Instance.SendLogin;
		Singleton<FBManager>.Instance.loginCall = Singleton<FBManager>.Instance.CheckBindingState;

		if (Utils.GetLoginType () == LoginType.FaceBook.ToString ()) {
			//如果之前登陆方式就是facebook 则 判定是否已经登陆
			Singleton<FBManager>.Instance.CheckFBState();
		} else {
			Singleton<FBManager>.Instance.FaceBookConnect();
		}
	}
}
