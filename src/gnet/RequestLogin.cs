namespace gnet
{
	/// <summary>
	/// Login request with the account name, password and client version; Process is empty, as it
	/// is only sent from the client.
	/// </summary>
	public class RequestLogin : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 131101;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		static RequestLogin()
		{
			RequestLogin _Q_ = new RequestLogin();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public string username; 
		public string password; 
		public string version; 

		public RequestLogin()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			username = "";
			password = "";
			version = "";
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
			RequestLogin _o_ = new RequestLogin();
			_o_.username = username;
			_o_.password = password;
			_o_.version = version;
			return _o_;
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			// Order on the wire is username, password, version, all as UTF-8.
			_os_.marshal(username, "UTF-8");
			_os_.marshal(password, "UTF-8");
			_os_.marshal(version, "UTF-8");
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			username = _os_.unmarshal_String("UTF-8");
			password = _os_.unmarshal_String("UTF-8");
			version = _os_.unmarshal_String("UTF-8");
			return _os_;
		}
	}
}
