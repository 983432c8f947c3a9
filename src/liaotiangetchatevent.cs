/*
 * Turns a ReturnGetChat reply into chat rows and writes the reply's index back to
 * liaotianEvent.index for the next poll. It adds one prefab row per message and stops at the first
 * empty text. A batch of exactly 10 is added at once; any other size is added one row per second
 * through waitAndPlay.
 */
using UnityEngine;
using System.Collections;
using gnet;
using System.Collections.Generic;

public class liaotiangetchatevent : MonoBehaviour {
	public GameObject liaotianPrefeb;
	private List<GameObject> objToDel = new List<GameObject>();
	private int destroynum;
	/// <summary>
	/// Static, so it holds the grid from the most recent Start of any instance.
	/// </summary>
	private static UIGrid grid = null;
	void Start () {
		grid = GetComponent<UIGrid> ();
	}
	

	void Update () {
	}

	public void setchatinfo(ReturnGetChat rgc)
	{
		MainStart.Loading (false, 0);
		List<ChatInfos> chats = rgc.chats;
		liaotianEvent.index = rgc.index;
		// An empty reply still updates the index before returning.
		if (chats.Count  == 0)
			return;

		if (chats.Count == 10) {
						foreach (ChatInfos chatinfo in chats) {
								if (chatinfo.text == string.Empty)
										break;
								GameObject liaotian = NGUITools.AddChild (gameObject, liaotianPrefeb);
								objToDel.Add (liaotian);
								// destroynum counts rows already destroyed: the 21st row destroys
								// entry 0 and the 22nd destroys entry 1, keeping 20 alive while
								// the list itself never shrinks.
								if (objToDel.Count > 20) {
										destroynum++;
										NGUITools.Destroy (objToDel [destroynum - 1]);
								}
								liaotian.gameObject.SetActive (true);
								if (liaotian != null) {
										FuckUtils.FetchControl<UILabel> (liaotian, "wanjiaming").text = chatinfo.nick;
										liaotian.GetComponent<UILabel>().text = chatinfo.text;
										liaotianinfoclick ic = FuckUtils.FetchControl<liaotianinfoclick> (liaotian, "info/xinxi");
										ic.nickname = chatinfo.nick;
					
								}
				
								// New rows start at y 200 before the grid repositions them.
								liaotian.transform.localPosition = new Vector3 (0, 200, 0);
						}
						grid.repositionNow = true;
				}else{
					StartCoroutine(waitAndPlay(chats));

				}
	}
	IEnumerator waitAndPlay(List<ChatInfos> chats)
	{
		foreach (ChatInfos chatinfo in chats) {
			if (chatinfo.text == string.Empty)
				break;
			GameObject liaotian = NGUITools.AddChild (gameObject, liaotianPrefeb);
			objToDel.Add (liaotian);
			if (objToDel.Count > 20) {
				destroynum++;
				NGUITools.Destroy (objToDel [destroynum - 1]);
			}
			liaotian.gameObject.SetActive (true);
			if (liaotian != null) {
				FuckUtils.FetchControl<UILabel> (liaotian, "wanjiaming").text = chatinfo.nick;
				liaotian.GetComponent<UILabel>().text = chatinfo.text;
				liaotianinfoclick ic = FuckUtils.FetchControl<liaotianinfoclick> (liaotian, "info/xinxi");
				ic.nickname = chatinfo.nick;
				
			}
			grid.repositionNow = true;
			liaotian.transform.localPosition = new Vector3 (0, 200, 0);
			yield return new WaitForSeconds(1.0f * Time.timeScale);
		}
	}
	
}
