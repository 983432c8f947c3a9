namespace gnet
{
	/// <summary>
	/// One daily quest: its template id tid, its type, and the progress made toward target. The
	/// quest is done once progress reaches target; claimed is 1 once its award was taken, else 0.
	/// </summary>
	public class Daily : GNET.Common.Marshal
	{
		public int tid; 
		public int type; 
		public int progress; 
		public int target; 
		public int claimed; 

		public Daily()
		{
			tid = 0;
			type = 0;
			progress = 0;
			target = 0;
			claimed = 0;
		}

		public object Clone()
		{
			Daily _o_ = new Daily();
			_o_.tid = tid;
			_o_.type = type;
			_o_.progress = progress;
			_o_.target = target;
			_o_.claimed = claimed;
			return _o_;
		}

		public GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(tid);
			_os_.marshal(type);
			_os_.marshal(progress);
			_os_.marshal(target);
			_os_.marshal(claimed);
			return _os_;
		}

		public GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			tid = _os_.unmarshal_int();
			type = _os_.unmarshal_int();
			progress = _os_.unmarshal_int();
			target = _os_.unmarshal_int();
			claimed = _os_.unmarshal_int();
			return _os_;
		}

		public override bool Equals(object _o1_)
		{
			if (_o1_ == this) return true;
			// null is never equal; otherwise compares exact runtime type, then every field.
			if (_o1_ != null && _o1_.GetType() == typeof(Daily))
			{
				Daily _o_ = (Daily)_o1_;
				if (tid != _o_.tid) return false;
				if (type != _o_.type) return false;
				if (progress != _o_.progress) return false;
				if (target != _o_.target) return false;
				if (claimed != _o_.claimed) return false;
				return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			int _h_ = 0;
			_h_ += tid;
			_h_ += type;
			_h_ += progress;
			_h_ += target;
			_h_ += claimed;
			return _h_;
		}

		public override string ToString()
		{
			System.Text.StringBuilder _s_ = new System.Text.StringBuilder();
			_s_.Append("(");
			_s_.Append(tid).Append(",");
			_s_.Append(type).Append(",");
			_s_.Append(progress).Append(",");
			_s_.Append(target).Append(",");
			_s_.Append(claimed).Append(",");
			_s_.Append(")");
			return _s_.ToString();
		}
	}
}
