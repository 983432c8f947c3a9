/*
 * Carries three ints, teamid, uid and accepttype, as a message registered under type 131223.
 * marshal writes them in that order and unmarshal reads them back in the same order, while Process
 * does nothing.
 */
namespace gnet
{
	public class RequestAcceptTeamMem : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 131223;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		/// <summary>
		/// Registers a default-constructed instance under PROTOCOL_TYPE when the class is first
		/// used.
		/// </summary>
		static RequestAcceptTeamMem()
		{
			RequestAcceptTeamMem _Q_ = new RequestAcceptTeamMem();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public int teamid; 
		public int uid; 
		public int accepttype; 

		public RequestAcceptTeamMem()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			teamid = 0;
			uid = 0;
			accepttype = 0;
		}

		public RequestAcceptTeamMem(int _teamid_, int _uid_, int _accepttype_)
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			this.teamid = _teamid_;
			this.uid = _uid_;
			this.accepttype = _accepttype_;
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
			return new RequestAcceptTeamMem(teamid, uid, accepttype);
		}

		/// <summary>
		/// The field order is teamid, uid, accepttype. Changing it here without changing unmarshal
		/// would make unmarshal assign each int to the wrong field.
		/// </summary>
		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(teamid);
			_os_.marshal(uid);
			_os_.marshal(accepttype);
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			teamid = _os_.unmarshal_int();
			uid = _os_.unmarshal_int();
			accepttype = _os_.unmarshal_int();
			return _os_;
		}

		public override bool Equals(object _o1_)
		{
			if (_o1_ == this) return true;
			if (_o1_.GetType() == typeof(RequestAcceptTeamMem))
			{
				RequestAcceptTeamMem _o_ = (RequestAcceptTeamMem)_o1_;
				if (teamid != _o_.teamid) return false;
				if (uid != _o_.uid) return false;
				if (accepttype != _o_.accepttype) return false;
				return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			int _h_ = 0;
			// Sums all three with int wraparound, so teamid 10, uid 20 and accepttype 1 hash to
			// 31, and any permutation of those values hashes the same.
			_h_ += teamid;
			_h_ += uid;
			_h_ += accepttype;
			return _h_;
		}

		public override string ToString()
		{
			System.Text.StringBuilder _s_ = new System.Text.StringBuilder();
			_s_.Append("(");
			// Those same values print as (10,20,1,).
			_s_.Append(teamid).Append(",");
			_s_.Append(uid).Append(",");
			_s_.Append(accepttype).Append(",");
			_s_.Append(")");
			return _s_.ToString();
		}
	}
}
