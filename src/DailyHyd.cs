using UnityEngine;
using gnet;

/// <summary>The daily-activity button of the menu: its mark shows while a daily quest is done and
/// its award not yet claimed.</summary>
public class DailyHyd : MonoBehaviour {
	public GameObject mark;

	public void CheckDailyTask () {
		bool show = false;
		foreach (Daily d in GameUser.Instance.m_quest.dailys) {
			if (d.progress >= d.target && d.claimed == 0) {
				show = true;
			}
		}
		mark.SetActive(show);
	}
}
