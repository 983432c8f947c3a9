/*
 * Clicking sets Utils.flushRankPos to 1 and sends a RequestRankResult to the server.
 */
using UnityEngine;
using gnet;

public class KanBanClick : MonoBehaviour {
	
	void OnClick()
	{
		Utils.flushRankPos = 1;
		RequestRankResult p = new RequestRankResult();
		MainStart.manager.SendProtocol(p);
	}
}
