namespace gnet
{
	/// <summary>
	/// Asks for the capsule-machine offers; it has no fields, so the body is empty. The server
	/// answers with ReturnEggsInfos. Process is empty, as it is only sent from the client.
	/// </summary>
	public class RequestEggsInfos : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 131108;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		static RequestEggsInfos()
		{
			RequestEggsInfos _Q_ = new RequestEggsInfos();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public RequestEggsInfos()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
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
			return new RequestEggsInfos();
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			return _os_;
		}
	}
}
