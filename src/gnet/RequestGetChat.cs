namespace gnet
{
	/// <summary>
	/// Polls the chat from the position index, which the last ReturnGetChat gave; -1 asks for a
	/// full fetch. The server answers with ReturnGetChat. Process is empty, as it is only sent from
	/// the client.
	/// </summary>
	public class RequestGetChat : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 131107;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		static RequestGetChat()
		{
			RequestGetChat _Q_ = new RequestGetChat();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public int index; 

		public RequestGetChat()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			index = 0;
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
			RequestGetChat _o_ = new RequestGetChat();
			_o_.index = index;
			return _o_;
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(index);
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			index = _os_.unmarshal_int();
			return _os_;
		}
	}
}
