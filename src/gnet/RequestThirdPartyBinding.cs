/*
 * Client request whose six fields go on the stream in a fixed order: thirdpartyid and token as
 * UTF-8 strings, then thirdpartytype and bindingtype as ints, then account and password as UTF-8
 * strings. The static constructor registers a prototype under PROTOCOL_TYPE the first time the
 * class is used. The constructor starts every field at an empty string or 0.
 */
namespace gnet
{
	/// <summary>
	/// Binds a third-party sign-in (thirdpartytype 1 is Facebook) to a game account: bindingtype 1
	/// creates a new account, 2 binds an existing one. Process is empty, as it is only sent from the
	/// client.
	/// </summary>
	public class RequestThirdPartyBinding : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 131103;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		static RequestThirdPartyBinding()
		{
			RequestThirdPartyBinding _Q_ = new RequestThirdPartyBinding();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public string thirdpartyid; 
		public string token; 
		public int thirdpartytype; 
		public int bindingtype; 
		public string account; 
		public string password; 

		public RequestThirdPartyBinding()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			thirdpartyid = "";
			token = "";
			thirdpartytype = 0;
			bindingtype = 0;
			account = "";
			password = "";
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
			// Every field is a string or an int, so copying each one gives a clone that shares no
			// mutable state with this message.
			RequestThirdPartyBinding _o_ = new RequestThirdPartyBinding();
			_o_.thirdpartyid = thirdpartyid;
			_o_.token = token;
			_o_.thirdpartytype = thirdpartytype;
			_o_.bindingtype = bindingtype;
			_o_.account = account;
			_o_.password = password;
			return _o_;
		}

		/// <summary>
		/// This field order is the wire format, and unmarshal reads the same sequence. Reordering
		/// or adding a field must change both methods together and must still match the peer.
		/// </summary>
		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(thirdpartyid, "UTF-8");
			_os_.marshal(token, "UTF-8");
			_os_.marshal(thirdpartytype);
			_os_.marshal(bindingtype);
			_os_.marshal(account, "UTF-8");
			_os_.marshal(password, "UTF-8");
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			thirdpartyid = _os_.unmarshal_String("UTF-8");
			token = _os_.unmarshal_String("UTF-8");
			thirdpartytype = _os_.unmarshal_int();
			bindingtype = _os_.unmarshal_int();
			account = _os_.unmarshal_String("UTF-8");
			password = _os_.unmarshal_String("UTF-8");
			return _os_;
		}
	}
}
