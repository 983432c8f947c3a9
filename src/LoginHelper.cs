/*
 * Lazily created singleton that keeps the last entered user name, password and login operation
 * type. InputUserInfo sets all three together, while SetOperateType changes only the type.
 */
using UnityEngine;

public class LoginHelper
{
	private static LoginHelper _instance;
	private LoginHelper(){}
	
	public static LoginHelper Instance
	{
		get{
			if(_instance == null){
				_instance = new LoginHelper();
			}
			return _instance;
		}
	}

	public LoginOperateType CurrLoginOperateType{ get; private set;}

	public string UserName{ get; private set;}
	public string Password{ get; private set;}

	public void InputUserInfo(string userName, string password, LoginOperateType loginType = LoginOperateType.Login)
	{
		UserName = userName;
		Password = password;
		CurrLoginOperateType = loginType;
	}

	public void SetOperateType(LoginOperateType operateType)
	{
		CurrLoginOperateType = operateType;
	}
}
