/*
 * Logs in from the second login panel. It rejects an empty account or password with the code-50010
 * message and saves the trimmed values locally. It then sends both through
 * AESEncryption.Base64Encode in a RequestThaiLogin with the client version.
 */
using UnityEngine;
using Facebook;

public class TaiLoginEvents : MonoBehaviour {
	public void OnClick(){
		string userName = FuckUtils.FetchControl<UILabel> (GameStart.loginPanel_tai.transform, "input/idinput/account/Label").text.Trim ();
		string passWord = FuckUtils.FetchControl<UIInput> (GameStart.loginPanel_tai.transform, "input/pwdinput/pwd").value.Trim ();
		Debug.Log ("acc:" + userName);
		if (userName == string.Empty || passWord == string.Empty) {
			MainStart.ShowError(ServerCodeDB.GetCodeInfo(50010));
			return;		
		}		
		
		// Saving happens before encoding, so the stored copy keeps the trimmed input as typed.
		Utils.SaveLocalAccountInfo (userName, passWord);
		userName = AESEncryption.Base64Encode (userName);
		passWord = AESEncryption.Base64Encode (passWord);

		gnet.RequestThaiLogin rtl = new gnet.RequestThaiLogin ();
		rtl.username = userName;
		rtl.password = passWord;
		rtl.version = GameStart.version;
		MainStart.manager.SendProtocol (rtl);

	}
}
