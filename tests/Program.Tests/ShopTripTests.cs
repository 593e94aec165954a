/*
 * Runs whole shop visits on a seeded floor and checks what they leave behind: goods taken from
 * shelves, money moved at the register, the shop bag size, and who is left on the map. Guests are
 * found again by uid on every frame, because the asserts need them even after they have left.
 */
using game;
using main;
using Xunit;

public class ShopTripTests
{
	/// <summary>
	/// Shelf 1 starts with 10 goods and shelf 2 with 0; clerk 1 gets work at frame 200.
	/// </summary>
	const string STORE = "seed 3\nmap 12 8\nstore 0 0\nmoney 5000\nentrance 12 2\n"
		+ "shelf 1 0 4 8 2 0 10\nshelf 2 0 8 8 2 1 0\nshelf 4 1 12 12 2\n"
		+ "clerk 1 20 14 10 500 500 500 500 500\nwork 200 1 0 12 12\n";

	[Fact]
	public void GuestBuysPaysAtRegisterAndLeaves()
	{
		AppData apdat = Play.Start(STORE + "guest 10 100 1000 take=800\nguest 20 101 50\n");
		Human rich = null;
		Human poor = null;
		bool poorInLine = false;
		for (int f = 0; f < 900; f++)
		{
			apdat.frmGame_.Update();
			// Keeps the last non-null reference, so the guest's final state can still be read
			// after it leaves the map.
			rich = Play.Find(apdat, 100) ?? rich;
			poor = Play.Find(apdat, 101) ?? poor;
			poorInLine |= poor != null && poor.goState_ == Human.STATE_REGI_INIT2END;
		}
		Map map = apdat.GetNowMap();
		// Only one human remains after 900 frames; both guests have gone.
		Assert.Equal(0, map.humans_.Size() - 1);
		Assert.Equal(360, rich.GetBuyListPrice(false));
		// 10 - 7 = 3 goods were taken from shelf 1, and the empty shelf 2 stays at 0.
		Assert.Equal(7, map.GetShlefFormUid(1).goods_[1]);
		Assert.Equal(0, map.GetShlefFormUid(2).goods_[1]);
		Assert.Equal(1000 - 360, rich.haveMoney_[0]);
		Assert.Equal(5000 + 360, apdat.udat_.money_);
		// three items make the second bag size
		Assert.Equal(Human.HAVEOBJ_SHOPBAG00 + 2, rich.haveObj_);
		// The guest holding 50 buys nothing and never enters the register state.
		Assert.Equal(0, poor.buyList_.Size());
		Assert.False(poorInLine);
	}

	[Fact]
	public void WithoutClerkGuestGoesHomeFromEntrance()
	{
		// The same floor with no clerk and no work line.
		AppData apdat = Play.Start("map 12 8\nstore 0 0\nentrance 12 2\nshelf 1 0 4 8 2 0 10\nshelf 4 1 12 12 2\nguest 1 100 1000\n");
		Play.Run(apdat, 40);
		Human h = Play.Find(apdat, 100);
		// Within 40 frames the guest turns for the exit without having used any shelf, and it is
		// off the map by frame 100.
		Assert.Equal(Human.STATE_REGI_FROMSHOP_OUT, h.goState_);
		Assert.Equal(0, h.usedShelfList_.Size());
		Play.Run(apdat, 60);
		Assert.Equal(0, apdat.GetNowMap().humans_.Size());
	}
}
