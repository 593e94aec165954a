using bririlin.unity.util;
using data;
using main;

namespace game
{
	/// <summary>
	/// A map: its mapchips (mapchip_[z][x], 100 world units each, two address2 cells a side), the
	/// store on it, and the characters, shelves, doors and items placed on it.
	/// </summary>
	public class Map
	{
		public AppData apdat_;
		public int mapIndex_;
		public int[][] mapchip_;
		public Store store_ = new Store();
		public FastVector humans_ = new FastVector();
		public FastVector shelfList_ = new FastVector();
		public FastVector itemList_ = new FastVector();
		/// <summary>The highest number an item on this map has had; a dropped item gets the next.</summary>
		public int itemUidMax_;
		/// <summary>Each entry: object[]{int[]{type, 0, x, z, 0, 0, 0, 0, state, count}}.</summary>
		public FastVector autoDoorList_ = new FastVector();
		/// <summary>The address2 cell guests walk in at; they appear and leave at its column's edge.</summary>
		public int[] entrance_ = new int[2];
		/// <summary>Goods material on hand, by goods id.</summary>
		public int[] goodsMaterial_;
		public bool isExistBicycleShed_;
		public bool isExistKitchenShelf_;
		public bool isExistKichenStock_;

		/// <summary>True when the mapchip address lies on the map.</summary>
		public bool IsInMap(int[] address)
		{
			return address[0] >= 0 && address[1] >= 0 && address[1] < mapchip_.Length && address[0] < mapchip_[0].Length;
		}

		public Shelf GetShlefFormUid(int uid)
		{
			for (int i = 0; i < shelfList_.Size(); i++)
			{
				Shelf sh = (Shelf) shelfList_.ElementAt(i);
				if (sh.uid_ == uid)
				{
					return sh;
				}
			}
			return null;
		}

		public Human GetHumanFromUid(int uid)
		{
			for (int i = 0; i < humans_.Size(); i++)
			{
				Human h = (Human) humans_.ElementAt(i);
				if (h.uid_ == uid)
				{
					return h;
				}
			}
			return null;
		}

		public bool IsExistGoodsMaterial(GoodsData gd)
		{
			return goodsMaterial_[gd.id_] > 0;
		}

		public void ExpendGoodsMaterial(GoodsData gd, int num, bool all)
		{
			goodsMaterial_[gd.id_] = AppData.ClampMin(goodsMaterial_[gd.id_] - num, 0);
		}

		/// <summary>The admission fee of one guest.</summary>
		public int GetAdmissionFees(bool withTax)
		{
			return store_.storeP_[1];
		}

		/// <summary>Records the heart a clerk sends to target (null for no one).</summary>
		public void AddEffHeartFromClerk(Human clerk, Human target, Shelf shelf, int index, int type)
		{
			apdat_.showList_.AddElement("heart from " + clerk.uid_ + " to " + (target != null ? target.uid_ : -1));
		}

		/// <summary>The clerks' mean teamwork.</summary>
		public int GetTeamWorkValue()
		{
			int sum = 0;
			int n = 0;
			for (int i = 0; i < humans_.Size(); i++)
			{
				Human h = (Human) humans_.ElementAt(i);
				if (h.charaType_ == Human.CHARATYPE_CLERK)
				{
					sum += h.GetGuestData().teamWork_[1];
					n++;
				}
			}
			return n == 0 ? 0 : sum / n;
		}

		/// <summary>What the kitchen cooks: its own goods, else the store form's base goods.</summary>
		public GoodsData GetCookGoodsData(Shelf sh)
		{
			return sh.GetGoodsData() ?? apdat_.goodsData_[store_.GetStoreFormData().baseGoods_];
		}
	}
}
