/*
 * If a mail is set, sends a RequestReadMail with its id. In either case it then plays the nearest
 * parent UIPanel's UIPlayTween in reverse, when both exist.
 */
using UnityEngine;
using LitJson;
using gnet;
using AssemblyCSharp;

public class getAwards : MonoBehaviour {
	public MH mail;

	public void getAward(){

		if (mail != null) {
			RequestReadMail rrm = new RequestReadMail();
			rrm.mailid = mail.id;
			MainStart.manager.SendProtocol(rrm);

		}
		UIPanel panel = NGUITools.FindInParents<UIPanel>(transform);
		if(panel != null)
		{
			UIPlayTween tweener = panel.GetComponent<UIPlayTween>();
			if(tweener != null)
			{
				tweener.Play(false);
			}
		}
	}
}
