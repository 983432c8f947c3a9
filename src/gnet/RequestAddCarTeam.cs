/*
 * Carries one int, teamid, as a message registered under type 131213, with 65535 passed as its
 * size to the protocol base. marshal and unmarshal each handle that single int, and Process does
 * nothing on receipt.
 */
namespace gnet
{
	public class RequestAddCarTeam : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 131213;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		static RequestAddCarTeam()
		{
			RequestAddCarTeam _Q_ = new RequestAddCarTeam();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public int teamid; 

		public RequestAddCarTeam()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			teamid = 0;
		}

		public RequestAddCarTeam(int _teamid_)
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			this.teamid = _teamid_;
		}

		public override void Process(GNET.IO.Manager manager, GNET.IO.Session session)
		{
		}

		public override int getType()
		{
			return PROTOCOL_TYPE;
		}

		/// <summary>
		/// Returns a new instance through the one-argument constructor, holding the same teamid.
		/// </summary>
		public override object Clone()
		{
			return new RequestAddCarTeam(teamid);
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(teamid);
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			// Overwrites teamid with the next int from the stream and returns the stream it was
			// given.
			teamid = _os_.unmarshal_int();
			return _os_;
		}

		public override bool Equals(object _o1_)
		{
			if (_o1_ == this) return true;
			if (_o1_.GetType() == typeof(RequestAddCarTeam))
			{
				RequestAddCarTeam _o_ = (RequestAddCarTeam)_o1_;
				if (teamid != _o_.teamid) return false;
				return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			int _h_ = 0;
			// The hash is teamid itself.
			_h_ += teamid;
			return _h_;
		}

		public override string ToString()
		{
			System.Text.StringBuilder _s_ = new System.Text.StringBuilder();
			_s_.Append("(");
			// teamid 8 prints as (8,).
			_s_.Append(teamid).Append(",");
			_s_.Append(")");
			return _s_.ToString();
		}
	}
}
