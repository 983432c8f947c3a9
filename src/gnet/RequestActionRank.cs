/*
 * Carries two ints, mapid and actionid, as a message registered under type 131194, with 32 passed
 * as its size to the protocol base. Process is empty, and the two fields go out and come back in
 * the order mapid, actionid.
 */
namespace gnet
{
	public class RequestActionRank : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 131194;

		public static readonly int PROTOCOL_SIZE = 32;

		public static readonly int PROTOCOL_PRIO = 1;
		static RequestActionRank()
		{
			RequestActionRank _Q_ = new RequestActionRank();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public int mapid; 
		public int actionid; 

		public RequestActionRank()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			mapid = 0;
			actionid = 0;
		}

		public RequestActionRank(int _mapid_, int _actionid_)
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			this.mapid = _mapid_;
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
			// Builds a new message from the current field values through the two-argument
			// constructor.
			return new RequestActionRank(mapid, actionid);
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(mapid);
			_os_.marshal(actionid);
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			// Must stay in step with marshal: the first int read becomes mapid and the second
			// becomes actionid.
			mapid = _os_.unmarshal_int();
			actionid = _os_.unmarshal_int();
			return _os_;
		}

		public override bool Equals(object _o1_)
		{
			if (_o1_ == this) return true;
			if (_o1_.GetType() == typeof(RequestActionRank))
			{
				RequestActionRank _o_ = (RequestActionRank)_o1_;
				if (mapid != _o_.mapid) return false;
				if (actionid != _o_.actionid) return false;
				return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			int _h_ = 0;
			// mapid 3 with actionid 4 hashes to 7, the same as mapid 4 with actionid 3.
			_h_ += mapid;
			_h_ += actionid;
			return _h_;
		}

		public override string ToString()
		{
			System.Text.StringBuilder _s_ = new System.Text.StringBuilder();
			_s_.Append("(");
			// Those values print as (3,4,), with a trailing comma.
			_s_.Append(mapid).Append(",");
			_s_.Append(actionid).Append(",");
			_s_.Append(")");
			return _s_.ToString();
		}
	}
}
