/*
 * Server notice carrying one int, the logged-on day count, which is also its whole wire form. The
 * static constructor registers a prototype under PROTOCOL_TYPE when the class is first used.
 * Process hands the received message itself to the logonaward component on
 * GameStart.logonawardPanel.
 */
namespace gnet
{
	/// <summary>
	/// Sent by the server with the number of days the player has logged on, for the log-on award
	/// panel.
	/// </summary>
	public class NotifyLogonAwards : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 262203;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		static NotifyLogonAwards()
		{
			NotifyLogonAwards _Q_ = new NotifyLogonAwards();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public int logdays; 

		public NotifyLogonAwards()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			logdays = 0;
		}

		public override void Process(GNET.IO.Manager manager, GNET.IO.Session session)
		{
			GameStart.logonawardPanel.GetComponent<logonaward>().Run(this);
		}

		public override int getType()
		{
			return PROTOCOL_TYPE;
		}

		public override object Clone()
		{
			NotifyLogonAwards _o_ = new NotifyLogonAwards();
			_o_.logdays = logdays;
			return _o_;
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(logdays);
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			logdays = _os_.unmarshal_int();
			return _os_;
		}
	}
}
