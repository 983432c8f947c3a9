namespace gnet
{
	/// <summary>
	/// Reply to RequestGetChat: the next poll position and the chat lines since the last one.
	/// </summary>
	public class ReturnGetChat : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 262202;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		static ReturnGetChat()
		{
			ReturnGetChat _Q_ = new ReturnGetChat();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public int index; 
		public System.Collections.Generic.List<ChatInfos> chats; 

		public ReturnGetChat()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			index = 0;
			chats = new System.Collections.Generic.List<ChatInfos>();
		}

		public override void Process(GNET.IO.Manager manager, GNET.IO.Session session)
		{
			// Assumes the chat panel and its "kuangti/mailsv/mailgrid" child exist; a missing node
			// makes Find return null and the next call throws.
			GameStart.liaotianPanel.transform.Find("kuangti/mailsv/mailgrid").GetComponent<liaotiangetchatevent>().setchatinfo(this);
		}

		public override int getType()
		{
			return PROTOCOL_TYPE;
		}

		public override object Clone()
		{
			ReturnGetChat _o_ = new ReturnGetChat();
			_o_.index = index;
			foreach (ChatInfos _v_ in chats)
			{
				_o_.chats.Add((ChatInfos)_v_.Clone());
			}
			return _o_;
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(index);
			// The list goes as its count, then each line.
			_os_.marshal(chats.Count);
			foreach (ChatInfos _v_ in chats)
			{
				_os_.marshal(_v_);
			}
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			index = _os_.unmarshal_int();
			// The list is emptied first, so the lines read replace any held before.
			chats.Clear();
			for (int _n_ = _os_.unmarshal_int(); _n_ > 0; --_n_)
			{
				ChatInfos _v_ = new ChatInfos();
				_v_.unmarshal(_os_);
				chats.Add(_v_);
			}
			return _os_;
		}
	}
}
