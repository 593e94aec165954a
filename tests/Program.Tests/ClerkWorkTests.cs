/*
 * Runs clerk work scenarios, namely restock, shutter, pickup, cleaning, rest, transform and work
 * with no shelf, and checks the map and store state afterward. Each test builds its floor from
 * text and advances frames through Play.
 */
using game;
using main;
using Xunit;

public class ClerkWorkTests
{
	const string FLOOR = "map 12 8\nstore 2 0\nentrance 12 2\n";

	[Fact]
	public void RestockFillsInRoundsAndStopsShortWhenFullOrOutOfMaterial()
	{
		AppData apdat = Play.Start(FLOOR + "material 0 10\nshelf 1 0 4 8 2 0 2\nshelf 2 0 10 8 2 1 20\nshelf 3 0 16 8 2 3 0\n"
			+ "clerk 1 4 4 10 500 500 500 500 500\nclerk 2 10 4 10 500 500 500 500 500\nclerk 3 16 4 10 500 500 500 500 500\n"
			+ "work 5 1 1 4 8\nwork 5 2 1 10 8\nwork 5 3 1 16 8\n");
		Map map = apdat.GetNowMap();
		Play.Run(apdat, 200);
		// Shelf 1 is where the material runs out, so its restock stops short. Shelf 2 is filled
		// and stops, and shelf 3 never gains stock.
		Assert.Equal(12, map.GetShlefFormUid(1).goods_[1]);
		Assert.Equal(0, map.goodsMaterial_[0]);
		Assert.Equal(20, map.GetShlefFormUid(2).goods_[1]);
		Assert.Equal(0, map.GetShlefFormUid(3).goods_[1]);
		Assert.Equal(Human.TASKSTATE_NORMAL, Play.Find(apdat, 1).taskState_);
	}

	[Fact]
	public void ShutterWorkOpensAndClosesTheDoorAndGoesBack()
	{
		AppData apdat = Play.Start(FLOOR + "door 12 2 0\nclerk 1 18 10 10 500 500 500 500 500\nwork 5 1 10 12 2\nwork 300 1 11 12 2\n");
		int[] door = (int[]) ((object[]) apdat.GetNowMap().autoDoorList_.ElementAt(0))[0];
		Human clerk = Play.Find(apdat, 1);
		// State 2 is reached with the clerk facing right, toward the door. State 3 follows under
		// the second work order.
		Assert.True(Play.Until(apdat, () => door[8] == 2, 200));
		Assert.Equal(Human.DIRECT_RIGHT, clerk.direct_);
		Assert.True(Play.Until(apdat, () => door[8] == 3, 400));
		Assert.True(Play.Until(apdat, () => clerk.taskState_ == Human.TASKSTATE_NORMAL, 200));
		// After the work ends, the clerk is back on its starting cell, 18,10.
		Assert.Equal(new int[]{18, 10}, clerk.address2_);
	}

	[Fact]
	public void PickupGetsTheItemAndCleaningOnlyRemovesIt()
	{
		AppData apdat = Play.Start(FLOOR + "item 1 0 6 6\nitem 2 1 16 6\nclerk 1 4 12 10 500 500 500 500 500\nclerk 2 18 12 10 500 500 500 500 500\n"
			+ "clerk 3 10 12 10 500 500 500 500 500\nwork 5 1 12 6 6 item=1\nwork 5 3 12 6 6 item=1\nwork 5 2 13 16 6 item=2\nwork 250 3 12 6 6 item=1\n");
		Play.Run(apdat, 300);
		// clerk 3 comes after clerk 1 took item 1, and its second order, for an item no longer on
		// the floor, is left out
		Assert.Equal(Human.TASKSTATE_NORMAL, Play.Find(apdat, 3).taskState_);
		// Both items leave the floor. Only item 1 is added to the store's got list, so cleaning
		// item 2 removes it without adding it.
		Assert.Equal(0, apdat.GetNowMap().itemList_.Size());
		Assert.Equal(1, apdat.udat_.getItemList_.Size());
		Assert.Equal(1, ((Item) apdat.udat_.getItemList_.ElementAt(0)).uid_);
	}

	[Fact]
	public void TiredClerkRestsInClerkRoomRecoveringEveryFourFrames()
	{
		AppData apdat = Play.Start(FLOOR + "material 0 20\nshelf 1 0 4 8 2 0 12\nshelf 10 10 14 12 2\nclerk 1 8 4 10 500 500 500 500 500 physical=20\nwork 5 1 1 4 8\n");
		Human clerk = Play.Find(apdat, 1);
		Assert.True(Play.Until(apdat, () => bririlin.unity.util.BitUtil.Check(clerk.flag_, Human.FLG_REST_CLERKROOM), 300));
		// The baseline is taken once the rest flag is seen, so the gain that is checked covers the
		// rest only.
		int start = clerk.GetGuestData().physical_;
		Assert.True(Play.Until(apdat, () => !bririlin.unity.util.BitUtil.Check(clerk.flag_, Human.FLG_REST_CLERKROOM), 300));
		// The expected gain is 100 / 4 = 25 over the rest.
		Assert.Equal(start + 100 / 4, clerk.GetGuestData().physical_);
	}

	[Fact]
	public void TransformEndsOnlyWhenStoreIsClosed()
	{
		AppData apdat = Play.Start(FLOOR + "research 5\nclerk 1 8 10 10 500 500 500 500 500\nclerk 2 16 10 10 500 500 500 500 500\nwork 1 2 14 0 0\nclose 200\nwork 210 1 14 0 0\n");
		// At frame 150, before the close at 200, clerk 2 is still present and research is
		// unchanged at 5.
		Play.Run(apdat, 150);
		Assert.NotNull(Play.Find(apdat, 2));
		Assert.Equal(5, apdat.udat_.researchP_[0]);
		// By frame 350, with the store closed, clerk 1 is gone and research has dropped to 0.
		Play.Run(apdat, 200);
		Assert.Null(Play.Find(apdat, 1));
		Assert.Equal(0, apdat.udat_.researchP_[0]);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(3)]
	[InlineData(4)]
	public void ClerkWithNoShelfAtItsWorkCellWaitsInPhase20(int workId)
	{
		AppData apdat = Play.Start(FLOOR + "clerk 1 20 14 10 500 500 500 500 500\nwork 5 1 " + workId + " 2 2\ncommand 5 1 39 20\n");
		Play.Run(apdat, 400);
		Human clerk = Play.Find(apdat, 1);
		Assert.Equal(20, clerk.workPhase_);
		// The clerk stays on its starting cell 20,14, because it never walks to the work cell.
		Assert.Equal(new int[]{20, 14}, clerk.address2_);
	}
}
