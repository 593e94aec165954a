using bririlin.unity.util;
using data;
using main;

namespace game
{
	/// <summary>
	/// A character's states, pose, facing, bubbles and its own counters of a frame.
	/// </summary>
	public partial class Human
	{
		public GuestData GetGuestData()
		{
			return guestData_;
		}

		public void ChangeSeb(int seb)
		{
			seb_ = seb;
			sebCnt_ = 0;
		}

		public void ChangeDirect(int direct)
		{
			direct_ = direct;
		}

		public void ChangeShoppingState(int state)
		{
			shoppingState_ = state;
			shoppingStateCnt_ = 0;
		}

		public void ChangeGoState(int goStateId)
		{
			goState_ = goStateId;
		}

		public void ChangeTaskState(int state)
		{
			taskState_ = state;
		}

		public void SetWorkId(int workId)
		{
			workId_ = workId;
		}

		public void ChangeWorkPhase(int phase)
		{
			workPhase_ = phase;
			workPhaseCnt_ = 0;
		}

		/// <summary>The clerk leaves its given work and stands by, or goes to rest in the clerk room when tired.</summary>
		public void SetNormalWorkRandom()
		{
			ChangeTaskState(TASKSTATE_NORMAL);
			SetWorkId(-1);
			ChangeWorkPhase(0);
			GetGuestData().clerkRoom_ = GetGuestData().IsTired() ? GetShelfFromSpInfo(MAPCHIP_SPINFO_CLERKROOM) : null;
			AddCommandUseShelfClerk(GetGuestData().clerkRoom_, USEPARAM_CLERKKITCHEN_BREAK);
		}

		public bool IsInviteGuestData()
		{
			return guestData_.invite_;
		}

		/// <summary>World units a step: faster with parameter 1.</summary>
		public float GetMoveSpeedEva()
		{
			return 4.0f + GetGuestData().GetParamEva(1) / 250.0f;
		}

		public void SetSmileCnt(int cnt)
		{
			smileCnt_ = cnt;
		}

		public void SetHaveObj(int obj)
		{
			haveObj_ = obj;
		}

		public int GetHaveObj()
		{
			return haveObj_;
		}

		/// <summary>Carries the serve icon kind with its value; SERVEICONKIND_NONE puts all icons down.</summary>
		public void SetHaveIconValue(int kind, int value, int show)
		{
			haveIconValue_[0] = kind;
			haveIconValue_[1] = value;
			haveIconList_.RemoveAllElements();
			if (kind != SERVEICONKIND_NONE)
			{
				haveIconList_.AddElement(new int[]{kind, value});
			}
		}

		public void Regist_charaFukidashi(int id)
		{
			Regist_charaFukidashi(id, 0, 0);
		}

		/// <summary>Bubble id shown after delay frames, for CHARA_FUKIDASHI_TIME frames.</summary>
		public void Regist_charaFukidashi(int id, int delay)
		{
			Regist_charaFukidashi(id, delay, 0);
		}

		/// <summary>A bubble already listed is shown again from the start instead of twice.</summary>
		public void Regist_charaFukidashi(int id, int delay, int icon)
		{
			for (int i = 0; i < fukidashiList_.Size(); i++)
			{
				int[] f = (int[]) fukidashiList_.ElementAt(i);
				if (f[0] == id)
				{
					f[2] = CHARA_FUKIDASHI_TIME;
					return;
				}
			}
			fukidashiList_.AddElement(new int[]{id, delay, CHARA_FUKIDASHI_TIME, icon});
		}

		public void Regist_charaFukidashiIcon(int id, int delay, bool loop)
		{
			Regist_charaFukidashi(id, delay, 1);
		}

		/// <summary>The newest bubble showing now, or -1.</summary>
		public int GetFukidashi()
		{
			for (int i = fukidashiList_.Size() - 1; i >= 0; i--)
			{
				int[] f = (int[]) fukidashiList_.ElementAt(i);
				if (f[1] <= 0)
				{
					return f[0];
				}
			}
			return -1;
		}

		/// <summary>Faces the way the last move went.</summary>
		public void Update_direct()
		{
			float dx = pos_.x_ - old_pos.x_;
			float dz = pos_.z_ - old_pos.z_;
			if (dx == 0 && dz == 0)
			{
				return;
			}
			if (System.Math.Abs(dx) > System.Math.Abs(dz))
			{
				ChangeDirect(dx > 0 ? DIRECT_RIGHT : DIRECT_LEFT);
			}
			else
			{
				ChangeDirect(dz > 0 ? DIRECT_UP : DIRECT_DOWN);
			}
		}

		/// <summary>
		/// The character's own counters of a frame: pose frame, smile, bubbles, shopping-state and
		/// frame counts (state_), cell and screen position. A group member with nothing to do
		/// follows again.
		/// </summary>
		public void Update_frame()
		{
			if (BitUtil.Check(flag_, FLG_WAIT_JUST))
			{
				flag_ = BitUtil.Off(flag_, FLG_WAIT_JUST);
			}
			else
			{
				int[] anime = HUMAN_ANIME[seb_];
				sebCnt_ = (sebCnt_ + 1) % anime[anime.Length - 1];
			}
			if (smileCnt_ > 0)
			{
				smileCnt_--;
			}
			for (int i = fukidashiList_.Size() - 1; i >= 0; i--)
			{
				int[] f = (int[]) fukidashiList_.ElementAt(i);
				if (f[1] > 0)
				{
					f[1]--;
				}
				else if (--f[2] <= 0)
				{
					fukidashiList_.RemoveElementAt(i);
				}
			}
			shoppingStateCnt_++;
			state_++;
			UserData.ConvertGlobalToAddress2(pos_, address2_);
			screen_pos_[0] = (int) (pos_.x_ + pos_.z_);
			screen_pos_[1] = (int) (pos_.z_ - pos_.x_ - pos_.y_);
			if (group_ != null && !group_.IsLeader(this))
			{
				if (group_.leader_.isDelete_)
				{
					isDelete_ = true;
				}
				else if (script_.Size() == 0)
				{
					AddCommand(new int[]{SCR_FOLLOW_LEADER});
				}
			}
		}
	}
}
