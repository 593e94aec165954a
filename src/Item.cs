using data;
using main;

namespace game
{
	/// <summary>
	/// An item lying on the store floor. A clerk's pickup takes it into the player's items
	/// (STATE_GETUP); state 3 takes it off the floor.
	/// </summary>
	public class Item
	{
		public const int STATE_GETUP = 2;
		public const int STATE_DELETE = 3;

		public Map map_;
		public int uid_;
		public int type_;
		public int state_;
		public int dropItemType_;
		public int dropItemValue_;
		public Vec3 pos_ = new Vec3();
		public int[] address2_ = new int[2];

		/// <summary>STATE_DELETE takes the item off the map.</summary>
		public void ChangeState(int state)
		{
			state_ = state;
			if (state == STATE_DELETE)
			{
				map_.itemList_.RemoveElementFast(this);
			}
		}

		/// <summary>Drops a new item where character h stands.</summary>
		public static Item RegistItemObj(int type, Map map, Human h, object param = null)
		{
			Item item = new Item();
			item.map_ = map;
			item.uid_ = ++map.itemUidMax_;
			item.type_ = type;
			item.pos_.Set(h.pos_);
			UserData.ConvertGlobalToAddress2(item.pos_, item.address2_);
			map.itemList_.AddElement(item);
			return item;
		}

		/// <summary>A random drop item of the category.</summary>
		public static DropItemData GetDropItemDataCategory(int category, Human h)
		{
			bririlin.unity.util.FastVector list = new bririlin.unity.util.FastVector();
			foreach (DropItemData d in h.apdat_.dropItemData_)
			{
				if (d.category_ == category)
				{
					list.AddElement(d);
				}
			}
			return (DropItemData) list.ElementAt(AppData.Random(list.Size()));
		}
	}
}
