namespace data
{
	/// <summary>
	/// One character's own data: level, parameters and work policies (0..1000), physical
	/// strength, teamwork (teamWork_[1], at most 80) and the clerk room it rests in.
	/// </summary>
	public class GuestData
	{
		public const int PHYSICAL_MAX = 100;

		/// <summary>An invited character: talks always open with the first dialogue.</summary>
		public bool invite_;
		public int lv_;
		public int generation_;
		public int gender_;
		public int[] param_ = new int[5];
		public int[] workPolicy_ = new int[3];
		public int[] workPolicyCnt_ = new int[3];
		public int physical_ = PHYSICAL_MAX;
		public int[] teamWork_ = new int[2];
		public game.Shelf clerkRoom_;

		public int GetParamEva(int index)
		{
			return param_[index];
		}

		public int GetWorkPolicyEva(int index)
		{
			return workPolicy_[index];
		}

		public void CntWorkPolicy(int index)
		{
			workPolicyCnt_[index % workPolicyCnt_.Length]++;
		}

		/// <summary>A work costs amount points; -1 is the plain cost of one point.</summary>
		public void DecreasePhysical(int workId, int amount)
		{
			physical_ = main.AppData.ClampMin(physical_ - (amount < 0 ? 1 : amount), 0);
		}

		public void RecoverPhysical(int amount)
		{
			physical_ = main.AppData.ClampMax(physical_ + amount, PHYSICAL_MAX);
		}

		public bool IsTired()
		{
			return physical_ * 4 < PHYSICAL_MAX;
		}
	}
}
