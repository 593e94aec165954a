using bririlin.unity.util;
using main;

namespace game
{
	/// <summary>
	/// The game screen: the class the engine calls once a frame. It carries out the player's
	/// orders from the scenario at their frames, then runs every character and shelf on the map.
	/// </summary>
	public class FrmGame
	{
		public AppData apdat_;
		public int frame_;
		/// <summary>The frame the store closes at; -1 keeps it open.</summary>
		public int closeFrame_ = -1;
		/// <summary>Where the last frame got to, for an error report.</summary>
		public int errLine_;
		/// <summary>Timed scenario lines (guest, note, work, command, close), each split into words, in frame order.</summary>
		public FastVector orderList_ = new FastVector();

		public FrmGame(AppData apdat)
		{
			apdat_ = apdat;
		}

		public bool IsOpenStore()
		{
			return closeFrame_ < 0 || frame_ < closeFrame_;
		}

		public void Update()
		{
			frame_++;
			Map map = apdat_.GetNowMap();
			while (orderList_.Size() > 0 && int.Parse(((string[]) orderList_.ElementAt(0))[1]) <= frame_)
			{
				apdat_.udat_.Order((string[]) orderList_.ElementAt(0), map);
				orderList_.RemoveElementAt(0);
			}
			for (int i = 0; i < map.humans_.Size(); i++)
			{
				Human h = (Human) map.humans_.ElementAt(i);
				if (h.taskState_ == Human.TASKSTATE_PARTTIMEWORK)
				{
					h.Update_taskWork();
				}
				h.Script();
				h.Update_frame();
			}
			for (int i = 0; i < map.shelfList_.Size(); i++)
			{
				((Shelf) map.shelfList_.ElementAt(i)).Update();
			}
			for (int i = map.humans_.Size() - 1; i >= 0; i--)
			{
				if (((Human) map.humans_.ElementAt(i)).isDelete_)
				{
					map.humans_.RemoveElementAt(i);
				}
			}
		}
	}
}
