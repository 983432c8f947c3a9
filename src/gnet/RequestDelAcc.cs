namespace gnet
{
	/// <summary>
	/// Deletes the listed accessories (by their ids). Process is empty, as it is only sent from the
	/// client.
	/// </summary>
	public class RequestDelAcc : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 131109;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		static RequestDelAcc()
		{
			RequestDelAcc _Q_ = new RequestDelAcc();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public System.Collections.Generic.List<int> aids; 

		public RequestDelAcc()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			aids = new System.Collections.Generic.List<int>();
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
			RequestDelAcc _o_ = new RequestDelAcc();
			_o_.aids.AddRange(aids);
			return _o_;
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			// The list goes as its count, then each id.
			_os_.marshal(aids.Count);
			foreach (int _v_ in aids)
			{
				_os_.marshal(_v_);
			}
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			// The list is emptied first, so the ids read replace any held before.
			aids.Clear();
			for (int _n_ = _os_.unmarshal_int(); _n_ > 0; --_n_)
			{
				aids.Add(_os_.unmarshal_int());
			}
			return _os_;
		}
	}
}
