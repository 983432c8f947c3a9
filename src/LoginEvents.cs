/*
 * Reads the account label and password input from the login panel and trims both. It stores them
 * in LoginHelper as a Login operation and only then calls Login on the connection manager.
 */
using UnityEngine;
using Facebook;

public class LoginEvents : MonoBehaviour {
	public void OnClick(){
		string userName = FuckUtils.FetchControl<UILabel> (GameStart.loginPanel.transform, "input/idinput/account/Label").text.Trim ();
		string passWord = FuckUtils.FetchControl<UIInput> (GameStart.loginPanel.transform, "input/pwdinput/pwd").value.Trim ();
		LoginHelper.Instance.InputUserInfo (userName, passWord, LoginOperateType.Login);

		MainStart.manager.Login ();
	}
}
