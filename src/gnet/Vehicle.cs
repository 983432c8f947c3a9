namespace gnet
{
	/// <summary>
	/// A car the player owns: its car id, experience and level, and the accessories mounted on it
	/// by accessory id. Not sent on the wire.
	/// </summary>
	public class Vehicle
	{
		public int id;
		public int exp;
		public int level;
		public System.Collections.Generic.Dictionary<int, Acc> accs = new System.Collections.Generic.Dictionary<int, Acc>();
	}
}
