/*
 * Runs one step of a clerk's current job each update, as a state machine keyed by workId_ and
 * workPhase_. Each branch reads the phase and usually moves it on with ChangeWorkPhase. It then
 * queues script commands. The method returns early while any script remains, so those commands
 * finish before the next phase runs. At the register and the cooking counter the clerk also
 * rewrites the served guest's script, or the group members' scripts, with waits sized so both
 * sides finish together. goalPos_, isUseOtherSide_, work_human_, work_item_ and work_address2_
 * carry targets from phase to phase. Most jobs end in phase 15 by handing back to
 * SetNormalWorkRandom.
 */
using bririlin.unity.util;
using main;
using System;
using data;
using game;

namespace game
{
	public partial class Human
	{
		//************************************************
		/**
		処理 - 仕事管理
		*/
		public void Update_taskWork ()
		{
			//スクリプト存在時は時関数停止
			if (script_.Size () > 0) {
				// Because of this early return, a phase that queues commands and then changes
				// workPhase_ is not looked at again until every queued command has run. Phases
				// that move by Proc_move_justPos queue nothing, so they run on every update until
				// arrival.
				return;
			}
			/////////////////////
			//レジ
			/////////////////////
			if (workId_ == 0) {
				// Register job: phase 0 walks to tenant spot 16, phase 20 picks the counter side,
				// and phase 21 walks there. Phases 22 and 23 wait for and serve customers, and
				// phase 15 releases the clerk.
				if (workPhase_ == 0) {
					//入店
					ChangeWorkPhase (20);
					// The phase is changed before the walk command is queued. After the walk
					// script drains, the next update goes straight into phase 20.
					AddCommandGoTenantRegist (16);
				//カウンターへ移動
				} else if (workPhase_ == 20) {
					Map map = map_;
					Shelf shelf = Shelf.GetShelfFromTaskShelf (this, map);
					// If there is no task shelf, the clerk stays in phase 20 and tries again on
					// the next update.
					if (shelf == null)
						return;
					ChangeWorkPhase (21);
					// The use position depends on isUseOtherSide_, which this branch keeps as it
					// already is.
					goalPos_.Set (GetShelfUsePos (true, shelf, goalPos_, isUseOtherSide_, map_));
				//カウンターへ移動
				} else if (workPhase_ == 21) {
					var isEnd = false;
					// Returns true once goalPos_ is reached, and the clerk keeps moving on later
					// updates until then.
					isEnd = Proc_move_justPos (goalPos_, GetMoveSpeedEva ()); //目的地に着いた
					if (isEnd) {
						ChangeWorkPhase (22);
						Map map = map_;
						Shelf shelf = Shelf.GetShelfFromTaskShelf (this, map);

						int useDirect = shelf.GetUseDirect (isUseOtherSide_);
						// Turns the shelf's use direction to the opposite facing so the clerk
						// faces the counter. For example, 0 becomes 2, 2 becomes 0, 1 becomes 3
						// and 3 becomes 1.
						useDirect = (useDirect == 0 || useDirect == 2) ? 2 - useDirect : 4 - useDirect;
						ChangeDirect (useDirect);
					}
					//会計
				} else if (workPhase_ == 22 || workPhase_ == 23) {
					// Bit 2 of flag_ stays off while the clerk works the counter. The served
					// script turns it back on, and phase 15 sets it on when the clerk leaves.
					flag_ = BitUtil.Off (flag_, 2);
					Map map = map_;
					Shelf shelf = Shelf.GetShelfFromTaskShelf (this, map);
					var isReg = false;
					if (shelf != null && shelf.userGroupList_.Size () > 0) {
						Group group = (Group)shelf.userGroupList_.ElementAt (0);
						Human human = group.leader_;
						// Only a leading customer in shopping state 11 starts checkout. Other
						// users at the counter just reset the idle count below.
						if (human.shoppingState_ == 11) {
							isReg = true;
						}
					}
					if (shelf != null) {
						//カウンターに誰も居ないときはカウント加算、ある程度時間がたったら仕事終了
						if (shelf.userGroupList_.Size () == 0) {
							workPhaseCnt_++;
							// An empty counter is allowed 100 updates before the first sale (phase
							// 22) but only 50 after a sale (phase 23). Once workPhaseCnt_ passes
							// that limit, the clerk moves to phase 15.
							var workMax = workPhase_ == 22 ? 100 : 50;
							if (workPhaseCnt_ > workMax) {
								ChangeWorkPhase (15);
							}
						} else {
							workPhaseCnt_ = 0;
						}
						//会計中のお客様がいたら商品チェック開始
						if (isReg) {
							ChangeWorkPhase (23);

							Group group = (Group)shelf.userGroupList_.ElementAt (0);
							Human human = group.leader_;

							StoreFormData stfData = apdat_.storeFormData_ [map_.store_.storeP_[0]];
							int buyPrice = human.GetBuyListPrice (false);

							//演出
							int paramEva = GetGuestData ().GetParamEva (2);
							int se = 0;
							int sumTime = 0;
							sebCnt_ = 0;
							//商品バーコードをかざす
							se = AppData.RateConvert (paramEva, 0, 1000, REGI_ACT_TIME_CLERK [0], REGI_ACT_TIME_CLERK [0] * 30 / 100);
							AddCommandSebStop (se);
							sumTime += se;
							se = AppData.RateConvert (paramEva, 0, 1000, REGI_ACT_TIME_CLERK [1], REGI_ACT_TIME_CLERK [1] * 40 / 100);
							AddCommandSebStop (se, 3, 1);
							sumTime += se;
							
							var sumSe = 0;
							int addCommoditySe = 10; //商品が追加されたときのSE時間
							for (var i = 0; i < human.GetBuyNum (); i++) {
								//音鳴らす
								var cashIndex = AppData.ClampMax (18 + i, 23);
								AddCommandPlaySe (cashIndex);
								AddCommandSebStop (addCommoditySe);
                                sumSe += addCommoditySe;
							}
							sumTime += sumSe;
							if (stfData.regiType_ == REGITYPE_HITORIACT) {
								// In the HITORIACT register type, income is the admission fee
								// times the number of group members rather than the basket price.
								var fees = map_.GetAdmissionFees (true) * human.group_.sub_.Length;
								AddCommandIncome (fees, screen_pos_ [0], screen_pos_ [1]);
							} else {
								AddCommandIncome (buyPrice, screen_pos_[0], screen_pos_[1]);
							}

							//商品無くす
							AddCommandSetShelfItem (shelf.uid_, 2, 0, 0, 0, 0, 0, 0);
	
							//お会計終了演出
							var moveBagTime = 10;
							se = AppData.RateConvert (paramEva, 0, 1000, moveBagTime, moveBagTime * 30 / 100);
							AddCommandSebStop (se);
							sumTime += se;
							se = AppData.RateConvert (paramEva, 0, 1000, REGI_ACT_TIME_CLERK [2], REGI_ACT_TIME_CLERK [2] * 50 / 100);
							AddCommandSebStop (se, 16, 6);
							sumTime += se;
							AddCommandRegistFukidashi (31, 0, 0);

							se = AppData.RateConvert (paramEva, 0, 1000, REGI_ACT_TIME_CLERK [3], REGI_ACT_TIME_CLERK [3] * 30 / 100);
							AddCommandSebStop (se);
							sumTime += se;

							// These run only after all the timed actions above, so bit 2 comes
							// back on and the work and stamina counters change at the end of the
							// checkout.
							AddCommandFlagOn (2);
							AddCommandCntWorkPolicy (3);
							AddCommandDecreasePhysical (0, 3);

	
							//---次のお客演出のコマンド制作
							var endTime = sumTime - (REGI_ACT_TIME_GUEST [0] + REGI_ACT_TIME_GUEST [1]);
							//お客さんの会計スクリプト					
							human.ChangeShoppingState (SHOPPINGSTATE_RETURN);
							// The guest's script is replaced wholesale, so whatever it was doing
							// is dropped in favour of the checkout sequence below.
							human.ClearScript ();
							human.AddCommandFlagOn (FLG_FINISH_REGI);
							human.AddCommandSetHaveObj (-1);
							human.AddCommandSetHaveIconValue(SERVEICONKIND_NONE,0,false);
							human.AddCommandChangeSeb(SEB_NORMAL);
							human.AddCommandWaitStop (REGI_ACT_TIME_GUEST [0]);
							var crtHaveObj = human.GetHaveObj ();
							// crtHaveObj is read now, before the queued SetHaveObj(-1) has run. It
							// reflects what the guest held on arrival and decides both the shelf
							// placement and the later bag.
							if (crtHaveObj != -1) {
								human.AddCommandSetShelfItem (shelf.uid_, 1, 1, 0, 0, 0, 0, 0);
							}
							human.AddCommandChangeSeb(3);
							human.AddCommandWait (REGI_ACT_TIME_GUEST [1]);
							human.AddCommandChangeSeb(SEB_NORMAL);
							human.AddCommandWaitStop (endTime);
					
							if (crtHaveObj != -1) {
								// The bag index grows with the basket size. One item gives (0/2)+1
								// = 1, three items give 2, and ten give 5, which is clamped to 4.
								// An empty list gives (-1)/2 + 1 = 1, because integer division
								// truncates toward zero.
								var shop = HAVEOBJ_SHOPBAG00 + AppData.Clamp ((human.buyList_.Size () - 1) / 2 + 1, 0, 4);
								human.AddCommandSetHaveObj (shop);
							}
							
							//レジ後の処理
							human.AddCommandSubHaveMoney (buyPrice);
							human.AddCommandCountUseShelf (shelf.uid_);
							human.AddCommandDeleteShelfUserList ();
							
							var fukidashiTime = 0;
							// The satisfaction value is the mean of the clerk's parameter 3 and
							// work policy 2. A non-invite clerk stocks it right away, while an
							// invite clerk queues it below, delayed by the speech bubble time.
							var miniStatisfyPt = (GetGuestData ().GetParamEva (3) + GetGuestData ().GetWorkPolicyEva (2)) / 2;
							if (!IsInviteGuestData ()) {
								human.StockExp_miniStatisfyPt (miniStatisfyPt);
							}
							//ハッピー度合いでふきだしを変化させる
							if (AppData.Random (10000) < 10000 && human.GetNicoIconIndex () != 3) {
								if (stfData.regiType_ == REGITYPE_HITORIACT) {
									human.AddCommandRegistFukidashi (38, 0, 0);
								} else {
									human.AddCommandRegistFukidashi (37, 0, 0);
								}
								// fukidashiTime is 35 when a bubble was queued and 0 otherwise. It
								// delays the experience commands queued after it.
								fukidashiTime = 35;
							}

							if (IsInviteGuestData ()) {
								human.AddCommandStockExpEva (miniStatisfyPt, fukidashiTime);
							}
							// Only the SELFPAY register type queues StartExp, one tick after the
							// bubble delay.
							if (apdat_.storeFormData_ [map_.store_.storeP_[0]].regiType_ == REGITYPE_SELFPAY) {
								human.AddCommandStartExp (fukidashiTime + 1);
							}
							human.AddCommandActRegiFinish ();
						}
					}								
				} else if (workPhase_ == 15) { //レジ終了
					// Phase 15 is reached from the idle timeout above. Bit 2 is set here directly
					// and not through a queued command, because the clerk is leaving the counter
					// now.
					flag_ = BitUtil.On (flag_, 2);
					SetNormalWorkRandom();
				} 
				
				/////////////////////
				//品出し
				/////////////////////	
			} else if (workId_ == 1) {
				// Stock job: enter at spot 23, fetch stock from the clerk stock shelf, then move
				// near the task shelf's address, each step waiting for the previous script to
				// drain.
				if (workPhase_ == 0) {
					//入店
					ChangeWorkPhase (10);
					AddCommandGoTenantRegist (23);
				} else if (workPhase_ == 10) {
					//在庫を取りに行く
					ChangeWorkPhase (11);
					AddCommandUseShelfClerkStock ();
				} else if (workPhase_ == 11) {
					//移動
					ChangeWorkPhase (15);
					AddCommandCntWorkPolicy(1);
					AddCommandDecreasePhysical (1, 1);
					Shelf shelf = Shelf.GetShelfFromTaskShelf (this, map_);
					// The shelf is looked up only when phase 11 runs, after the stock fetch has
					// finished.
					AddCommandMoveNearShelfAddress (shelf.uid_);
				} else if (workPhase_ == 15) {
					SetNormalWorkRandom();
				} 
				 
				/////////////////////
				//料理仕込み
				/////////////////////	
			} else if (workId_ == 3) {
				// Cooking-counter job: the clerk enters with icon 18, gets a tool from the
				// kitchen, goes to spot 23, then picks and walks to a side of the task shelf.
				// Phase 10 then scripts the cooking and the guests' reactions.
				if (workPhase_ == 0) {
					//入店
					ChangeWorkPhase (1);
					AddCommandChangeSeb(SEB_NORMAL);
					AddCommandSetHaveIconValue(18,-1,true);
					AddCommandGoTenantRegist (20);
					
				} else if (workPhase_ == 1) {
					//包丁を持つ
					ChangeWorkPhase (2);
					AddCommandSetHaveIconValue(SERVEICONKIND_NONE,0,false);
					AddCommandUseShelfClerkKitchenGet(1);
				} else if (workPhase_ == 2) {
					//移動
					ChangeWorkPhase (20);
					AddCommandGoTenantRegist (23);
				} else if(workPhase_==20){
					//棚へ移動開始
					Map map = map_;
					Shelf shelf = Shelf.GetShelfFromTaskShelf (this, map);
					if(shelf!=null){
						ChangeWorkPhase (21);
						//レジを基準にして使用位置を取得
						temp_goal1.Set (GetShelfUsePos (true, shelf, temp_goal1, false, map_));
						temp_goal2.Set (GetShelfUsePos (true, shelf, temp_goal2, true, map_));
						UserData.ConvertGlobalToAddress (temp_goal1, temp_goal1_address);
						UserData.ConvertGlobalToAddress (temp_goal2, temp_goal2_address);
						//マップから外れている場合は、もう一方を利用する
						if (!map_.IsInMap (temp_goal1_address) || !map_.IsInMap (temp_goal2_address)) {
							if (!map_.IsInMap (temp_goal1_address)) {
								isUseOtherSide_ = true;
							} else {
								isUseOtherSide_ = false;
							}
						} else {
							//ここで手前か、奥どっちが近いかを計測する
							var xlen = Math.Abs ((temp_goal1.x_ - pos_.x_) * (temp_goal1.x_ - pos_.x_) + (temp_goal1.z_ - pos_.z_) * (temp_goal1.z_ - pos_.z_));
							var xlen2 = Math.Abs ((temp_goal2.x_ - pos_.x_) * (temp_goal2.x_ - pos_.x_) + (temp_goal2.z_ - pos_.z_) * (temp_goal2.z_ - pos_.z_));
							isUseOtherSide_ = xlen2 < xlen;
						}
						goalPos_.Set (GetShelfUsePos (true, shelf, goalPos_, isUseOtherSide_, map_));
					}
				} else if (workPhase_ == 21) {
					var isEnd = false;
					isEnd = Proc_move_justPos (goalPos_, GetMoveSpeedEva ()); //目的地に着いた
					if (isEnd) {
						// Phase 10 is reused here as the cooking phase, not as the entry step of
						// the stock job.
						ChangeWorkPhase (10);
						Map map = map_;
						Shelf shelf = Shelf.GetShelfFromTaskShelf (this, map);
						var useDirect = shelf.direct_;
						//えびぞりレジの装飾台は、手前だったら右を向く、奥だったら左を向く
						if(shelf.GetShelfData().GetMapchipData().spShelfInfo_==23){
							
							// For this special shelf the facing does not depend on the use
							// direction. On the near side it is up or left, and on the far side down
							// or right, chosen by whether the shelf direction is even.
							if(!isUseOtherSide_){
								if(shelf.direct_%2==0){
									useDirect=DIRECT_UP;
								}else{
									useDirect=DIRECT_LEFT;
								}
							}else{
								if(shelf.direct_%2==0){
									useDirect=DIRECT_DOWN;
								}else{
									useDirect=DIRECT_RIGHT;
								}
							}

						}else if (isUseOtherSide_) {
							// This uses the same opposite-facing flip as at the register, but only
							// on the far side. The near side keeps shelf.direct_ unchanged.
							useDirect = (useDirect == 0 || useDirect == 2) ? 2 - useDirect : 4 - useDirect;
						}
						ChangeDirect (useDirect);
					}
					
				} else if (workPhase_ == 10) {
					//演出
					ChangeWorkPhase (15);
					var paramEva = GetGuestData ().GetParamEva (2);
					var se = 0;
					var greatestSum = 0;
					Map map = map_;
					Shelf shelf = Shelf.GetShelfFromTaskShelf (this, map);
					// The phase is already 15, so with no guest at the shelf this return skips the
					// cooking script, and the next update ends the job.
					if (shelf.userGroupList_.Size () == 0) {
						return;
					}
					Group group = (Group)shelf.userGroupList_.ElementAt (0);
					Human human = group.leader_;
					AddCommandFlagOn (2);
					//包丁を持つ
					sebCnt_ = 0;
					se = AppData.RateConvert (paramEva, 0, 1000, COOKING_ACT_TIME_CLERK [0], COOKING_ACT_TIME_CLERK [0] * 50 / 100);
					AddCommandSebStop (se);
					greatestSum += se;
					se = AppData.RateConvert (paramEva, 0, 1000, COOKING_ACT_TIME_CLERK [1], COOKING_ACT_TIME_CLERK [1] * 40 / 100);
					AddCommandSebStop (se, 3, 1);
					greatestSum += se;
					AddCommandSetHaveIconValue(SERVEICONKIND_NONE,0,false);
					StoreFormData stfData = apdat_.storeFormData_ [map_.store_.storeP_ [0]];
					
					// The goods come from work_ary_[3] when work_ary_ is set, and otherwise from
					// the store form's base goods. work_ary_[6] supplies the experience id in the
					// same way, with 0 as its fallback.
					var bringGoodsId = work_ary_ != null ? work_ary_ [3] : apdat_.goodsData_ [stfData.baseGoods_].id_;
					var expId = work_ary_ != null ? work_ary_ [6] : 0;
					
					//棚の上に何も乗ってない位置をとって、置く位置を作る
					var order = 0;
					var pos = 0;
					// A group of two or more always uses slot order 1, position 1. A single guest
					// gets order 0, position 1 on the far side and order 1, position 0 on the near
					// side.
					if(group.sub_.Length>=2){
						order=1;
						pos=1;
					}else{
						order=human.isUseOtherSide_?0:1;
						pos=human.isUseOtherSide_?1:0;
					}
					var input = 0;
					var serve = 0;
					AddCommandSetShelfItem (shelf.uid_, 0, order, pos, input, serve, bringGoodsId, 0);
					var putTime=8;
					se = AppData.RateConvert (paramEva, 0, 1000, putTime, putTime * 50 / 100);
					AddCommandSebStop (se);
					greatestSum += se;
					se = AppData.RateConvert (paramEva, 0, 1000, COOKING_ACT_TIME_CLERK[2], COOKING_ACT_TIME_CLERK[2] * 50 / 100);
					AddCommandSebStop (se,16,1);
					greatestSum += se;
					se = AppData.RateConvert (paramEva, 0, 1000, COOKING_ACT_TIME_CLERK[3], COOKING_ACT_TIME_CLERK[3] * 50 / 100);
					AddCommandSebStop (se);
					greatestSum += se;

					// Stamina, work count and the guest's state 22 change only after the timed
					// cooking actions queued above.
					AddCommandCntWorkPolicy(2);
					AddCommandDecreasePhysical (3, 2);
					//現在使用しているお客さんの状態を設定する
					AddCommandChangeShoppingStateGuest (human.uid_, 22);
					//--調理終了
					
					stfData = apdat_.storeFormData_ [map_.store_.storeP_ [0]];
					//一度に調理する個数を決める
					var goodsId = work_ary_ != null ? work_ary_ [3] : apdat_.goodsData_ [stfData.baseGoods_].id_;
					var stockNum = 1; //一度に取るのは1個
					var goodsData = apdat_.goodsData_ [goodsId];
					if (human.GetHaveMoney (MONEY_ID_YEN) > 0) {
						if (goodsData.GetParam (0, map_) > 0) {
							// The take count scales with how many items the guest's yen buys. It
							// is clamped to at least 2 and at most GetOneTakeNumMax(true), with a
							// lower bound of 40% of that count and never below 1. For example,
							// 1000 yen at price 100 gives 10, capped to a max of 5, so min is 2
							// and Random(4) is added.
							var maxNum = AppData.Clamp (human.GetHaveMoney (MONEY_ID_YEN) / goodsData.GetParam (0, map_), 2, GetOneTakeNumMax (true));
							var min = AppData.ClampMin (maxNum * 40 / 100, 1);
							stockNum = min + AppData.Random (maxNum - min + 1);
						}
					}
					
					// insertScriptIndex_ is 0 only for this one call and goes back to -1 right
					// after, so only the bring-info command is added under index 0.
					insertScriptIndex_=0;								
					AddCommandClerkWorkCookBringInfo (goodsId, stockNum, greatestSum);
					insertScriptIndex_=-1;
										
					// At most two group members are scripted, and each of them waits greatestSum
					// first so their reactions start when the clerk's actions end.
					for (var i = 0; i < group.sub_.Length && i < 2; i++) {
						Human memberHuman = group.sub_ [i];
						memberHuman.ClearScript ();
						memberHuman.AddCommandChangeSeb (4); //棚に向かって手で押してる演出
						memberHuman.AddCommandWaitStop (greatestSum);
						memberHuman.AddCommandChangeSeb (5); //誰かを待っている料理人
						memberHuman.AddCommandWait (HUMAN_ANIME [5] [HUMAN_ANIME [5].Length - 1] * 4); 
						if(i==0){
							// Only the first member queues mode 3 on the shelf with the goods id
							// and stockNum, so the goods are handed over once per group.
							memberHuman.AddCommandSetShelfItem (shelf.uid_, 3, 0, 0,0,0,goodsData.id_,stockNum);
						}
        				memberHuman.AddCommandChangeSeb (8); //頷きつつお客さんを見てる
						memberHuman.AddCommandWait(20);
						var miniStatisfyPt = (GetGuestData ().GetParamEva (3) + GetGuestData ().GetWorkPolicyEva (2)) / 2;
                        var sidemenuStatisfyPt =memberHuman.StockExp_miniStatisfyPt (miniStatisfyPt) * 100 / 100;
                        memberHuman.AddCommandEffectVStop(16, memberHuman.screen_pos_[0], memberHuman.screen_pos_[1], 0, sidemenuStatisfyPt);
						// This is a direct call, not a queued command, so the experience is
						// stocked now while the effect above plays later.
						memberHuman.StockExp(expId);
	
						memberHuman.AddCommandChangeSeb(SEB_NORMAL);
						if (shelf!=null) {
							if (i == 0) {
								// The two members are seated on opposite sides, with the first on
								// the side the leader used and the second on the other.
								memberHuman.AddCommandMoveTableChair (shelf.uid_, human.isUseOtherSide_ ? 1 : 0);
							} else {
								memberHuman.AddCommandMoveTableChair (shelf.uid_, human.isUseOtherSide_ ? 0 : 1);
							}
						}
						
					}
					// The leader's shelf count, user list removal and shelf finish are queued at
					// the end of the leader's own script.
					human.AddCommandCountUseShelf (shelf.uid_);

					human.AddCommandDeleteShelfUserList ();
					human.AddCommandActShelfFinish ();
					
				} else if (workPhase_ == 15) {
					SetNormalWorkRandom();

				} 
				
				/////////////////////
				//料理提供のみ厨房から取ったあと
				/////////////////////	
			} else if (workId_ == 4) {
				// Serving job: walk to the near side of the task shelf, face it, and set the shelf
				// to state 2. Phase 10 then shows a bubble while that state holds.
				if (workPhase_ == 0) {
					//入店
					ChangeWorkPhase (20);
					AddCommandGoTenantRegist (23);
				} else if (workPhase_ == 20) {
					//移動
					Map map = map_;
					Shelf shelf = Shelf.GetShelfFromTaskShelf (this, map);
					if (shelf == null)
						return;
					ChangeWorkPhase (21);
					goalPos_.Set (GetShelfUsePos (true, shelf, goalPos_, false, map_));
					
				} else if (workPhase_ == 21) {
					var isEnd = false;
					isEnd = Proc_move_justPos (goalPos_, GetMoveSpeedEva ()); //目的地に着いた
					if (isEnd) {
						ChangeWorkPhase (10);
						Map map = map_;
						Shelf shelf = Shelf.GetShelfFromTaskShelf (this, map);
						// Here the near side is always used (false), so the flip below runs on the
						// near side's direction, unlike the cooking job.
						var useDirect = shelf.GetUseDirect (false);
						
						useDirect = (useDirect == 0 || useDirect == 2) ? 2 - useDirect : 4 - useDirect;

						ChangeDirect (useDirect);
						shelf.ChangeState (2);
					}
				}else if (workPhase_ == 10) {
					//インターバル用
					sebCnt_ = 0;
					Shelf shelf = Shelf.GetShelfFromTaskShelf (this, map_);
					// This phase does not change the phase itself. It registers bubble 26 on each
					// update while the shelf stays in state 2.
					if(shelf!=null && shelf.state_==2){
						Regist_charaFukidashi(26);
					}
				}else if (workPhase_ == 11) {//ふきだしを個別に表示させたいためフェーズを分ける
					Regist_charaFukidashi(27);
				}
				 else if (workPhase_ == 29) {
					//30％の確率で、コメントと舌の絵のアイテムを作る
					if (AppData.Random (100) < 30) {
						Item item = Item.RegistItemObj (0, map_, this, null);
						if (item != null) {
							item.dropItemType_ = 5;
							item.dropItemValue_ = Item.GetDropItemDataCategory (0, this).id_;
						}
					}
					// This job ends by putting the task state back to normal as well as choosing
					// new random work.
					ChangeTaskState (TASKSTATE_NORMAL);
					SetNormalWorkRandom();
				} 
				

				/////////////////////
				//待機客との会話
				/////////////////////	
			} else if (workId_ == 5) {
				// Guest-talk job: go to spot 24, then walk to the waiting guest's shelf if it is
				// flagged for a clerk talk. The talk then runs, or the job ends at once.
				if (workPhase_ == 0) {
					//入店移動
					ChangeWorkPhase (5);
					AddCommandGoTenantRegist (24);
				} else if (workPhase_ == 5) {
					//相手組み合わせ処理
					var goFlg = false;
					Human sitHuman = work_human_;
					// The shelf is read again on every update while walking, so if the flag is
					// cleared mid-walk, the clerk stops and goes to phase 15.
					FastVector vector = Shelf.SetShelfListFromAddress (sitHuman.address2_ [0], sitHuman.address2_ [1], sitHuman.map_);
					if (vector.Size () > 0) {
						Shelf crtShelf = (Shelf)vector.ElementAt (0);
						if (BitUtil.Check (crtShelf.GetShelfData ().flag_, FLG_WAIT_TALK_CLERK)) {
							goalPos_.Set (GetShelfUsePos (true, crtShelf, goalPos_, isUseOtherSide_, map_));
							goFlg = true;
						}
					}
					//移動
					if (goFlg) {
						var isEnd = false;
						isEnd = Proc_move_justPos (goalPos_, GetMoveSpeedEva ()); //目的地に着いた
						if (isEnd) {
							// The clerk always faces right on arrival, whatever side it came from.
							ChangeDirect (DIRECT_RIGHT);
							sebCnt_ = 0;
							ChangeWorkPhase (10);
						}
					} else {
						ChangeWorkPhase (15);
					}
				} else if (workPhase_ == 10) {
					//待機中のお客さんと対話し、処理を終了する
					ChangeWorkPhase (15);
					Human sitHuman = work_human_;
					if (sitHuman != null) {
						if (sitHuman.fukidashiList_.Size () > 0) {
							sitHuman.fukidashiList_.RemoveAllElements ();
						}
						if (fukidashiList_.Size () > 0) {
							fukidashiList_.RemoveAllElements ();
						}
						
						//ふきだし内容をランダム設定する
						var qId = AppData.Random (2);
						if (qId == 0) {
							sitHuman.Regist_charaFukidashi (10, GUEST_TALK_TIME2 [0]);
							Regist_charaFukidashi (11, GUEST_TALK_TIME2 [2]);
						} else {
							Regist_charaFukidashi (12, GUEST_TALK_TIME2 [0]);
							sitHuman.Regist_charaFukidashi (13, GUEST_TALK_TIME2 [2]);
						}
						
						// The talk lasts GUEST_TALK_TIME2's second-to-last entry, plus a stopped
						// wait of last minus second-to-last. Both sides therefore take the last
						// entry in total.
						AddCommandTalkWaitClerk (GUEST_TALK_TIME2 [GUEST_TALK_TIME2.Length - 2], 1 - qId);
						AddCommandWaitStop (GUEST_TALK_TIME2 [GUEST_TALK_TIME2.Length - 1] - GUEST_TALK_TIME2 [GUEST_TALK_TIME2.Length - 2]);
						sitHuman.ClearScript ();
						sitHuman.AddCommandTalkWaitClerk (GUEST_TALK_TIME2 [GUEST_TALK_TIME2.Length - 2], qId);
						// Only the guest gets the interest meter here. Its script then clears the
						// talk flag and releases the shelf it used through useShelf_[3].
						sitHuman.AddCommandRegistBuyInterestMeter (-1, 100, true);
						sitHuman.AddCommandWaitStop (GUEST_TALK_TIME2 [GUEST_TALK_TIME2.Length - 1] - GUEST_TALK_TIME2 [GUEST_TALK_TIME2.Length - 2]);
						sitHuman.AddCommandFlagOff(FLG_WAIT_TALK_CLERK);
						Shelf useShelf = Shelf.GetShelfFromUid (sitHuman.useShelf_ [3], sitHuman.map_);
						if (useShelf != null) {
							sitHuman.AddCommandCountUseShelf (useShelf.uid_);
						}
						sitHuman.AddCommandDeleteShelfUserList ();
						sitHuman.AddCommandActShelfFinish ();
					}
				} else if (workPhase_ == 15) {
					SetNormalWorkRandom();
				}

				/////////////////////
				//店員同士の会話
				/////////////////////	
			} else if (workId_ == WORKID_TALK_CLERK) {
				if (workPhase_ == 0) {
					//入店移動
					ChangeWorkPhase (5);
					AddCommandGoTenantRegist (24);
				} else if (workPhase_ == 5) {
					//移動
					goalPos_.x_ = address2_ [0] * 100 / 2.0f + 12.5f;
					goalPos_.z_ = address2_ [1] * 100 / 2.0f + 12.5f;
					
					var isEnd = false;
					isEnd = Proc_move_justPos (goalPos_, GetMoveSpeedEva ()); //目的地に着いた
					if (isEnd) {
						ChangeDirect (DIRECT_RIGHT);
						sebCnt_ = 0;
						ChangeWorkPhase (10);
					}
				} else if (workPhase_ == 10) {
					//待機中のクラークと対話し、処理を終了する
					ChangeWorkPhase (15);
					Human sitHuman = work_human_;
					if (sitHuman != null) {
						if (sitHuman.fukidashiList_.Size () > 0) {
							sitHuman.fukidashiList_.RemoveAllElements ();
						}
						if (fukidashiList_.Size () > 0) {
							fukidashiList_.RemoveAllElements ();
						}
						
						//ふきだし内容をランダム設定する
						var qId = AppData.Random (2);
						if (qId == 0) {
							sitHuman.Regist_charaFukidashi (18, CLERK_TALK_CLERK_TIME [0]);
							Regist_charaFukidashi (19, CLERK_TALK_CLERK_TIME [2]);
						} else {
							Regist_charaFukidashi (20, CLERK_TALK_CLERK_TIME [0]);
							sitHuman.Regist_charaFukidashi (21, CLERK_TALK_CLERK_TIME [2]);
						}
						
						AddCommandTalkWaitClerk (CLERK_TALK_CLERK_TIME [CLERK_TALK_CLERK_TIME.Length - 2], 1 - qId);
						AddCommandWaitStop (CLERK_TALK_CLERK_TIME [CLERK_TALK_CLERK_TIME.Length - 1] - CLERK_TALK_CLERK_TIME [CLERK_TALK_CLERK_TIME.Length - 2]);
						sitHuman.ClearScript ();
						// The waiting clerk's script is replaced and its phase counter is set to
						// 6, so its own phase logic sees that value after this talk.
						sitHuman.workPhaseCnt_=6;
						sitHuman.AddCommandTalkWaitClerk (CLERK_TALK_CLERK_TIME [CLERK_TALK_CLERK_TIME.Length - 1], qId);
						sitHuman.AddCommandFlagOff(FLG_WAIT_TALK_CLERK);
						AddCommandDecreasePhysical(WORKID_TALK_CLERK,-1);
					}
					//終了フェーズに遷移する
				} else if (workPhase_ == 15) {
					//仕事終了
					if(Math.Abs(GetGuestData().lv_-work_human_.GetGuestData().lv_)<=5){
						
						var wrkLvl=map_.GetTeamWorkValue();
						var per=AppData.RateConvert(wrkLvl,0,80,4,12);
						if(AppData.Random(100)<per){
							Item item = Item.RegistItemObj (0, map_, this);
							if (item != null) {
								item.dropItemType_ = 5;
								item.dropItemValue_ = Item.GetDropItemDataCategory (0, this).id_;
							}
						}
					}
					// Team work count 1 rises by one for each finished clerk talk and stops at 80,
					// the top of the range used for the drop chance above.
					GetGuestData().teamWork_[1]=AppData.ClampMax(GetGuestData().teamWork_[1]+1,80);
					SetNormalWorkRandom();
				}

				/////////////////////
				//待合席のお客さんとの会話
				/////////////////////
			} else if (workId_ == 15){
				if (workPhase_ == 0) {
					//入店移動
					ChangeWorkPhase (5);
					AddCommandGoTenantRegist (24);
				} else if (workPhase_ == 5) {
					//相手組み合わせ処理
					var goFlg = false;
					Human sitHuman = work_human_;
					FastVector vector = Shelf.SetShelfListFromAddress (sitHuman.address2_ [0], sitHuman.address2_ [1], sitHuman.map_);
					if (vector.Size () > 0) {
						Shelf crtShelf = (Shelf)vector.ElementAt (0);
						// The talk goes ahead only for a flagged waiting shelf with fewer than two
						// user groups, and only if both the clerk and the leader carry
						// FLG_USE_WAITINGRSHELF.
						if (BitUtil.Check (crtShelf.GetShelfData ().flag_, FLG_WAIT_TALK_CLERK) && crtShelf.userGroupList_.Size () <2) {
							Group group = (Group)crtShelf.userGroupList_.ElementAt (0);
							if(group!=null){
								// Both flags are set only when the leader is still unclaimed. If
								// another clerk already claimed this leader, this clerk's flag
								// stays off, goFlg stays false, and the job ends in phase 15.
								if(!BitUtil.Check(group.leader_.flag_,FLG_USE_WAITINGRSHELF)){
									flag_=BitUtil.On(flag_,FLG_USE_WAITINGRSHELF);
									group.leader_.flag_=BitUtil.On(group.leader_.flag_,FLG_USE_WAITINGRSHELF);
								}
								
								if(BitUtil.Check(flag_,FLG_USE_WAITINGRSHELF)
									&& BitUtil.Check(group.leader_.flag_,FLG_USE_WAITINGRSHELF)){
									goalPos_.Set (GetShelfUsePos (true, crtShelf, goalPos_, isUseOtherSide_, map_));
									goFlg = true;
								}
							}
						}
					}
					//移動
					if (goFlg) {
						var isEnd = false;
						isEnd = Proc_move_justPos (goalPos_, GetMoveSpeedEva ()); //目的地に着いた
						if (isEnd) {
							ChangeDirect (DIRECT_RIGHT);
							sebCnt_ = 0;
							ChangeWorkPhase (10);
						}
					} else {
						ChangeWorkPhase (15);
					}
				} else if (workPhase_ == 10) {
					// Each errLine_ write stores a marker in a shared field on apdat_.frmGame_.
					// The last value written shows how far this branch got.
					apdat_.frmGame_.errLine_ = 407;
					ChangeWorkPhase (15);
					Human sitHuman = work_human_;
					apdat_.frmGame_.errLine_ = 408;
					if (sitHuman != null) {
						apdat_.frmGame_.errLine_ = 409;
						Shelf talkShelf = null;
						FastVector shelfList = Shelf.SetShelfListFromAddress (sitHuman.address2_ [0], sitHuman.address2_ [1], sitHuman.map_);
						if (shelfList.Size () > 0) {
							Shelf crtShelf = (Shelf)shelfList.ElementAt (0);
							if (BitUtil.Check (crtShelf.GetShelfData ().flag_, FLG_WAIT_TALK_CLERK)) {
								talkShelf = crtShelf;
							}
						}
						if (sitHuman.fukidashiList_.Size () > 0) {
							sitHuman.fukidashiList_.RemoveAllElements ();
						}
						if (fukidashiList_.Size () > 0) {
							fukidashiList_.RemoveAllElements ();
						}

						//ふきだし内容をランダム設定する
						var qId = AppData.Random (2);
						// When either side is an invite guest, qId is forced to 0, so the guest
						// always opens with bubble 14 and the gathering below never runs.
						if (IsInviteGuestData () || sitHuman.IsInviteGuestData ()) {
							qId = 0;
						}
						apdat_.frmGame_.errLine_ = 410;
						if (qId == 0) {
							sitHuman.Regist_charaFukidashi (14, GUEST_TALK_TIME2 [0]);
							Regist_charaFukidashi (15, GUEST_TALK_TIME2 [2]);
						} else {
							Regist_charaFukidashi (16, GUEST_TALK_TIME2 [0]);
							sitHuman.Regist_charaFukidashi (17, GUEST_TALK_TIME2 [2]);
						}
						apdat_.frmGame_.errLine_ = 411;
						AddCommandTalkWaitClerk (GUEST_TALK_TIME2 [GUEST_TALK_TIME2.Length - 2], 1 - qId);
						apdat_.frmGame_.errLine_ = 4111;
						AddCommandRegistBuyInterestMeter (-1, 100, true);
						apdat_.frmGame_.errLine_ = 4112;
						AddCommandWaitStop (GUEST_TALK_TIME2 [GUEST_TALK_TIME2.Length - 1] - GUEST_TALK_TIME2 [GUEST_TALK_TIME2.Length - 2]);
						// Both sides drop FLG_USE_WAITINGRSHELF at the end of their scripts, which
						// frees the leader to be claimed by a later talk.
						AddCommandFlagOn(FLG_ACT_TALK);
						AddCommandFlagOff(FLG_USE_WAITINGRSHELF);
						if (talkShelf != null) {
							AddCommandCountUseShelf (talkShelf.uid_);
						}
						apdat_.frmGame_.errLine_ = 412;
						sitHuman.ClearScript ();
						sitHuman.AddCommandTalkWaitClerk (GUEST_TALK_TIME2 [GUEST_TALK_TIME2.Length - 2], qId);
						sitHuman.AddCommandRegistBuyInterestMeter (-1, 100, false);
						sitHuman.AddCommandWaitStop (GUEST_TALK_TIME2 [GUEST_TALK_TIME2.Length - 1] - GUEST_TALK_TIME2 [GUEST_TALK_TIME2.Length - 2]);
						sitHuman.AddCommandFlagOff (FLG_WAIT_TALK_GUEST);
						sitHuman.AddCommandFlagOn (FLG_ACT_TALK);
						if (talkShelf != null) {
							sitHuman.AddCommandCountUseShelf (talkShelf.uid_);
						}
						sitHuman.AddCommandFlagOff (FLG_USE_WAITINGRSHELF);
						sitHuman.AddCommandDeleteShelfUserList ();
						sitHuman.AddCommandActShelfFinish ();
						apdat_.frmGame_.errLine_ = 413;
						apdat_.frmGame_.errLine_ = 414;
						if (qId == 1) {
							apdat_.frmGame_.errLine_ = 415;
							// Only when the clerk opens the talk (qId 1) is a group gather queued
							// after the clerk's talk script.
							AddCommandGatherGroup ();
							apdat_.frmGame_.errLine_ = 416;
						}
						apdat_.frmGame_.errLine_ = 417;
					}
					apdat_.frmGame_.errLine_ = 418;
				} else if (workPhase_ == 15) {
					//終了
					apdat_.frmGame_.errLine_ = 419;
					// Unlike most jobs, this one ends by finishing the shelf action and resetting
					// the task state, rather than calling SetNormalWorkRandom.
					AddCommandActShelfFinish ();
					apdat_.frmGame_.errLine_ = 420;
					ChangeTaskState (TASKSTATE_NORMAL);
					apdat_.frmGame_.errLine_ = 421;
				}
				apdat_.frmGame_.errLine_ = 422;

				/////////////////////
				//厨房の物を運ぶ
				/////////////////////
			} else if (workId_ == 7) {
				// Kitchen carry jobs: fetch from the kitchen, walk to spot 17 (job 7) or 19 (job
				// 8), then put the item down. Job 8's first branch is phase 10.
				if (workPhase_ == 0) {
					//入店移動
					ChangeWorkPhase (10);
					AddCommandGoTenantRegist (23);
				} else if (workPhase_ == 10) {
					ChangeWorkPhase (11);
					AddCommandUseShelfClerkKitchenGet (0);
				} else if (workPhase_ == 11) {
					ChangeWorkPhase (12);
					AddCommandGoTenantRegist (17);
				} else if (workPhase_ == 12) {
					ChangeWorkPhase (15);
					AddCommandUseShelfClerkKitchenPut ();
					AddCommandDecreasePhysical (7, -1);
				} else if (workPhase_ == 15) {
					SetNormalWorkRandom();
				}
			} else if (workId_ == 8) {
				if (workPhase_ == 10) {
					ChangeWorkPhase (11);
					AddCommandUseShelfClerkKitchenGet (0);
				} else if (workPhase_ == 11) {
					ChangeWorkPhase (12);
					AddCommandGoTenantRegist (19);
				} else if (workPhase_ == 12) {
					ChangeWorkPhase (15);
					AddCommandUseShelfClerkKitchenPut ();
					AddCommandDecreasePhysical (8, -1);
				} else if (workPhase_ == 15) {
					SetNormalWorkRandom();
				}

				/////////////////////
				//調理
				/////////////////////
			} else if (workId_ == WORKID_USE_KITCHEN_SHELF) {
				// Cooking job: after entering, a single phase queues the kitchen cook action and
				// the stamina cost.
				if (workPhase_ == 0) {
					//入店移動
					ChangeWorkPhase (10);
					AddCommandGoTenantRegist (23);
				} else if (workPhase_ == 10) {
					ChangeWorkPhase (15);
					AddCommandUseShelfClerkCook ();
					AddCommandDecreasePhysical (WORKID_USE_KITCHEN_SHELF, 4);
				} else if (workPhase_ == 15) {
					SetNormalWorkRandom();
				}

				/////////////////////
				//シャッター
				/////////////////////	
			} else if (workId_ == 10 || workId_ == 11) {
				// Shutter jobs: job 10 passes shutter mode 0 and job 11 passes mode 1 for the door
				// at work_address2_.
				if (workPhase_ == 0) {
					//入店移動
					ChangeWorkPhase (10);
					AddCommandGoTenantRegist (27);
				} else if (workPhase_ == 10) {
					ChangeWorkPhase (11);
					//方向設定コマンド
					var useDir = -1;
					Map map = map_;
					
					for (var i = 0; i < map.autoDoorList_.Size (); i++) {
						object[] obj = (object[])map.autoDoorList_.ElementAt (i);
						int[] autoDoor = (int[])obj [0];
						// The first door at the work address decides the facing: type 0 faces right
						// and type 1 faces down. Any other type, or no matching door, keeps the
						// current facing.
						if (autoDoor [2] == work_address2_ [0] && autoDoor [3] == work_address2_ [1]) {
							var mtd=autoDoor[0];
							if(mtd==0){
								useDir=DIRECT_RIGHT;
							}else if(mtd==1){
								useDir=DIRECT_DOWN;
							}
							break;
						}
					}
					if (useDir != -1) {
						AddCommandChangeDirect (useDir);
					}
					// The shutter action sits between two plays of motion 3, each lasting
					// HUMAN_ANIME[3]'s last entry, with 10-tick stops before and after.
					AddCommandWaitStop (10);
					
					AddCommandChangeSeb (3);
					AddCommandWait (HUMAN_ANIME[3][HUMAN_ANIME[3].Length-1]);
					AddCommandShutterWork (workId_ == 10 ? 0:1, work_address2_ [0], work_address2_ [1]);
					AddCommandChangeSeb (3);
					AddCommandWait (HUMAN_ANIME[3][HUMAN_ANIME[3].Length-1]);
					AddCommandChangeSeb (SEB_NORMAL);
					AddCommandWaitStop (10);

					AddCommandDecreasePhysical(10,-1);
					
					// The clerk walks to spot 11 inside the same script. Phase 11 then clears
					// FLG_WORK_SHUTTER only after that walk ends.
					AddCommandGoTenantRegist (11);
				} else if (workPhase_ == 11) {
					ChangeWorkPhase (15);
					AddCommandFlagOff(FLG_WORK_SHUTTER);
				} else if (workPhase_ == 15) {
					SetNormalWorkRandom();
				} 				
				/////////////////////
				//落ちているアイテム拾い
				/////////////////////	
			} else if (workId_ == 12) {
				if (workPhase_ == 0) {
					//入店移動
					ChangeWorkPhase (10);
					// The item's address is copied into work_address2_ before the walk to spot 27,
					// for use later in the job.
					work_address2_[0]=work_item_.address2_[0];
					work_address2_[1]=work_item_.address2_[1];
					AddCommandGoTenantRegist (27);
				} else if (workPhase_ == 10) {
					//落ちてるアイテムに移動
					ChangeWorkPhase (11);
					// The goal is the item's x/z position cast to int, so fractional positions are
					// cut off.
					AddCommandGoGoalPos((int)work_item_.pos_.x_,(int)work_item_.pos_.z_);
				} else if (workPhase_ == 11) {
					//拾う演出
					ChangeWorkPhase (15);
					var type=0;
					// The pickup effect takes type 1 only for an item of type 1, and 0 otherwise,
					// including when work_item_ is null.
					if(work_item_!=null && work_item_.type_==1){
						type=1;
					}
					apdat_.AddEffectVStop(8,map_.mapIndex_,screen_pos_[0],screen_pos_[1]+30,0,type);
					var toD=-1;
					// When picking up, the clerk turns right if facing up, and down if facing
					// left. Other facings stay as they are.
					if(direct_==DIRECT_UP){
						toD=DIRECT_RIGHT;
					}else if(direct_==DIRECT_LEFT){
						toD=DIRECT_DOWN;
					}
					if(toD!=-1){
						ChangeDirect(toD);
					}
					AddCommandItemChangeState(Item.STATE_GETUP);
					// The smile and the motion 9 stop both use the last entry of
					// EFTIME_GETTRESURE. The item is then deleted only after that stop.
					AddCommandSmile(AppData.EFTIME_GETTRESURE[AppData.EFTIME_GETTRESURE.Length-1]);
					AddCommandSebStop(AppData.EFTIME_GETTRESURE[AppData.EFTIME_GETTRESURE.Length-1],9,HUMAN_ANIME[9][0]+1);
					AddCommandItemChangeState(Item.STATE_DELETE);
					AddCommandChangeSeb (SEB_NORMAL);
					AddCommandDecreasePhysical(12,-1);
				} else if (workPhase_ ==15) {
					SetNormalWorkRandom();
				}
			
				/////////////////////
				//掃除
				/////////////////////	
			} else if (workId_ == WORKID_CLEAN) {
				if (workPhase_ == 0) {
					//入店移動
					ChangeWorkPhase (10);
					work_address2_[0]=work_item_.address2_[0];
					work_address2_[1]=work_item_.address2_[1];
					AddCommandGoTenantRegist (27);
				} else if (workPhase_ == 10) {
					//落ちてるアイテムに移動
					ChangeWorkPhase (11);
					AddCommandGoGoalPos((int)work_item_.pos_.x_,(int)work_item_.pos_.z_);
				} else if (workPhase_ == 11) {
					//掃除する
					ChangeWorkPhase (15);
					AddCommandWait(5);
					//作業しますよふきだしを出す
					AddCommandRegistFukidashi(34, 0, 0);
					AddCommandChangeSeb(17);
					// The cleaning motion makes between 2 and 7 random turns when Random(6) yields
					// 0..5. Each turn waits 22 or 44 ticks at about even odds.
					var crtSum=2+AppData.Random(6);
					var se=22;
					for(var i=0;i<crtSum;i++){
						var dir=AppData.Random(4);
						AddCommandChangeDirect(dir);
						AddCommandWait(AppData.Random(100)<50?se:se*2);
					}
					AddCommandChangeSeb(SEB_NORMAL);
					AddCommandDecreasePhysical(WORKID_CLEAN,-1);
					// The item is deleted only after every turn and the stamina cost have run.
					AddCommandItemChangeState(Item.STATE_DELETE);

				} else if (workPhase_ ==15) {
					SetNormalWorkRandom();
				}
			}else if (workId_ == 14) {
				if (workPhase_ == 0) {
					//入店移動
					ChangeWorkPhase (10);
					AddCommandGoTenantRegist (3);
				} else if (workPhase_ == 10) {
					ChangeWorkPhase (15);
					// Only when the store is closed and researchP_[0] is 5 does this reset the
					// research state and delete this clerk. Otherwise it just goes to phase 15.
					if(!apdat_.frmGame_.IsOpenStore()&&udat_.researchP_[0]==5){
						//スポアーナの場合変身終了
						udat_.Change_researchState(0);
						//スポアーナがいなくなる処理を入れる
						DeleteClerk(this);
					}
				}else if (workPhase_ ==15) {
					//終了フェーズに遷移する
					SetNormalWorkRandom();
				}
			}
			
		}
	}
}
