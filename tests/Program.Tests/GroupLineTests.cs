/*
 * Runs group and line scenarios: a group spreading over one shelf and following its leader again,
 * groups waiting in a shelf's line, and a waiting group giving up. Each test reads shelf user
 * lists, poses and script heads as frames advance.
 */
using game;
using main;
using Xunit;

public class GroupLineTests
{
	const string FLOOR = "map 12 8\nstore 2 0\nentrance 12 2\n";

	[Fact]
	public void GroupSpreadsAcrossSitOrStandShelfThenFollowsAgain()
	{
		AppData apdat = Play.Start(FLOOR + "shelf 1 14 6 8 2 0 10\nguest 1 100 1000 members=3\n");
		Play.Run(apdat, 1);
		Human[] g = Play.Find(apdat, 100).group_.sub_;
		// All three members have to reach pose 4 together within 400 frames.
		Assert.True(Play.Until(apdat, () => g[1].seb_ == 4 && g[2].seb_ == 4 && g[0].seb_ == 4, 400));
		// The members sit in order along x. The leader and the last member share one z.
		Assert.True(g[0].pos_.x_ < g[1].pos_.x_ && g[1].pos_.x_ < g[2].pos_.x_);
		Assert.Equal(g[0].pos_.z_, g[2].pos_.z_);
		Play.Run(apdat, 30);
		Assert.Equal(Human.SEB_NORMAL, g[1].seb_);
		// Once the group is done with the shelf, each member's head command is to follow its
		// leader again.
		Assert.Equal(Human.SCR_FOLLOW_LEADER, g[1].GetFirstScript()[0]);
		Assert.Equal(0, apdat.GetNowMap().GetShlefFormUid(1).userGroupList_.Size());
	}

	[Fact]
	public void SecondGroupWaitsAtShelfAndRegisterLineIsSpaced()
	{
		AppData apdat = Play.Start(FLOOR.Replace("store 2", "store 0") + "shelf 1 0 6 8 2 0 10\nshelf 4 1 12 12 2 linerate=60\nclerk 1 20 14 10 500 500 500 500 500\n"
			+ "guest 1 100 1000 members=3\nguest 9 200 1000\nguest 12 300 1000\n");
		Shelf sh = apdat.GetNowMap().GetShlefFormUid(1);
		Play.Run(apdat, 9);
		Human second = Play.Find(apdat, 200);
		// The line holds three groups, with guest 200's group second.
		Assert.True(Play.Until(apdat, () => sh.userGroupList_.Size() == 3, 400));
		Assert.Equal(200, ((Group) sh.userGroupList_.ElementAt(1)).leader_.uid_);
		Play.Run(apdat, 1);
		Assert.Equal(49, second.GetFukidashi());
		// While it waits in line, guest 200's head command is the line wait.
		Assert.Equal(Human.SCR_USESHELF_ORDER, second.GetFirstScript()[0]);
		// the line moves up in turn
		Assert.True(Play.Until(apdat, () => sh.userGroupList_.Size() == 2, 200));
		Assert.Equal(200, ((Group) sh.userGroupList_.ElementAt(0)).leader_.uid_);
		Assert.True(Play.Until(apdat, () => second.shoppingState_ == 10, 500));
		Play.Run(apdat, 150);
		// three members ahead at 8.333333 * 60 / 100 = 5 units each: 30 + 15 behind the use position
		Assert.Equal(575.0f - 45.0f, second.pos_.z_, 3);
	}

	[Fact]
	public void WaitingGroupGivesUpEveryHundredFramesWhenAnotherInLineHeadsElsewhere()
	{
		AppData apdat = Play.Start(FLOOR + "shelf 1 0 6 8 2 0 10\nclerk 1 2 2 10 500 500 500 500 500\nguest 1 100 1000\nguest 5 200 1000\n");
		Shelf sh = apdat.GetNowMap().GetShlefFormUid(1);
		Play.Run(apdat, 5);
		Human waiting = Play.Find(apdat, 200);
		Assert.True(Play.Until(apdat, () => sh.userGroupList_.Size() == 2, 400));
		// an idle clerk, heading for no shelf, stands in the line ahead
		sh.userGroupList_.InsertElementAt(Play.Find(apdat, 1).group_, 1);
		// The check only looks at state_ modulo 100, not its full value.
		Assert.True(Play.Until(apdat, () => waiting.state_ % 100 == 99, 100));
		Assert.Equal(Human.SCR_USESHELF_ORDER, waiting.GetFirstScript()[0]);
		// Two more frames are enough for the line wait to leave the head, which is how the group
		// gives up.
		Play.Run(apdat, 2);
		Assert.NotEqual(Human.SCR_USESHELF_ORDER, waiting.GetFirstScript()[0]);
	}
}
