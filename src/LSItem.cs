/*
 * Fills one ranking row. SetData stores the entry and its 1-based position, then init finds the
 * row's labels and background and writes the place, name, wins and score.
 */
using UnityEngine;
using gnet;

public class LSItem : MonoBehaviour {
	
	private UILabel paiMing;
	private UILabel userName;
	private UILabel count;
	private UILabel score;
	private UISprite bg;
	
	private int index;
	private PhaseItemBean data;
	
	private void init()
	{
		paiMing = transform.Find("paiming").GetComponent<UILabel>();
		userName = transform.Find("wanjianichen").GetComponent<UILabel>();
		count = transform.Find("shenglicishu").GetComponent<UILabel>();
		score = transform.Find("defen").GetComponent<UILabel>();
		bg = transform.Find("bg_color").GetComponent<UISprite>();
		
		paiMing.text = index.ToString() + ".";
		userName.text = data.name;
		count.text = data.wins.ToString();
		score.text = data.scores.ToString();
		// index is 1-based while LianSaiView.data.rank is 0-based, so the row with index 1 is
		// highlighted when rank is 0.
		if(index-1 == LianSaiView.data.rank)
		{
			bg.color = new Color32(255, 195, 0, 255);
		}
		else
		{
			bg.color = Color.white;
		}
	}
	
	public void SetData(PhaseItemBean _data, int _index)
	{
		data = _data;
		index = _index;
		init();
	}
}
