/*
 * Sends a third-party binding request built from the stored account id and token. NewUser sends
 * binding type 1 with an empty account and password. An existing user first opens the bandinginput
 * fields, then sends type 2 with the account and password typed there.
 */
using UnityEngine;
using gnet;

public class FBSign : MonoBehaviour {

    private string account = string.Empty;
    private string pwd = string.Empty;

    void Start() {
        
    }
    
	public void NewUser(){
		HK_ServerBinding(1);
	}
	
	public void HK_ExistUser() {
        transform.Find("bandinginput").gameObject.SetActive(true);        
    }

    /// <summary>
    /// Both fields are trimmed first. If either one is empty, the error for server code 105 is
    /// shown and nothing is sent.
    /// </summary>
    public void HK_ExistUserBinding() {
        account = transform.Find("bandinginput/idinput").GetComponentInChildren<UIInput>().value.Trim();
        pwd = transform.Find("bandinginput/pwdinput").GetComponentInChildren<UIInput>().value.Trim();
        if (account == string.Empty || pwd == string.Empty) {
			Debug.Log("error...");
            MainStart.ShowError(ServerCodeDB.GetCodeInfo(105),null);
            return;
        }

		HK_ServerBinding(2,account,pwd);
    }

    /// <summary>
    /// FBSignupEvents.FB_Login is set before the request goes out, and thirdpartytype is always 1.
    /// </summary>
    private void HK_ServerBinding(int type,string account="",string pwd = "") {
		FBSignupEvents.FB_Login = true;
        RequestThirdPartyBinding req = new RequestThirdPartyBinding();
        req.thirdpartyid = Utils.GetFBAccount();
        req.token = Utils.GetFBToken();
        req.thirdpartytype = 1;
        req.bindingtype = type;
        req.account = account;
        req.password = pwd;
        MainStart.manager.SendProtocol(req);
        Debug.Log("HK Request Binding..."+req.thirdpartyid+":"+req.bindingtype+":"+req.account);
    }
}
