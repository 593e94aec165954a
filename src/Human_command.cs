/*
 * Builds the int arrays that make up a character's command script and queues them in script_.
 * Element 0 of each array is an SCR_ id or a use param, and the elements after it are that
 * command's arguments in a fixed order. Every AddCommand* wrapper passes through AddCommand, the
 * only place that decides whether a command is appended or inserted. GetFirstScript reads the head
 * of the queue, and ClearScript drops every queued command. A few wrappers also act at queue time:
 * one reads useShelf_[3], one sets the use shelf, and one zeroes clerkRecover_[1].
 */
using bririlin.unity.util;

namespace game
{
	/// <summary>
	/// The command queue: each AddCommand* builds the int[] its Script() branch reads.
	/// </summary>
	public partial class Human
	{
		/// <summary>Queues a command: appended while insertScriptIndex_ is -1, else inserted there.</summary>
		public void AddCommand(int[] ary)
		{
			// Any index that is negative or past the end appends. An index past the end leaves
			// insertScriptIndex_ as it is, so a later call inserts once the script has grown
			// enough to reach it.
			if (insertScriptIndex_ < 0 || insertScriptIndex_ > script_.Size())
			{
				script_.AddElement(ary);
			}
			else
			{
				script_.InsertElementAt(ary, insertScriptIndex_);
				// Moving the index up after each insert keeps a run of inserted commands in call
				// order. For example, with the index at 0, adding A and then B gives A at 0 and B
				// at 1, both ahead of the old head. Nothing here sets the index back to -1, so the
				// caller that set it must reset it.
				insertScriptIndex_++;
			}
		}

		public int[] GetFirstScript()
		{
			// This reads the head without removing it.
			return (int[]) script_.ElementAt(0);
		}

		public void ClearScript()
		{
			// This drops every queued command, including an SCR_EMPTY_ROOP that is holding the
			// head.
			script_.RemoveAllElements();
		}

		public void AddCommandWait(int time)
		{
			// The third slot tells this plain wait apart from AddCommandWaitStop, which stores 1
			// there.
			AddCommand(new int[]{SCR_WAIT, time, 0});
		}

		/// <summary>A wait during which the character stands still (FLG_WAIT_JUST).</summary>
		public void AddCommandWaitStop(int time)
		{
			AddCommand(new int[]{SCR_WAIT, time, 1});
		}

		public void AddCommandChangeSeb(int seb)
		{
			AddCommand(new int[]{SCR_CHANGE_SEB, seb});
		}

		public void AddCommandChangeDirect(int direct)
		{
			AddCommand(new int[]{SCR_CHANGE_DIRECT, direct});
		}

		public void AddCommandFlagOn(int mask)
		{
			AddCommand(new int[]{SCR_FLG_ON, mask});
		}

		public void AddCommandFlagOff(int mask)
		{
			AddCommand(new int[]{SCR_FLG_OFF, mask});
		}

		public void AddCommandGoGoalPos(int x, int z)
		{
			AddCommand(new int[]{SCR_GO_GOALPOS, x, z});
		}

		/// <summary>Holds pose seb on frame cnt for time frames.</summary>
		public void AddCommandSebStop(int time, int seb = SEB_NORMAL, int cnt = 0)
		{
			// Slot 1 starts at 0, as in the Smile, TalkWaitClerk and UseShelfUse commands. The
			// duration goes in slot 2 and the pose arguments follow it.
			AddCommand(new int[]{SCR_REPEAT_SEB, 0, time, seb, cnt});
		}

		public void AddCommandGoTenantRegist(int goStateId)
		{
			AddCommand(new int[]{SCR_USESHELF, goStateId});
		}

		public void AddCommandGoShelfUpdate(int goStateId)
		{
			AddCommand(new int[]{SCR_GO_POS, goStateId});
		}

		public void AddCommandOrderEntrance()
		{
			AddCommand(new int[]{SCR_COUNT_ENTRANCE, 0});
		}

		public void AddCommandDeleteShelfUserList()
		{
			// The shelf uid is copied from useShelf_[3] when the command is queued. If useShelf_
			// changes before the command runs, the command still names the old shelf.
			AddCommand(new int[]{SCR_DELETE_USERLIST_SHELF, useShelf_[3]});
		}

		public void AddCommandShopProductStock(int shelfUid, int num)
		{
			AddCommand(new int[]{SCR_STOCK_PRODUCT, shelfUid, num});
		}

		public void AddCommandIncome(int money, int x, int y)
		{
			AddCommand(new int[]{SCR_INCOME_USER, money, x, y});
		}

		public void AddCommandSetHaveObj(int obj)
		{
			AddCommand(new int[]{SCR_SET_HAVE_OBJ, obj});
		}

		public void AddCommandSetHaveIconValue(int kind, int value, bool show)
		{
			// The bool becomes 1 or 0 because a command can only hold ints.
			AddCommand(new int[]{SCR_SET_HAVE_ICON_VALUE, kind, value, show ? 1 : 0});
		}

		public void AddCommandSetShelfItem(int shelfUid, int kind, int order, int pos, int input, int serve, int goodsId, int num)
		{
			AddCommand(new int[]{SCR_SET_SHELF_ITEM, shelfUid, kind, order, pos, input, serve, goodsId, num});
		}

		public void AddCommandRegistFukidashi(int id, int delay, int icon)
		{
			AddCommand(new int[]{SCR_REGIST_FUKIDASHICHARA, id, delay, icon});
		}

		public void AddCommandCntWorkPolicy(int policy)
		{
			AddCommand(new int[]{SCR_COUNT_WORKPOLICY, policy});
		}

		public void AddCommandDecreasePhysical(int workId, int amount)
		{
			AddCommand(new int[]{SCR_DECRESE_PHYSICAL, workId, amount});
		}

		public void AddCommandSubHaveMoney(int money)
		{
			AddCommand(new int[]{SCR_SUB_HAVEMONEY, money});
		}

		public void AddCommandCountUseShelf(int shelfUid)
		{
			AddCommand(new int[]{SCR_COUNT_USESHELF, shelfUid});
		}

		public void AddCommandStockExpEva(int pt, int time)
		{
			AddCommand(new int[]{SCR_STOCK_EXP_EVA, pt, time});
		}

		public void AddCommandStartExp(int time)
		{
			AddCommand(new int[]{SCR_START_EXP, time});
		}

		public void AddCommandActRegiFinish()
		{
			AddCommand(new int[]{SCR_ACT_REGI_FINISH});
		}

		public void AddCommandActShelfFinish()
		{
			AddCommand(new int[]{SCR_ACT_SHELF_FINISH});
		}

		public void AddCommandActShelfUse()
		{
			AddCommand(new int[]{SCR_ACT_SHELF_USE});
		}

		public void AddCommandActShopReturn()
		{
			AddCommand(new int[]{SCR_ACT_SHOP_RETURN});
		}

		public void AddCommandPlaySe(int se)
		{
			AddCommand(new int[]{SCR_PLAYSE, se});
		}

		public void AddCommandUseShelfOrder()
		{
			AddCommand(new int[]{SCR_USESHELF_ORDER});
		}

		public void AddCommandUseShelfMoveUsePosSet(int index)
		{
			AddCommand(new int[]{SCR_USESHELF_MOVE_USEPOS_SET, index});
		}

		public void AddCommandUseShelfMoveUsePosSetSub()
		{
			AddCommand(new int[]{SCR_USESHELF_MOVE_USEPOS_SET_SUB});
		}

		public void AddCommandUseShelfMoveUsePos()
		{
			AddCommand(new int[]{SCR_USESHELF_MOVE_USEPOS});
		}

		public void AddCommandUseShelfUseSet()
		{
			AddCommand(new int[]{SCR_USESHELF_USE_SET});
		}

		public void AddCommandUseShelfUse(int com)
		{
			// The com argument goes in slot 2, and slot 1 starts at 0.
			AddCommand(new int[]{SCR_USESHELF_USE, 0, com});
		}

		public void AddCommandUseShelfUseSetClerk(int useParam)
		{
			AddCommand(new int[]{SCR_USESHELF_USE_SET_CLERK, useParam});
		}

		public void AddCommandUseShelfOrderMiniClassroomPri()
		{
			AddCommand(new int[]{SCR_USESHELF_ORDER_MINICLASSROOM_PRI});
		}

		public void AddCommandUseShelfOrderMiniClassroom()
		{
			AddCommand(new int[]{SCR_USESHELF_ORDER_MINICLASSROOM});
		}

		/// <summary>Queues a clerk's use of shelf sh with the use command useParam.</summary>
		void AddCommandUseShelfClerk(Shelf sh, int useParam)
		{
			// A null shelf queues nothing and leaves the use shelf unchanged.
			if (sh == null)
			{
				return;
			}
			// The use shelf is set here, before the command is queued, so it is already in place
			// when the command later reaches the head.
			SetUseShelf(sh);
			// The use param is the whole command. Its value is read as the command id, so it must
			// not equal any SCR_ id.
			AddCommand(new int[]{useParam});
		}

		public void AddCommandUseShelfClerkStock()
		{
			// The shelf comes from the character's task shelf. When that lookup gives null, the
			// null check above means nothing is queued.
			AddCommandUseShelfClerk(Shelf.GetShelfFromTaskShelf(this, map_), USEPARAM_CLERKKITCHEN_STOCKT);
		}

		public void AddCommandUseShelfClerkCook()
		{
			AddCommandUseShelfClerk(Shelf.GetShelfFromTaskShelf(this, map_), USEPARAM_CLERKKITCHEN_COOK);
		}

		/// <summary>0 releases the dish from work_shelf_, 1 takes the first waiting dish from it.</summary>
		public void AddCommandUseShelfClerkKitchenGet(int type)
		{
			// Only 0 selects the release command, and every other type selects the put-in command.
			AddCommandUseShelfClerk(work_shelf_, type == 0 ? USEPARAM_CLERKKITCHEN_KITCHENRELEASECOOK : USEPARAM_CLERKKITCHEN_KITCHENPUTIN);
		}

		/// <summary>Lays the carried dish down on the task shelf.</summary>
		public void AddCommandUseShelfClerkKitchenPut()
		{
			AddCommandUseShelfClerk(Shelf.GetShelfFromTaskShelf(this, map_), USEPARAM_CLERKKITCHEN_KITCHENGETUP);
		}

		public void AddCommandRestClerkRoom()
		{
			// This is zeroed when the rest is queued, not when it starts, so commands ahead of it
			// in the queue see it already reset.
			clerkRecover_[1] = 0;
			AddCommand(new int[]{SCR_REST_CLERKROOM});
		}

		public void AddCommandTalkWaitClerk(int time, int order)
		{
			AddCommand(new int[]{SCR_CLERK_TALK, 0, time, order});
		}

		public void AddCommandRegistBuyInterestMeter(int shelfUid, int value, bool flg)
		{
			AddCommand(new int[]{SCR_REGIST_BUYINTERESTMETER, shelfUid, value, flg ? 1 : 0});
		}

		public void AddCommandGatherGroup()
		{
			AddCommand(new int[]{SCR_GATHERGROUP});
		}

		public void AddCommandMoveNearShelfAddress(int shelfUid)
		{
			AddCommand(new int[]{SCR_MOVE_NEAR_SHELFADDRESS, shelfUid});
		}

		public void AddCommandChangeShoppingStateGuest(int humanUid, int state)
		{
			AddCommand(new int[]{SCR_CHANGE_SHOPPINGSTATE_GUEST, humanUid, state});
		}

		/// <summary>Shows the dish being prepared and how many, as the held icon.</summary>
		public void AddCommandClerkWorkCookBringInfo(int goodsId, int num, int time)
		{
			// The dish's goods id is stored as the icon kind and the count as the icon value. The
			// icon is always set to shown.
			AddCommandSetHaveIconValue(goodsId, num, true);
		}

		public void AddCommandEffectVStop(int id, int x, int y, int type, int value)
		{
			AddCommand(new int[]{SCR_SHELFITEMEFFECTSTOP, id, x, y, type, value});
		}

		public void AddCommandMoveTableChair(int shelfUid, int side)
		{
			AddCommand(new int[]{SCR_MOVE_TABLE_CHAIR, shelfUid, side});
		}

		public void AddCommandEmptyRoop()
		{
			// Commands appended after this one do not run until ClearScript removes it. A command
			// inserted ahead of it through insertScriptIndex_ can still run.
			AddCommand(new int[]{SCR_EMPTY_ROOP});
		}

		public void AddCommandSetShelfDoorCnt(int shelfUid, int cnt)
		{
			AddCommand(new int[]{SCR_SET_SHELF_DOORCNT, shelfUid, cnt});
		}

		/// <summary>Adds kitchen points once delay calls have passed.</summary>
		public void AddCommandSetShelfAddPoint(int shelfUid, int point, int delay)
		{
			// The delay is stored negated, so a delay of 3 puts -3 in slot 3.
			AddCommand(new int[]{SCR_SET_SHELF_ADDPOINT_KITCHEN, shelfUid, point, -delay});
		}

		public void AddCommandCookRegist(int shelfUid, int state, int goodsId, int iconKind, int iconValue, int expId, int num)
		{
			AddCommand(new int[]{SCR_STACK_WAITCOOK, shelfUid, state, goodsId, iconKind, iconValue, expId, num});
		}

		public void AddCommandChangeNormalWork()
		{
			AddCommand(new int[]{SCR_SET_TASK_STATE_NORMAL});
		}

		public void AddCommandShutterWork(int type, int x, int z)
		{
			AddCommand(new int[]{SCR_SET_AUTODOORSEB, type, x, z});
		}

		public void AddCommandItemChangeState(int state)
		{
			AddCommand(new int[]{SCR_ITEM_CHANGE_STATE, state});
		}

		public void AddCommandSmile(int time)
		{
			// The layout matches AddCommandSebStop: slot 1 starts at 0 and the time is in slot 2.
			AddCommand(new int[]{SCR_SMILE, 0, time});
		}
	}
}
