/*
 * Checks a character's command queue when Script is stepped by hand: a wait holds back the
 * commands queued after it. Once the wait is done, the pose change and the goal are both applied
 * in the same call, and later calls walk the character onto the goal.
 */
using game;
using main;
using Xunit;

public class ScriptTests
{
	[Fact]
	public void QueuedWaitPoseAndClampedGoalRunInOrder()
	{
		AppData apdat = Play.Start("map 4 3\nentrance 1 1\nclerk 1 2 2 1 0 0 0 0 0\n");
		Human h = Play.Find(apdat, 1);
		h.AddCommandWait(3);
		h.AddCommandChangeSeb(4);
		h.AddCommandGoGoalPos(-500, 60);
		h.Script();
		// Two calls are not yet enough to finish the wait of 3, so the pose is still 0.
		h.Script();
		Assert.Equal(0, h.seb_);
		h.Script();
		Assert.Equal(4, h.seb_);
		// The goal stored is 25 and 125, not the raw -500 and 60 that were passed.
		Assert.Equal(25.0f, h.goalPos_.x_);
		Assert.Equal(125.0f, h.goalPos_.z_);
		// At most 30 more calls; the loop stops early once the queue empties, and the position
		// must then sit exactly on the goal.
		for (int i = 0; i < 30 && h.script_.Size() > 0; i++)
		{
			h.Script();
		}
		Assert.Equal(0, h.script_.Size());
		Assert.Equal(25.0f, h.pos_.x_);
		Assert.Equal(125.0f, h.pos_.z_);
	}
}
