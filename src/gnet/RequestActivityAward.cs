/*
 * Carries one int, actionid, as a message registered under type 131196, with 32 passed as its size
 * to the protocol base. It is serialized as that single int, and Process does nothing.
 */
namespace gnet
{
	public class RequestActivityAward : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 131196;

		public static readonly int PROTOCOL_SIZE = 32;

		public static readonly int PROTOCOL_PRIO = 1;
		/// <summary>
		/// The static constructor registers a default instance under PROTOCOL_TYPE once, when the
		/// class is first touched.
		/// </summary>
		static RequestActivityAward()
		{
			RequestActivityAward _Q_ = new RequestActivityAward();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public int actionid; 

		public RequestActivityAward()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			actionid = 0;
		}

		public RequestActivityAward(int _actionid_)
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			this.actionid = _actionid_;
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
			return new RequestActivityAward(actionid);
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(actionid);
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			actionid = _os_.unmarshal_int();
			return _os_;
		}

		public override bool Equals(object _o1_)
		{
			if (_o1_ == this) return true;
			// Exact-type check: an object of any other type, subclasses included, is never equal.
			if (_o1_.GetType() == typeof(RequestActivityAward))
			{
				RequestActivityAward _o_ = (RequestActivityAward)_o1_;
				if (actionid != _o_.actionid) return false;
				return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			int _h_ = 0;
			// The hash equals actionid, so actionid 5 hashes to 5.
			_h_ += actionid;
			return _h_;
		}

		public override string ToString()
		{
			System.Text.StringBuilder _s_ = new System.Text.StringBuilder();
			_s_.Append("(");
			// actionid 5 prints as (5,).
			_s_.Append(actionid).Append(",");
			_s_.Append(")");
			return _s_.ToString();
		}
	}
}
