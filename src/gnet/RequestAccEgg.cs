/*
 * Carries a single int, egg_type, as a message registered under type 131200, with 32 passed as its
 * size to the protocol base. The message is written and read as that one int, and Process does
 * nothing on receipt.
 */
namespace gnet
{
	public class RequestAccEgg : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 131200;

		public static readonly int PROTOCOL_SIZE = 32;

		public static readonly int PROTOCOL_PRIO = 1;
		/// <summary>
		/// Registration happens in the static constructor, so it takes effect only once this class
		/// has been touched at runtime.
		/// </summary>
		static RequestAccEgg()
		{
			RequestAccEgg _Q_ = new RequestAccEgg();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public int egg_type; 

		public RequestAccEgg()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			egg_type = 0;
		}

		public RequestAccEgg(int _egg_type_)
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			this.egg_type = _egg_type_;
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
			return new RequestAccEgg(egg_type);
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(egg_type);
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			egg_type = _os_.unmarshal_int();
			return _os_;
		}

		public override bool Equals(object _o1_)
		{
			if (_o1_ == this) return true;
			if (_o1_.GetType() == typeof(RequestAccEgg))
			{
				RequestAccEgg _o_ = (RequestAccEgg)_o1_;
				if (egg_type != _o_.egg_type) return false;
				return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			int _h_ = 0;
			// The hash is just egg_type, so egg_type 9 hashes to 9.
			_h_ += egg_type;
			return _h_;
		}

		public override string ToString()
		{
			System.Text.StringBuilder _s_ = new System.Text.StringBuilder();
			_s_.Append("(");
			// egg_type 2 prints as (2,).
			_s_.Append(egg_type).Append(",");
			_s_.Append(")");
			return _s_.ToString();
		}
	}
}
