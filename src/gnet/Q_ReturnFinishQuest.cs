/*
 * Carries a tid, a result code and a UTF-8 rewards string as a message registered under type
 * 262150. On receipt, Process calls MainStart.Loading(false, 0). Then, for one result code and
 * only while the daily panel exists, it hands tid to that panel's DailyHYDView.
 */
namespace gnet
{
	public class Q_ReturnFinishQuest : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 262150;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		static Q_ReturnFinishQuest()
		{
			Q_ReturnFinishQuest _Q_ = new Q_ReturnFinishQuest();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public int tid; 
		public int result; 
		public string rewards; 

		public Q_ReturnFinishQuest()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			tid = 0;
			result = 0;
			rewards = "";
		}

		public Q_ReturnFinishQuest(int _tid_, int _result_, string _rewards_)
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			this.tid = _tid_;
			this.result = _result_;
			this.rewards = string.Copy(_rewards_);
		}

		public override void Process(GNET.IO.Manager manager, GNET.IO.Session session)
		{
			// Runs for every result before the check below, so each reply reaches this call
			// whatever its code.
			MainStart.Loading(false, 0);
			// Only result 50000 with a non-null dailyHYDPanel reaches the view. Any other code, or
			// a null panel, ends after the Loading call, and the null check keeps GetComponent
			// from running on a missing panel.
			if (result == 50000 && GameStart.dailyHYDPanel != null) {
				DailyHYDView view = GameStart.dailyHYDPanel.GetComponent<DailyHYDView>();
				view.DailyFinishHandle(tid);
			}
		}

		public override int getType()
		{
			return PROTOCOL_TYPE;
		}

		public override object Clone()
		{
			return new Q_ReturnFinishQuest(tid, result, rewards);
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(tid);
			_os_.marshal(result);
			// The string goes out as UTF-8 after the two ints, and unmarshal must read in this
			// same order.
			_os_.marshal(rewards, "UTF-8");
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			tid = _os_.unmarshal_int();
			result = _os_.unmarshal_int();
			rewards = _os_.unmarshal_String("UTF-8");
			return _os_;
		}

		public override bool Equals(object _o1_)
		{
			if (_o1_ == this) return true;
			if (_o1_.GetType() == typeof(Q_ReturnFinishQuest))
			{
				Q_ReturnFinishQuest _o_ = (Q_ReturnFinishQuest)_o1_;
				if (tid != _o_.tid) return false;
				if (result != _o_.result) return false;
				if (!rewards.Equals(_o_.rewards)) return false;
				return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			int _h_ = 0;
			_h_ += tid;
			_h_ += result;
			_h_ += rewards.GetHashCode();
			return _h_;
		}

		public override string ToString()
		{
			System.Text.StringBuilder _s_ = new System.Text.StringBuilder();
			_s_.Append("(");
			_s_.Append(tid).Append(",");
			_s_.Append(result).Append(",");
			// Writes only the length of rewards after a T, so tid 7, result 0 and rewards "abc"
			// print as (7,0,T3,).
			_s_.Append("T").Append(rewards.Length).Append(",");
			_s_.Append(")");
			return _s_.ToString();
		}
	}
}
