namespace gnet
{
	/// <summary>
	/// Reply to a capsule draw: item_type says what was drawn (an AwardType value), item names a
	/// chip or design by id, and acc is the accessory when a part was drawn. Process hands it to the
	/// shop's capsule panel, which charges the stored price and shows the result.
	/// </summary>
	public class ReturnEgg : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 262206;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		static ReturnEgg()
		{
			ReturnEgg _Q_ = new ReturnEgg();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public int item_type; 
		public int item; 
		public Acc acc; 

		public ReturnEgg()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			item_type = 0;
			item = 0;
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
			ReturnEgg _o_ = new ReturnEgg();
			_o_.item_type = item_type;
			_o_.item = item;
			_o_.acc = (Acc)acc.Clone();
			return _o_;
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(item_type);
			_os_.marshal(item);
			_os_.marshal(acc);
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			item_type = _os_.unmarshal_int();
			item = _os_.unmarshal_int();
			// Unmarshals into the existing Acc created by the constructor.
			acc.unmarshal(_os_);
			return _os_;
		}
	}
}
