/*
 * Carries one UTF-8 nickname string as a message registered under type 786449. It is serialized as
 * that single string, and Process does nothing on receipt.
 */
namespace gnet
{
	public class RequestAddFriend : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 786449;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		static RequestAddFriend()
		{
			RequestAddFriend _Q_ = new RequestAddFriend();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public string nickname; 

		public RequestAddFriend()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			// Defaults to an empty string, so Equals, GetHashCode and ToString, which call methods
			// on nickname, work on a default instance.
			nickname = "";
		}

		public RequestAddFriend(string _nickname_)
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			this.nickname = string.Copy(_nickname_);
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
			return new RequestAddFriend(nickname);
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(nickname, "UTF-8");
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			// Replaces nickname with the next UTF-8 string decoded from the stream.
			nickname = _os_.unmarshal_String("UTF-8");
			return _os_;
		}

		public override bool Equals(object _o1_)
		{
			if (_o1_ == this) return true;
			if (_o1_.GetType() == typeof(RequestAddFriend))
			{
				RequestAddFriend _o_ = (RequestAddFriend)_o1_;
				// string.Equals compares ordinally and is case-sensitive.
				if (!nickname.Equals(_o_.nickname)) return false;
				return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			int _h_ = 0;
			_h_ += nickname.GetHashCode();
			return _h_;
		}

		public override string ToString()
		{
			System.Text.StringBuilder _s_ = new System.Text.StringBuilder();
			_s_.Append("(");
			// Prints only the length, so nickname "abc" gives (T3,).
			_s_.Append("T").Append(nickname.Length).Append(",");
			_s_.Append(")");
			return _s_.ToString();
		}
	}
}
