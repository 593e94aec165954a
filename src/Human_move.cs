using bririlin.unity.util;
using data;
using main;

namespace game
{
	/// <summary>
	/// Moving: where each go-state leads, walking there, and what arriving starts.
	/// </summary>
	public partial class Human
	{
		public const int MAPCHIP_SPINFO_REGI = 18;
		public const int MAPCHIP_SPINFO_BICYCLESHED = 25;
		public const int MAPCHIP_SPINFO_CLERKROOM = 26;

		/// <summary>Where the current go-state leads.</summary>
		public Vec3 routeGoal_ = new Vec3();
		/// <summary>Where a clerk stood at start; go-state 11 leads back there.</summary>
		public Vec3 homePos_ = new Vec3();

		/// <summary>One step of at most speed toward goal; true once standing on it.</summary>
		public bool Proc_move_justPos(Vec3 goal, float speed)
		{
			old_pos.Set(pos_);
			float dx = goal.x_ - pos_.x_;
			float dz = goal.z_ - pos_.z_;
			float len = (float) System.Math.Sqrt(dx * dx + dz * dz);
			bool arrived = len <= speed;
			if (arrived)
			{
				pos_.x_ = goal.x_;
				pos_.z_ = goal.z_;
			}
			else
			{
				pos_.x_ += dx / len * speed;
				pos_.z_ += dz / len * speed;
			}
			Update_direct();
			UserData.ConvertGlobalToAddress2(pos_, address2_);
			return arrived;
		}

		/// <summary>
		/// Where to stand to use shelf sh: its front, or the other side when otherSide is set. A
		/// clerk (isClerk) stands across from that, on the side the guest does not use.
		/// </summary>
		public Vec3 GetShelfUsePos(bool isClerk, Shelf sh, Vec3 pos, bool otherSide, Map map, int index = 0)
		{
			int side = otherSide != isClerk ? (sh.direct_ + 2) % 4 : sh.direct_;
			return sh.GetSidePos(side, index, pos);
		}

		/// <summary>The use position of the shelf this character is using.</summary>
		public Vec3 GetShelfUsePos(bool otherSide)
		{
			return GetShelfUsePos(false, Shelf.GetShelfFromUid(useShelf_[3], map_), new Vec3(), otherSide, map_);
		}

		public void SetUseShelf(Shelf sh)
		{
			useShelf_[0] = sh.address2_[0];
			useShelf_[1] = sh.address2_[1];
			useShelf_[3] = sh.uid_;
		}

		Shelf GetShelfFromSpInfo(int spShelfInfo)
		{
			for (int i = 0; i < map_.shelfList_.Size(); i++)
			{
				Shelf sh = (Shelf) map_.shelfList_.ElementAt(i);
				if (sh.GetShelfData().GetMapchipData().spShelfInfo_ == spShelfInfo)
				{
					return sh;
				}
			}
			return null;
		}

		/// <summary>A shelf this guest has not used yet, has a use command for guests and, if it sells goods, stock.</summary>
		Shelf GetNextBuyShelf()
		{
			FastVector list = new FastVector();
			for (int i = 0; i < map_.shelfList_.Size(); i++)
			{
				Shelf sh = (Shelf) map_.shelfList_.ElementAt(i);
				ShelfData sd = sh.GetShelfData();
				bool used = false;
				for (int j = 0; j < usedShelfList_.Size(); j++)
				{
					used |= (int) usedShelfList_.ElementAt(j) == sh.uid_;
				}
				if (!used && sd.usePType_ >= 10 && sd.usePType_ <= 23 && sd.GetMapchipData().spShelfInfo_ != MAPCHIP_SPINFO_REGI && (sd.stockMax_ == 0 || sh.goods_[1] > 0))
				{
					list.AddElement(sh);
				}
			}
			return list.Size() == 0 ? null : (Shelf) list.ElementAt(AppData.Random(list.Size()));
		}

		/// <summary>
		/// Sets where go-state goStateId leads: 0 and 1 a shelf to buy from, 6 the register, 4 the
		/// entrance, 5 and 8 the bicycle shed, 2 the edge below the entrance, 27 the work cell, 11
		/// the clerk's place, 20 the kitchen, 19 the dish display, 24 the talk partner, and the
		/// clerks' others the work shelf. False when there is no such place.
		/// </summary>
		public bool SetGoShelf2(int goStateId)
		{
			Shelf sh = null;
			if (goStateId == 0 || goStateId == 1)
			{
				sh = GetNextBuyShelf();
				if (sh == null)
				{
					return false;
				}
				usedShelfList_.AddElement(sh.uid_);
			}
			else if (goStateId == STATE_REGI_INIT2END)
			{
				sh = GetShelfFromSpInfo(MAPCHIP_SPINFO_REGI);
				if (sh == null)
				{
					return false;
				}
				isUseOtherSide_ = false;
			}
			else if (goStateId == STATE_REGI_Q2ENTRANCE || goStateId == 3)
			{
				UserData.ConvertAddress2ToGlobal_center(map_.entrance_, routeGoal_);
				return true;
			}
			else if (goStateId == STATE_REGI_FROMSHOP_OUT)
			{
				UserData.ConvertAddress2ToGlobal_center(new int[]{map_.entrance_[0], 0}, routeGoal_);
				return true;
			}
			else if (goStateId == STATE_REGI_GOQUEUEING2 || goStateId == STATE_REGI_FROMSHOP_OUT2BYCLE)
			{
				Shelf shed = GetShelfFromSpInfo(MAPCHIP_SPINFO_BICYCLESHED);
				if (shed == null)
				{
					return false;
				}
				GetShelfUsePos(false, shed, routeGoal_, false, map_);
				return true;
			}
			else if (goStateId == 27)
			{
				UserData.ConvertAddress2ToGlobal_center(work_address2_, routeGoal_);
				return true;
			}
			else if (goStateId == 11)
			{
				routeGoal_.Set(homePos_);
				return true;
			}
			else if (goStateId == 24)
			{
				if (work_human_ == null)
				{
					return false;
				}
				UserData.ConvertAddress2ToGlobal_center(new int[]{work_human_.address2_[0] - 1, work_human_.address2_[1]}, routeGoal_);
				return true;
			}
			else
			{
				if (goStateId == 19)
				{
					Shelf display = GetShelfFromSpInfo(MAPCHIP_SPINFO_COOKDISPLAY_TOP);
					if (display != null)
					{
						work_address2_[0] = display.address2_[0];
						work_address2_[1] = display.address2_[1];
					}
				}
				sh = goStateId == 20 ? work_shelf_ : Shelf.GetShelfFromTaskShelf(this, map_);
				if (sh == null)
				{
					return false;
				}
				GetShelfUsePos(false, sh, routeGoal_, false, map_);
				return true;
			}
			SetUseShelf(sh);
			GetShelfUsePos(false, sh, routeGoal_, isUseOtherSide_, map_);
			return true;
		}

		public bool Proc_moveRoute()
		{
			return Proc_move_justPos(routeGoal_, GetMoveSpeedEva());
		}

		/// <summary>What reaching the go-state's place starts. False sends the character home.</summary>
		public bool Proc_moveRouteFinish()
		{
			if (goState_ == STATE_REGI_Q2ENTRANCE || goState_ == STATE_REGI_GOQUEUEING2)
			{
				AddCommand(new int[]{charaType_ == CHARATYPE_NOTE ? SCR_ACT_SHOP_IN_NOTE : SCR_ACT_SHOP_IN});
			}
			else if (goState_ == 0 || goState_ == 1 || goState_ == STATE_REGI_INIT2END)
			{
				Shelf sh = Shelf.GetShelfFromUid(useShelf_[3], map_);
				if (sh == null)
				{
					return false;
				}
				AddCommand(new int[]{sh.GetShelfData().usePType_});
			}
			else if (goState_ == STATE_REGI_FROMSHOP_OUT)
			{
				isDelete_ = true;
			}
			else if (goState_ == STATE_REGI_FROMSHOP_OUT2BYCLE)
			{
				AddCommand(new int[]{SCR_SHELF_BICYCLENUM, GetShelfFromSpInfo(MAPCHIP_SPINFO_BICYCLESHED).uid_, -1});
				ChangeSeb(SEB_BYCLE);
				AddCommandActShopReturn();
			}
			return true;
		}

		/// <summary>
		/// Drops what the character was doing. A guest stands up; a leader leaves the shelf it was
		/// at with its group, standing too, and goes home; a group member only stops, to follow
		/// again; a clerk stands by.
		/// </summary>
		public void GoHome()
		{
			ClearScript();
			if (charaType_ == CHARATYPE_CLERK)
			{
				SetNormalWorkRandom();
				return;
			}
			ChangeSeb(SEB_NORMAL);
			if (group_.IsLeader(this))
			{
				for (int i = 1; i < group_.sub_.Length; i++)
				{
					group_.sub_[i].ChangeSeb(SEB_NORMAL);
				}
				AddCommandDeleteShelfUserList();
				ChangeShoppingState(SHOPPINGSTATE_RETURN);
				AddCommandActShopReturn();
			}
		}

		/// <summary>A guest is let in while the store is open.</summary>
		public bool Order_entrance()
		{
			return apdat_.frmGame_.IsOpenStore();
		}

		public bool IsExistClerk(Map map)
		{
			for (int i = 0; i < map.humans_.Size(); i++)
			{
				if (((Human) map.humans_.ElementAt(i)).charaType_ == CHARATYPE_CLERK)
				{
					return true;
				}
			}
			return false;
		}

		public bool IsExistRegi(Map map)
		{
			return GetShelfFromSpInfo(MAPCHIP_SPINFO_REGI) != null;
		}

		/// <summary>Parks the bicycle at the shed and walks on; with no shed it is left outside for good.</summary>
		public void GetOffBicycle()
		{
			ChangeSeb(SEB_NORMAL);
			Shelf shed = GetShelfFromSpInfo(MAPCHIP_SPINFO_BICYCLESHED);
			if (shed == null)
			{
				flag_ = BitUtil.Off(flag_, FLG_USE_BICYCLE);
				return;
			}
			AddCommand(new int[]{SCR_SHELF_BICYCLENUM, shed.uid_, 1});
		}

		/// <summary>A shopper goes on to the next shelf, a group member follows its leader; a clerk stands by.</summary>
		public void SetNextUseShelf(bool afterLine, bool keep)
		{
			if (charaType_ == CHARATYPE_CLERK)
			{
				SetNormalWorkRandom();
				return;
			}
			if (!group_.IsLeader(this))
			{
				AddCommand(new int[]{SCR_FOLLOW_LEADER});
				return;
			}
			AddCommandActShelfUse();
		}
	}
}
