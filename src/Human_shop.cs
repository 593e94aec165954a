using bririlin.unity.util;
using data;
using main;

namespace game
{
	/// <summary>
	/// Shopping: taking goods, the buy list, money, satisfaction and experience.
	/// </summary>
	public partial class Human
	{
		/// <summary>
		/// One call of using a goods shelf, cnt counting from 1. At the take frame what the guest
		/// takes (stock, take limit and money allow; at a screen room or note shelf the takes
		/// counted at the start) is queued to run next; true once done.
		/// </summary>
		public bool UseShelf(Shelf sh, int cnt)
		{
			int takeTime = USE_START_TIME + USEANIME_GET[1];
			if (cnt == takeTime)
			{
				int num = 0;
				GoodsData gd = sh.GetGoodsData();
				if (gd != null)
				{
					int usePType = sh.GetShelfData().usePType_;
					num = System.Math.Min(sh.goods_[1], usePType == USEPARAM_SCREENROOM_RANDOMTAKE || usePType == USEPARAM_CLERKKITCHEN_NOTE ? sh.tempTakeNum_ : GetOneTakeNumMax(false));
					int price = gd.GetParam(0, map_);
					if (price > 0)
					{
						num = System.Math.Min(num, (GetHaveMoney(MONEY_ID_YEN) - GetBuyListPrice(false)) / price);
					}
				}
				sh.tempTakeGoodsNum_ = num;
				sh.tempTakeGoodsSum_ += num;
				if (num > 0)
				{
					insertScriptIndex_ = 0;
					AddCommand(new int[]{SCR_SUB_PRODUCT, sh.uid_, num});
					insertScriptIndex_ = -1;
				}
			}
			return cnt > takeTime;
		}

		/// <summary>How many goods one take may hold: 1 to 3 by parameter 0.</summary>
		public int GetOneTakeNumMax(bool cook)
		{
			return 1 + GetGuestData().GetParamEva(0) / 400;
		}

		public void AddBuyList(Shelf sh, int type, int num, bool cook)
		{
			AddBuyListCook(sh, sh.GetGoodsData(), num);
		}

		/// <summary>Adds num goods of gd to the buy list, one entry each.</summary>
		public void AddBuyListCook(Shelf sh, GoodsData gd, int num)
		{
			for (int i = 0; i < num; i++)
			{
				buyList_.AddElement(new int[]{sh.uid_, gd.id_, 1, gd.GetParam(0, map_)});
			}
		}

		public int GetBuyListPrice(bool withTax)
		{
			int sum = 0;
			for (int i = 0; i < buyList_.Size(); i++)
			{
				int[] b = (int[]) buyList_.ElementAt(i);
				sum += b[2] * b[3];
			}
			return sum;
		}

		public int GetBuyNum()
		{
			int sum = 0;
			for (int i = 0; i < buyList_.Size(); i++)
			{
				sum += ((int[]) buyList_.ElementAt(i))[2];
			}
			return sum;
		}

		public int GetHaveMoney(int id)
		{
			return haveMoney_[id];
		}

		public void SubHaveMoney(int money)
		{
			haveMoney_[MONEY_ID_YEN] -= money;
		}

		/// <summary>Money paid at the register goes into the store's money.</summary>
		public void Proc_getIncome(int money, int x, int y, bool heart)
		{
			udat_.money_ += money;
		}

		public int StockExp_miniStatisfyPt(int pt)
		{
			satisfyPt_ += pt;
			return pt;
		}

		/// <summary>Experience stocked from a shelf used.</summary>
		public void StockExp(Shelf sh)
		{
			exp_++;
		}

		public void StockExp(int expId)
		{
			exp_ += expId;
		}

		/// <summary>The stocked experience goes to the player's research.</summary>
		public void StartExp(int time)
		{
			udat_.AddResearchPoint(RESEARCHID_USER_INCOME, exp_);
			exp_ = 0;
		}

		/// <summary>The face shown for the guest's satisfaction, 0 the happiest and 3 unhappy.</summary>
		public int GetNicoIconIndex()
		{
			return satisfyPt_ >= 600 ? 0 : satisfyPt_ >= 300 ? 1 : satisfyPt_ >= 0 ? 2 : 3;
		}

		/// <summary>
		/// Sets the interest meter: the shelf to use next (or none) and the meter from value; with
		/// raise set slot 5 goes to 1, and the next shelf use command steps it to 2.
		/// </summary>
		public void Regist_buyInterestMeter(Shelf scheduledUseShelf, int value, bool raise)
		{
			buyInterestMeter_[2] = AppData.Clamp(value / 10, 0, BUYINTEREST_METER_MAX_);
			buyInterestMeter_[3] = scheduledUseShelf != null ? scheduledUseShelf.uid_ : SHELFUID_NULL;
			if (raise)
			{
				buyInterestMeter_[5] = 1;
			}
		}

		/// <summary>How many takes a note makes at a note shelf: 1 to 3 by parameter 0.</summary>
		public int GetUseShelfNoteNum(Shelf sh)
		{
			return 1 + GetGuestData().GetParamEva(0) / 400;
		}
	}
}
