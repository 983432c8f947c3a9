using UnityEngine;

namespace Facebook
{
	public enum LoginType
	{
		FaceBook,
	}

	/// <summary>
	/// Facebook sign-in: FaceBookConnect signs in, keeps the account, token and login type, then calls
	/// loginCall; CheckFBState calls checkCall when already signed in. SendLogin logs in to the game
	/// with the Facebook account and token; CheckBindingState opens the account binding view.
	/// </summary>
	public class FBManager
	{
		public Callback checkCall;
		public Callback loginCall;

		public void FaceBookConnect()
		{
			FB.Login(delegate(bool ok) {
				if (!ok) {
					return;
				}
				Utils.SaveFBAccount(FB.UserId, FB.AccessToken);
				Utils.SaveLoginType(LoginType.FaceBook.ToString());
				if (loginCall != null) {
					loginCall();
				}
			});
		}

		public void CheckFBState()
		{
			if (FB.IsLoggedIn) {
				if (checkCall != null) {
					checkCall();
				}
			} else {
				FaceBookConnect();
			}
		}

		public void SendLogin()
		{
			LoginHelper.Instance.InputUserInfo(Utils.GetFBAccount(), Utils.GetFBToken(), LoginOperateType.Login);
			MainStart.manager.Login();
		}

		public void CheckBindingState()
		{
			GameStart.Transmit(ViewIndex.BINDINGVIEW);
		}
	}
}
