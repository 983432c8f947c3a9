/*
 * Carries one QuestsBean as a message registered under type 262146. When it is received, Process
 * installs it as the quest data in the GameUser singleton. It then asks the DailyHyd component
 * found under the menu panel to run CheckDailyTask.
 */
namespace gnet
{
	public class Q_ReturnQuests : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 262146;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		static Q_ReturnQuests()
		{
			Q_ReturnQuests _Q_ = new Q_ReturnQuests();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public QuestsBean quests; 

		public Q_ReturnQuests()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			quests = new QuestsBean();
		}

		public Q_ReturnQuests(QuestsBean _quests_)
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			this.quests = (QuestsBean)_quests_.Clone();
		}

		public override void Process(GNET.IO.Manager manager, GNET.IO.Session session)
		{
			// Hands over this message's own QuestsBean instance, without Clone, before
			// CheckDailyTask runs, so the singleton already holds the new data when that check
			// starts.
			Singleton<GameUser>.Instance.m_quest = this.quests;
			DailyHyd arrow = GameStart.menuPanel.transform.Find("Sprite/huoyuedu").GetComponent<DailyHyd>();
			arrow.CheckDailyTask();
		}

		public override int getType()
		{
			return PROTOCOL_TYPE;
		}

		public override object Clone()
		{
			return new Q_ReturnQuests(quests);
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(quests);
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			// Fills the QuestsBean made by the constructor in place, so quests must be non-null
			// before unmarshal runs.
			quests.unmarshal(_os_);
			return _os_;
		}

		public override bool Equals(object _o1_)
		{
			if (_o1_ == this) return true;
			if (_o1_.GetType() == typeof(Q_ReturnQuests))
			{
				Q_ReturnQuests _o_ = (Q_ReturnQuests)_o1_;
				if (!quests.Equals(_o_.quests)) return false;
				return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			int _h_ = 0;
			_h_ += quests.GetHashCode();
			return _h_;
		}

		public override string ToString()
		{
			System.Text.StringBuilder _s_ = new System.Text.StringBuilder();
			_s_.Append("(");
			_s_.Append(quests).Append(",");
			_s_.Append(")");
			return _s_.ToString();
		}
	}
}
