namespace gnet
{
	/// <summary>
	/// The player's daily quests, in the order the server sends them.
	/// </summary>
	public class QuestsBean : GNET.Common.Marshal
	{
		public System.Collections.Generic.List<Daily> dailys; 

		public QuestsBean()
		{
			dailys = new System.Collections.Generic.List<Daily>();
		}

		/// <summary>
		/// Deep copy: a new list holding a clone of each Daily, so changes to either side do not
		/// reach the other.
		/// </summary>
		public object Clone()
		{
			QuestsBean _o_ = new QuestsBean();
			foreach (Daily _v_ in dailys)
			{
				_o_.dailys.Add((Daily)_v_.Clone());
			}
			return _o_;
		}

		public GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			// The list goes as its count, then each Daily.
			_os_.marshal(dailys.Count);
			foreach (Daily _v_ in dailys)
			{
				_os_.marshal(_v_);
			}
			return _os_;
		}

		public GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			// The list is emptied first, so the quests read replace any held before.
			dailys.Clear();
			for (int _n_ = _os_.unmarshal_int(); _n_ > 0; --_n_)
			{
				Daily _v_ = new Daily();
				_v_.unmarshal(_os_);
				dailys.Add(_v_);
			}
			return _os_;
		}

		public override bool Equals(object _o1_)
		{
			if (_o1_ == this) return true;
			// Equal when both lists hold equal Daily entries in the same order.
			if (_o1_ != null && _o1_.GetType() == typeof(QuestsBean))
			{
				QuestsBean _o_ = (QuestsBean)_o1_;
				if (dailys.Count != _o_.dailys.Count) return false;
				for (int _i_ = 0; _i_ < dailys.Count; ++_i_)
				{
					if (!dailys[_i_].Equals(_o_.dailys[_i_])) return false;
				}
				return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			// Built from the entries, so equal beans give equal hashes.
			int _h_ = 0;
			foreach (Daily _v_ in dailys)
			{
				_h_ = _h_ * 31 + _v_.GetHashCode();
			}
			return _h_;
		}

		public override string ToString()
		{
			System.Text.StringBuilder _s_ = new System.Text.StringBuilder();
			_s_.Append("(");
			_s_.Append("[");
			foreach (Daily _v_ in dailys)
			{
				_s_.Append(_v_).Append(",");
			}
			_s_.Append("]").Append(",");
			_s_.Append(")");
			return _s_.ToString();
		}
	}
}
