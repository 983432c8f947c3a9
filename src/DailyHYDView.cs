using UnityEngine;
using gnet;

/// <summary>
/// The daily-activity view: progress of the player's daily quests (GameUser.m_quest) and the
/// claiming of their awards.
/// </summary>
public class DailyHYDView : MonoBehaviour {
	/// <summary>Adds n to the progress of the player's daily quests of that type.</summary>
	public static void UpdateDaily (ST_type type, int n) {
		foreach (Daily d in GameUser.Instance.m_quest.dailys) {
			if (d.type == (int)type) {
				d.progress += n;
			}
		}
	}

	/// <summary>The server confirmed the award of quest tid: it is marked claimed.</summary>
	public void DailyFinishHandle (int tid) {
		foreach (Daily d in GameUser.Instance.m_quest.dailys) {
			if (d.tid == tid) {
				d.claimed = 1;
			}
		}
	}
}
