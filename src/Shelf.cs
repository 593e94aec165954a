using bririlin.unity.util;
using data;
using main;

namespace game
{
	/// <summary>
	/// A shelf placed on the map: goods, a register, a table, a kitchen, a waiting seat and so on.
	/// It covers the cells of its mapchip kind from address2_ and faces direct_; a guest using its
	/// front stands on that side and faces the other way.
	/// </summary>
	public class Shelf
	{
		public static readonly int[] CHAIR_MOVE_TIME = {5, 10};
		public static readonly int[] BYDP_EFF_ANIME = {10, 20};
		public static readonly int[] EFF_COOKGENERATE_ANIME = {20, 60};
		/// <summary>Kitchen points that make one dish.</summary>
		public const int COOK_POINT = 50;
		/// <summary>Frames a serving counter stays open (state 2) once a clerk opened it.</summary>
		public const int SERVE_TIME = 300;
		/// <summary>Frames a mini-classroom lets users in (state 1), and its lesson (state 2).</summary>
		public const int CLASS_OPEN_TIME = 60;
		public const int CLASS_TIME = 300;

		public int uid_;
		public ShelfData shelfData_;
		public AppData apdat_;
		public Map map_;
		public int[] address2_ = new int[2];
		public int direct_;
		public int state_;
		public int stateCnt_;
		/// <summary>[0] goods id (-1 none), [1] stock.</summary>
		public int[] goods_ = {-1, 0};
		public int[] param_ = new int[1];
		public int[] itemParam_ = new int[6];
		/// <summary>[0] mode, [1] counter, [2] points, [3] counted from, [4] counted to, [5] goods id.</summary>
		public int[] backyardP_ = {0, 0, 0, 0, 0, -1};
		public FastVector userList_ = new FastVector();
		public FastVector userGroupList_ = new FastVector();
		public FastVector cookList_ = new FastVector();
		public int olderLenShortRate = 100;
		public int bicycleNum_;
		public int doorCnt_;
		public int chairCnt_;
		public int chairSide_;
		public int useCount_;
		public int tempTakeCnt_;
		public int tempTakeNum_;
		public int tempTakeGoodsSum_;
		public int tempTakeGoodsNum_;
		int cookUniqueId_;

		public ShelfData GetShelfData()
		{
			return shelfData_;
		}

		public static Shelf GetShelfFromUid(int uid, Map map)
		{
			return map.GetShlefFormUid(uid);
		}

		/// <summary>The shelf on the character's work cell.</summary>
		public static Shelf GetShelfFromTaskShelf(Human h, Map map)
		{
			FastVector list = SetShelfListFromAddress(h.work_address2_[0], h.work_address2_[1], map);
			return list.Size() > 0 ? (Shelf) list.ElementAt(0) : null;
		}

		/// <summary>The shelves that cover cell (x, z), then those used from it, from the front or the other side.</summary>
		public static FastVector SetShelfListFromAddress(int x, int z, Map map)
		{
			FastVector list = new FastVector();
			FastVector front = new FastVector();
			Vec3 pos = new Vec3();
			int[] address2 = new int[2];
			for (int i = 0; i < map.shelfList_.Size(); i++)
			{
				Shelf sh = (Shelf) map.shelfList_.ElementAt(i);
				if (sh.IsBelong(x, z))
				{
					list.AddElement(sh);
				}
				for (int j = 0; j < 4; j++)
				{
					UserData.ConvertGlobalToAddress2(sh.GetSidePos((sh.direct_ + j / 2 * 2) % 4, j % 2, pos), address2);
					if (address2[0] == x && address2[1] == z)
					{
						front.AddElement(sh);
						break;
					}
				}
			}
			for (int i = 0; i < front.Size(); i++)
			{
				list.AddElement(front.ElementAt(i));
			}
			return list;
		}

		/// <summary>Width along x and depth along z in cells, turned with the shelf.</summary>
		public int[] GetSize()
		{
			MapchipData mp = shelfData_.GetMapchipData();
			return direct_ % 2 == 0 ? new int[]{mp.width_, mp.depth_} : new int[]{mp.depth_, mp.width_};
		}

		public bool IsBelong(int x, int z)
		{
			int[] size = GetSize();
			return x >= address2_[0] && x < address2_[0] + size[0] && z >= address2_[1] && z < address2_[1] + size[1];
		}

		/// <summary>The cells the shelf covers, ended by a {-1, -1} row.</summary>
		public int[][] GetBelongAddress2()
		{
			int[] size = GetSize();
			int[][] adds = new int[size[0] * size[1] + 1][];
			int n = 0;
			for (int z = 0; z < size[1]; z++)
			{
				for (int x = 0; x < size[0]; x++)
				{
					adds[n++] = new int[]{address2_[0] + x, address2_[1] + z};
				}
			}
			adds[n] = new int[]{-1, -1};
			return adds;
		}

		/// <summary>The direction a user faces: toward the shelf from its front, or from the other side.</summary>
		public int GetUseDirect(bool otherSide)
		{
			return otherSide ? direct_ : (direct_ + 2) % 4;
		}

		/// <summary>
		/// The centre of the cell beside the shelf on side direct, the index-th one along that side.
		/// </summary>
		public Vec3 GetSidePos(int direct, int index, Vec3 pos)
		{
			int[] size = GetSize();
			int along = direct % 2 == 0 ? size[0] : size[1];
			int i = AppData.Clamp(index, 0, along - 1);
			int x = address2_[0] + i;
			int z = address2_[1] + i;
			if (direct == Human.DIRECT_UP)
			{
				z = address2_[1] + size[1];
			}
			else if (direct == Human.DIRECT_DOWN)
			{
				z = address2_[1] - 1;
			}
			else if (direct == Human.DIRECT_RIGHT)
			{
				x = address2_[0] + size[0];
			}
			else
			{
				x = address2_[0] - 1;
			}
			UserData.ConvertAddress2ToGlobal_center(new int[]{x, z}, pos);
			return pos;
		}

		public GoodsData GetGoodsData()
		{
			return goods_[0] < 0 ? null : apdat_.goodsData_[goods_[0]];
		}

		public int GetStockMax()
		{
			return shelfData_.stockMax_;
		}

		/// <summary>Stock as a percentage of the maximum.</summary>
		public int GetStockRate()
		{
			return GetStockMax() <= 0 ? 0 : goods_[1] * 100 / GetStockMax();
		}

		public void AddShopProduct(int num)
		{
			goods_[1] = AppData.Clamp(goods_[1] + num, 0, GetStockMax());
		}

		public void SubShopProduct(int num)
		{
			goods_[1] = AppData.ClampMin(goods_[1] - num, 0);
		}

		public void CountGuestUse(Human h)
		{
			useCount_++;
		}

		public void ChangeState(int state)
		{
			state_ = state;
			stateCnt_ = 0;
		}

		/// <summary>Starts moving the chair on side 0 (front) or 1 (other side).</summary>
		public void Set_chairCnt(int side)
		{
			chairSide_ = side;
			chairCnt_ = CHAIR_MOVE_TIME[CHAIR_MOVE_TIME.Length - 1];
		}

		public int GetCookUniqueId()
		{
			return ++cookUniqueId_;
		}

		/// <summary>
		/// One frame of the shelf's own counters: the kitchen's points counting up and turning into
		/// dishes, dishes cooking until cooked (state 1), and a serving counter's serving ending.
		/// </summary>
		public void Update()
		{
			stateCnt_++;
			if (backyardP_[0] == Human.MODE_STATECOUNTUP)
			{
				int len = BYDP_EFF_ANIME[BYDP_EFF_ANIME.Length - 1];
				backyardP_[1]++;
				backyardP_[2] = AppData.RateConvert(backyardP_[1], 0, len, backyardP_[3], backyardP_[4], true);
				if (backyardP_[1] >= len)
				{
					backyardP_[0] = 0;
				}
				while (backyardP_[2] >= COOK_POINT)
				{
					backyardP_[2] -= COOK_POINT;
					backyardP_[4] -= COOK_POINT;
					backyardP_[3] -= COOK_POINT;
					cookList_.AddElement(new int[]{Human.COOK_NOWCOOKING, 0, GetCookUniqueId(), backyardP_[5], backyardP_[5], 1, 1, 50, 1});
				}
			}
			for (int i = 0; i < cookList_.Size(); i++)
			{
				int[] cook = (int[]) cookList_.ElementAt(i);
				if (cook[0] == Human.COOK_NOWCOOKING && ++cook[1] >= EFF_COOKGENERATE_ANIME[EFF_COOKGENERATE_ANIME.Length - 1])
				{
					cook[0] = 1;
				}
			}
			int sp = shelfData_.GetMapchipData().spShelfInfo_;
			if (sp == 19 || sp == 20)
			{
				// A classroom opens when someone is let in, starts the lesson, and at its end lets
				// every user go.
				if ((state_ == 0 && userList_.Size() > 0) || (state_ == 1 && stateCnt_ >= CLASS_OPEN_TIME))
				{
					ChangeState(state_ + 1);
				}
				else if (state_ == 2 && stateCnt_ >= CLASS_TIME)
				{
					userList_.RemoveAllElements();
					userGroupList_.RemoveAllElements();
					ChangeState(0);
				}
			}
			else if ((state_ == 2 && stateCnt_ >= SERVE_TIME) || (state_ == 3 && stateCnt_ >= Human.CHARA_FUKIDASHI_TIME))
			{
				for (int i = 0; i < map_.humans_.Size(); i++)
				{
					Human h = (Human) map_.humans_.ElementAt(i);
					if (h.workId_ == 4 && h.taskState_ == Human.TASKSTATE_PARTTIMEWORK && GetShelfFromTaskShelf(h, map_) == this)
					{
						h.ChangeWorkPhase(state_ == 2 ? 11 : 29);
					}
				}
				ChangeState(state_ == 2 ? 3 : 0);
			}
			if (chairCnt_ > 0)
			{
				chairCnt_--;
			}
			if (doorCnt_ > 0)
			{
				doorCnt_--;
			}
		}

		/// <summary>Seat index of a classroom: the centre of its index-th cell, wrapping at its cell count.</summary>
		public Vec3 GetMiniClassroom2Pos(bool otherSide, int index, int max)
		{
			int[][] adds = GetBelongAddress2();
			Vec3 pos = new Vec3();
			UserData.ConvertAddress2ToGlobal_center(adds[index % (adds.Length - 1)], pos);
			return pos;
		}
	}
}
