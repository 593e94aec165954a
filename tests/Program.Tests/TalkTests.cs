/*
 * Tests clerk talk work aimed at a guest by uid through timed work lines: the guest has to be
 * seated and waiting, and the clerk has to reach the seat while the guest is still there. The
 * tests check the bubbles, the guest's interest values, the seat's use count and what happens when
 * two clerks or a late clerk try the same talk. The last test also checks how teamwork changes
 * between clerks and the items a talk drops.
 */
using game;
using main;
using Xunit;

public class TalkTests
{
	const string FLOOR = "map 12 8\nstore 2 0\nentrance 12 2\nclerk 1 20 14 10 500 500 500 500 500\nclerk 2 2 14 10 500 500 500 500 500\n";

	[Fact]
	public void ClerkTalksToGuestWaitingForClerkThenGuestMovesOn()
	{
		AppData apdat = Play.Start("seed 4\n" + FLOOR + "shelf 6 6 8 8 2\nshelf 1 0 16 8 2 0 10\nshelf 2 0 16 4 2 0 10\nguest 10 100 1000\nwork 240 1 5 8 8 human=100\n");
		Play.Run(apdat, 240);
		Human g = Play.Find(apdat, 100);
		// By frame 240 the guest is seated and flagged as waiting for a clerk.
		Assert.True(bririlin.unity.util.BitUtil.Check(g.flag_, Human.FLG_WAIT_TALK_CLERK));
		// the guest sits on the seat's other side
		Assert.Equal(new int[]{8, 9}, g.address2_);
		// Either bubble 13 or bubble 10 is accepted.
		Assert.True(Play.Until(apdat, () => g.GetFukidashi() == 13 || g.GetFukidashi() == 10, 300));
		Assert.True(Play.Until(apdat, () => g.goState_ == 0 && g.useShelf_[3] == 1, 200));
		Assert.False(bririlin.unity.util.BitUtil.Check(g.flag_, Human.FLG_WAIT_TALK_CLERK));
		// After the talk the guest moves on with its flag cleared, and the seat counts one use.
		Assert.Equal(10, g.buyInterestMeter_[2]);
		Assert.Equal(1, g.buyInterestMeter_[5]);
		Assert.Equal(1, apdat.GetNowMap().GetShlefFormUid(6).useCount_);
		Assert.True(Play.Until(apdat, () => g.buyInterestMeter_[5] == 2, 200));
	}

	[Fact]
	public void SecondClerkDoesNotTakeGuestAlreadyTalkedTo()
	{
		AppData apdat = Play.Start(FLOOR + "shelf 7 7 8 8 2\nguest 10 100 1000\nwork 100 1 15 8 8 human=100\nwork 100 2 15 8 8 human=100\n");
		Play.Run(apdat, 100);
		Human first = Play.Find(apdat, 2);
		Human second = Play.Find(apdat, 1);
		// Clerk 1 gives up first, while clerk 2 is still on work 15; the seat ends with two uses,
		// and the guest's flags hold only FLG_ACT_TALK.
		Assert.True(Play.Until(apdat, () => second.taskState_ == Human.TASKSTATE_NORMAL, 300));
		Assert.Equal(15, first.workId_);
		Assert.True(Play.Until(apdat, () => first.taskState_ == Human.TASKSTATE_NORMAL, 300));
		Human g = Play.Find(apdat, 100);
		Assert.Equal(Human.FLG_ACT_TALK, g.flag_);
		Assert.Equal(2, apdat.GetNowMap().GetShlefFormUid(7).useCount_);
	}

	[Fact]
	public void ClerkReachingSeatJustAfterItsLineEmptiedGivesUp()
	{
		AppData apdat = Play.Start("seed 3\n" + FLOOR + "shelf 7 7 8 8 2\nguest 10 100 1000\nwork 294 1 15 8 8 human=100\n");
		Shelf seat = apdat.GetNowMap().GetShlefFormUid(7);
		Play.Run(apdat, 294);
		Human clerk = Play.Find(apdat, 1);
		// With seed 3, work given at frame 294 lets the clerk reach the seat only after the guest
		// has left it.
		Assert.True(Play.Until(apdat, () => clerk.workPhase_ != 5, 300));
		Assert.Equal(15, clerk.workPhase_);
		Assert.Equal(0, seat.userGroupList_.Size());
		// The guest has already moved on to address 8, 7.
		Assert.Equal(new int[]{8, 7}, Play.Find(apdat, 100).address2_);
	}

	[Fact]
	public void ClerkTalkRaisesTeamworkUpToEightyAndDropsOnlyNearLevels()
	{
		AppData apdat = Play.Start("seed 7\nmap 12 8\nstore 2 0\nentrance 12 2\nclerk 1 10 8 10 500 500 500 500 500 teamwork=80\n"
			+ "clerk 2 14 8 12 500 500 500 500 500\nclerk 3 4 8 30 500 500 500 500 500 teamwork=10\nitem 2 0 2 2\nwork 5 1 6 10 8 human=2\nwork 5 3 6 4 8 human=2\n");
		Play.Run(apdat, 300);
		// Clerk 1 starts at teamwork 80 and stays there, while clerk 3 rises from 10 to 11.
		Assert.Equal(80, Play.Find(apdat, 1).GetGuestData().teamWork_[1]);
		Assert.Equal(11, Play.Find(apdat, 3).GetGuestData().teamWork_[1]);
		// Two talks but only one new item, of drop type 5, next to the item placed by the scene.
		Assert.Equal(2, apdat.GetNowMap().itemList_.Size());
		Item dropped = (Item) apdat.GetNowMap().itemList_.ElementAt(1);
		Assert.Equal(5, dropped.dropItemType_);
		// numbered past the item already on the floor
		Assert.Equal(3, dropped.uid_);
	}
}
