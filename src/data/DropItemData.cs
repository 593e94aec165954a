namespace data
{
	/// <summary>
	/// An item that can drop on the store floor, by category.
	/// </summary>
	public class DropItemData
	{
		public int id_;
		public int category_;
	}
}
