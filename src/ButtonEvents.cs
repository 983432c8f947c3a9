/*
 * On click, it clears ReturnRankResult.rr, calls MainStart.Shutdown and hides the option panel.
 */
using UnityEngine;
using gnet;

public class ButtonEvents : MonoBehaviour {

    public void OnClick() {
		ReturnRankResult.rr = null;
		MainStart.Shutdown(true, true);
		GameStart.optionPanel.gameObject.SetActive(false);
    }
}
