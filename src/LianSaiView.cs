/*
 * Renders a ranking screen from a ReturnRankResult kept in the static data field, which LSItem
 * also reads. SetData stores the result and sets up the guiZhe panel first. Only when phase is not
 * -1 does it fill the current tier title, the row list, and the player's stats with the next tier.
 * Tier details come from RankPhaseDB, and each reward cell shows the last '|'-separated part of
 * its award string.
 */
using UnityEngine;
using gnet;

public class LianSaiView : MonoBehaviour {
	
	public UIGrid grid;
	public Transform guiZhe;
	public GameObject prefab;
	
	/// <summary>
	/// Static so row items can compare their position against rank; it holds the last result passed
	/// to SetData.
	/// </summary>
	public static ReturnRankResult data;
	
	private void Start()
	{
	}
	
	private void Init()
	{
		// A phase of -1 forces the guiZhe panel open with its back button hidden, so it cannot be
		// closed. Any other phase starts it hidden and gives it a back button.
		if(data.phase != -1)
		{
			guiZhe.gameObject.SetActive(false);
			guiZhe.Find("back").gameObject.SetActive(true);
		}
		else
		{
			guiZhe.gameObject.SetActive(true);
			guiZhe.Find("back").gameObject.SetActive(false);
		}
	}
	
	private void SetData(ReturnRankResult _data)
	{
		data = _data;
		Init();
		if(data.phase != -1)
		{
			SetTitle();
			SetList();
			SetRightInfo();		
		}
	}
	
	private void SetList()
	{
		// Relies on NGUITools.Destroy taking each child out of the grid at once; a deferred
		// destroy alone would leave childCount unchanged and the loop would never exit.
		while(grid.transform.childCount > 0)
		{
			NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
		}
		
		foreach(PhaseItemBean _data in data.all)
		{
			GameObject obj = NGUITools.AddChild(grid.gameObject, prefab);
			LSItem item = obj.GetComponent<LSItem>();
			// Position is 1-based from list order, so the third entry gets 3.
			item.SetData(_data, data.all.IndexOf(_data)+1);
			
			FuckUtils.FetchControl<UILabel>(obj.transform, "info/wanjiaming").text = _data.name;
			infoClick ic = obj.transform.Find("info/xinxi").GetComponent<infoClick>();
			if(ic != null)
			{
				ic.mapid = 1;
				ic.uid = _data.id;
				ic.nickname = _data.name;
			}
		}
		// Re-runs the grid's Start to lay out the rebuilt rows.
		grid.GetComponent<UIBetterGrid>().Start();
	}
	
	
	
	private void SetTitle()
	{
		Transform paiMingList = transform.Find("paiminglist/title");
		UISprite _icon = paiMingList.Find("jiangbei").GetComponent<UISprite>();
		UILabel _name = paiMingList.Find("wanjianichen").GetComponent<UILabel>();
		UILabel _jieDuan = paiMingList.Find("defenjieduan").GetComponent<UILabel>();
		UILabel _jiangLiAp = paiMingList.Find("jjd").GetComponent<UILabel>();
		UILabel _jiangLiCoin = paiMingList.Find("gold").GetComponent<UILabel>();
		UILabel _jiangLiGem = paiMingList.Find("gem").GetComponent<UILabel>();
		
		// The tier lookup uses phase plus one while the sprite keeps the raw phase: phase 2 reads
		// tier 3 and sprite zhousailv2.
		int _currPhase = data.phase + 1;
		RankPhase _currRank = RankPhaseDB.GetRank(_currPhase);
		_icon.spriteName = "zhousailv" + (_currPhase-1);
		_name.text = _currRank.name;
		_jieDuan.text = _currRank.start + "-" + _currRank.end;
		
		_jiangLiAp.text = GetLastAward(_currRank.ap);
		_jiangLiCoin.text = GetLastAward(_currRank.coin);
		_jiangLiGem.text = GetLastAward(_currRank.gem);
	}
	
	private void SetRightInfo()
	{
		Transform rightInfo = transform.Find("benzhouzhanji");
		UILabel _rankIndex = rightInfo.Find("dangqianpaiming").GetComponent<UILabel>();
		UILabel _scores = rightInfo.Find("dangqiandefen").GetComponent<UILabel>();
		UILabel _count = rightInfo.Find("duizhancishu").GetComponent<UILabel>();
		UILabel _wins = rightInfo.Find("shenglicishu").GetComponent<UILabel>();
		
		_rankIndex.text = (data.rank + 1).ToString();
		_scores.text = data.scores.ToString();
		_count.text = data.challenges.ToString();
		_wins.text = data.wins.ToString();
		
		Transform nextMatch = rightInfo.Find("xiayiji");
		UILabel nextMatchName = nextMatch.Find("Label").GetComponent<UILabel>();
		
		UILabel _jieDuan = nextMatch.Find("xiayiji").GetComponent<UILabel>();
		UISprite _icon = nextMatch.Find("xia_yi_ji_jiang_bei_icon").GetComponent<UISprite>();
		UILabel _jiangLiAp = nextMatch.Find("jjd").GetComponent<UILabel>();
		UILabel _jiangLiCoin = nextMatch.Find("gold").GetComponent<UILabel>();
		UILabel _jiangLiGem = nextMatch.Find("gem").GetComponent<UILabel>();
		
		// The next tier is two past phase. For example, phase 6 gives 8, which takes the Champion
		// branch below and reuses zhousailv6, the current tier's icon.
		int _nextPhase = data.phase + 2;
		RankPhase _nextRank = RankPhaseDB.GetRank(_nextPhase);
		
		
		_jieDuan.text = _nextRank.name;
		_icon.spriteName = "zhousailv" + (_nextPhase - 1);
		
		_jiangLiAp.text = GetLastAward(_nextRank.ap);
		_jiangLiCoin.text = GetLastAward(_nextRank.coin);
		_jiangLiGem.text = GetLastAward(_nextRank.gem);
		if(_nextPhase == 8)
		{
			nextMatchName.text = "Champion";
			_jieDuan.text = "Champion";
			_icon.spriteName = "zhousailv" + (_nextPhase - 2);
		}
		else
		{
			nextMatchName.text = "NextMatch";
		}
	}
	
	private string GetLastAward(string awards)
	{
		// Returns the text after the last '|': "10|20|30" gives "30", and a string without '|'
		// comes back whole.
		string[] a = awards.Split('|');
		return a[a.Length-1];
	}
}
