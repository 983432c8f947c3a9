/*
 * Message that carries one mail id. The static constructor registers an instance under
 * PROTOCOL_TYPE, and marshal and unmarshal write and read the id as a single int. Process does
 * nothing when one arrives.
 */
namespace gnet
{
	/// <summary>
	/// Marks one mail as read by its id. Process is empty, as it is only sent from the client.
	/// </summary>
	public class RequestReadMail : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 131106;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		/// <summary>
		/// Runs once, the first time the type is used, so registration waits until then.
		/// </summary>
		static RequestReadMail()
		{
			RequestReadMail _Q_ = new RequestReadMail();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public int mailid; 

		public RequestReadMail()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			mailid = 0;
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
			RequestReadMail _o_ = new RequestReadMail();
			_o_.mailid = mailid;
			return _o_;
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			// The whole body is this one int, and unmarshal reads it back in the same form.
			_os_.marshal(mailid);
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			mailid = _os_.unmarshal_int();
			return _os_;
		}
	}
}
