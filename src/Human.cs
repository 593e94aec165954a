/*
 * Runs one update of a character's queued action script. Each entry of script_ is an int array:
 * ary[0] selects the command and the remaining elements hold its arguments or counters. The loop
 * keeps taking the head entry. Instant commands remove it and go straight on to the next entry in
 * the same call, while timed, waiting or moving commands leave it at the head and end the call
 * through the trailing break, resuming on a later call. Many handlers expand into whole sequences
 * through the AddCommand helpers, or redirect the character through GoHome, SetNextUseShelf or
 * ChangeTaskState.
 */
using System;
using bririlin.unity.util;
using main;
using bririlin.common;
using data;
using SerializableObject = bririlin.serializable.SerializableObject;

#pragma warning disable 162
#pragma warning disable 109
#pragma warning disable 108
#pragma warning disable 168
#pragma warning disable 169
#pragma warning disable 414

namespace game
{
	
	
	public partial class Human
	{
		/// <summary>
		/// Returns false on every path, including the early returns of the shelf-use step, so the
		/// effect lies entirely in the changes to script_, pose, position and shelf or map state.
		/// An exception from a handler propagates after the finally block has run.
		/// </summary>
		virtual public bool Script()
		{

			// Each pass ends one of three ways: it removes the head and continues, it continues
			// after redirecting the character, or it falls through to the break and keeps the head
			// for the next call.
			while (script_.Size() > 0)
			{
				try
				{
					// For the timed commands below, ary[1] usually serves as the counter that each
					// call steps and tests against a limit.
					int[] ary = GetFirstScript();
					int com = ary[ 0];
					if (com == SCR_WAIT)
					{
						// FLG_WAIT_JUST is raised on every call while a wait with ary[2] == 1 is
						// active.
						if (ary[ 2] == 1)
						{
							flag_ = BitUtil.On(flag_, FLG_WAIT_JUST);
						}
						// An entry created with ary[1] = 3 is kept on two calls and removed on the
						// third, and the following command then runs in that same call. A value of
						// 1 or less ends on the first call.
						ary[ 1]--;
						if (ary[ 1] <= 0)
						{
							script_.RemoveElementAt(0);
							continue;
						}
					}
					else if (com == SCR_CHANGE_SEB)
					{
						ChangeSeb(ary[ 1]);
						animeIndex_ = 0;
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_CHANGE_DIRECT)
					{
						ChangeDirect(ary[ 1]);
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_FLG_ON)
					{
						flag_ = BitUtil.On(flag_, ary[ 1]);
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_FLG_OFF)
					{
						flag_ = BitUtil.Off(flag_, ary[ 1]);
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_GO_GOALPOS)
					{
						goalPos_.x_ = ary[ 1];
						goalPos_.z_ = ary[ 2];
						// Map extent in world units. Each mapchip spans two address2 cells of 50
						// units, so a map 10 mapchips wide gives limitLenX = 10*2*100/2 = 1000.
						float limitLenX = (map_.mapchip_[ 0].Length * 2 * 100) / 2.0f;
						float limitLenZ = (map_.mapchip_.Length * 2 * 100) / 2.0f;
						// An out-of-range goal is snapped to a cell. temp_address2 starts from the
						// character's own cell, and only the axis that overflowed is clamped to
						// the first or last cell. With 10 mapchips, an x above 1000 becomes cell
						// 19 while z keeps the character's own cell.
						if (goalPos_.x_ < 0.0f || goalPos_.x_ > limitLenX || goalPos_.z_ < 0.0f || goalPos_.z_ > limitLenZ)
						{
							UserData.ConvertGlobalToAddress2(this.pos_, temp_address2);
							if (goalPos_.x_ < 0.0f)
							{
								temp_address2[0] = 0;
								UserData.ConvertAddress2ToGlobal_center(temp_address2, goalPos_);
							}
							else if (goalPos_.x_ > limitLenX)
							{
								temp_address2[0] = map_.mapchip_[0].Length * 2 - 1;
								UserData.ConvertAddress2ToGlobal_center(temp_address2, goalPos_);
							}
							if (goalPos_.z_ < 0.0f)
							{
								temp_address2[1] = 0;
								UserData.ConvertAddress2ToGlobal_center(temp_address2, goalPos_);
							}
							else if (goalPos_.z_ > limitLenZ)
							{
								temp_address2[1] = map_.mapchip_.Length * 2 - 1;
								UserData.ConvertAddress2ToGlobal_center(temp_address2, goalPos_);
							}
						}
						// The entry stays at the head until Proc_move_justPos reports arrival.
						bool flg = Proc_move_justPos(goalPos_, GetMoveSpeedEva());
						if (flg)
						{
							script_.RemoveElementAt(0);
							continue;
						}
					}
					else if (com == SCR_GO_SHELF)
					{
						// This keeps the entry at the head and ends the call without acting, so
						// everything queued behind it waits.
						break;
					}
					else if (com == SCR_REPEAT_SEB)
					{
						// The handler holds animation ary[3] with its frame counter pinned to
						// ary[4] on every call. With ary[1] = 0 and ary[2] = 3, the third call
						// removes the entry.
						if (seb_ != ary[ 3])
						{
							ChangeSeb(ary[ 3]);
						}
						sebCnt_ = ary[ 4];
						ary[ 1] += 1;
						if (ary[ 1] >= ary[ 2])
						{
							script_.RemoveElementAt(0);
							continue;
						}
					}
					else if (com == SCR_USESHELF)
					{
						// The entry is removed before SetGoShelf2, so it is never retried. On
						// success there is no continue, and the call ends at the trailing break.
						script_.RemoveElementAt(0);
						bool setFlg = SetGoShelf2(ary[ 1]);
						if (setFlg)
						{
							ChangeGoState(ary[ 1]);
							// The go-state maps to a shopping state. The two leaving states give
							// SHOPPINGSTATE_RETURN, 26 gives 1, and STATE_REGI_INIT2END gives 10,
							// with bubble 47 in a self-pay store. Every other state gives 0.
							int goStateId = ary[ 1];
							int shoppingState = 0;
							if (goStateId == STATE_REGI_FROMSHOP_OUT || goStateId == STATE_REGI_FROMSHOP_OUT2BYCLE)
							{
								shoppingState = SHOPPINGSTATE_RETURN;
							}
							else if (goStateId == 26)
							{
								shoppingState = 1;
							}
							else if (goStateId == STATE_REGI_INIT2END)
							{
								shoppingState = 10;
								StoreFormData storeFormData = apdat_.storeFormData_[map_.store_.storeP_[ 0]];
								if (storeFormData.regiType_ == REGITYPE_SELFPAY)
								{
									Regist_charaFukidashi(47);
								}
							}
							ChangeShoppingState(shoppingState);
							AddCommandGoShelfUpdate(goStateId);
						}
						else
						{
							// With no shelf assigned, a clerk returns to random normal work. This
							// branch has no continue, so the call ends here.
							if (charaType_ == CHARATYPE_CLERK)
							{
								ChangeTaskState(TASKSTATE_NORMAL);
								SetNormalWorkRandom();
							}
							else
							{
								if (BitUtil.Check(flag_, 16))
								{
									Regist_charaFukidashi(36);
								}
								if (BitUtil.Check(flag_, 8))
								{
									flag_ = BitUtil.On(flag_, 16);
									flag_ = BitUtil.Off(flag_, 6);
								}
								// For go-states 0 and 1, a failed assignment ends the visit. In a
								// self-pay store, an empty buyList_ leads to the return walk and
								// any purchase leads to the register. Other store types send the
								// character home.
								if (ary[ 1] == 0 || ary[ 1] == 1)
								{
									StoreFormData storeFormData = apdat_.storeFormData_[map_.store_.storeP_[ 0]];
									if (storeFormData.regiType_ == REGITYPE_SELFPAY)
									{
										if (buyList_.Size() == 0)
										{
											AddCommandActShopReturn();
										}
										else
										{
											AddCommandGoTenantRegist(STATE_REGI_INIT2END);
										}
									}
									else
									{
										GoHome();
									}
								}
								
								continue;
							}
						}
					}
					else if (com == SCR_GO_POS)
					{
						// While Proc_moveRoute returns false, the entry stays. Once it returns
						// true, a failed Proc_moveRouteFinish sends the character home instead of
						// removing the entry.
						if (Proc_moveRoute())
						{
							bool resFlg = Proc_moveRouteFinish();
							if (!resFlg)
							{
								GoHome();
								continue;
							}
							else
							{
								script_.RemoveElementAt(0);
								continue;
							}
						}
					}
					else if (com == 10 || com == 11 || com == 12 || com == 13 || com == 14 ||
					com == 15 || com == 16 || com == 17 || com == 18 || com == 19 ||
					com == 20 || com == 21 || com == 22 || com == 23)
					{
						// Group members whose buyInterestMeter_[5] is 1 move to 2. Members with
						// other values are left alone.
						for (int i = 0; i < group_.sub_.Length; i++)
						{
							Human ch = group_.sub_[i];
							if (ch.buyInterestMeter_[ 5] == 1)
							{
								ch.buyInterestMeter_[ 5] = 2;
							}
						}
						// Code 21 queues only the mini-classroom priority order. The others queue
						// the order, slot-0 position setup, the group spread, the walk, and a use
						// step chosen by character type. Code 18 takes the guest path for any
						// type.
						if (com == 21)
						{
							AddCommandUseShelfOrderMiniClassroomPri();
						}
						else
						{
							AddCommandUseShelfOrder();
							AddCommandUseShelfMoveUsePosSet(0);
							AddCommandUseShelfMoveUsePosSetSub();
							AddCommandUseShelfMoveUsePos();
							if (charaType_ == CHARATYPE_GUEST || charaType_ == CHARATYPE_NOTE || com == 18)
							{
								AddCommandUseShelfUseSet();
								AddCommandUseShelfUse(com);
							}
							else if (charaType_ == CHARATYPE_CLERK)
							{
								AddCommandUseShelfUseSetClerk(com);
							}
						}
						// The entry is removed only after its follow-up commands are queued.
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_COUNT_ENTRANCE)
					{
						// Every 100th count (100, 200, and so on), the character goes home if the
						// map has no clerk. Otherwise Order_entrance is retried until it returns
						// true.
						ary[ 1]++;
						if (ary[ 1] % 100 == 0 && !IsExistClerk(map_))
						{
							GoHome();
							continue;
						}
						else
						{
							bool resFlg = Order_entrance();
							if (resFlg)
							{
								script_.RemoveElementAt(0);
								continue;
							}
						}
					}
					else if (com == SCR_DELETE_USERLIST_SHELF)
					{
						// The group withdraws from shelf ary[1]. It leaves userGroupList_, and
						// this character plus sub_[1] onward leave userList_, with those members'
						// scripts cleared. An unknown uid only drops the entry.
						Shelf targetSh = Shelf.GetShelfFromUid(ary[ 1], map_);
						if (targetSh != null)
						{
							targetSh.userGroupList_.RemoveElementFast(group_);
							targetSh.userList_.RemoveElementFast(this);
							for (int k = 1; k < group_.sub_.Length; k++)
							{
								targetSh.userList_.RemoveElementFast(group_.sub_[k]);
								group_.sub_[k].ClearScript();
							}
						}
						// The size check covers a queue that was already emptied by the member
						// loop above.
						if (script_.Size() > 0)
						{
							script_.RemoveElementAt(0);
						}
						continue;
					}
					else if (com == SCR_STOCK_PRODUCT)
					{
						// Removed first, so both outcomes continue with the next command.
						script_.RemoveElementAt(0);
						Shelf sh = Shelf.GetShelfFromUid(ary[ 1], map_);
						if (sh != null)
						{
							GoodsData goodsData = sh.GetGoodsData();
							// Stocking stops when there is no goods data, the map lacks material,
							// or goods_[1] has reached GetStockMax(). The queue is then cleared
							// and replaced by a short stop and the release of the shelf.
							if (goodsData == null || !map_.IsExistGoodsMaterial(goodsData) || sh.goods_[ 1] >= sh.GetStockMax())
							{
								ClearScript();
								AddCommandChangeSeb(SEB_NORMAL);
								AddCommandWaitStop(10);
								AddCommandDeleteShelfUserList();
								continue;
							}
							else
							{
								sh.AddShopProduct(ary[ 2]);
								map_.ExpendGoodsMaterial(goodsData, ary[ 2], false);
							}
						}
						continue;
					}
					else if (com == SCR_SUB_PRODUCT)
					{
						script_.RemoveElementAt(0);
						Shelf sh = Shelf.GetShelfFromUid(ary[ 1], map_);
						if (sh != null)
						{
							// ary[2] units move from the shelf into this character's buy list, and
							// a random object from HAVEOBJ_BUY_ACTING is carried.
							sh.SubShopProduct(ary[ 2]);
							AddBuyList(sh, 0, ary[ 2], false);
							SetHaveObj(HAVEOBJ_BUY_ACTING[AppData.Random(HAVEOBJ_BUY_ACTING.Length)]);
						}
						continue;
					}
					else if (com == SCR_INCOME_USER)
					{
						script_.RemoveElementAt(0);
						Proc_getIncome(ary[ 1], ary[ 2], ary[ 3], false);
						continue;
					}
					else if (com == SCR_INCOME_HEART)
					{
						script_.RemoveElementAt(0);
						// ary[2..4] feed the heart effect, and ary[1] is the research point
						// amount.
						AddEffectHeart(1, ary[ 2], ary[ 3], ary[ 4], 0);
						udat_.AddResearchPoint(RESEARCHID_USER_INCOME, ary[ 1]);
						continue;
					}
					else if (com == SCR_SET_HAVE_OBJ)
					{
						script_.RemoveElementAt(0);
						SetHaveObj(ary[ 1]);
						continue;
					}
					else if (com == SCR_SET_HAVE_ICON_VALUE)
					{
						script_.RemoveElementAt(0);
						SetHaveIconValue(ary[ 1], ary[ 2], ary[ 3]);
						continue;
					}
					else if (com == SCR_BARKER)
					{
						// The character faces the barker target by screen position. The vertical
						// comparison picks a pair of directions and the horizontal one picks
						// within it. Being level on either axis leaves direct_ unchanged.
						if (clerk_barkerTarget_ != null)
						{
							if (screen_pos_[ 1] < clerk_barkerTarget_.screen_pos_[ 1])
							{
								if (screen_pos_[ 0] < clerk_barkerTarget_.screen_pos_[ 0])
								{
									ChangeDirect(DIRECT_UP);
								}
								else if (screen_pos_[ 0] > clerk_barkerTarget_.screen_pos_[ 0])
								{
									ChangeDirect(DIRECT_LEFT);
								}
							}
							else if (screen_pos_[ 1] > clerk_barkerTarget_.screen_pos_[ 1])
							{
								if (screen_pos_[ 0] < clerk_barkerTarget_.screen_pos_[ 0])
								{
									ChangeDirect(DIRECT_RIGHT);
								}
								else if (screen_pos_[ 0] > clerk_barkerTarget_.screen_pos_[ 0])
								{
									ChangeDirect(DIRECT_DOWN);
								}
							}
						}
						// This part fires once, on the call where the counter equals 1. It shows a
						// bubble, has an 80% chance of SetSmileCnt(ary[2]), and sends
						// GetBakerChargeNum() hearts, each aimed at a random barker_targetList
						// entry, or at null when that list is empty.
						if (ary[ 1] == 1)
						{
							Regist_charaFukidashi(CHARA_FUKIDASHI_Q, 0, 1);
							if (AppData.Random(100) < 80)
							{
								SetSmileCnt(ary[ 2]);
							}
							Map map = this.map_;
							int cnt = GetBakerChargeNum();
							for (int i = 0; i < cnt; i++)
							{
								Human targetCh = null;
								if (barker_targetList.Size() > 0)
								{
									targetCh = (Human) barker_targetList.ElementAt(AppData.Random(barker_targetList.Size()));
								}
								map.AddEffHeartFromClerk(this, targetCh, null, i, 2);
							}
						}
						// The entry ends on the call that brings ary[1] up to ary[2].
						ary[ 1] += 1;
						if (ary[ 1] >= ary[ 2])
						{
							script_.RemoveElementAt(0);
							continue;
						}
					}
					else if (com == SCR_SMILE)
					{
						if (clerk_barkerTarget_ != null)
						{
							if (screen_pos_[ 1] < clerk_barkerTarget_.screen_pos_[ 1])
							{
								if (screen_pos_[ 0] < clerk_barkerTarget_.screen_pos_[ 0])
								{
									ChangeDirect(DIRECT_UP);
								}
								else if (screen_pos_[ 0] > clerk_barkerTarget_.screen_pos_[ 0])
								{
									ChangeDirect(DIRECT_LEFT);
								}
							}
							else if (screen_pos_[ 1] > clerk_barkerTarget_.screen_pos_[ 1])
							{
								if (screen_pos_[ 0] < clerk_barkerTarget_.screen_pos_[ 0])
								{
									ChangeDirect(DIRECT_RIGHT);
								}
								else if (screen_pos_[ 0] > clerk_barkerTarget_.screen_pos_[ 0])
								{
									ChangeDirect(DIRECT_DOWN);
								}
							}
						}
						// Every 30th count, there is a 30% chance of turning to another direction.
						// The offset 1 + Random(3) lies from 1 to 3, so direct_ always changes:
						// from 3 with Random giving 2, (3+1+2+4)%4 = 2.
						if (ary[ 1] % 30 == 0 && AppData.Random(100) < 30)
						{
							ChangeDirect((direct_ + 1 + AppData.Random(3) + 4) % 4);
						}
						if (ary[ 1] == 1)
						{
							// This differs from the barker command only in the bubble, in passing
							// work_shelf_, and in passing mode 1 to AddEffHeartFromClerk.
							Regist_charaFukidashi(CHARA_FUKIDASHI_BURA, 0, 1);
							if (AppData.Random(100) < 80)
							{
								SetSmileCnt(ary[ 2]);
							}
							Map map = this.map_;
							int cnt = GetBakerChargeNum();
							for (int i = 0; i < cnt; i++)
							{
								Human targetCh = null;
								if (barker_targetList.Size() > 0)
								{
									targetCh = (Human) barker_targetList.ElementAt(AppData.Random(barker_targetList.Size()));
								}
								map.AddEffHeartFromClerk(this, targetCh, work_shelf_, i, 1);
							}
						}
						ary[ 1] += 1;
						if (ary[ 1] >= ary[ 2])
						{
							script_.RemoveElementAt(0);
							continue;
						}
					}
					else if (com == SCR_BARKER_NOTICE)
					{
						// BARKER_NOTICE_ANIME holds ascending phase ends: icon at count 1, then a
						// hop via GetParabolaValue, then grounded, then the end at the last
						// element. With {10, 20, 30}, counts 10 to 19 feed t = 0..9 over a span of
						// 10.
						if (ary[ 1] < BARKER_NOTICE_ANIME[ 0])
						{
							if (ary[ 1] == 1)
							{
								Regist_charaFukidashiIcon(CHARA_FUKIDASHI_ICON_EXCLAMATION, 0, false);
							}
						}
						else if (ary[ 1] < BARKER_NOTICE_ANIME[ 1])
						{
							pos_.y_ = AppData.GetParabolaValue(6.0f, BARKER_NOTICE_ANIME[ 1] - BARKER_NOTICE_ANIME[ 0], ary[ 1] - BARKER_NOTICE_ANIME[ 0]);
						}
						else if (ary[ 1] < BARKER_NOTICE_ANIME[ 2])
						{
							pos_.y_ = 0.0f;
						}
						ary[ 1]++;
						if (ary[ 1] >= BARKER_NOTICE_ANIME[ BARKER_NOTICE_ANIME.Length - 1])
						{
							script_.RemoveElementAt(0);
							continue;
						}
					}
					else if (com == SCR_RECOMMEND_GOOD || com == SCR_RECOMMEND_RANDOM)
					{
						if (clerk_barkerTarget_ != null)
						{
							if (screen_pos_[ 1] < clerk_barkerTarget_.screen_pos_[ 1])
							{
								if (screen_pos_[ 0] < clerk_barkerTarget_.screen_pos_[ 0])
								{
									ChangeDirect(DIRECT_UP);
								}
								else if (screen_pos_[ 0] > clerk_barkerTarget_.screen_pos_[ 0])
								{
									ChangeDirect(DIRECT_LEFT);
								}
							}
							else if (screen_pos_[ 1] > clerk_barkerTarget_.screen_pos_[ 1])
							{
								if (screen_pos_[ 0] < clerk_barkerTarget_.screen_pos_[ 0])
								{
									ChangeDirect(DIRECT_RIGHT);
								}
								else if (screen_pos_[ 0] > clerk_barkerTarget_.screen_pos_[ 0])
								{
									ChangeDirect(DIRECT_DOWN);
								}
							}
						}
						if (ary[ 1] == 1)
						{
							if (com == SCR_RECOMMEND_GOOD)
							{
								Regist_charaFukidashi(CHARA_FUKIDASHI_PUNPUN);
								if (AppData.Random(100) < 80)
								{
									SetSmileCnt(ary[ 2]);
								}
							}
							else if (com == SCR_RECOMMEND_RANDOM)
							{
								Regist_charaFukidashi(CHARA_FUKIDASHI_PUN);
							}
						}
						ary[ 1] += 1;
						if (ary[ 1] >= ary[ 2])
						{
							script_.RemoveElementAt(0);
							continue;
						}
					}
					else if (com == SCR_CLERK_TALK)
					{
						// CLERK_TALK_CLERK_TIME splits the talk into four windows, and ary[3]
						// picks the speaker. Speaker 0 talks between the first and second
						// thresholds, speaker 1 between the third and fourth. Speaking lasts twice
						// the last HUMAN_ANIME[9] value, with a 60% smile chance on the window's
						// first frame.
						bool normalSeb = true;
						if (ary[ 1] < CLERK_TALK_CLERK_TIME[ 0])
						{
							
						}
						else if (ary[ 1] < CLERK_TALK_CLERK_TIME[ 1])
						{
							if (ary[ 3] == 0)
							{
								if (ary[ 1] - CLERK_TALK_CLERK_TIME[ 0] < HUMAN_ANIME[ 9][ HUMAN_ANIME[ 9].Length - 1] * 2)
								{
									if (seb_ != 9)
									{
										ChangeSeb(9);
									}
									normalSeb = false;
									if (ary[ 1] - CLERK_TALK_CLERK_TIME[ 0] == 0 && AppData.Random(100) < 60)
									{
										SetSmileCnt(HUMAN_ANIME[ 9][ HUMAN_ANIME[ 9].Length - 1] * 2);
									}
								}
							}
						}
						else if (ary[ 1] < CLERK_TALK_CLERK_TIME[ 2])
						{
							
						}
						else if (ary[ 1] < CLERK_TALK_CLERK_TIME[ 3])
						{
							if (ary[ 3] == 1)
							{
								if (ary[ 1] - CLERK_TALK_CLERK_TIME[ 2] < HUMAN_ANIME[ 9][ HUMAN_ANIME[ 9].Length - 1] * 2)
								{
									if (seb_ != 9)
									{
										ChangeSeb(9);
									}
									normalSeb = false;
									if (ary[ 1] - CLERK_TALK_CLERK_TIME[ 2] == 0 && AppData.Random(100) < 60)
									{
										SetSmileCnt(HUMAN_ANIME[ 9][ HUMAN_ANIME[ 9].Length - 1] * 2);
									}
								}
							}
						}
						
						// Outside speaking, the normal animation is restored and its counter is
						// zeroed on every call.
						if (normalSeb)
						{
							if (seb_ != SEB_NORMAL)
							{
								ChangeSeb(SEB_NORMAL);
							}
							sebCnt_ = 0;
						}
						ary[ 1] += 1;
						if (ary[ 1] >= ary[ 2])
						{
							script_.RemoveElementAt(0);
							continue;
						}
					}
					else if (com == SCR_CHANGE_WORK_PHASE)
					{
						ChangeWorkPhase(ary[ 1]);
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_SET_SHELF_STATE)
					{
						Shelf shelf = Shelf.GetShelfFromUid(ary[ 1], map_);
						if (shelf != null)
						{
							shelf.ChangeState(ary[ 2]);
						}
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_SET_TASK_STATE_NORMAL)
					{
						ChangeTaskState(TASKSTATE_NORMAL);
						SetNormalWorkRandom();
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_CONFIRM_DELIV)
					{
						// The bubble is registered on every call until ary[1] reaches
						// CHARA_FUKIDASHI_TIME.
						Regist_charaFukidashi(CHARA_FUKIDASHI_SIKAKUI);
						ary[ 1]++;
						if (ary[ 1] >= CHARA_FUKIDASHI_TIME)
						{
							script_.RemoveElementAt(0);
							continue;
						}
					}
					else if (com == SCR_STACK_WAITCOOK)
					{
						// Each shelf holds at most 10 cook requests. Further requests are dropped,
						// and the entry is removed either way.
						Shelf sh = Shelf.GetShelfFromUid(ary[ 1], map_);
						if (sh != null)
						{
							if (sh.cookList_.Size() < 10)
							{
								// Cook entry layout read by the kitchen handlers: [0] status, [1]
								// progress, [2] unique id for matching, [3] to [6] from ary[3..6],
								// [7] reset to 50, and [8] from ary[7], a count that put-in
								// decrements.
								int[] cookAry = new int[]{ary[ 2], 0, sh.GetCookUniqueId(), ary[ 3], ary[ 4], ary[ 5], ary[ 6], 50, ary[ 7]};
								sh.cookList_.AddElement(cookAry);
							}
						}
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_SHELFITEMEFFECTSTOP)
					{
						AddEffectVStop(ary[ 1], ary[ 2], ary[ 3], ary[ 4], ary[ 5]);
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_GATHERGROUP)
					{
						if (work_human_ != null)
						{
							GatherGroup(this, work_human_);
						}
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_SMILE_CNT)
					{
						SetSmileCnt(ary[ 1]);
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_REGIST_FUKIDASHICHARA)
					{
						Regist_charaFukidashi(ary[ 1], ary[ 2], ary[ 3]);
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_SET_AUTODOORSEB)
					{
						// Only the first door whose [2] and [3] match is changed. Its [8] becomes
						// 2 when ary[1] is 0 and 3 otherwise, and [9] restarts at 0.
						Map map = this.map_;
						for (int i = 0; i < map.autoDoorList_.Size(); i++)
						{
							object[] obj = (object[]) map.autoDoorList_.ElementAt(i);
							int[] autoDoor = (int[]) obj[ 0];
							if (autoDoor[ 2] == ary[ 2] && autoDoor[ 3] == ary[ 3])
							{
								autoDoor[ 8] = ary[ 1] == 0 ? 2 : 3;
								autoDoor[ 9] = 0;
								break;
							}
						}
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_MOVEAIR)
					{
						// seb_ is assigned directly rather than through ChangeSeb, and sebCnt_ is
						// reset to HUMAN_ANIME[9][0] + 1 on each call.
						if (seb_ != 9)
						{
							seb_ = 9;
						}
						sebCnt_ = HUMAN_ANIME[ 9][ 0] + 1;
						// Height combines a truncated parabola over ary[4] frames with RateConvert
						// of the count from 0..ary[4] onto ary[2]..0. On the final count the
						// height is forced to 0.
						pos_.y_ = (int) AppData.GetParabolaValue(ary[ 3], ary[ 4], ary[ 1]);
						pos_.y_ += AppData.RateConvert(ary[ 1], 0, ary[ 4], ary[ 2], 0, true);
						ary[ 1]++;
						if (ary[ 1] >= ary[ 4])
						{
							pos_.y_ = 0.0f;
							script_.RemoveElementAt(0);
							continue;
						}
					}
					else if (com == SCR_SHELF_BICYCLENUM)
					{
						Shelf sh = Shelf.GetShelfFromUid(ary[ 1], map_);
						if (sh != null)
						{
							// The bicycle count stays within 0..6: 5 + 3 gives 6, and 1 - 4 gives
							// 0.
							sh.bicycleNum_ = AppData.Clamp(sh.bicycleNum_ + ary[ 2], 0, 6);
						}
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_ITEM_CHANGE_STATE)
					{
						if (work_item_ != null)
						{
							work_item_.ChangeState(ary[ 1]);
							if (ary[ 1] == Item.STATE_GETUP)
							{
								this.udat_.Regist_mainGetItem(this, work_item_, map_);
							}
						}
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_COUNT_USESHELF)
					{
						Shelf shelf = Shelf.GetShelfFromUid(ary[ 1], map_);
						if (shelf != null)
						{
							shelf.CountGuestUse(this);
							StockExp(shelf);
						}
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_COUNT_WORKPOLICY)
					{
						GetGuestData().CntWorkPolicy(ary[ 1]);
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_DECRESE_PHYSICAL)
					{
						GetGuestData().DecreasePhysical(ary[ 1], ary[ 2]);
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_SUB_HAVEMONEY)
					{
						SubHaveMoney(ary[ 1]);
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_PLAYSE)
					{
						// The sound plays only outside the town field and only when this
						// character's map is the one shown. The entry is dropped in every case.
						if (!udat_.isTownField_ && apdat_.GetNowMap() != null && apdat_.GetNowMap().mapIndex_ == map_.mapIndex_)
						{
							udat_.PlaySeMain(ary[ 1], camera_pos);
						}
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_REST_CLERKROOM)
					{
						GuestData gd = GetGuestData();
						// While resting, an up facing turns right and a left facing turns down.
						if (direct_ == DIRECT_UP)
						{
							direct_ = DIRECT_RIGHT;
						}
						else if (direct_ == DIRECT_LEFT)
						{
							direct_ = DIRECT_DOWN;
						}
						if (gd.clerkRoom_ != null)
						{
							sebCnt_ = 0;
						}
						// Recovery of 1 happens when the count modulo clerkRecover_[5] equals
						// clerkRecover_[5] - 1, for example counts 3, 7 and 11 with 4, while the
						// count stays below tiredParam[0]. clerkRecover_[5] must be non-zero.
						clerkRecover_[ 1]++;
						int[] tiredParam = GetClerkRoomRecoverTime();
						if (clerkRecover_[ 1] < tiredParam[ 0] && clerkRecover_[ 1] % clerkRecover_[ 5] == clerkRecover_[ 5] - 1)
						{
							gd.RecoverPhysical(1);
						}
						if (clerkRecover_[ 1] >= tiredParam[ tiredParam.Length - 1])
						{
							script_.RemoveElementAt(0);
							continue;
						}
					}
					else if (com == SCR_STOCK_EXP_EVA)
					{
						StockExp_miniStatisfyPt(ary[ 1]);
						if (inviteHeart_.Length > 0)
						{
							inviteHeart_[ 1] =  - ary[ 2];
						}
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_START_EXP)
					{
						StartExp(ary[ 1]);
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_CLERK_CONVERSATION)
					{
						clerkWork_[ 0] = CLERK_TASK_CONVERSATION;
						clerkWork_[ 1] = 0;
						clerkWork_[ 2] = ary[ 1];
						clerkWork_[ 3] = ary[ 2];
						clerkWork_[ 4] = ary[ 3];
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_REGIST_BUYINTERESTMETER)
					{
						// SHELFUID_NULL registers the meter without a planned shelf. ary[3] == 1
						// becomes the bool argument.
						Shelf scheduledUseShelf = ary[ 1] != SHELFUID_NULL ? map_.GetShlefFormUid(ary[ 1]) : null;
						Regist_buyInterestMeter(scheduledUseShelf, ary[ 2], ary[ 3] == 1);
						script_.RemoveElementAt(0);
						// If this was the last command, SetNextUseShelf picks a new destination so
						// the script does not stay empty.
						if (script_.Size() == 0)
						{
							if (bririlin.common.cfg.Config.PRINT)
								Log.Info("■Human.java script() ch3 ★★★スクリプトが０になってしまったので、行き先回復★★★ buyList.size() = " + buyList_.Size(), null);
							SetNextUseShelf(false, false);
						}
						continue;
					}
					else if (com == SCR_MOVE_NEAR_SHELFADDRESS)
					{
						Shelf targetSh = ary[ 1] != SHELFUID_NULL ? map_.GetShlefFormUid(ary[ 1]) : null;
						if (targetSh == null)
						{
							script_.RemoveElementAt(0);
							continue;
						}
						// The target is the shelf cell nearest by Manhattan distance. The cell
						// list ends at the first entry whose x is -1.
						int[][] targetAdds = targetSh.GetBelongAddress2();
						int min = int.MaxValue;
						int minNo = - 1;
						for (int i = 0; i < targetAdds.Length; i++)
						{
							if (targetAdds[ i][ 0] == - 1)
							{
								break;
							}
							int len = Math.Abs(targetAdds[ i][ 0] - address2_[ 0]) + Math.Abs(targetAdds[ i][ 1] - address2_[ 1]);
							if (len < min)
							{
								min = len;
								minNo = i;
							}
						}
						// Standing on a cell, or a shelf with no cells, ends the command.
						// Otherwise the entry stays and walks on, and is rechecked next call
						// against address2_.
						if (min == 0 || minNo == - 1)
						{
							script_.RemoveElementAt(0);
							continue;
						}
						// The goal is the cell centre. Cells are 50 units, so cell (3, 4) gives
						// (175, 225).
						goalPos_.x_ = targetAdds[ minNo][ 0] * 100 / 2f + 25;
						goalPos_.z_ = targetAdds[ minNo][ 1] * 100 / 2f + 25;
						Proc_move_justPos(goalPos_, GetMoveSpeedEva());
					}
					else if (com == SCR_CHANGE_SHOPPINGSTATE_GUEST)
					{
						for (int i = 0; i < map_.humans_.Size(); i++)
						{
							Human ch = (Human) map_.humans_.ElementAt(i);
							if (ch.charaType_ == CHARATYPE_GUEST)
							{
								if (ch.uid_ == ary[ 1])
								{
									ch.ChangeShoppingState(ary[ 2]);
									break;
								}
							}
						}
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_USESHELF_ORDER)
					{
						// The queue check uses this character's own useShelf_[3]. A missing shelf,
						// or a table already holding more than one group, ends with
						// AddCommandActShelfFinish.
						Shelf targetSh = Shelf.GetShelfFromUid(useShelf_[ 3], map_);
						if (targetSh == null || (targetSh.GetShelfData().GetMapchipData().IsTableObject() && targetSh.userGroupList_.Size() > 1))
						{
							AddCommandActShelfFinish();
							script_.RemoveElementAt(0);
							continue;
						}
						ShelfData shelfData = targetSh.GetShelfData();
						// When state_ is a multiple of 100, the step also ends if another leader
						// in the list targets a different shelf.
						if (state_ % 100 == 0)
						{
							bool otherShelfUser = false;
							for (int i = 0; i < targetSh.userGroupList_.Size(); i++)
							{
								Group gr = (Group) targetSh.userGroupList_.ElementAt(i);
								Human grLeader = gr.leader_;
								if (uid_ == grLeader.uid_)
								{
									continue;
								}
								if (useShelf_[ 3] != grLeader.useShelf_[ 3])
								{
									otherShelfUser = true;
									break;
								}
							}
							if (otherShelfUser)
							{
								AddCommandActShelfFinish();
								script_.RemoveElementAt(0);
								continue;
							}
						}
						// The group's place is found by leader uid and appended if absent. Place 0
						// proceeds. Any other place waits, and the entry is re-evaluated on each
						// call.
						int groupPos = - 1;
						for (int i = 0; i < targetSh.userGroupList_.Size(); i++)
						{
							Group gr = (Group) targetSh.userGroupList_.ElementAt(i);
							Human grLeader = gr.leader_;
							if (uid_ == grLeader.uid_)
							{
								groupPos = i;
								break;
							}
						}
						if (groupPos == - 1)
						{
							targetSh.userGroupList_.AddElement(group_);
							groupPos = targetSh.userGroupList_.Size() - 1;
						}
						if (groupPos == 0)
						{
							script_.RemoveElementAt(0);
							continue;
						}
						// At a FLG_USE_REGI shelf, a waiting group does not queue. It leaves both
						// lists and the script is cleared.
						if (BitUtil.Check(shelfData.flag_, FLG_USE_REGI))
						{
							ClearScript();
							for (int i = 0; i < group_.sub_.Length; i++)
							{
								targetSh.userList_.RemoveElementFast(group_.sub_[i]);
							}
							targetSh.userGroupList_.RemoveElementFast(group_);
							if (charaType_ == CHARATYPE_GUEST)
							{
								// A guest becomes the talk partner only if exactly one group
								// remains and its leader has FLG_WAIT_TALK_GUEST without
								// FLG_USE_WAITINGRSHELF. It then takes part-time work 15 with
								// work_human_ set to that leader.
								bool talkWait = false;
								if (BitUtil.Check(shelfData.flag_, FLG_WAIT_TALK_CLERK) && targetSh.userGroupList_.Size() == 1)
								{
									Group gr = (Group) targetSh.userGroupList_.ElementAt(0);
									if (BitUtil.Check(gr.leader_.flag_, FLG_WAIT_TALK_GUEST) && !BitUtil.Check(gr.leader_.flag_, FLG_USE_WAITINGRSHELF))
									{
										talkWait = true;
									}
								}
								if (talkWait)
								{
									ChangeSeb(SEB_NORMAL);
									flag_ = BitUtil.Off(flag_, 524293);
									flag_ = BitUtil.On(flag_, 2);
									ChangeTaskState(TASKSTATE_PARTTIMEWORK);
									SetWorkId(15);
									Group gr = (Group) targetSh.userGroupList_.ElementAt(0);
									work_human_ = gr.leader_;
								}
								else
								{
									if (targetSh.GetShelfData().GetMapchipData().IsTableObject())
									{
										Regist_charaFukidashi(43);
									}
									SetNextUseShelf(true, false);
								}
							}
							else if (charaType_ == CHARATYPE_CLERK)
							{
								ChangeTaskState(TASKSTATE_NORMAL);
								SetNormalWorkRandom();
							}
							continue;
						}
						// Only spShelfInfo_ 18 forms a visible line. Elsewhere a waiting character
						// counts as arrived at once.
						bool arrived = false;
						if (shelfData.GetMapchipData().spShelfInfo_ == 18)
						{
							// Spacing is 8.333333, scaled by olderLenShortRate when that rate is
							// below 100. A rate of 60 gives about 5, and groups of 2 and 1 ahead
							// give a shift of about 30 + 5*3 = 45.
							float lineSpace = 8.333333f;
							if (targetSh.olderLenShortRate < 100)
							{
								lineSpace = lineSpace * targetSh.olderLenShortRate / 100f;
							}
							int waitNum = 0;
							for (int i = 0; i < targetSh.userGroupList_.Size(); i++)
							{
								Group gr = (Group) targetSh.userGroupList_.ElementAt(i);
								Human grLeader = gr.leader_;
								if (uid_ == grLeader.uid_)
								{
									break;
								}
								waitNum += gr.sub_.Length;
							}
							goalPos_.Set(this.GetShelfUsePos(isUseOtherSide_));
							int useDirect = targetSh.GetUseDirect(isUseOtherSide_);
							temp_goalPos.Set(goalPos_);
							float shift = 30f + lineSpace * waitNum;
							// The shift runs along the use direction's axis: negative for up and
							// right, positive for down and left.
							if (useDirect == DIRECT_UP || useDirect == DIRECT_DOWN)
							{
								temp_goalPos.z_ += useDirect == DIRECT_UP ? - shift : shift;
							}
							else
							{
								temp_goalPos.x_ += useDirect == DIRECT_RIGHT ? - shift : shift;
							}
							if (Proc_move_justPos(temp_goalPos, GetMoveSpeedEva()))
							{
								arrived = true;
							}
						}
						else
						{
							arrived = true;
						}
						// A lined-up character faces the use direction. Others show bubble 49 and
						// face the shelf's nearest cell, and they repeat this on each waiting
						// call.
						if (arrived)
						{
							sebCnt_ = 0;
							if (shelfData.GetMapchipData().spShelfInfo_ == 18)
							{
								if (targetSh != null)
								{
									ChangeDirect(targetSh.GetUseDirect(isUseOtherSide_));
								}
							}
							else
							{
								Regist_charaFukidashi(49);
								if (targetSh != null)
								{
									int faceDirect = DIRECT_UP;
									int nearX = targetSh.address2_[ 0];
									int nearZ = targetSh.address2_[ 1];
									// Multi-cell shelves use the nearest listed cell. minNo starts
									// at 0 here, so an empty list falls back to the first entry.
									if (shelfData.mapchipPattern_ != 0)
									{
										int min = int.MaxValue;
										int minNo = 0;
										int[][] belongAdds = targetSh.GetBelongAddress2();
										for (int i = 0; i < belongAdds.Length; i++)
										{
											if (belongAdds[ i][ 0] == - 1)
											{
												break;
											}
											int len = Math.Abs(address2_[ 0] - belongAdds[ i][ 0]) + Math.Abs(address2_[ 1] - belongAdds[ i][ 1]);
											if (len < min)
											{
												min = len;
												minNo = i;
											}
										}
										nearX = belongAdds[ minNo][ 0];
										nearZ = belongAdds[ minNo][ 1];
									}
									// A differing x decides left or right. With equal x, z decides
									// down or up, and the shelf's own cell faces up.
									if (address2_[ 0] != nearX)
									{
										if (address2_[ 0] > nearX)
										{
											faceDirect = DIRECT_LEFT;
										}
										else
										{
											faceDirect = DIRECT_RIGHT;
										}
									}
									else if (address2_[ 1] > nearZ)
									{
										faceDirect = DIRECT_DOWN;
									}
									else
									{
										faceDirect = DIRECT_UP;
									}
									ChangeDirect(faceDirect);
								}
							}
						}
					}
					else if (com == SCR_USESHELF_ORDER_MINICLASSROOM_PRI)
					{
						if (map_.mapIndex_ == apdat_.GetNowMap().mapIndex_)
						{
							Log.Info("■Human.java script() ch1 SCR_USESHELF_ORDER_MINICLASSROOM_PRI", null);
						}
						script_.RemoveElementAt(0);
						// Every group member's script is cleared and given the mini-classroom
						// order.
						for (int i = 0; i < group_.sub_.Length; i++)
						{
							Human ch = group_.sub_[i];
							ch.ClearScript();
							ch.AddCommandUseShelfOrderMiniClassroom();
						}
						continue;
					}
					else if (com == SCR_USESHELF_ORDER_MINICLASSROOM)
					{
						// The leader's target is checked. The character goes home if the shelf is
						// gone or the leader's chosen cell is not one of the shelf's cells.
						Human leader = group_.leader_;
						Shelf targetSh = Shelf.GetShelfFromUid(leader.useShelf_[ 3], map_);
						if (targetSh == null)
						{
							GoHome();
							continue;
						}
						int[][] targetAdds = targetSh.GetBelongAddress2();
						bool addr2Ok = false;
						for (int i = 0; i < targetAdds.Length; i++)
						{
							if (targetAdds[ i][ 0] == leader.useShelf_[ 0] && targetAdds[ i][ 1] == leader.useShelf_[ 1])
							{
								addr2Ok = true;
								break;
							}
						}
						if (!addr2Ok)
						{
							GoHome();
							continue;
						}
						ShelfData shelfData = targetSh.GetShelfData();
						// The place in userList_ is appended if absent. It becomes the seat index
						// for the position setup.
						int userPos = - 1;
						for (int i = 0; i < targetSh.userList_.Size(); i++)
						{
							Human ch = (Human) targetSh.userList_.ElementAt(i);
							if (uid_ == ch.uid_)
							{
								userPos = i;
								break;
							}
						}
						if (userPos == - 1)
						{
							targetSh.userList_.AddElement(this);
							userPos = targetSh.userList_.Size() - 1;
						}
						// Within useCapacity_, a non-leader at place 0 gets an empty script.
						// Others start only when the shelf state is 1 or 2, and otherwise wait.
						// Over capacity, the group withdraws and picks another shelf.
						if (userPos < shelfData.useCapacity_)
						{
							if (userPos == 0 && (!group_.IsLeader(this)))
							{
								ClearScript();
								continue;
							}
							else
							{
								if (targetSh.state_ == 1 || targetSh.state_ == 2)
								{
									AddCommandUseShelfMoveUsePosSet(userPos);
									AddCommandUseShelfMoveUsePos();
									AddCommandUseShelfUseSet();
									AddCommandUseShelfUse(com);
									script_.RemoveElementAt(0);
									continue;
								}
							}
						}
						else
						{
							ClearScript();
							for (int i = 0; i < group_.sub_.Length; i++)
							{
								targetSh.userList_.RemoveElementFast(group_.sub_[i]);
							}
							targetSh.userGroupList_.RemoveElementFast(group_);
							SetNextUseShelf(true, false);
						}
					}
					else if (com == SCR_USESHELF_MOVE_USEPOS_SET)
					{
						Human leader = group_.leader_;
						Shelf targetSh = Shelf.GetShelfFromUid(leader.useShelf_[ 3], map_);
						if (targetSh == null)
						{
							GoHome();
							continue;
						}
						else if (targetSh.GetShelfData().GetMapchipData().spShelfInfo_ == 20)
						{
							// spShelfInfo_ 20 seats by index ary[1] through GetMiniClassroom2Pos.
							// Other shelves use slot ary[1], and a cook-display top always uses
							// the front side.
							goalPos_.Set(targetSh.GetMiniClassroom2Pos(false, ary[ 1], targetSh.GetShelfData().useCapacity_ - 1));
						}
						else
						{
							if (targetSh.GetShelfData().GetMapchipData().spShelfInfo_ == MAPCHIP_SPINFO_COOKDISPLAY_TOP)
							{
								isUseOtherSide_ = false;
							}
							goalPos_.Set(GetShelfUsePos(false, targetSh, goalPos_, isUseOtherSide_, map_, ary[ 1]));
						}
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_USESHELF_MOVE_USEPOS_SET_SUB)
					{
						Shelf targetSh = Shelf.GetShelfFromUid(useShelf_[ 3], map_);
						if (targetSh == null)
						{
							GoHome();
							continue;
						}
						ShelfData shelfData = targetSh.GetShelfData();
						// Only groups of two or more are arranged. A single character just drops
						// the entry.
						if (group_.sub_.Length >= 2)
						{
							// At a MAPCHIP_SPINFO_TABLE table, only sub_[1] is placed, on the
							// opposite side. It walks there, turns, moves the chair, waits out the
							// chair animation, sits, and idles.
							if (targetSh.GetShelfData().GetMapchipData().IsTableObject())
							{
								if (targetSh.GetShelfData().GetMapchipData().spShelfInfo_ == MAPCHIP_SPINFO_TABLE)
								{
									Human sub = group_.sub_[ 1];
									sub.ClearScript();
									sub.goalPos_.Set(GetShelfUsePos(false, targetSh, sub.goalPos_, !isUseOtherSide_, map_));
									int subDirect = targetSh.GetUseDirect(!isUseOtherSide_);
									sub.AddCommandGoGoalPos((int) sub.goalPos_.x_, (int) sub.goalPos_.z_);
									sub.AddCommandChangeDirect(subDirect);
									sub.AddCommandMoveTableChair(targetSh.uid_, !isUseOtherSide_ ? 1 : 0);
									sub.AddCommandWaitStop(Shelf.CHAIR_MOVE_TIME[Shelf.CHAIR_MOVE_TIME.Length - 1] - 1);
									sub.AddCommandChangeSeb(4);
									sub.AddCommandEmptyRoop();
								}
							}
							else if (shelfData.useAttitude_ == USEATTITUDE_SITORSTAND)
							{
								// Members after index 0 copy this goal. Then every member, index 0
								// included, is spread across width shiftMaxZ, which is derived
								// from the group size.
								for (int i = 0; i < group_.sub_.Length; i++)
								{
									Human sub = group_.sub_[ i];
									if (i != 0)
									{
										sub.ClearScript();
										sub.goalPos_.Set(goalPos_);
									}
								}
								int subDirect = targetSh.GetUseDirect(! isUseOtherSide_);
								float shiftMaxZ = AppData.RateConvert((float) group_.sub_.Length, 2, 5, 24, 48, true);
								for (int i = 0; i < group_.sub_.Length; i++)
								{
									Human sub = group_.sub_[ i];
									// Offsets run evenly from -shiftMaxZ/2 to +shiftMaxZ/2, so 3
									// members and a width of 36 give -18, 0 and 18. The size check
									// keeps Length - 1 at least 1.
									if (subDirect == DIRECT_UP || subDirect == DIRECT_DOWN)
									{
										sub.goalPos_.x_ = sub.goalPos_.x_ -(shiftMaxZ / 2) + (shiftMaxZ / (group_.sub_.Length - 1)) * i;
									}
									else
									{
										sub.goalPos_.z_ = sub.goalPos_.z_ -(shiftMaxZ / 2) + (shiftMaxZ / (group_.sub_.Length - 1)) * i;
									}
									if (i != 0)
									{
										sub.AddCommandGoGoalPos((int) sub.goalPos_.x_, (int) sub.goalPos_.z_);
										sub.AddCommandChangeDirect(subDirect);
										// Members replace their icons with this character's icon
										// arrays and stand with the object. Without icons they use
										// animation 4.
										if (haveIconList_.Size() > 0)
										{
											if (sub.haveIconList_.Size() > 0)
											{
												sub.haveIconList_.RemoveAllElements();
											}
											for (int j = 0; j < haveIconList_.Size(); j++)
											{
												int[] resAry = (int[]) haveIconList_.ElementAt(j);
												sub.haveIconList_.AddElement(resAry);
											}
											sub.AddCommandChangeSeb(SEB_STAND_WITHOBJ);
										}
										else
										{
											sub.AddCommandChangeSeb(4);
										}
										sub.AddCommandEmptyRoop();
									}
								}
							}
						}
						script_.RemoveElementAt(0);
						continue;
					}
					else if (com == SCR_USESHELF_MOVE_USEPOS)
					{
						Human leader = group_.leader_;
						Shelf targetSh = Shelf.GetShelfFromUid(leader.useShelf_[ 3], map_);
						if (targetSh == null)
						{
							GoHome();
							continue;
						}
						else
						{
							bool flg = Proc_move_justPos(goalPos_, GetMoveSpeedEva());
							if (flg)
							{
								script_.RemoveElementAt(0);
								continue;
							}
						}
					}
					else if (com == SCR_USESHELF_USE_SET)
					{
						Human leader = group_.leader_;
						Shelf targetSh = Shelf.GetShelfFromUid(leader.useShelf_[ 3], map_);
						// This is the same test as the queue step, but here a missing shelf or a
						// crowded table sends the character home.
						if (targetSh == null || (targetSh.GetShelfData().GetMapchipData().IsTableObject() && targetSh.userGroupList_.Size() > 1))
						{
							GoHome();
							continue;
						}
						ShelfData shelfData = targetSh.GetShelfData();
						sebCnt_ = 0;
						int userDirection = targetSh.GetUseDirect(isUseOtherSide_);
						ChangeDirect(userDirection);
						// Removed before the table case adds its wait and sit with
						// insertScriptIndex_ at 0.
						script_.RemoveElementAt(0);
						if (targetSh.GetShelfData().GetMapchipData().IsTableObject())
						{
							targetSh.Set_chairCnt(isUseOtherSide_ ? 1 : 0);
							insertScriptIndex_ = 0;
							AddCommandWaitStop(Shelf.CHAIR_MOVE_TIME[Shelf.CHAIR_MOVE_TIME.Length - 1] - 1);
							AddCommandChangeSeb(4);
							insertScriptIndex_ = -1;
						}
						else if (BitUtil.Check(shelfData.flag_, FLG_WAIT_TALK_CLERK))
						{
							ChangeSeb(SEB_NORMAL);
							ChangeDirect(DIRECT_DOWN);
						}
						else if (shelfData.useAttitude_ == USEATTITUDE_WALKALONG)
						{
							ChangeSeb(3);
						}
						else if (shelfData.useAttitude_ == USEATTITUDE_SITORSTAND)
						{
							if (haveIconList_.Size() > 0)
							{
								ChangeSeb(SEB_STAND_WITHOBJ);
							}
							else
							{
								ChangeSeb(4);
							}
						}
						else if (shelfData.useAttitude_ == 4)
						{
							ChangeSeb(SEB_NORMAL);
						}
						// For screen rooms, oneTakeMax = yen / (promotion *
						// GetOneTakeNumMax(false)), capped at 3. With 1000 yen, promotion 100 and
						// a max of 4, that gives 2, and the take count is 1 or 2.
						if (shelfData.useAttitude_ == USEATTITUDE_WALKALONG)
						{
							if (BitUtil.Check(shelfData.flag_, FLG_SCREENROOM))
							{
								int tempTakeNum = 1;
								if (GetHaveMoney(MONEY_ID_YEN) > 0)
								{
									if (targetSh.param_[ PARAM_PROMOTION] > 0)
									{
										int oneTakeMax = GetHaveMoney(MONEY_ID_YEN) / (targetSh.param_[ PARAM_PROMOTION] * GetOneTakeNumMax(false));
										oneTakeMax = AppData.ClampMax(oneTakeMax, 3);
										if (oneTakeMax > 1)
										{
											tempTakeNum = 1 + AppData.Random(oneTakeMax);
										}
									}
								}
								targetSh.tempTakeCnt_ = 0;
								targetSh.tempTakeNum_ = tempTakeNum;
								targetSh.tempTakeGoodsSum_ = 0;
							}
						}
						else if (shelfData.useAttitude_ == 3 && shelfData.usePType_ == USEPARAM_CLERKKITCHEN_NOTE)
						{
							targetSh.tempTakeNum_ = GetUseShelfNoteNum(targetSh);
						}
						// Under the meter conditions, the take count is scaled by the store's
						// generation and gender percentage and raised to MIN_TEMPTAKENUM: 2 at
						// 150% gives 3.
						if (targetSh.tempTakeNum_ > 0)
						{
							if (buyInterestMeter_[ 2] < BUYINTEREST_METER_MAX_ && (buyInterestMeter_[ 5] == 0 || buyInterestMeter_[ 2] < 6))
							{
								targetSh.tempTakeNum_ = targetSh.tempTakeNum_ * apdat_.storeFormData_[map_.store_.storeP_[ 0]].stockShelfTakeRate_[GetGuestData().generation_][GetGuestData().gender_] / 100;
								targetSh.tempTakeNum_ = AppData.ClampMin(targetSh.tempTakeNum_, MIN_TEMPTAKENUM);
							}
						}
						continue;
					}
					else if (com == SCR_USESHELF_USE_SET_CLERK)
					{
						Shelf targetSh = Shelf.GetShelfFromUid(useShelf_[ 3], map_);
						if (targetSh == null)
						{
							GoHome();
							continue;
						}
						// Removed first, and each useParam branch then queues the clerk's work
						// sequence.
						script_.RemoveElementAt(0);
						int useParam = ary[ 1];
						int tempD = targetSh.GetUseDirect(false);
						// Restocking runs (GetStockMax() - goods_[1]) / addNum + 1 steps: a max of
						// 30, a stock of 10 and addNum 7 give 3. The stock command stops early
						// once the shelf is full.
						if (useParam == USEPARAM_CLERKKITCHEN_STOCKT)
						{
							AddCommandChangeDirect(tempD);
							AddCommandWaitStop(5);
							AddCommandChangeSeb(3);
							AddCommandRegistFukidashi(CHARA_FUKIDASHI_TE, 0, 0);
							int p2 = GetGuestData().GetParamEva(2);
							int addNum = AppData.RateConvert(p2, 0, 1000, 1, 20, true);
							int times = (targetSh.GetStockMax() - targetSh.goods_[ 1]) / addNum + 1;
							int seTime = AppData.RateConvert(p2, 0, 1000, 30, 12, true);
							int waitTime = AppData.RateConvert(p2, 0, 1000, 30, 6, true);
							for (int i = 0; i < times; i++)
							{
								AddCommandSebStop(seTime, 3, 1);
								AddCommandShopProductStock(targetSh.uid_, addNum);
								AddCommandSebStop(waitTime, SEB_NORMAL, 0);
							}
							AddCommandChangeSeb(SEB_NORMAL);
							AddCommandWaitStop(10);
							AddCommandDeleteShelfUserList();
						}
						else if (useParam == USEPARAM_CLERKKITCHEN_COOK)
						{
							AddCommandChangeDirect(tempD);
							AddCommandWaitStop(5);
							int kType = targetSh.GetShelfData().kitchenType_;
							int[] cookData = null;
							// The first entry whose status is COOK_NOWCOOKING or 1 is taken.
							for (int i = 0; i < targetSh.cookList_.Size(); i++)
							{
								int[] cookAry = (int[]) targetSh.cookList_.ElementAt(i);
								if (cookAry[ 0] == COOK_NOWCOOKING || cookAry[ 0] == 1)
								{
									cookData = cookAry;
									break;
								}
							}
							Map map = this.map_;
							// If such an entry exists and the map has kitchen stock, the clerk
							// waits out the remaining cook animation and switches to part-time
							// work 8, remembering the entry and the shelf. Without kitchen stock,
							// only the release is queued.
							if (cookData != null)
							{
								AddCommandDeleteShelfUserList();
								if (map.isExistKichenStock_)
								{
									if (cookData[ 0] == COOK_NOWCOOKING)
									{
										AddCommandWaitStop(Shelf.EFF_COOKGENERATE_ANIME[Shelf.EFF_COOKGENERATE_ANIME.Length - 1] - cookData[ 1]);
									}
									ChangeTaskState(TASKSTATE_PARTTIMEWORK);
									SetWorkId(8);
									ChangeWorkPhase(PH_USESHELF_REMOVE);
									work_ary_ = cookData;
									work_shelf_ = targetSh;
								}
							}
							else
							{
								int addPt = 0;
								// kn sets the cooking speed, and addPt totals the queued animation
								// frames.
								int kn = (GetGuestData().GetParamEva(4) + GetGuestData().GetWorkPolicyEva(CLERK_POLICY_KNOWLEDGE)) / 2;
								// The tool is a frying pan for type 1, a pot for type 2, and a
								// knife otherwise. Four waits follow, so a time of 22 gives an
								// addPt of 88.
								if (useParam == USEPARAM_CLERKKITCHEN_JUICE || kType == 1 || kType == 2 || kType == 3)
								{
									int haveId = HAVEOBJ_C_CO_KNIFE;
									if (kType == 1)
									{
										haveId = HAVEOBJ_C_CO_FRYPAN;
									}
									else if (kType == 2)
									{
										haveId = HAVEOBJ_C_CO_POT;
									}
									AddCommandSetHaveObj(haveId);
									AddCommandChangeSeb(SEB_HOLDANDACTION);
									int times = 4;
									int time = AppData.RateConvert(kn, 0, 1000, 22, 7, true);
									int userDirection = targetSh.GetUseDirect(isUseOtherSide_);
									AddCommandChangeDirect(userDirection);
									
									for (int i = 0; i < times; i++)
									{
										AddCommandWait(time);
										addPt += time;
									}
								}
								else if (kType == 0)
								{
									int userDirection = targetSh.GetUseDirect(isUseOtherSide_);
									ChangeDirect(userDirection);
									ChangeSeb(3);
									// Types 0, 4 and 5 run five cycles of seTime plus seTime / 2.
									// A seTime of 12 adds 18 per cycle, for 90 in total. Types 4
									// and 5 also set the door count on the first cycle, and any
									// other type adds 0.
									int times = 5;
									int seTime = AppData.RateConvert(kn, 0, 1000, 12, 4, true);
									for (int i = 0; i < times; i++)
									{
										AddCommandSebStop(seTime, 3, HUMAN_ANIME[ 3][ 0]);
										AddCommandSebStop(seTime / 2, 3, HUMAN_ANIME[ 3][ 1]);
										addPt += seTime + seTime / 2;
									}
								}
								else if (kType == 4)
								{
									int userDirection = targetSh.GetUseDirect(isUseOtherSide_);
									ChangeDirect(userDirection);
									ChangeSeb(3);
									int times = 5;
									int seTime = AppData.RateConvert(kn, 0, 1000, 12, 4, true);
									int waitTime = AppData.RateConvert(kn, 0, 1000, 60, 20, true);
									for (int i = 0; i < times; i++)
									{
										AddCommandSebStop(seTime, 3, HUMAN_ANIME[ 3][ 0]);
										if (i == 0)
										{
											AddCommandSetShelfDoorCnt(targetSh.uid_, waitTime);
										}
										AddCommandSebStop(seTime / 2, 3, HUMAN_ANIME[ 3][ 1]);
										addPt += seTime + seTime / 2;
									}
								}
								else if (kType == 5)
								{
									int userDirection = targetSh.GetUseDirect(isUseOtherSide_);
									ChangeDirect(userDirection);
									ChangeSeb(3);
									int times = 5;
									int seTime = AppData.RateConvert(kn, 0, 1000, 12, 4, true);
									int waitTime = AppData.RateConvert(kn, 0, 1000, 60, 20, true);
									for (int i = 0; i < times; i++)
									{
										AddCommandSebStop(seTime, 3, HUMAN_ANIME[ 3][ 0]);
										if (i == 0)
										{
											AddCommandSetShelfDoorCnt(targetSh.uid_, waitTime);
										}
										AddCommandSebStop(seTime / 2, 3, HUMAN_ANIME[ 3][ 1]);
										addPt += seTime + seTime / 2;
									}
								}
								// The points grow with kn and are halved when the clerk is tired.
								// They are queued with insertScriptIndex_ at 0 and a delay of
								// addPt minus the last BYDP_EFF_ANIME frame.
								int addPt2 = AppData.RateConvert(kn, 0, 1000, 10, 100, true);
								if (GetGuestData().IsTired())
								{
									addPt2 = addPt2 / 2;
								}
								AddCommandChangeSeb(SEB_NORMAL);
								insertScriptIndex_ = 0;
								AddCommandSetShelfAddPoint(targetSh.uid_, addPt2, addPt - Shelf.BYDP_EFF_ANIME[Shelf.BYDP_EFF_ANIME.Length - 1]);
								insertScriptIndex_ = -1;
								AddCommandCountUseShelf(targetSh.uid_);
								AddCommandChangeSeb(SEB_NORMAL);
								AddCommandDeleteShelfUserList();
							}
						}
						else if (useParam == USEPARAM_CLERKKITCHEN_KITCHENRELEASECOOK || useParam == USEPARAM_CLERKKITCHEN_KITCHENPUTIN || useParam == USEPARAM_CLERKKITCHEN_KITCHENGETUP)
						{
							// Release resets every cook entry matching work_ary_[2] to
							// COOK_NOWMATERIALING with its progress at 0.
							if (useParam == USEPARAM_CLERKKITCHEN_KITCHENRELEASECOOK)
							{
								Shelf kitchenShelf = work_shelf_;
								if (kitchenShelf != null && work_ary_ != null)
								{
									for (int i = 0; i < work_shelf_.cookList_.Size(); i++)
									{
										int[] cookData = (int[]) work_shelf_.cookList_.ElementAt(i);
										if (cookData[ 2] == work_ary_[ 2])
										{
											cookData[ 0] = COOK_NOWMATERIALING;
											cookData[ 1] = 0;
										}
									}
								}
							}
							else if (useParam == USEPARAM_CLERKKITCHEN_KITCHENPUTIN)
							{
								work_ary_ = null;
								if (targetSh.cookList_.Size() > 0)
								{
									int[] aryCw = (int[]) targetSh.cookList_.ElementAt(0);
									work_ary_ = aryCw;
									// An entry with [8] of 2 or more stays, with [8] decremented
									// and [7] reset to 50. With a lower count it is removed.
									if (aryCw[ 8] >= 2)
									{
										aryCw[ 8]--;
										aryCw[ 7] = 50;
									}
									else
									{
										targetSh.cookList_.RemoveElementAt(0);
									}
									targetSh.CountGuestUse(this);
								}
								else
								{
									// With nothing to put in, work_shelf_ is saved before the work
									// and task changes and restored after them.
									Shelf refKitchen = work_shelf_;
									SetWorkId(WORKID_USE_KITCHEN_SHELF);
									ChangeTaskState(TASKSTATE_NORMAL);
									work_shelf_ = refKitchen;
									ClearScript();
									AddCommandDeleteShelfUserList();
									continue;
								}
							}
							else if (useParam == USEPARAM_CLERKKITCHEN_KITCHENGETUP)
							{
								if (targetSh != null && work_ary_ != null && work_shelf_ != null)
								{
									for (int i = work_shelf_.cookList_.Size() - 1; i >= 0; i--)
									{
										int[] aryChCookWaitList = (int[]) work_shelf_.cookList_.ElementAt(i);
										if (aryChCookWaitList[ 2] == work_ary_[ 2])
										{
											work_shelf_.cookList_.RemoveElementAt(i);
											break;
										}
									}
									targetSh.CountGuestUse(this);
								}
							}
							AddCommandChangeDirect(tempD);
							AddCommandWaitStop(5);
							AddCommandChangeSeb(3);
							int time = HUMAN_ANIME[ 3][ 1];
							// Release and put-in show the dish from work_ary_[4] and [5]. Get-up
							// clears the dish and then registers the cook result.
							if (useParam == USEPARAM_CLERKKITCHEN_KITCHENRELEASECOOK || useParam == USEPARAM_CLERKKITCHEN_KITCHENPUTIN)
							{
								AddCommandSetHaveIconValue(work_ary_[ 4], work_ary_[ 5], true);
							}
							AddCommandWait(time);
							if (useParam == USEPARAM_CLERKKITCHEN_KITCHENGETUP)
							{
								AddCommandSetHaveIconValue(SERVEICONKIND_NONE, 0, false);
							}
							AddCommandChangeSeb(SEB_NORMAL);
							AddCommandWaitStop(10);
							AddCommandDeleteShelfUserList();
							if (useParam == USEPARAM_CLERKKITCHEN_KITCHENGETUP)
							{
								AddCommandCookRegist(targetSh.uid_, 3, work_ary_[ 3], work_ary_[ 4], work_ary_[ 5], work_ary_[ 6], work_ary_[ 8]);
								AddCommandChangeNormalWork();
							}
						}
						else if (useParam == USEPARAM_CLERKKITCHEN_BREAK)
						{
							AddCommandChangeDirect(tempD);
							AddCommandChangeSeb(SEB_NORMAL);
							AddCommandWaitStop(10);
							AddCommandFlagOn(FLG_REST_CLERKROOM);
							AddCommandRestClerkRoom();
							AddCommandFlagOff(FLG_REST_CLERKROOM);
							AddCommandChangeSeb(SEB_NORMAL);
							AddCommandDeleteShelfUserList();
						}
						continue;
					}
					else if (com == SCR_USESHELF_USE)
					{
						// The leader's shelf is re-read on every call, and a missing shelf sends
						// the character home.
						Human leader = group_.leader_;
						Shelf targetSh = Shelf.GetShelfFromUid(leader.useShelf_[ 3], map_);
						if (targetSh == null)
						{
							GoHome();
							continue;
						}
						ShelfData shelfData = targetSh.GetShelfData();
						if (shelfData.GetMapchipData().spShelfInfo_ == 19)
						{
							int[][] targetAdds = targetSh.GetBelongAddress2();
							bool addr2Ok = false;
							for (int i = 0; i < targetAdds.Length; i++)
							{
								if (targetAdds[ i][ 0] == leader.useShelf_[ 0] && targetAdds[ i][ 1] == leader.useShelf_[ 1])
								{
									addr2Ok = true;
									break;
								}
							}
							if (!addr2Ok)
							{
								GoHome();
								continue;
							}
						}
						MapchipData mp = shelfData.GetMapchipData();
						// The character waits facing the shelf in state 11. It goes home when the
						// group list is empty, or at every 100th count when there is no clerk.
						// Otherwise the return keeps the entry and runs nothing after it this
						// call.
						if (mp.spShelfInfo_ == 18)
						{
							if (seb_ != SEB_NORMAL)
							{
								ChangeSeb(SEB_NORMAL);
							}
							sebCnt_ = 0;
							int ud = targetSh.GetUseDirect(isUseOtherSide_);
							ChangeDirect(ud);
							if (shoppingState_ != 11)
							{
								ChangeShoppingState(11);
							}
							if (targetSh.userGroupList_.Size() == 0 || (shoppingStateCnt_ % 100 == 0 && !IsExistClerk(map_)))
							{
								GoHome();
								continue;
							}
							return false;
						}
						// At tables, the character waits in state 21 and goes home on the same
						// clerk check, or when the map has no kitchen shelf.
						if (targetSh.GetShelfData().GetMapchipData().IsTableObject())
						{
							sebCnt_ = 0;
							Regist_charaFukidashi(CHARA_FUKIDASHI_MON);
							int ud = targetSh.GetUseDirect(isUseOtherSide_);
							ChangeDirect(ud);
							if (shoppingState_ != 21)
							{
								ChangeShoppingState(21);
							}
							if ((shoppingStateCnt_ % 100 == 0 && !IsExistClerk(map_)) || !map_.isExistKitchenShelf_)
							{
								GoHome();
								continue;
							}
							return false;
						}
						// Any place in userList_ passes this check. Entering state 30 also resets
						// stateCnt_ when the shelf state is 2.
						if (mp.spShelfInfo_ == 19 || mp.spShelfInfo_ == 20)
						{
							bool userTop = false;
							for (int i = 0; i < targetSh.userList_.Size(); i++)
							{
								Human ch = (Human) targetSh.userList_.ElementAt(i);
								if (ch.uid_ == uid_)
								{
									userTop = true;
									break;
								}
							}
							if (!userTop)
							{
								GoHome();
								continue;
							}
							sebCnt_ = 0;
							int ud = targetSh.GetUseDirect(isUseOtherSide_);
							ChangeDirect(ud);
							if (shoppingState_ != 30)
							{
								ChangeShoppingState(30);
								if (targetSh.state_ == 2)
								{
									targetSh.stateCnt_ = 0;
								}
							}
							return false;
						}
						// ary[2] == 23 selects the clerk's flag and bubble, and anything else the
						// guest's. After the last GUEST_TALK_WAIT count, the flag is cleared and
						// shelf use is queued again.
						if (BitUtil.Check(shelfData.flag_, FLG_WAIT_TALK_CLERK))
						{
							sebCnt_ = 0;
							if (ary[ 2] == 23)
							{
								flag_ = BitUtil.On(flag_, FLG_WAIT_TALK_CLERK);
							}
							else
							{
								flag_ = BitUtil.On(flag_, FLG_WAIT_TALK_GUEST);
							}
							if (ary[ 2] == 23)
							{
								Regist_charaFukidashi(CHARA_FUKIDASHI_FURO);
							}
							else
							{
								Regist_charaFukidashi(CHARA_FUKIDASHI_KOHAKU);
							}
							ary[ 1]++;
							if (ary[ 1] >= GUEST_TALK_WAIT[ GUEST_TALK_WAIT.Length - 1])
							{
								
								script_.RemoveElementAt(0);
								if (ary[ 2] == 23)
								{
									flag_ = BitUtil.Off(flag_, FLG_WAIT_TALK_CLERK);
								}
								else
								{
									flag_ = BitUtil.Off(flag_, FLG_WAIT_TALK_GUEST);
								}
								AddCommandDeleteShelfUserList();
								AddCommandActShelfUse();
								continue;
							}
							else
							{
								return false;
							}
						}
						else
						{
							// ary[1] counts use frames, and UseShelf reports when one use has
							// completed.
							ary[ 1]++;
							if (UseShelf(targetSh, ary[ 1]))
							{
								// Walk-along shelves, except random-take screen rooms, repeat
								// while takes remain and stock exists. Each repeat restarts the
								// counter and adds a wait with insertScriptIndex_ at 0.
								if (shelfData.useAttitude_ == USEATTITUDE_WALKALONG && shelfData.usePType_ != USEPARAM_SCREENROOM_RANDOMTAKE)
								{
									targetSh.tempTakeCnt_++;
									if (targetSh.tempTakeCnt_ < targetSh.tempTakeNum_ && targetSh.GetStockRate() > 0)
									{
										// tempTakeからの再帰。
										ary[ 1] = 0;
										ChangeSeb(3);
										int eachTakeTime = AppData.RateConvert(targetSh.tempTakeGoodsNum_, GETNUM_FOR_EVAL1, GETNUM_FOR_EVAL2, GETTIME_FOR_EVAL1, GETTIME_FOR_EVAL2, true);
										// A single good costs only USE_START_TIME +
										// USEANIME_GET[1]. Each further good adds eachTakeTime.
										int takeTime = USE_START_TIME + USEANIME_GET[ 1] + (targetSh.tempTakeGoodsNum_ - 1) * eachTakeTime;
										insertScriptIndex_ = 0;
										AddCommandWaitStop(takeTime + 10);
										insertScriptIndex_ = -1;
										continue;
									}
								}
								// After the final take, the group leaves the list, the next side
								// is chosen at random, and members from sub_[1] onward lose their
								// scripts.
								targetSh.CountGuestUse(this);
								StockExp(targetSh);
								if (AppData.Random(100) < 50)
								{
									SetSmileCnt(30);
								}
								if (targetSh != null)
								{
									targetSh.userGroupList_.RemoveElementFast(group_);
									isUseOtherSide_ = AppData.Random(2) == 0;
								}
								ChangeSeb(SEB_NORMAL);
								for (int i = 1; i < group_.sub_.Length; i++)
								{
									Human sub = group_.sub_[ i];
									sub.ClearScript();
									sub.ChangeSeb(SEB_NORMAL);
								}
								// Guests in STATE_REGI_INIT2END mark FLG_USE_REGI and finish at
								// the register. Other guests move on, and clerks queue nothing.
								if (charaType_ != CHARATYPE_CLERK)
								{
									if (goState_ == STATE_REGI_INIT2END)
									{
										flag_ = BitUtil.On(flag_, FLG_USE_REGI);
										AddCommandActRegiFinish();
									}
									else
									{
										AddCommandActShelfFinish();
									}
								}
								script_.RemoveElementAt(0);
								continue;
							}
						}
					}
					else if (com == SCR_ACT_SHOP_GO_ENTRANCE)
					{
						script_.RemoveElementAt(0);
						// A rider goes to STATE_REGI_GOQUEUEING2 only when the map has a bicycle
						// shed.
						if (seb_ == SEB_BYCLE && map_.isExistBicycleShed_)
						{
							AddCommandGoTenantRegist(STATE_REGI_GOQUEUEING2);
						}
						else
						{
							AddCommandGoTenantRegist(STATE_REGI_Q2ENTRANCE);
						}
						continue;
					}
					else if (com == SCR_ACT_SHOP_IN || com == SCR_ACT_SHOP_IN_NOTE)
					{
						script_.RemoveElementAt(0);
						Map map = this.map_;
						StoreFormData storeFormData = map.store_.GetStoreFormData();
						// Only SCR_ACT_SHOP_IN dismounts and queues the entrance. Self-pay and
						// one-person stores then need both a register and a clerk, or the
						// character goes home.
						if (com == SCR_ACT_SHOP_IN)
						{
							if (seb_ == SEB_BYCLE)
							{
								GetOffBicycle();
							}
							AddCommandOrderEntrance();
							if (storeFormData.regiType_ == REGITYPE_SELFPAY || storeFormData.regiType_ == REGITYPE_HITORIACT)
							{
								if (!IsExistRegi(map) || !IsExistClerk(map))
								{
									GoHome();
									continue;
								}
							}
						}
						// Self-pay and collection stores go to shelf use, while one-person stores
						// go to the register first.
						if (storeFormData.regiType_ == REGITYPE_SELFPAY)
						{
							AddCommandActShelfUse();
						}
						else if (storeFormData.regiType_ == REGITYPE_HITORIACT)
						{
							AddCommandGoTenantRegist(STATE_REGI_INIT2END);
						}
						else if (storeFormData.regiType_ == REGITYPE_COLLECTION)
						{
							AddCommandActShelfUse();
						}
						continue;
					}
					else if (com == SCR_ACT_SHELF_USE)
					{
						script_.RemoveElementAt(0);
						AddCommandGoTenantRegist(0);
						continue;
					}
					else if (com == SCR_ACT_SHELF_FINISH)
					{
						script_.RemoveElementAt(0);
						SetNextUseShelf(false, false);
						continue;
					}
					else if (com == SCR_ACT_REGI_FINISH)
					{
						script_.RemoveElementAt(0);
						Map map = this.map_;
						StoreFormData storeFormData = map.store_.GetStoreFormData();
						// After paying, self-pay and collection stores send the guest out, while
						// one-person stores send it to the shelves.
						if (storeFormData.regiType_ == REGITYPE_SELFPAY)
						{
							AddCommandActShopReturn();
						}
						else if (storeFormData.regiType_ == REGITYPE_HITORIACT)
						{
							AddCommandActShelfUse();
						}
						else if (storeFormData.regiType_ == REGITYPE_COLLECTION)
						{
							AddCommandActShopReturn();
						}
						continue;
					}
					else if (com == SCR_ACT_SHOP_RETURN)
					{
						script_.RemoveElementAt(0);
						// A bicycle user who is not riding goes to the bicycle first.
						if (BitUtil.Check(flag_, FLG_USE_BICYCLE) && seb_ != SEB_BYCLE)
						{
							AddCommandGoTenantRegist(STATE_REGI_FROMSHOP_OUT2BYCLE);
							continue;
						}
						else
						{
							AddCommandGoTenantRegist(STATE_REGI_FROMSHOP_OUT);
							continue;
						}
					}
					else if (com == SCR_FOLLOW_LEADER)
					{
						// Each member trails sub_[j-1]. FLG_SCRIPT_REPEAT is raised while the
						// member moves. When it stops, it copies the predecessor's facing and
						// FLG_DELETE_REGIST. The entry is never removed here.
						flag_ = BitUtil.Off(flag_, FLG_SCRIPT_REPEAT);
						old_pos.Set(pos_);
						Human pointCh = null;
						for (int j = 1; j < group_.sub_.Length; j++)
						{
							if (group_.sub_[ j].uid_ == uid_)
							{
								pointCh = group_.sub_[ j - 1];
								break;
							}
						}
						if (pointCh != null)
						{
							pos_.Set(group_.GetFollowPos(pointCh, this));
							if (pos_.x_ != old_pos.x_ || pos_.z_ != old_pos.z_)
							{
								flag_ = BitUtil.On(flag_, FLG_SCRIPT_REPEAT);
							}
							else
							{
								ChangeDirect(pointCh.direct_);
								if (BitUtil.Check(pointCh.flag_, FLG_DELETE_REGIST))
								{
									flag_ = BitUtil.On(flag_, FLG_DELETE_REGIST);
								}
							}
							Update_direct();
						}
					}
					else if (com == SCR_SET_SHELF_ITEM)
					{
						script_.RemoveElementAt(0);
						Shelf sh = Shelf.GetShelfFromUid(ary[ 1], map_);
						if (sh != null)
						{
							// ary[2..7] fill itemParam_[0..5]. A cook kind adds the dish whose
							// goods id is itemParam_[5] to the buy list.
							sh.itemParam_[ 0] = ary[ 2];
							sh.itemParam_[ 1] = ary[ 3];
							sh.itemParam_[ 2] = ary[ 4];
							sh.itemParam_[ 3] = ary[ 5];
							sh.itemParam_[ 4] = ary[ 6];
							sh.itemParam_[ 5] = ary[ 7];
							if (sh.itemParam_[ 0] == SHELFKIND_COOK)
							{
								AddBuyListCook(sh, apdat_.goodsData_[sh.itemParam_[ 5]], ary[ 8]);
							}
						}
						continue;
					}
					else if (com == SCR_MOVE_TABLE_CHAIR)
					{
						script_.RemoveElementAt(0);
						Shelf sh = Shelf.GetShelfFromUid(ary[ 1], map_);
						if (sh != null)
						{
							sh.Set_chairCnt(ary[ 2]);
						}
						continue;
					}
					else if (com == SCR_SET_SHELF_DOORCNT)
					{
						script_.RemoveElementAt(0);
						Shelf sh = Shelf.GetShelfFromUid(ary[ 1], map_);
						if (sh != null)
						{
							sh.doorCnt_ = ary[ 2];
						}
						continue;
					}
					else if (com == SCR_SET_SHELF_ADDPOINT_KITCHEN)
					{
						// The start is delayed: with ary[3] = -3 the command acts on the fourth
						// call.
						ary[ 3]++;
						if (ary[ 3] <= 0)
						{
							break;
						}
						Shelf sh = Shelf.GetShelfFromUid(ary[ 1], map_);
						if (sh != null)
						{
							GoodsData gd = null;
							// backyardP_[5] caches the goods id, with -1 meaning unset. If no cook
							// goods are found, the command is dropped.
							if (sh.backyardP_[ 5] == -1)
							{
								gd = map_.GetCookGoodsData(sh);
								if (gd == null)
								{
									script_.RemoveElementAt(0);
									continue;
								}
								sh.backyardP_[ 5] = gd.id_;
							}
							else
							{
								gd = apdat_.goodsData_[sh.backyardP_[ 5]];
							}
							// [3] takes the current [2] and [4] becomes [2] + ary[2], so 40 and 25
							// give 40 and 65.
							sh.backyardP_[ 0] = MODE_STATECOUNTUP;
							sh.backyardP_[ 1] = 0;
							sh.backyardP_[ 3] = sh.backyardP_[ 2];
							sh.backyardP_[ 4] = sh.backyardP_[ 2] + ary[ 2];
						}
						script_.RemoveElementAt(0);
						continue;
					}
					// Every in-progress command and any unknown code end here, keeping the head
					// entry.
					break;
				}
				finally
				{
					// This runs after every pass, including continue, break, return and
					// exceptions, so an insertScriptIndex_ of 0 never carries over.
					insertScriptIndex_ = - 1;
				}
			}
			
			// Both an empty queue and a stopped head entry end here.
			return false;
		}
	}
}
