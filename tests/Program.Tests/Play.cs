using System;
using System.IO;
using game;
using main;

/// <summary>Starts the game on a scenario given as text, as the host does, and runs its frames.</summary>
static class Play
{
	public static AppData Start(string scenario)
	{
		string path = Path.GetTempFileName();
		File.WriteAllText(path, scenario);
		return AppData.Start(Path.Combine(AppContext.BaseDirectory, "data.txt"), path);
	}

	public static void Run(AppData apdat, int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			apdat.frmGame_.Update();
		}
	}

	public static Human Find(AppData apdat, int uid)
	{
		Map map = apdat.GetNowMap();
		for (int i = 0; i < map.humans_.Size(); i++)
		{
			Human h = (Human) map.humans_.ElementAt(i);
			if (h.uid_ == uid)
			{
				return h;
			}
		}
		return null;
	}
}
