/*
 * Carries a nickname string and an int flag as a message registered under type 786451. marshal
 * writes the nickname as UTF-8 and then the flag, unmarshal reads them back in that order, and
 * Process is empty.
 */
namespace gnet
{
	public class RequestAcceptFriend : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 786451;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		static RequestAcceptFriend()
		{
			RequestAcceptFriend _Q_ = new RequestAcceptFriend();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public string nickname; 
		public int flag; 

		public RequestAcceptFriend()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			nickname = "";
			flag = 0;
		}

		public RequestAcceptFriend(string _nickname_, int _flag_)
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			// string.Copy makes the field a separate string instance from the argument, and this
			// constructor is also the path Clone takes.
			this.nickname = string.Copy(_nickname_);
			this.flag = _flag_;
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
			return new RequestAcceptFriend(nickname, flag);
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(nickname, "UTF-8");
			_os_.marshal(flag);
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			nickname = _os_.unmarshal_String("UTF-8");
			flag = _os_.unmarshal_int();
			return _os_;
		}

		public override bool Equals(object _o1_)
		{
			if (_o1_ == this) return true;
			if (_o1_.GetType() == typeof(RequestAcceptFriend))
			{
				RequestAcceptFriend _o_ = (RequestAcceptFriend)_o1_;
				// string.Equals compares ordinally and is case-sensitive, so "abc" and "ABC"
				// differ.
				if (!nickname.Equals(_o_.nickname)) return false;
				if (flag != _o_.flag) return false;
				return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			int _h_ = 0;
			_h_ += nickname.GetHashCode();
			_h_ += flag;
			return _h_;
		}

		public override string ToString()
		{
			System.Text.StringBuilder _s_ = new System.Text.StringBuilder();
			_s_.Append("(");
			// Logs only the nickname length after a T, so nickname "abc" with flag 1 gives
			// (T3,1,).
			_s_.Append("T").Append(nickname.Length).Append(",");
			_s_.Append(flag).Append(",");
			_s_.Append(")");
			return _s_.ToString();
		}
	}
}
