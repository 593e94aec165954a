/*
 * Shows how the store's form changes a guest's visit: an admission store charges a fee for each
 * group member at the start and nothing after. A store with no register lets guests take goods and
 * go home without a clerk. A guest who brings a bicycle parks it at the shed and rides off on it
 * when leaving.
 */
using game;
using main;
using Xunit;

public class StoreFormTests
{
	const string FLOOR = "map 12 8\nmoney 5000\nentrance 12 2\nshelf 1 0 4 8 2 0 10\nshelf 4 1 12 12 2\n";

	[Fact]
	public void AdmissionGuestPaysFeeTimesGroupBeforeShelves()
	{
		// Admission fee of 300 with a two-member group: 5000 + 2 * 300 = 5600.
		AppData apdat = Play.Start(FLOOR + "store 1 300\nclerk 1 20 14 10 500 500 500 500 500\nwork 30 1 0 12 12\nguest 10 100 1000 members=2\n");
		Play.Run(apdat, 250);
		Human h = Play.Find(apdat, 100);
		Assert.Equal(5600, apdat.udat_.money_);
		Assert.Equal(0, h.buyList_.Size());
		Assert.Equal(0, h.goState_);
		// After 500 more frames one good has left shelf 1 (10 to 9), but money is still 5600, so
		// taking goods costs nothing extra.
		Play.Run(apdat, 500);
		Assert.Equal(0, apdat.GetNowMap().humans_.Size() - 1);
		Assert.Equal(9, apdat.GetNowMap().GetShlefFormUid(1).goods_[1]);
		Assert.Equal(5600, apdat.udat_.money_);
	}

	[Fact]
	public void CollectionGuestNeedsNoClerkAndGoesHomeFromShelves()
	{
		AppData apdat = Play.Start(FLOOR + "store 2 0\nguest 10 100 1000\n");
		bool sawRegister = false;
		for (int f = 0; f < 600; f++)
		{
			apdat.frmGame_.Update();
			Human h = Play.Find(apdat, 100);
			sawRegister |= h != null && h.goState_ == Human.STATE_REGI_INIT2END;
		}
		// No clerk and no register visit, yet one good is taken and the guest leaves the map
		// within 600 frames.
		Assert.False(sawRegister);
		Assert.Equal(9, apdat.GetNowMap().GetShlefFormUid(1).goods_[1]);
		Assert.Equal(0, apdat.GetNowMap().humans_.Size());
	}

	[Fact]
	public void BicycleIsParkedAtShedAndFetchedOnTheWayOut()
	{
		AppData apdat = Play.Start("map 12 8\nstore 2 0\nentrance 12 2\nshelf 1 0 4 8 2 0 10\nshelf 9 9 16 2 3\nguest 1 100 1000 bicycle=1\n");
		Shelf shed = apdat.GetNowMap().GetShlefFormUid(9);
		Play.Run(apdat, 80);
		Human h = Play.Find(apdat, 100);
		// By frame 80 the bicycle is in the shed and the guest walks in the normal pose.
		Assert.Equal(1, shed.bicycleNum_);
		Assert.Equal(Human.SEB_NORMAL, h.seb_);
		int leftRiding = -1;
		// Records the pose on every frame until the guest is deleted, so the last recorded pose is
		// the one it leaves with.
		for (int f = 0; f < 600 && !h.isDelete_; f++)
		{
			apdat.frmGame_.Update();
			leftRiding = h.seb_;
		}
		Assert.True(h.isDelete_);
		Assert.Equal(Human.SEB_BYCLE, leftRiding);
		// The shed is empty again once the guest has ridden away.
		Assert.Equal(0, shed.bicycleNum_);
	}
}
