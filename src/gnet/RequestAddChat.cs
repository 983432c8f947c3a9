/*
 * Carries two UTF-8 strings, chat_union and chat_text, and an int index as a message registered
 * under type 131205. marshal writes the two strings and then the int, unmarshal reads them back in
 * that order, and Process is empty.
 */
namespace gnet
{
	public class RequestAddChat : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 131205;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		static RequestAddChat()
		{
			RequestAddChat _Q_ = new RequestAddChat();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public string chat_union; 
		public string chat_text; 
		public int index; 

		public RequestAddChat()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			chat_union = "";
			chat_text = "";
			index = 0;
		}

		public RequestAddChat(string _chat_union_, string _chat_text_, int _index_)
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			// Both strings pass through string.Copy, so the message holds its own string
			// instances, and Clone goes through this constructor too.
			this.chat_union = string.Copy(_chat_union_);
			this.chat_text = string.Copy(_chat_text_);
			this.index = _index_;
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
			return new RequestAddChat(chat_union, chat_text, index);
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			// chat_union must come before chat_text. Both are strings, so swapping the order on
			// one side only would exchange their values instead of failing.
			_os_.marshal(chat_union, "UTF-8");
			_os_.marshal(chat_text, "UTF-8");
			_os_.marshal(index);
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			chat_union = _os_.unmarshal_String("UTF-8");
			chat_text = _os_.unmarshal_String("UTF-8");
			index = _os_.unmarshal_int();
			return _os_;
		}

		public override bool Equals(object _o1_)
		{
			if (_o1_ == this) return true;
			if (_o1_.GetType() == typeof(RequestAddChat))
			{
				RequestAddChat _o_ = (RequestAddChat)_o1_;
				if (!chat_union.Equals(_o_.chat_union)) return false;
				if (!chat_text.Equals(_o_.chat_text)) return false;
				if (index != _o_.index) return false;
				return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			int _h_ = 0;
			// Adds both string hashes and index, wrapping on overflow, so equal messages hash
			// equally.
			_h_ += chat_union.GetHashCode();
			_h_ += chat_text.GetHashCode();
			_h_ += index;
			return _h_;
		}

		public override string ToString()
		{
			System.Text.StringBuilder _s_ = new System.Text.StringBuilder();
			_s_.Append("(");
			// Only the string lengths appear, so chat_union "ab", chat_text "hello" and index 0
			// give (T2,T5,0,).
			_s_.Append("T").Append(chat_union.Length).Append(",");
			_s_.Append("T").Append(chat_text.Length).Append(",");
			_s_.Append(index).Append(",");
			_s_.Append(")");
			return _s_.ToString();
		}
	}
}
