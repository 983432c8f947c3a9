/*
 * Carries an int id and a Daily value as a network message registered under type 262156. marshal
 * writes id and then the Daily, unmarshal reads them back in the same order, and Process does
 * nothing on receipt.
 */
namespace gnet
{
	public class Q_ReturnDailyQuest : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 262156;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		/// <summary>
		/// Runs once before the class is first used and registers a default instance under
		/// PROTOCOL_TYPE with the protocol base.
		/// </summary>
		static Q_ReturnDailyQuest()
		{
			Q_ReturnDailyQuest _Q_ = new Q_ReturnDailyQuest();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public int id; 
		public Daily daily; 

		public Q_ReturnDailyQuest()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			id = 0;
			daily = new Daily();
		}

		public Q_ReturnDailyQuest(int _id_, Daily _daily_)
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			this.id = _id_;
			// Stores the result of Clone on the argument rather than the argument itself, and
			// Clone below goes through this constructor.
			this.daily = (Daily)_daily_.Clone();
		}

		public override void Process(GNET.IO.Manager manager, GNET.IO.Session session)
		{
		}

		public override int getType()
		{
			return PROTOCOL_TYPE;
		}

		public override object Clone()
		{
			return new Q_ReturnDailyQuest(id, daily);
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(id);
			_os_.marshal(daily);
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			id = _os_.unmarshal_int();
			// Reads into the Daily the constructor created instead of making a new one, so daily
			// must be non-null and the order must match marshal: id first, then daily.
			daily.unmarshal(_os_);
			return _os_;
		}

		public override bool Equals(object _o1_)
		{
			if (_o1_ == this) return true;
			if (_o1_.GetType() == typeof(Q_ReturnDailyQuest))
			{
				Q_ReturnDailyQuest _o_ = (Q_ReturnDailyQuest)_o1_;
				if (id != _o_.id) return false;
				if (!daily.Equals(_o_.daily)) return false;
				return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			int _h_ = 0;
			// Sums with int wraparound, so id 3 and a Daily hash of 10 give 13.
			_h_ += id;
			_h_ += daily.GetHashCode();
			return _h_;
		}

		public override string ToString()
		{
			System.Text.StringBuilder _s_ = new System.Text.StringBuilder();
			_s_.Append("(");
			_s_.Append(id).Append(",");
			_s_.Append(daily).Append(",");
			_s_.Append(")");
			return _s_.ToString();
		}
	}
}
