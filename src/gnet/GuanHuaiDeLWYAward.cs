namespace gnet
{
	/// <summary>
	/// One gift award: award_type 1 is gold, 7 gems, 2 a part (acc), 9 blueprint pieces and 8 chips
	/// (id names the piece or chip); num is the amount. Not sent on the wire.
	/// </summary>
	public class GuanHuaiDeLWYAward
	{
		public int award_type;
		public int num;
		public int id;
		public Acc acc;
	}
}
