/*
 * Plays scenario strings through the Play helper against classroom-like and screen-room shelves
 * and checks counts and states. Play.Run advances a fixed number of frames. Play.Until returns
 * whether its condition became true within the given frames.
 */
using game;
using main;
using Xunit;

public class ClassroomScreenTests
{
	const string FLOOR = "map 12 8\nentrance 12 2\n";

	[Fact]
	public void ClassroomTakesGroupUpToCapacityAndOthersMoveOn()
	{
		// The run comes first so that guest 200's group is on the map before Find reads it.
		AppData apdat = Play.Start(FLOOR + "store 2 0\nshelf 8 8 4 8 2\nshelf 1 0 18 8 2 0 10\nguest 10 100 1000 members=3\nguest 12 200 1000 members=2\n");
		Shelf room = apdat.GetNowMap().GetShlefFormUid(8);
		Play.Run(apdat, 12);
		Human[] late = Play.Find(apdat, 200).group_.sub_;
		// Three users means exactly the first group, which has three members. The two-member group
		// was not taken.
		Assert.True(Play.Until(apdat, () => room.state_ == 2, 300));
		Assert.Equal(3, room.userList_.Size());
		Human[] group = Play.Find(apdat, 100).group_.sub_;
		foreach (Human h in group)
		{
			Assert.Equal(30, h.shoppingState_);
		}
		// the group over capacity goes home together, its member following and no one seated
		Assert.Equal(Human.SHOPPINGSTATE_RETURN, late[0].shoppingState_);
		Assert.Equal(0, late[1].usedShelfList_.Size());
		Assert.Equal(Human.SEB_NORMAL, late[0].seb_);
		// The class has to end within CLASS_TIME frames. One further frame is run before the group
		// is checked, so that it has turned to go home.
		Assert.True(Play.Until(apdat, () => room.state_ == 0, Shelf.CLASS_TIME + 1));
		Play.Run(apdat, 1);
		Assert.Equal(Human.SHOPPINGSTATE_RETURN, group[0].shoppingState_);
		foreach (Human h in group)
		{
			Assert.Equal(Human.SEB_NORMAL, h.seb_);
		}
	}

	// kind 11 takes once, 1 to 3 goods; kind 15 takes 1 to 3 times, one goods each (parameter 0 is 0)
	[Theory]
	[InlineData(11)]
	[InlineData(15)]
	public void ScreenRoomTakesComeFromMoneyAndPromotionPriceScaledByTakeRate(int kind)
	{
		// The fixed seed keeps the random take counts the same from run to run. The only
		// difference between the three guests is their money and the gen setting.
		AppData apdat = Play.Start("seed 2\n" + FLOOR + "store 2 0\nshelf 11 " + kind + " 4 8 2 0 20 promotion=100\nguest 1 100 150\nguest 1 200 5000\nguest 1 300 5000 gen=2\n");
		Play.Run(apdat, 1);
		Human poor = Play.Find(apdat, 100);
		Human rich = Play.Find(apdat, 200);
		Human half = Play.Find(apdat, 300);
		Assert.True(Play.Until(apdat, () => poor.GetBuyNum() > 0 && rich.GetBuyNum() > 0 && half.GetBuyNum() > 0, 800));
		Assert.Equal(1, poor.GetBuyNum());
		Assert.Equal(3, rich.GetBuyNum());
		Assert.Equal(1, half.GetBuyNum());
	}

	[Fact]
	public void NoteShelfTakeCountComesFromTheCharacter()
	{
		// The guest on the same shelf takes 1 while the note takes 3, which shows the count
		// follows the take setting of the character.
		AppData apdat = Play.Start(FLOOR + "store 2 0\nshelf 12 12 16 8 2 3 20\nnote 1 300 1000 take=900\nguest 1 400 1000\n");
		Play.Run(apdat, 1);
		Human note = Play.Find(apdat, 300);
		Human guest = Play.Find(apdat, 400);
		Assert.True(Play.Until(apdat, () => note.GetBuyNum() > 0 && guest.GetBuyNum() > 0, 800));
		Assert.Equal(3, note.GetBuyNum());
		Assert.Equal(1, guest.GetBuyNum());
	}
}
