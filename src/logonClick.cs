/*
 * Clicking shows the center/queren child of the logon award panel.
 */
using UnityEngine;

public class logonClick : MonoBehaviour {

	void OnClick()
	{
		Transform award = GameStart.logonawardPanel.transform.Find("center/queren");
		award.gameObject.SetActive(true);
	}
}
