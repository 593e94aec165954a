namespace data
{
	/// <summary>
	/// A mapchip kind: what a shelf of this kind stands on and how big it is, in address2 cells.
	/// </summary>
	public class MapchipData
	{
		public int id_;
		public int spShelfInfo_;
		public int table_;
		public int width_;
		public int depth_;

		public bool IsTableObject()
		{
			return table_ != 0;
		}
	}
}
