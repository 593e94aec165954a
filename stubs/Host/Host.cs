// Stands in for the game engine: it calls the game screen's update once a frame and prints, one
// line each with the frame, every change a player would see. It draws and plays nothing itself.
using System;
using System.Collections.Generic;
using bririlin.unity.util;
using game;
using main;

static class Host
{
	static readonly string[] TYPE = {"guest", "clerk", "note"};

	static string Cook(Shelf sh)
	{
		string s = "";
		for (int i = 0; i < sh.cookList_.Size(); i++)
		{
			int[] c = (int[]) sh.cookList_.ElementAt(i);
			s += "[id " + c[2] + " state " + c[0] + " goods " + c[3] + " x" + c[8] + "]";
		}
		return s;
	}

	static string Line(FastVector groups)
	{
		string s = "";
		for (int i = 0; i < groups.Size(); i++)
		{
			s += (i > 0 ? "," : "") + ((Group) groups.ElementAt(i)).leader_.uid_;
		}
		return "[" + s + "]";
	}

	/// <summary>What a player sees of everything on the map, by name.</summary>
	static Dictionary<string, string> Look(AppData apdat)
	{
		Map map = apdat.GetNowMap();
		UserData udat = apdat.udat_;
		Dictionary<string, string> v = new Dictionary<string, string>();
		v["store money"] = udat.money_.ToString();
		v["store research"] = "state " + udat.researchP_[0] + " points " + udat.researchPoint_[0];
		v["store items got"] = udat.getItemList_.Size().ToString();
		v["store material"] = string.Join(",", map.goodsMaterial_);
		for (int i = 0; i < map.humans_.Size(); i++)
		{
			Human h = (Human) map.humans_.ElementAt(i);
			string k = TYPE[h.charaType_] + " " + h.uid_ + " ";
			v[k + "cell"] = h.address2_[0] + "," + h.address2_[1];
			v[k + "shopping"] = h.shoppingState_ + " go " + h.goState_;
			if (h.charaType_ == Human.CHARATYPE_CLERK)
			{
				v[k + "work"] = (h.taskState_ == Human.TASKSTATE_PARTTIMEWORK ? h.workId_.ToString() : "none") + " phase " + h.workPhase_;
				v[k + "clerk task"] = string.Join(",", h.clerkWork_);
				v[k + "physical"] = h.GetGuestData().physical_ + " teamwork " + h.GetGuestData().teamWork_[1];
			}
			v[k + "pose"] = h.seb_.ToString();
			v[k + "height"] = ((int) h.pos_.y_).ToString();
			v[k + "smiling"] = (h.smileCnt_ > 0).ToString();
			v[k + "direction"] = h.direct_.ToString();
			v[k + "holds"] = h.haveObj_ + " icon " + h.haveIconValue_[0] + "/" + h.haveIconValue_[1];
			v[k + "bubble"] = h.GetFukidashi().ToString();
			v[k + "money"] = h.haveMoney_[0].ToString();
			v[k + "buy list"] = h.GetBuyNum() + " items " + h.GetBuyListPrice(false) + " yen";
			v[k + "flags"] = h.flag_.ToString();
			v[k + "interest"] = h.buyInterestMeter_[2] + " step " + h.buyInterestMeter_[5];
		}
		for (int i = 0; i < map.shelfList_.Size(); i++)
		{
			Shelf sh = (Shelf) map.shelfList_.ElementAt(i);
			string k = "shelf " + sh.uid_ + " ";
			v[k + "stock"] = sh.goods_[1].ToString();
			v[k + "state"] = sh.state_.ToString();
			v[k + "item"] = string.Join(",", sh.itemParam_);
			v[k + "cook list"] = Cook(sh);
			v[k + "points"] = sh.backyardP_[2].ToString();
			v[k + "chair"] = sh.chairCnt_ > 0 ? "moving, side " + sh.chairSide_ : "still";
			v[k + "line"] = Line(sh.userGroupList_);
			v[k + "bicycles"] = sh.bicycleNum_.ToString();
			v[k + "uses"] = sh.useCount_.ToString();
		}
		for (int i = 0; i < map.autoDoorList_.Size(); i++)
		{
			int[] d = (int[]) ((object[]) map.autoDoorList_.ElementAt(i))[0];
			v["door " + d[2] + "," + d[3] + " state"] = d[8].ToString();
		}
		for (int i = 0; i < map.itemList_.Size(); i++)
		{
			Item item = (Item) map.itemList_.ElementAt(i);
			v["item " + item.uid_ + " state"] = item.state_ + " at " + item.address2_[0] + "," + item.address2_[1];
		}
		return v;
	}

	static int Main(string[] args)
	{
		if (args.Length < 2)
		{
			Console.Error.WriteLine("usage: Host SCENARIO FRAMES");
			return 2;
		}
		AppData apdat = AppData.Start(System.IO.Path.Combine(AppContext.BaseDirectory, "data.txt"), args[0]);
		int frames = int.Parse(args[1]);
		Dictionary<string, string> before = Look(apdat);
		foreach (KeyValuePair<string, string> e in before)
		{
			Console.WriteLine("f0 " + e.Key + " " + e.Value);
		}
		for (int f = 1; f <= frames; f++)
		{
			apdat.frmGame_.Update();
			Dictionary<string, string> now = Look(apdat);
			foreach (KeyValuePair<string, string> e in now)
			{
				string old;
				if (!before.TryGetValue(e.Key, out old))
				{
					Console.WriteLine("f" + f + " " + e.Key + " " + e.Value);
				}
				else if (old != e.Value)
				{
					Console.WriteLine("f" + f + " " + e.Key + " " + old + " -> " + e.Value);
				}
			}
			foreach (string k in before.Keys)
			{
				if (!now.ContainsKey(k) && (k.EndsWith(" cell") || k.StartsWith("item ")))
				{
					Console.WriteLine("f" + f + " " + k.Substring(0, k.LastIndexOf(' ')) + " leaves the map");
				}
			}
			for (int i = 0; i < apdat.showList_.Size(); i++)
			{
				Console.WriteLine("f" + f + " " + apdat.showList_.ElementAt(i));
			}
			apdat.showList_.RemoveAllElements();
			before = now;
		}
		Console.WriteLine("store money " + apdat.udat_.money_);
		return 0;
	}
}
