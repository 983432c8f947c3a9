/*
 * Opens the detail dialog first, then writes the GonggaoDB text into its content label.
 */
using UnityEngine;
using gnet;

public class gonggaoItemClickEvent : MonoBehaviour {
	public void OnClick(){
		GameStart.TransmitDlg(GameStart.youjianxiangxiPanel);
		FuckUtils.FetchControl<UILabel> (GameStart.youjianxiangxiPanel.gameObject, "windows/sv/Grid/youjianneirong").text = GonggaoDB.GetGonggaoneirong();
	}
}
