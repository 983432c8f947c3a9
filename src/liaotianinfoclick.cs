/*
 * Holds a chat line's nickname. A click collapses every row tween in the chat grid. When the
 * nickname is not null, even if empty, it stores it on the display panel's OnDisplayInit and sends
 * a RequestViewPeer carrying only the nickname.
 */
using UnityEngine;
using gnet;

public class liaotianinfoclick  : MonoBehaviour {
	public string nickname;

	void Start () {

	}
	
	void Update () {
		
	}
	
	public void OnClick(){
		var panel = GameStart.liaotianPanel.gameObject;
		var grid = FuckUtils.FetchControl<UIGrid>(panel, "kuangti/mailsv/mailgrid");
		foreach (Transform item in grid.transform) {
			UIPlayTween tweener=item.gameObject.GetComponentInChildren<UIPlayTween>();
			if(tweener!=null)
			{
				tweener.Play(false);
			}		
		}


		if (nickname != null) {
			RequestViewPeer rvp = new RequestViewPeer ();
			rvp.nickname = nickname;
			OnDisplayInit script = GameStart.displayPanel.gameObject.GetComponent<OnDisplayInit> ();
			script.nickName = nickname;
			MainStart.manager.SendProtocol (rvp);
		}
	}
}
