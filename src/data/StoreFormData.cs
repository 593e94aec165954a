namespace data
{
	/// <summary>
	/// A store form: how guests pay (regiType_ 0 self-pay, 1 admission, 2 collection), the goods a
	/// table serves by default, and the percentage of takes for each generation and gender.
	/// </summary>
	public class StoreFormData
	{
		public int id_;
		public int regiType_;
		public int baseGoods_;
		public int[][] stockShelfTakeRate_;
	}
}
