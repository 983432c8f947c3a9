namespace gnet
{
	/// <summary>
	/// Asks to view another player, by uid on a map, with the nickname as shown. Process is empty,
	/// as it is only sent from the client.
	/// </summary>
	public class RequestViewPeer : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 131105;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		static RequestViewPeer()
		{
			RequestViewPeer _Q_ = new RequestViewPeer();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public int uid; 
		public short map; 
		public string nickname; 

		public RequestViewPeer()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			uid = 0;
			map = 0;
			nickname = "";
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
			RequestViewPeer _o_ = new RequestViewPeer();
			_o_.uid = uid;
			_o_.map = map;
			_o_.nickname = nickname;
			return _o_;
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			// map goes on the wire as a 2-byte short, between the two other fields.
			_os_.marshal(uid);
			_os_.marshal(map);
			_os_.marshal(nickname, "UTF-8");
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			uid = _os_.unmarshal_int();
			map = _os_.unmarshal_short();
			nickname = _os_.unmarshal_String("UTF-8");
			return _os_;
		}
	}
}
