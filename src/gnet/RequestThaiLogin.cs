namespace gnet
{
	/// <summary>
	/// Login request of the Thai login view: the caller puts in the account name and password
	/// Base64-encoded, and the client version. Process is empty, as it is only sent from the client.
	/// </summary>
	public class RequestThaiLogin : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 131102;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		static RequestThaiLogin()
		{
			RequestThaiLogin _Q_ = new RequestThaiLogin();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public string username; 
		public string password; 
		public string version; 

		public RequestThaiLogin()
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
			RequestThaiLogin _o_ = new RequestThaiLogin();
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
