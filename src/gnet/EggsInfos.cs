namespace gnet
{
	/// <summary>
	/// One capsule-machine offer in ReturnEggsInfos: the sale window as date-time text, the normal
	/// price (gem1 or money1) and the sale price (gem2 or money2).
	/// </summary>
	public class EggsInfos : GNET.Common.Marshal
	{
		public string time_start; 
		public string time_end; 
		public int gem1; 
		public int money1; 
		public int gem2; 
		public int money2; 

		public EggsInfos()
		{
			time_start = "";
			time_end = "";
			gem1 = 0;
			money1 = 0;
			gem2 = 0;
			money2 = 0;
		}

		public object Clone()
		{
			EggsInfos _o_ = new EggsInfos();
			_o_.time_start = time_start;
			_o_.time_end = time_end;
			_o_.gem1 = gem1;
			_o_.money1 = money1;
			_o_.gem2 = gem2;
			_o_.money2 = money2;
			return _o_;
		}

		public GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(time_start, "UTF-8");
			_os_.marshal(time_end, "UTF-8");
			_os_.marshal(gem1);
			_os_.marshal(money1);
			_os_.marshal(gem2);
			_os_.marshal(money2);
			return _os_;
		}

		public GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			time_start = _os_.unmarshal_String("UTF-8");
			time_end = _os_.unmarshal_String("UTF-8");
			gem1 = _os_.unmarshal_int();
			money1 = _os_.unmarshal_int();
			gem2 = _os_.unmarshal_int();
			money2 = _os_.unmarshal_int();
			return _os_;
		}
	}
}
