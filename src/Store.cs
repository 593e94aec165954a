using data;
using main;

namespace game
{
	/// <summary>
	/// The store on a map: storeP_[0] is its store form, storeP_[1] its admission fee.
	/// </summary>
	public class Store
	{
		public AppData apdat_;
		public int[] storeP_ = new int[2];

		public StoreFormData GetStoreFormData()
		{
			return apdat_.storeFormData_[storeP_[0]];
		}
	}
}
