namespace gnet
{
	/// <summary>
	/// One row of the league ranking in ReturnRankResult: the player's id and name, wins and
	/// scores.
	/// </summary>
	public class PhaseItemBean : GNET.Common.Marshal
	{
		public int id; 
		public string name; 
		public int wins; 
		public int scores; 

		public PhaseItemBean()
		{
			id = 0;
			name = "";
			wins = 0;
			scores = 0;
		}

		public object Clone()
		{
			PhaseItemBean _o_ = new PhaseItemBean();
			_o_.id = id;
			_o_.name = name;
			_o_.wins = wins;
			_o_.scores = scores;
			return _o_;
		}

		public GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(id);
			_os_.marshal(name, "UTF-8");
			_os_.marshal(wins);
			_os_.marshal(scores);
			return _os_;
		}

		public GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			id = _os_.unmarshal_int();
			name = _os_.unmarshal_String("UTF-8");
			wins = _os_.unmarshal_int();
			scores = _os_.unmarshal_int();
			return _os_;
		}
	}
}
