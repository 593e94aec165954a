namespace data
{
	/// <summary>
	/// A kind of goods. Param 0 is the price.
	/// </summary>
	public class GoodsData
	{
		public int id_;
		public int[] param_;

		public int GetParam(int index, game.Map map)
		{
			return param_[index];
		}
	}
}
