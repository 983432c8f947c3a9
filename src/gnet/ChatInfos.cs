/*
 * Holds one chat line's nickname and text and puts them on the stream as two UTF-8 strings, nick
 * first. Unmarshal must read them in that same order, and Clone copies both fields into a fresh
 * instance.
 */
namespace gnet
{
	/// <summary>
	/// One chat line in ReturnGetChat: the sender's nickname and the text.
	/// </summary>
	public class ChatInfos : GNET.Common.Marshal
	{
		public string nick; 
		public string text; 

		public ChatInfos()
		{
			nick = "";
			text = "";
		}

		public object Clone()
		{
			ChatInfos _o_ = new ChatInfos();
			_o_.nick = nick;
			_o_.text = text;
			return _o_;
		}

		public GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			_os_.marshal(nick, "UTF-8");
			_os_.marshal(text, "UTF-8");
			return _os_;
		}

		public GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			nick = _os_.unmarshal_String("UTF-8");
			text = _os_.unmarshal_String("UTF-8");
			return _os_;
		}
	}
}
