/*
 * Checks the gnet protocol classes at two levels. Every listed protocol must survive marshal and
 * then unmarshal into a fresh instance, and must clone into an equal but separate object. When the
 * server sends the quest replies, they must update GameUser.Instance.m_quest and the daily mark. D
 * and Q build daily quests and quest beans for both.
 */
using System;
using System.Linq;
using gnet;
using GNET.Common;
using GNET.IO;
using UnityEngine;
using Xunit;

public class ProtocolTests : GameTest
{
	/// <summary>
	/// The argument order tid, type, progress, target, claimed is the order the expected arrays
	/// below read back.
	/// </summary>
	static Daily D(int tid, int type, int progress, int target, int claimed) => new Daily { tid = tid, type = type, progress = progress, target = target, claimed = claimed };

	static QuestsBean Q(params Daily[] d)
	{
		QuestsBean q = new QuestsBean();
		q.dailys.AddRange(d);
		return q;
	}

	static int[] Claimed() => GameUser.Instance.m_quest.dailys.Select(d => d.claimed).ToArray();

	[Fact]
	public void EveryProtocolRoundTripsInFieldOrderAndClonesIndependently()
	{
		Protocol[] all = { new Q_ReturnDailyQuest(3, D(1, 4, 2, 5, 0)), new Q_ReturnFinishQuest(7, 50000, "金币 x2"),
			new Q_ReturnQuests(Q(D(1, 4, 2, 5, 0), D(2, 1, 3, 3, 1))), new RequestAccChip(5, 9), new RequestAccEgg(2),
			new RequestAcceptFriend("名字", 1), new RequestAcceptGift(11), new RequestAcceptTeamMem(1, 2, 3), new RequestActionRank(4, 5),
			new RequestActivityAward(6), new RequestAddCarTeam(8), new RequestAddChat("u", "你好", 3), new RequestAddFriend("bob") };
		foreach (Protocol p in all)
		{
			// Each protocol needs a public parameterless constructor. Equality after unmarshal
			// shows the fields are read in the order they were written.
			Protocol copy = (Protocol)Activator.CreateInstance(p.GetType());
			copy.unmarshal(new OctetsStream(p.marshal(new OctetsStream()).ToArray()));
			Assert.Equal(p, copy);
			Assert.Equal(p, p.Clone());
			Assert.NotSame(p, p.Clone());
		}
		// Two fixed byte encodings pin the wire format of RequestAccChip and RequestAcceptFriend.
		Assert.Equal(new byte[] { 0, 0, 0, 5, 0, 0, 0, 9 }, all[3].marshal(new OctetsStream()).ToArray());
		Assert.Equal(new byte[] { 0, 0, 0, 6, 229, 144, 141, 229, 173, 151, 0, 0, 0, 1 }, all[5].marshal(new OctetsStream()).ToArray());
		((Q_ReturnDailyQuest)all[0].Clone()).daily.progress = 9;
		((Q_ReturnQuests)all[2].Clone()).quests.dailys[0].claimed = 1;
		// Editing the clones' nested dailies leaves the originals at progress 2 and claimed 0, so
		// Clone copies nested beans too.
		Assert.Equal(2, ((Q_ReturnDailyQuest)all[0]).daily.progress);
		Assert.Equal(0, ((Q_ReturnQuests)all[2]).quests.dailys[0].claimed);
	}

	[Fact]
	public void ReturnedQuestsReplaceTheUsersAndShowTheDailyMarkWhileOneIsUnclaimed()
	{
		GameObject mark = Node("UI Root/menuPanel/Sprite/huoyuedu/mark");
		mark.SetActive(false);
		Node("UI Root/menuPanel", typeof(UIPanel));
		Add<DailyHyd>("UI Root/menuPanel/Sprite/huoyuedu").mark = mark;
		StartGame();

		// The mark shows while a quest has reached its target, 5 of 5, but is unclaimed, and hides
		// once that quest is claimed.
		server.Send(new Q_ReturnQuests(Q(D(1, 4, 5, 5, 0), D(2, 1, 0, 3, 0))));
		PlayUntil(() => mark.activeSelf);
		Assert.Equal(Q(D(1, 4, 5, 5, 0), D(2, 1, 0, 3, 0)), GameUser.Instance.m_quest);

		server.Send(new Q_ReturnQuests(Q(D(1, 4, 5, 5, 1), D(2, 1, 0, 3, 0))));
		PlayUntil(() => !mark.activeSelf);
		Assert.Equal(new[] { 1, 0 }, Claimed());

		// UpdateDaily adds 2 to the quest whose type matches ST_DAILY_4, here the first quest,
		// raising progress from 5 to 7 past its target.
		DailyHYDView.UpdateDaily(ST_type.ST_DAILY_4, 2);
		Assert.Equal(new[] { 7, 0 }, GameUser.Instance.m_quest.dailys.Select(d => d.progress));
	}

	[Fact]
	public void FinishQuestReplyHidesLoadingAndMarksTheQuestClaimedOnlyOnSuccess()
	{
		GameObject loading = Node("UI Root/loading");
		Node("UI Root/dailyHYDPanel", typeof(UIPanel), typeof(DailyHYDView));
		StartGame();
		GameObject.Find("UI Root").GetComponent<MainStart>().loading = loading;
		GameUser.Instance.m_quest = Q(D(1, 4, 5, 5, 0), D(2, 1, 3, 3, 0));

		// Result 50001 only hides loading; 50000 also marks quest tid 2 as claimed.
		server.Send(new Q_ReturnFinishQuest(2, 50001, ""));
		PlayUntil(() => !loading.activeSelf);
		Assert.Equal(new[] { 0, 0 }, Claimed());

		loading.SetActive(true);
		server.Send(new Q_ReturnFinishQuest(2, 50000, "x"));
		PlayUntil(() => !loading.activeSelf);
		Assert.Equal(new[] { 0, 1 }, Claimed());
	}
}
