/*
 * Carries two ints, chip and acc, as a message registered under type 131162, with 32 passed as its
 * size to the protocol base. Process is empty, and marshal writes chip then acc in the order
 * unmarshal reads them back.
 */
namespace gnet
{
	public class RequestAccChip : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 131162;

		public static readonly int PROTOCOL_SIZE = 32;

		public static readonly int PROTOCOL_PRIO = 1;
		static RequestAccChip()
		{
			RequestAccChip _Q_ = new RequestAccChip();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public int chip; 
		public int acc; 

		public RequestAccChip()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			chip = 0;
			acc = 0;
		}

		public RequestAccChip(int _chip_, int _acc_)
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			this.chip = _chip_;
			this.acc = _acc_;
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
			return new RequestAccChip(chip, acc);
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(chip);
			_os_.marshal(acc);
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			chip = _os_.unmarshal_int();
			acc = _os_.unmarshal_int();
			return _os_;
		}

		public override bool Equals(object _o1_)
		{
			if (_o1_ == this) return true;
			// Compares exact runtime types, so a subclass instance never equals a RequestAccChip,
			// even with the same fields.
			if (_o1_.GetType() == typeof(RequestAccChip))
			{
				RequestAccChip _o_ = (RequestAccChip)_o1_;
				if (chip != _o_.chip) return false;
				if (acc != _o_.acc) return false;
				return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			int _h_ = 0;
			// Adds the two fields with int wraparound, so chip 2 with acc 5 and chip 5 with acc 2
			// both hash to 7.
			_h_ += chip;
			_h_ += acc;
			return _h_;
		}

		public override string ToString()
		{
			System.Text.StringBuilder _s_ = new System.Text.StringBuilder();
			_s_.Append("(");
			// For chip 4 and acc 1 this builds (4,1,), including the trailing comma.
			_s_.Append(chip).Append(",");
			_s_.Append(acc).Append(",");
			_s_.Append(")");
			return _s_.ToString();
		}
	}
}
