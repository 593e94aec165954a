using game;
using main;
using Xunit;

public class ClassroomScreenTests
{
	const string FLOOR = "map 12 8\nentrance 12 2\n";

	[Fact]
	public void ClassroomTakesGroupUpToCapacityAndOthersMoveOn()
	{
		AppData apdat = Play.Start(FLOOR + "store 2 0\nshelf 8 8 4 8 2\nguest 10 100 1000 members=4\nguest 40 200 1000\n");
		Shelf room = apdat.GetNowMap().GetShlefFormUid(8);
		Play.Run(apdat, 40);
		Human late = Play.Find(apdat, 200);
		Assert.True(Play.Until(apdat, () => room.state_ == 2, 300));
		Assert.Equal(4, room.userList_.Size());
		foreach (Human h in Play.Find(apdat, 100).group_.sub_)
		{
			Assert.Equal(30, h.shoppingState_);
		}
		Assert.Equal(Human.SHOPPINGSTATE_RETURN, late.shoppingState_);
		Assert.True(Play.Until(apdat, () => room.state_ == 0, Shelf.CLASS_TIME + 1));
		Play.Run(apdat, 1);
		Assert.Equal(Human.SHOPPINGSTATE_RETURN, Play.Find(apdat, 103).group_.leader_.shoppingState_);
	}

	[Fact]
	public void ScreenRoomTakesComeFromMoneyAndPromotionPriceScaledByTakeRate()
	{
		AppData apdat = Play.Start("seed 2\n" + FLOOR + "store 2 0\nshelf 11 11 4 8 2 0 20 promotion=100\nguest 1 100 150\nguest 1 200 5000\nguest 1 300 5000 gen=2\n");
		Play.Run(apdat, 1);
		Human poor = Play.Find(apdat, 100);
		Human rich = Play.Find(apdat, 200);
		Human half = Play.Find(apdat, 300);
		Assert.True(Play.Until(apdat, () => poor.buyList_.Size() + rich.buyList_.Size() + half.buyList_.Size() == 3, 800));
		Assert.Equal(1, poor.GetBuyNum());
		Assert.Equal(3, rich.GetBuyNum());
		Assert.Equal(1, half.GetBuyNum());
	}

	[Fact]
	public void NoteShelfTakeCountComesFromTheCharacter()
	{
		AppData apdat = Play.Start(FLOOR + "store 2 0\nshelf 12 12 16 8 2 3 20\nnote 1 300 1000 take=900\nguest 1 400 1000\n");
		Play.Run(apdat, 1);
		Human note = Play.Find(apdat, 300);
		Human guest = Play.Find(apdat, 400);
		Assert.True(Play.Until(apdat, () => note.buyList_.Size() + guest.buyList_.Size() == 2, 800));
		Assert.Equal(3, note.GetBuyNum());
		Assert.Equal(1, guest.GetBuyNum());
	}
}
