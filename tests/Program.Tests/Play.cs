using System;
using System.IO;
using game;
using main;

// The game's random source is one for the whole app, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game on a scenario given as text, as the host does, and runs its frames.</summary>
static class Play
{
	public static AppData Start(string scenario)
	{
		string path = Path.GetTempFileName();
		File.WriteAllText(path, scenario);
		AppData apdat = AppData.Start(Path.Combine(AppContext.BaseDirectory, "data.txt"), path);
		File.Delete(path);
		return apdat;
	}

	public static void Run(AppData apdat, int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			apdat.frmGame_.Update();
		}
	}

	/// <summary>Runs frames until done holds, at most max; false if it never did.</summary>
	public static bool Until(AppData apdat, Func<bool> done, int max)
	{
		for (int i = 0; i < max && !done(); i++)
		{
			apdat.frmGame_.Update();
		}
		return done();
	}

	public static Human Find(AppData apdat, int uid)
	{
		return apdat.GetNowMap().GetHumanFromUid(uid);
	}
}
