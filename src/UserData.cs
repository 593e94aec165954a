using bririlin.unity.util;
using data;
using game;

namespace main
{
	/// <summary>
	/// The player's data: the store's money, research, items got, and the store itself, read from
	/// the scenario at start. Also the conversions between world units and cells.
	/// </summary>
	public class UserData
	{
		public AppData apdat_;
		public int money_;
		/// <summary>[0] research state.</summary>
		public int[] researchP_ = new int[1];
		public int[] researchPoint_ = new int[1];
		public bool isTownField_;
		public FastVector getItemList_ = new FastVector();

		public UserData(AppData apdat)
		{
			apdat_ = apdat;
		}

		/// <summary>Mapchip address of a world position: 100 units a mapchip.</summary>
		public static void ConvertGlobalToAddress(Vec3 pos, int[] address)
		{
			address[0] = (int) System.Math.Floor(pos.x_ / 100);
			address[1] = (int) System.Math.Floor(pos.z_ / 100);
		}

		/// <summary>Address2 cell of a world position: 50 units a cell.</summary>
		public static void ConvertGlobalToAddress2(Vec3 pos, int[] address2)
		{
			address2[0] = (int) System.Math.Floor(pos.x_ / 50);
			address2[1] = (int) System.Math.Floor(pos.z_ / 50);
		}

		/// <summary>The centre of an address2 cell: cell (3,4) is (175,225).</summary>
		public static void ConvertAddress2ToGlobal_center(int[] address2, Vec3 pos)
		{
			pos.x_ = address2[0] * 50 + 25;
			pos.z_ = address2[1] * 50 + 25;
		}

		public void AddResearchPoint(int id, int point)
		{
			researchPoint_[id] += point;
		}

		public void Change_researchState(int state)
		{
			researchP_[0] = state;
		}

		/// <summary>Records a sound effect played near pos.</summary>
		public void PlaySeMain(int se, Vec3 pos)
		{
			apdat_.showList_.AddElement("se " + se);
		}

		/// <summary>Item picked up by a clerk: it goes into the player's items, unless it is already there.</summary>
		public void Regist_mainGetItem(Human h, Item item, Map map)
		{
			for (int i = 0; i < getItemList_.Size(); i++)
			{
				if (getItemList_.ElementAt(i) == item)
				{
					return;
				}
			}
			getItemList_.AddElement(item);
		}

		/// <summary>
		/// Reads the player's store from the scenario's lines (see the README). Lines with a frame
		/// (guest, note, work, command, close) wait in the game screen's order list until that frame.
		/// </summary>
		public void Load(string[] lines)
		{
			Map map = new Map();
			map.apdat_ = apdat_;
			map.store_.apdat_ = apdat_;
			map.goodsMaterial_ = new int[apdat_.goodsData_.Length];
			apdat_.nowMap_ = map;
			System.Collections.Generic.List<string[]> orders = new System.Collections.Generic.List<string[]>();
			foreach (string raw in lines)
			{
				string[] w = raw.Split('#')[0].Split((char[]) null, System.StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0)
				{
					continue;
				}
				int[] v = new int[w.Length];
				for (int i = 1; i < w.Length && !w[i].Contains("="); i++)
				{
					v[i] = int.Parse(w[i]);
				}
				switch (w[0])
				{
				case "seed":
					AppData.SetSeed(v[1]);
					break;
				case "map":
					map.mapchip_ = new int[v[2]][];
					for (int z = 0; z < v[2]; z++)
					{
						map.mapchip_[z] = new int[v[1]];
					}
					break;
				case "store":
					map.store_.storeP_[0] = v[1];
					map.store_.storeP_[1] = v[2];
					break;
				case "money":
					money_ = v[1];
					break;
				case "research":
					researchP_[0] = v[1];
					break;
				case "entrance":
					map.entrance_ = new int[]{v[1], v[2]};
					break;
				case "material":
					map.goodsMaterial_[v[1]] = v[2];
					break;
				case "shelf":
					Shelf sh = new Shelf();
					sh.apdat_ = apdat_;
					sh.map_ = map;
					sh.uid_ = v[1];
					sh.shelfData_ = apdat_.shelfData_[v[2]];
					sh.address2_ = new int[]{v[3], v[4]};
					sh.direct_ = v[5];
					if (w.Length > 7)
					{
						sh.goods_ = new int[]{v[6], v[7]};
					}
					sh.param_[Human.PARAM_PROMOTION] = Key(w, "promotion", 0);
					sh.olderLenShortRate = Key(w, "linerate", 100);
					map.shelfList_.AddElement(sh);
					int spInfo = sh.shelfData_.GetMapchipData().spShelfInfo_;
					map.isExistBicycleShed_ |= spInfo == Human.MAPCHIP_SPINFO_BICYCLESHED;
					map.isExistKichenStock_ |= spInfo == Human.MAPCHIP_SPINFO_COOKDISPLAY_TOP;
					map.isExistKitchenShelf_ |= sh.shelfData_.kitchenType_ >= 0;
					break;
				case "clerk":
					Human clerk = NewHuman(map, Human.CHARATYPE_CLERK, v[1], v[2], v[3]);
					clerk.homePos_.Set(clerk.pos_);
					clerk.guestData_.lv_ = v[4];
					clerk.guestData_.param_ = v[5..10];
					clerk.guestData_.workPolicy_ = v[5..8];
					clerk.guestData_.physical_ = Key(w, "physical", GuestData.PHYSICAL_MAX);
					clerk.guestData_.teamWork_[1] = Key(w, "teamwork", 0);
					clerk.guestData_.invite_ = Key(w, "invite", 0) == 1;
					new Group(new Human[]{clerk});
					break;
				case "item":
					Item item = new Item();
					item.map_ = map;
					item.uid_ = v[1];
					item.type_ = v[2];
					UserData.ConvertAddress2ToGlobal_center(new int[]{v[3], v[4]}, item.pos_);
					item.address2_ = new int[]{v[3], v[4]};
					map.itemList_.AddElement(item);
					map.itemUidMax_ = System.Math.Max(map.itemUidMax_, v[1]);
					break;
				case "door":
					map.autoDoorList_.AddElement(new object[]{new int[]{v[3], 0, v[1], v[2], 0, 0, 0, 0, 0, 0}});
					break;
				default:
					orders.Add(w);
					break;
				}
			}
			// A stable sort: lines of one frame keep the file's order.
			foreach (string[] w in System.Linq.Enumerable.OrderBy(orders, o => int.Parse(o[1])))
			{
				apdat_.frmGame_.orderList_.AddElement(w);
			}
		}

		/// <summary>The value of a key=value word of a scenario line, or def.</summary>
		static int Key(string[] w, string key, int def)
		{
			foreach (string s in w)
			{
				if (s.StartsWith(key + "="))
				{
					return int.Parse(s.Substring(key.Length + 1));
				}
			}
			return def;
		}

		Human NewHuman(Map map, int charaType, int uid, int x, int z)
		{
			Human h = new Human();
			h.apdat_ = apdat_;
			h.udat_ = this;
			h.map_ = map;
			h.charaType_ = charaType;
			h.uid_ = uid;
			UserData.ConvertAddress2ToGlobal_center(new int[]{x, z}, h.pos_);
			ConvertGlobalToAddress2(h.pos_, h.address2_);
			map.humans_.AddElement(h);
			return h;
		}

		/// <summary>
		/// One of the player's timed orders: a guest group or a note arrives at the edge below the
		/// entrance, a clerk is given a work, a command is queued on a character, or the store closes.
		/// </summary>
		public void Order(string[] w, Map map)
		{
			if (w[0] == "close")
			{
				apdat_.frmGame_.closeFrame_ = int.Parse(w[1]);
				return;
			}
			int uid = int.Parse(w[2]);
			if (w[0] == "command")
			{
				Human h = map.GetHumanFromUid(uid);
				int targetUid = Key(w, "target", -1);
				Human target = map.GetHumanFromUid(targetUid);
				if (h == null || (target == null && targetUid != -1))
				{
					return;
				}
				h.clerk_barkerTarget_ = target;
				h.AddCommand(System.Array.ConvertAll(System.Array.FindAll(w[3..], x => !x.Contains("=")), int.Parse));
				return;
			}
			if (w[0] == "work")
			{
				Human clerk = map.GetHumanFromUid(uid);
				int workId = int.Parse(w[3]);
				Shelf shelf = map.GetShlefFormUid(Key(w, "shelf", Human.SHELFUID_NULL));
				int humanUid = Key(w, "human", -1);
				Human human = map.GetHumanFromUid(humanUid);
				int itemUid = Key(w, "item", -1);
				Item workItem = null;
				for (int i = 0; i < map.itemList_.Size(); i++)
				{
					Item item = (Item) map.itemList_.ElementAt(i);
					if (item.uid_ == itemUid)
					{
						workItem = item;
					}
				}
				// The kitchen's first dish that is cooking or cooked, as a cooking clerk hands it on.
				int[] cook = null;
				for (int i = 0; shelf != null && cook == null && i < shelf.cookList_.Size(); i++)
				{
					int[] c = (int[]) shelf.cookList_.ElementAt(i);
					if (c[0] == Human.COOK_NOWCOOKING || c[0] == 1)
					{
						cook = c;
					}
				}
				// The player orders only what is on the map: a clerk, partner, item or dish to
				// carry that is not there leaves the line out.
				if (clerk == null || (human == null && humanUid != -1) || (workItem == null && itemUid != -1) || (cook == null && workId == 7))
				{
					return;
				}
				clerk.ChangeTaskState(Human.TASKSTATE_PARTTIMEWORK);
				clerk.SetWorkId(workId);
				clerk.ChangeWorkPhase(0);
				clerk.work_address2_[0] = int.Parse(w[4]);
				clerk.work_address2_[1] = int.Parse(w[5]);
				clerk.work_shelf_ = shelf;
				clerk.work_ary_ = cook;
				clerk.work_human_ = human;
				clerk.work_item_ = workItem;
				return;
			}
			int members = Key(w, "members", 1);
			Human[] sub = new Human[members];
			for (int i = 0; i < members; i++)
			{
				sub[i] = NewHuman(map, w[0] == "note" ? Human.CHARATYPE_NOTE : Human.CHARATYPE_GUEST, uid + i, map.entrance_[0], 0);
				sub[i].haveMoney_[Human.MONEY_ID_YEN] = int.Parse(w[3]);
				sub[i].guestData_.generation_ = Key(w, "gen", 0);
				sub[i].guestData_.gender_ = Key(w, "gender", 0);
				sub[i].guestData_.param_[0] = Key(w, "take", 0);
				sub[i].guestData_.invite_ = Key(w, "invite", 0) == 1;
				sub[i].ChangeDirect(Human.DIRECT_UP);
			}
			new Group(sub);
			if (Key(w, "bicycle", 0) == 1)
			{
				sub[0].flag_ = BitUtil.On(sub[0].flag_, Human.FLG_USE_BICYCLE);
				sub[0].ChangeSeb(Human.SEB_BYCLE);
			}
			sub[0].AddCommand(new int[]{Human.SCR_ACT_SHOP_GO_ENTRANCE});
		}
	}
}
