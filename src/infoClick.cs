/*
 * Fields are filled by LianSaiView for each ranking row. A click collapses every row in that
 * screen's grid. When uid is not 0, it stores the nickname on the display panel's OnDisplayInit
 * and then sends a RequestViewPeer.
 */
using UnityEngine;
using gnet;

public class infoClick : MonoBehaviour {
	public int mapid;
	public int uid;
	public string nickname;
	public void OnClick(){
		var panel = GameStart.liansaiPanel.gameObject;
		var grid = FuckUtils.FetchControl<UIGrid>(panel, "paiminglist/sv/Grid");
		foreach (Transform item in grid.transform) {
			UIPlayTween tweener = item.gameObject.GetComponent<UIPlayTween> ();
			if (tweener != null) {
				tweener.Play (false);
			}
		}


		if (uid != 0) {
			RequestViewPeer rvp = new RequestViewPeer ();
			rvp.uid = uid;
			rvp.map = (short)mapid;
			rvp.nickname = nickname;
			OnDisplayInit script = GameStart.displayPanel.gameObject.GetComponent<OnDisplayInit> ();
			script.nickName = nickname;
			MainStart.manager.SendProtocol (rvp);
		}
	}
	
}
