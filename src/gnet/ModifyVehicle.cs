namespace gnet
{
	/// <summary>
	/// Changes the parts mounted on car vid: the accessory ids in adds are mounted, those in dels
	/// taken off. Process is empty, as it is only sent from the client.
	/// </summary>
	public class ModifyVehicle : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 131110;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		static ModifyVehicle()
		{
			ModifyVehicle _Q_ = new ModifyVehicle();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public int vid; 
		public System.Collections.Generic.List<int> adds; 
		public System.Collections.Generic.List<int> dels; 

		public ModifyVehicle()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			vid = 0;
			adds = new System.Collections.Generic.List<int>();
			dels = new System.Collections.Generic.List<int>();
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
			ModifyVehicle _o_ = new ModifyVehicle();
			_o_.vid = vid;
			_o_.adds.AddRange(adds);
			_o_.dels.AddRange(dels);
			return _o_;
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			// Each list goes as its count, then each id.
			_os_.marshal(vid);
			_os_.marshal(adds.Count);
			foreach (int _v_ in adds)
			{
				_os_.marshal(_v_);
			}
			_os_.marshal(dels.Count);
			foreach (int _v_ in dels)
			{
				_os_.marshal(_v_);
			}
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			// The lists are emptied first, so the ids read replace any held before.
			vid = _os_.unmarshal_int();
			adds.Clear();
			for (int _n_ = _os_.unmarshal_int(); _n_ > 0; --_n_)
			{
				adds.Add(_os_.unmarshal_int());
			}
			dels.Clear();
			for (int _n_ = _os_.unmarshal_int(); _n_ > 0; --_n_)
			{
				dels.Add(_os_.unmarshal_int());
			}
			return _os_;
		}
	}
}
