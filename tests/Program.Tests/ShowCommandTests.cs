/*
 * Drives single script commands through Human.Script on a small store with two clerks and a shelf
 * with uid 9. It checks what each command does to facing, speech bubbles, height, the show list
 * and stored state. Store() runs one frame first, so characters are placed before any command is
 * queued, and RunScript then steps one character without advancing the rest of the game.
 */
using game;
using main;
using Xunit;

public class ShowCommandTests
{
	static AppData Store()
	{
		AppData apdat = Play.Start("map 12 8\nstore 2 0\nentrance 12 2\nshelf 9 9 16 2 3\nclerk 1 10 8 10 500 500 900 500 500\nclerk 2 12 10 10 500 500 500 500 500\n");
		Play.Run(apdat, 1);
		return apdat;
	}

	static void RunScript(Human h, int calls)
	{
		for (int i = 0; i < calls; i++)
		{
			h.Script();
		}
	}

	[Fact]
	public void BarkerFacesTargetByScreenQuadrantAndSendsHeartsOnce()
	{
		AppData apdat = Store();
		Human clerk = Play.Find(apdat, 1);
		clerk.clerk_barkerTarget_ = Play.Find(apdat, 2);
		clerk.AddCommand(new int[]{Human.SCR_BARKER, 0, 5});
		RunScript(clerk, 2);
		Assert.Equal(Human.DIRECT_UP, clerk.direct_);
		Assert.Equal(Human.CHARA_FUKIDASHI_Q, clerk.GetFukidashi());
		// After two calls the show list holds exactly as many entries as the charge number, which
		// is 3.
		Assert.Equal(clerk.GetBakerChargeNum(), apdat.showList_.Size());
		Assert.Equal(3, clerk.GetBakerChargeNum());
		RunScript(clerk, 2);
		Assert.Equal(1, clerk.script_.Size());
		RunScript(clerk, 1);
		Assert.Equal(0, clerk.script_.Size());
		// The barker command stays queued for five calls, yet the show list stays at 3, so the
		// entries are added only once.
		Assert.Equal(3, apdat.showList_.Size());
		clerk.clerk_barkerTarget_.pos_.x_ = 0;
		Play.Run(apdat, 1);
		clerk.AddCommand(new int[]{Human.SCR_RECOMMEND_RANDOM, 0, 2});
		RunScript(clerk, 2);
		Assert.Equal(Human.DIRECT_LEFT, clerk.direct_);
		// The new bubble is second in the bubble list, behind the one still showing.
		Assert.Equal(Human.CHARA_FUKIDASHI_PUN, ((int[]) clerk.fukidashiList_.ElementAt(1))[0]);
	}

	[Fact]
	public void NoticeAndMoveAirHopAndLandAtZero()
	{
		AppData apdat = Store();
		Human h = Play.Find(apdat, 2);
		h.AddCommand(new int[]{Human.SCR_BARKER_NOTICE, 0});
		RunScript(h, 2);
		Assert.Equal(Human.CHARA_FUKIDASHI_ICON_EXCLAMATION, h.GetFukidashi());
		// Partway through the notice animation the character is in the air; 30 more calls bring it
		// back to y 0 with the queue empty.
		RunScript(h, Human.BARKER_NOTICE_ANIME[0] + 4);
		Assert.True(h.pos_.y_ > 0);
		RunScript(h, 30);
		Assert.Equal(0.0f, h.pos_.y_);
		Assert.Equal(0, h.script_.Size());
		// A height of 20 is reached on the first call along with pose 9; ten calls in all bring it
		// back to 0.
		h.AddCommand(new int[]{Human.SCR_MOVEAIR, 0, 20, 10, 10});
		RunScript(h, 1);
		Assert.Equal(9, h.seb_);
		Assert.Equal(20.0f, h.pos_.y_);
		RunScript(h, 9);
		Assert.Equal(0.0f, h.pos_.y_);
		Assert.Equal(0, h.script_.Size());
	}

	[Fact]
	public void StateCommandsSetWhatTheyName()
	{
		AppData apdat = Store();
		Human h = Play.Find(apdat, 1);
		Shelf shed = apdat.GetNowMap().GetShlefFormUid(9);
		h.AddCommand(new int[]{Human.SCR_CLERK_CONVERSATION, 7, 8, 9});
		h.AddCommand(new int[]{Human.SCR_SMILE_CNT, 40});
		h.AddCommand(new int[]{Human.SCR_CHANGE_WORK_PHASE, 29});
		h.AddCommand(new int[]{Human.SCR_SET_SHELF_STATE, 9, 2});
		h.AddCommand(new int[]{Human.SCR_SHELF_BICYCLENUM, 9, 10});
		h.AddCommand(new int[]{Human.SCR_SHELF_BICYCLENUM, 9, -2});
		h.AddCommand(new int[]{Human.SCR_INCOME_HEART, 12, 0, 0, 0});
		h.AddCommand(new int[]{Human.SCR_CONFIRM_DELIV, 0});
		// A single Script call applies all eight commands; only the delivery check is still
		// waiting afterwards.
		RunScript(h, 1);
		Assert.Equal(new int[]{Human.CLERK_TASK_CONVERSATION, 0, 7, 8, 9}, h.clerkWork_);
		Assert.Equal(40, h.smileCnt_);
		Assert.Equal(29, h.workPhase_);
		Assert.Equal(2, shed.state_);
		// The shed's count ends at 4 after the changes of +10 and -2.
		Assert.Equal(4, shed.bicycleNum_);
		Assert.Equal(12, apdat.udat_.researchPoint_[Human.RESEARCHID_USER_INCOME]);
		Assert.Equal(Human.CHARA_FUKIDASHI_SIKAKUI, h.GetFukidashi());
		// The delivery check ends once the bubble time has run out, which leaves the queue empty.
		RunScript(h, Human.CHARA_FUKIDASHI_TIME - 1);
		Assert.Equal(0, h.script_.Size());
	}

	[Fact]
	public void TimedLinesOfOneFrameRunInFileOrderAndLinesForAbsentCharactersAreLeftOut()
	{
		// The command for character 99 names no one on the map; the test needs it to be skipped
		// while the others still run.
		string lines = "map 12 8\nstore 2 0\nentrance 12 2\nclerk 1 10 8 10 500 500 500 500 500\ncommand 2 99 39 5\n";
		// phases 1 to 20 at frame 2, between lines of frame 3
		for (int i = 1; i <= 20; i++)
		{
			lines += "command 3 1 46 1\ncommand 2 1 39 " + i + "\n";
		}
		AppData apdat = Play.Start(lines);
		// After two frames only the frame-2 lines have run, and they run in the order they were
		// written, so the last phase, 20, is the one kept.
		Play.Run(apdat, 2);
		Assert.Equal(20, Play.Find(apdat, 1).workPhase_);
	}
}
