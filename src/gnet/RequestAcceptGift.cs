/*
 * Carries one int, frienduid, as a message registered under type 786443. It serializes as that
 * single int, Process is empty, and equality, hashing and text form all depend on that one field.
 */
namespace gnet
{
	public class RequestAcceptGift : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 786443;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		static RequestAcceptGift()
		{
			RequestAcceptGift _Q_ = new RequestAcceptGift();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public int frienduid; 

		public RequestAcceptGift()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			frienduid = 0;
		}

		public RequestAcceptGift(int _frienduid_)
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			// Clone uses this constructor, so a clone holds the same frienduid as its source.
			this.frienduid = _frienduid_;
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
			return new RequestAcceptGift(frienduid);
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(frienduid);
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			frienduid = _os_.unmarshal_int();
			return _os_;
		}

		public override bool Equals(object _o1_)
		{
			if (_o1_ == this) return true;
			// Uses GetType equality rather than is, so only objects whose runtime type is exactly
			// RequestAcceptGift can compare equal.
			if (_o1_.GetType() == typeof(RequestAcceptGift))
			{
				RequestAcceptGift _o_ = (RequestAcceptGift)_o1_;
				if (frienduid != _o_.frienduid) return false;
				return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			int _h_ = 0;
			// The hash is the frienduid value itself, so equal messages always get equal hashes.
			_h_ += frienduid;
			return _h_;
		}

		public override string ToString()
		{
			System.Text.StringBuilder _s_ = new System.Text.StringBuilder();
			_s_.Append("(");
			// frienduid 12 prints as (12,).
			_s_.Append(frienduid).Append(",");
			_s_.Append(")");
			return _s_.ToString();
		}
	}
}
