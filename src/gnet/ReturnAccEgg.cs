namespace gnet
{
	/// <summary>
	/// Reply to a part-capsule draw: the accessory drawn. Process hands it to the shop's capsule
	/// panel, which charges the stored price and shows the part.
	/// </summary>
	public class ReturnAccEgg : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 262205;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		static ReturnAccEgg()
		{
			ReturnAccEgg _Q_ = new ReturnAccEgg();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public Acc acc; 

		public ReturnAccEgg()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			acc = new Acc();
		}

		public override void Process(GNET.IO.Manager manager, GNET.IO.Session session)
		{
			GameStart.shangchengPanel.transform.Find("niudanpanel").GetComponent<niudanpanelInit>().playEgg(this);
		}

		public override int getType()
		{
			return PROTOCOL_TYPE;
		}

		public override object Clone()
		{
			ReturnAccEgg _o_ = new ReturnAccEgg();
			_o_.acc = (Acc)acc.Clone();
			return _o_;
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(acc);
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			// Unmarshals into the existing Acc created by the constructor.
			acc.unmarshal(_os_);
			return _os_;
		}
	}
}
