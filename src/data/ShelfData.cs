namespace data
{
	/// <summary>
	/// A shelf kind. flag_ takes the same FLG_* bits as a character's flag word.
	/// </summary>
	public class ShelfData
	{
		public int id_;
		public int flag_;
		public int mapchipPattern_;
		public int useAttitude_;
		public int usePType_;
		public int useCapacity_;
		public int kitchenType_;
		public int stockMax_;
		public MapchipData mapchipData_;

		public MapchipData GetMapchipData()
		{
			return mapchipData_;
		}
	}
}
