namespace gnet
{
	/// <summary>
	/// Reply to RequestRankResult: the player's league phase (-1 before the league starts), rank
	/// (0-based), scores, challenges and wins, and the ranking rows.
	/// </summary>
	public class ReturnRankResult : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 262201;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		static ReturnRankResult()
		{
			ReturnRankResult _Q_ = new ReturnRankResult();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		/// <summary>
		/// The last reply processed; not on the wire. Logging out sets it back to null.
		/// </summary>
		public static ReturnRankResult rr;

		public int phase; 
		public int rank; 
		public int scores; 
		public int challenges; 
		public int wins; 
		public System.Collections.Generic.List<PhaseItemBean> all; 

		public ReturnRankResult()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			phase = 0;
			rank = 0;
			scores = 0;
			challenges = 0;
			wins = 0;
			all = new System.Collections.Generic.List<PhaseItemBean>();
		}

		public override void Process(GNET.IO.Manager manager, GNET.IO.Session session)
		{
			rr = this;
			// LianSaiView.SetData is private, so it is reached by message through the league
			// panel, whose GameObject also holds the LianSaiView.
			GameStart.liansaiPanel.SendMessage("SetData", this);
		}

		public override int getType()
		{
			return PROTOCOL_TYPE;
		}

		public override object Clone()
		{
			ReturnRankResult _o_ = new ReturnRankResult();
			_o_.phase = phase;
			_o_.rank = rank;
			_o_.scores = scores;
			_o_.challenges = challenges;
			_o_.wins = wins;
			foreach (PhaseItemBean _v_ in all)
			{
				_o_.all.Add((PhaseItemBean)_v_.Clone());
			}
			return _o_;
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(phase);
			_os_.marshal(rank);
			_os_.marshal(scores);
			_os_.marshal(challenges);
			_os_.marshal(wins);
			// The list goes as its count, then each row.
			_os_.marshal(all.Count);
			foreach (PhaseItemBean _v_ in all)
			{
				_os_.marshal(_v_);
			}
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			phase = _os_.unmarshal_int();
			rank = _os_.unmarshal_int();
			scores = _os_.unmarshal_int();
			challenges = _os_.unmarshal_int();
			wins = _os_.unmarshal_int();
			// The list is emptied first, so the rows read replace any held before.
			all.Clear();
			for (int _n_ = _os_.unmarshal_int(); _n_ > 0; --_n_)
			{
				PhaseItemBean _v_ = new PhaseItemBean();
				_v_.unmarshal(_os_);
				all.Add(_v_);
			}
			return _os_;
		}
	}
}
