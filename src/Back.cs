/*
 * Goes back one panel through GameStart.PopPanel when NGUI sends OnClick.
 */
using UnityEngine;

public class Back : MonoBehaviour {
		
	void OnClick () {
		GameStart.PopPanel();
	}
}
