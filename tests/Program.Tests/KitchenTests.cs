/*
 * Scene-script tests for the kitchen flow: Play.Start builds a store from text lines, Play.Run
 * advances whole frames, and Play.Until keeps stepping until a condition holds or a frame limit
 * runs out. Each test appends its own shelves, timed work lines and guests to one shared floor. It
 * then checks what cooking, carrying, table orders and serving counters leave behind on shelves,
 * clerks and money.
 */
using game;
using main;
using Xunit;

public class KitchenTests
{
	/// <summary>
	/// The floor every test here shares: the store starts with 5000 money, shelves 3 and 5 are the
	/// ones the tests fetch as kitchen and display, and it has clerks 1 and 2.
	/// </summary>
	const string FLOOR = "map 12 8\nstore 0 0\nmoney 5000\nentrance 12 2\nshelf 3 3 2 14 2\nshelf 5 5 12 12 2\n"
		+ "clerk 1 2 12 10 500 500 500 500 500\nclerk 2 20 14 10 500 500 500 500 500 physical=20\n";

	[Fact]
	public void TableMealDishGoesOnBuyListAndIsPaid()
	{
		AppData apdat = Play.Start(FLOOR + "shelf 2 2 6 8 2\nshelf 4 1 16 12 2\nwork 5 1 9 2 14\nwork 150 1 3 6 8 shelf=3\nwork 450 2 0 16 12\nguest 10 100 3000 members=2\n");
		Play.Run(apdat, 200);
		Human g = Play.Find(apdat, 100);
		// By frame 200 the guest's shopping state is 21 and its second group member is in pose 4,
		// facing another way than the guest.
		Assert.Equal(21, g.shoppingState_);
		Assert.Equal(4, g.group_.sub_[1].seb_);
		Assert.NotEqual(g.group_.sub_[1].direct_, g.direct_);
		Play.Run(apdat, 200);
		Assert.Equal(2, ((int[]) g.buyList_.ElementAt(0))[1]);
		int paid = g.GetBuyListPrice(false);
		// Each dish on the buy list is priced at 800 in this scene, so the total equals the list
		// size times 800.
		Assert.Equal(g.buyList_.Size() * 800, paid);
		Play.Run(apdat, 300);
		// Within 300 more frames the whole sum leaves the guest's 3000 and is added to the store's
		// 5000.
		Assert.Equal(5000 + paid, apdat.udat_.money_);
		Assert.Equal(3000 - paid, g.haveMoney_[0]);
	}

	[Fact]
	public void CookMakesDishTiredHalfAndCarryMovesItToDisplay()
	{
		AppData apdat = Play.Start(FLOOR + "work 5 1 9 2 14\nwork 160 2 9 2 14\nwork 600 2 9 2 14\n");
		Shelf kitchen = apdat.GetNowMap().GetShlefFormUid(3);
		Shelf display = apdat.GetNowMap().GetShlefFormUid(5);
		Play.Run(apdat, 150);
		Assert.Equal(1, kitchen.cookList_.Size());
		// One cook run by frame 150 leaves one dish in the kitchen and sets backyardP_[2] to 10 +
		// 45 - COOK_POINT.
		Assert.Equal(10 + 45 - Shelf.COOK_POINT, kitchen.backyardP_[2]);
		Human carrier = Play.Find(apdat, 2);
		// Clerk 2 must switch to work 8; after that the dish has to leave the kitchen and reach
		// the display, with 3 as the first entry of its record.
		Assert.True(Play.Until(apdat, () => carrier.workId_ == 8, 300));
		Assert.True(Play.Until(apdat, () => display.cookList_.Size() > 0, 300));
		Assert.Equal(0, kitchen.cookList_.Size());
		Assert.Equal(3, ((int[]) display.cookList_.ElementAt(0))[0]);
		// 55 / 2 is integer division, so the wait is for the value 5 + 27 = 32.
		Assert.True(Play.Until(apdat, () => kitchen.backyardP_[2] == 5 + 55 / 2, 400));
	}

	[Fact]
	public void CarryOrderTakesOnlyADishThatIsCookingOrCooked()
	{
		// Three carry orders against shelf 3 at frames 200, 400 and 600, but only one cook run at
		// frame 5.
		AppData apdat = Play.Start(FLOOR + "work 5 1 9 2 14\nwork 200 1 7 12 12 shelf=3\nwork 400 2 7 12 12 shelf=3\nwork 600 1 7 12 12 shelf=3\n");
		Shelf display = apdat.GetNowMap().GetShlefFormUid(5);
		Play.Run(apdat, 400);
		// the one dish is taken up by frame 400, and the kitchen is empty at 600: both orders are left out
		Assert.Equal(Human.TASKSTATE_NORMAL, Play.Find(apdat, 2).taskState_);
		Play.Run(apdat, 300);
		Assert.Equal(Human.TASKSTATE_NORMAL, Play.Find(apdat, 1).taskState_);
		// Only the single dish reaches the display; the later orders add nothing.
		Assert.Equal(1, display.cookList_.Size());
	}

	[Fact]
	public void EmptyKitchenSendsCookPrepClerkBackToNormalWork()
	{
		AppData apdat = Play.Start(FLOOR + "shelf 2 2 6 8 2\nwork 5 1 3 6 8 shelf=3\n");
		Play.Run(apdat, 150);
		Human clerk = Play.Find(apdat, 1);
		Assert.Equal(Human.TASKSTATE_NORMAL, clerk.taskState_);
		// The clerk is back in normal task state, yet its work id still reads
		// WORKID_USE_KITCHEN_SHELF.
		Assert.Equal(Human.WORKID_USE_KITCHEN_SHELF, clerk.workId_);
	}

	[Fact]
	public void ServingCounterOpensThenClerkLeavesWhenServingEnds()
	{
		AppData apdat = Play.Start(FLOOR + "shelf 13 13 8 8 2\nwork 5 2 4 8 8\n");
		Shelf counter = apdat.GetNowMap().GetShlefFormUid(13);
		Play.Run(apdat, 150);
		Human clerk = Play.Find(apdat, 2);
		Assert.Equal(2, counter.state_);
		Assert.Equal(26, clerk.GetFukidashi());
		Assert.Equal(counter.direct_, clerk.direct_);
		// The counter has to move from state 2 to state 3 within SERVE_TIME frames.
		Assert.True(Play.Until(apdat, () => counter.state_ == 3, Shelf.SERVE_TIME));
		Play.Run(apdat, 1);
		// the end bubble shows over the serving bubble at once
		Assert.Equal(27, clerk.GetFukidashi());
		// Once the bubble time has passed, the counter is back at state 0 and the clerk at normal
		// task state.
		Play.Run(apdat, Human.CHARA_FUKIDASHI_TIME + 1);
		Assert.Equal(0, counter.state_);
		Assert.Equal(Human.TASKSTATE_NORMAL, clerk.taskState_);
	}
}
