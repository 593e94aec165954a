using bririlin.unity.util;
using main;

namespace game
{
	/// <summary>
	/// What clerks do beside their works: hearts, effects, gathering a group, resting, leaving.
	/// </summary>
	public partial class Human
	{
		/// <summary>Hearts a barker sends: 1 to 3 by parameter 2.</summary>
		public int GetBakerChargeNum()
		{
			return 1 + GetGuestData().GetParamEva(2) / 400;
		}

		public void AddEffectVStop(int id, int x, int y, int type, int value)
		{
			apdat_.AddEffectVStop(id, map_.mapIndex_, x, y, type, value);
		}

		public void AddEffectHeart(int num, int x, int y, int z, int type)
		{
			apdat_.showList_.AddElement("heart x" + num + " at " + x + "," + y);
		}

		/// <summary>The members of h's group stop what they do and follow h again.</summary>
		public void GatherGroup(Human clerk, Human h)
		{
			for (int i = 1; i < h.group_.sub_.Length; i++)
			{
				h.group_.sub_[i].ClearScript();
			}
		}

		/// <summary>Frames of a rest: recovery runs until [0], the rest ends at the last value.</summary>
		public int[] GetClerkRoomRecoverTime()
		{
			return new int[]{100, 120};
		}

		public void DeleteClerk(Human h)
		{
			h.isDelete_ = true;
		}
	}
}
