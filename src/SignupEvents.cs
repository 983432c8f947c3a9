/*
 * Clicking switches the start screen to the sign-up view through GameStart.Transmit.
 */
using UnityEngine;

public class SignupEvents : MonoBehaviour {
	public void OnClick(){
		GameStart.Transmit (ViewIndex.SIGNUPVIEW);
	}
}
