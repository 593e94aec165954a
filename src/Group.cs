namespace game
{
	/// <summary>
	/// Guests who came together. sub_ holds every member with the leader at 0.
	/// </summary>
	public class Group
	{
		/// <summary>How far a member keeps behind the one ahead.</summary>
		public const float FOLLOW_LEN = 30.0f;

		public Human leader_;
		public Human[] sub_;
		Vec3 followPos_ = new Vec3();

		public Group(Human[] members)
		{
			sub_ = members;
			leader_ = members[0];
			foreach (Human h in members)
			{
				h.group_ = this;
			}
		}

		public bool IsLeader(Human h)
		{
			return leader_ == h;
		}

		/// <summary>Where member h stands this frame: a step toward pointCh until FOLLOW_LEN away.</summary>
		public Vec3 GetFollowPos(Human pointCh, Human h)
		{
			followPos_.Set(h.pos_);
			float dx = pointCh.pos_.x_ - h.pos_.x_;
			float dz = pointCh.pos_.z_ - h.pos_.z_;
			float len = (float) System.Math.Sqrt(dx * dx + dz * dz);
			if (len > FOLLOW_LEN)
			{
				float step = System.Math.Min(h.GetMoveSpeedEva(), len - FOLLOW_LEN);
				followPos_.x_ += dx / len * step;
				followPos_.z_ += dz / len * step;
			}
			return followPos_;
		}
	}
}
