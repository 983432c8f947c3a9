/*
 * Lays out a seven-day logon award panel from a NotifyLogonAwards. Days before logdays are marked
 * with ylq, the first remaining day becomes the award point with its yilingqu shown, and later
 * days show only their amounts. The award point's coin sprite and amount are copied into
 * center/queren, which logonClick shows and OnDisable hides.
 */
using UnityEngine;
using gnet;
using AssemblyCSharp;
using LitJson;

public class logonaward : MonoBehaviour {
	public NotifyLogonAwards m_nla;
	public void Run(NotifyLogonAwards nla) {
		m_nla = nla;
		string day = "day";
		Transform awardPoint = null;

		Debug.Log ("nla logdays:"+nla.logdays);
		for (int i = 1; i<=7;++i) {
			string strPath = "center/" + day + i.ToString();
			// With logdays 3, days 1 and 2 get ylq and day 3 is the award point. A logdays above 7
			// leaves no award point, so nothing is copied.
			if (i < nla.logdays) {
				FuckUtils.FetchControl<UISprite>(transform, strPath + "/yilingqu").gameObject.SetActive(false);
				FuckUtils.FetchControl<UILabel>(transform, strPath + "/shuliang").gameObject.SetActive(false);
				FuckUtils.FetchControl<UILabel>(transform, strPath + "/ylq").gameObject.SetActive(true);
			} else {
				if (awardPoint == null) {
					awardPoint = transform.Find (strPath);
					FuckUtils.FetchControl<UISprite>(transform, strPath + "/yilingqu").gameObject.SetActive(true);
				} else {
					FuckUtils.FetchControl<UISprite>(transform, strPath + "/yilingqu").gameObject.SetActive(false);
				}

				FuckUtils.FetchControl<UILabel>(transform, strPath + "/ylq").gameObject.SetActive(false);
				FuckUtils.FetchControl<UILabel>(transform, strPath + "/shuliang").gameObject.SetActive(true);
			}
		}
		Transform award = GameStart.logonawardPanel.transform.Find("center/queren");
		if (awardPoint != null) {
			award.Find("Sprite/Sprite").GetComponent<UISprite>().spriteName = awardPoint.Find("coin").GetComponent<UISprite>().spriteName;
			award.Find("Sprite/Label").GetComponent<UILabel>().text = awardPoint.Find("shuliang").GetComponent<UILabel>().text;
		}

	}
	
	void OnDisable(){
		Transform award = transform.Find("center/queren");
		award.gameObject.SetActive (false);
		m_nla = null;
	}

}
