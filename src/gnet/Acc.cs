namespace gnet
{
	/// <summary>
	/// An accessory (car part) the player owns: its part id and its properties by key (1 is a
	/// battery's charge, 2 its wear, 100 the level).
	/// </summary>
	public class Acc : GNET.Common.Marshal
	{
		public int id; 
		public System.Collections.Generic.Dictionary<int, float> property; 

		public Acc()
		{
			id = 0;
			property = new System.Collections.Generic.Dictionary<int, float>();
		}

		public object Clone()
		{
			Acc _o_ = new Acc();
			_o_.id = id;
			foreach (System.Collections.Generic.KeyValuePair<int, float> _e_ in property)
			{
				_o_.property.Add(_e_.Key, _e_.Value);
			}
			return _o_;
		}

		public GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			// The dictionary goes as its count, then each key (int) and value (float).
			_os_.marshal(id);
			_os_.marshal(property.Count);
			foreach (System.Collections.Generic.KeyValuePair<int, float> _e_ in property)
			{
				_os_.marshal(_e_.Key);
				_os_.marshal(_e_.Value);
			}
			return _os_;
		}

		public GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			// The dictionary is emptied first, so the pairs read replace any held before; a key
			// read twice keeps its last value.
			id = _os_.unmarshal_int();
			property.Clear();
			for (int _n_ = _os_.unmarshal_int(); _n_ > 0; --_n_)
			{
				int _k_ = _os_.unmarshal_int();
				float _v_ = _os_.unmarshal_float();
				property[_k_] = _v_;
			}
			return _os_;
		}
	}
}
