namespace gnet
{
	/// <summary>
	/// The player's garage: the accessories held by accessory id, the accessory slots left
	/// (accslot[0], one taken per part added) and the cars by car id. Not sent on the wire.
	/// </summary>
	public class Vehicles
	{
		public System.Collections.Generic.Dictionary<int, Acc> accs = new System.Collections.Generic.Dictionary<int, Acc>();
		public int[] accslot = new int[1];
		public System.Collections.Generic.Dictionary<int, Vehicle> cars = new System.Collections.Generic.Dictionary<int, Vehicle>();
	}
}
