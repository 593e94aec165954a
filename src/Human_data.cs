/*
 * Holds the numeric constants and per-character state of the serializable Human class, which
 * covers guests, clerks and notes. The SCR_ ids and the use params go in the first slot of each
 * queued command. The FLG_ masks are bits of flag_, and the SEB_ poses index HUMAN_ANIME. The
 * fields carry a character's position, its shopping, go and work state, the shelf it is using,
 * what it bought and holds, its bubbles, and its clerk counters. Most fields are public and are
 * read directly by the map, the shelves and the test host.
 */
using bririlin.unity.util;
using main;
using data;

namespace game
{
	/// <summary>
	/// A character of the store: a guest, a clerk or a note. This part holds its ids and state.
	/// </summary>
	public partial class Human : bririlin.serializable.SerializableObject
	{
		/// <summary>
		/// charaType_ takes one of these three values, and the host uses it directly as an index
		/// into its list of type names.
		/// </summary>
		public const int CHARATYPE_GUEST = 0;
		public const int CHARATYPE_CLERK = 1;
		public const int CHARATYPE_NOTE = 2;

		/// <summary>
		/// Clerks with a work order are in PARTTIMEWORK. The tests expect TASKSTATE_NORMAL again
		/// once the work is done, and the host shows workId_ only in PARTTIMEWORK.
		/// </summary>
		public const int TASKSTATE_NORMAL = 0;
		public const int TASKSTATE_PARTTIMEWORK = 1;

		// Command ids. 10..23 are the shelf use commands and 64 is the line wait.
		public const int SCR_WAIT = 1;
		/// <summary>
		/// Ids must stay unique because Script() chooses a branch only from slot 0. They must also
		/// stay outside the 10..23 range that the use params share.
		/// </summary>
		public const int SCR_CHANGE_SEB = 2;
		public const int SCR_CHANGE_DIRECT = 3;
		public const int SCR_FLG_ON = 4;
		public const int SCR_FLG_OFF = 5;
		public const int SCR_GO_GOALPOS = 6;
		public const int SCR_GO_SHELF = 7;
		public const int SCR_REPEAT_SEB = 8;
		public const int SCR_USESHELF = 9;
		public const int SCR_GO_POS = 24;
		public const int SCR_COUNT_ENTRANCE = 25;
		public const int SCR_DELETE_USERLIST_SHELF = 26;
		public const int SCR_STOCK_PRODUCT = 27;
		public const int SCR_SUB_PRODUCT = 28;
		public const int SCR_INCOME_USER = 29;
		public const int SCR_INCOME_HEART = 30;
		public const int SCR_SET_HAVE_OBJ = 31;
		public const int SCR_SET_HAVE_ICON_VALUE = 32;
		public const int SCR_BARKER = 33;
		public const int SCR_SMILE = 34;
		public const int SCR_BARKER_NOTICE = 35;
		public const int SCR_RECOMMEND_GOOD = 36;
		public const int SCR_RECOMMEND_RANDOM = 37;
		public const int SCR_CLERK_TALK = 38;
		public const int SCR_CHANGE_WORK_PHASE = 39;
		public const int SCR_SET_SHELF_STATE = 40;
		public const int SCR_SET_TASK_STATE_NORMAL = 41;
		public const int SCR_CONFIRM_DELIV = 42;
		public const int SCR_STACK_WAITCOOK = 43;
		public const int SCR_SHELFITEMEFFECTSTOP = 44;
		public const int SCR_GATHERGROUP = 45;
		public const int SCR_SMILE_CNT = 46;
		public const int SCR_REGIST_FUKIDASHICHARA = 47;
		public const int SCR_SET_AUTODOORSEB = 48;
		public const int SCR_MOVEAIR = 49;
		public const int SCR_SHELF_BICYCLENUM = 50;
		public const int SCR_ITEM_CHANGE_STATE = 51;
		public const int SCR_COUNT_USESHELF = 52;
		public const int SCR_COUNT_WORKPOLICY = 53;
		public const int SCR_DECRESE_PHYSICAL = 54;
		public const int SCR_SUB_HAVEMONEY = 55;
		public const int SCR_PLAYSE = 56;
		public const int SCR_REST_CLERKROOM = 57;
		public const int SCR_STOCK_EXP_EVA = 58;
		public const int SCR_START_EXP = 59;
		public const int SCR_CLERK_CONVERSATION = 60;
		public const int SCR_REGIST_BUYINTERESTMETER = 61;
		public const int SCR_MOVE_NEAR_SHELFADDRESS = 62;
		public const int SCR_CHANGE_SHOPPINGSTATE_GUEST = 63;
		public const int SCR_USESHELF_ORDER = 64;
		public const int SCR_USESHELF_ORDER_MINICLASSROOM_PRI = 65;
		public const int SCR_USESHELF_ORDER_MINICLASSROOM = 66;
		public const int SCR_USESHELF_MOVE_USEPOS_SET = 67;
		public const int SCR_USESHELF_MOVE_USEPOS_SET_SUB = 68;
		public const int SCR_USESHELF_MOVE_USEPOS = 69;
		public const int SCR_USESHELF_USE_SET_CLERK = 70;
		public const int SCR_USESHELF_USE = 71;
		public const int SCR_ACT_SHOP_GO_ENTRANCE = 72;
		public const int SCR_ACT_SHOP_IN = 73;
		public const int SCR_ACT_SHOP_IN_NOTE = 74;
		public const int SCR_ACT_SHELF_USE = 75;
		public const int SCR_ACT_SHELF_FINISH = 76;
		public const int SCR_ACT_REGI_FINISH = 77;
		public const int SCR_ACT_SHOP_RETURN = 78;
		public const int SCR_FOLLOW_LEADER = 79;
		public const int SCR_USESHELF_USE_SET = 80;
		public const int SCR_SET_SHELF_ITEM = 81;
		public const int SCR_MOVE_TABLE_CHAIR = 82;
		public const int SCR_SET_SHELF_DOORCNT = 83;
		public const int SCR_SET_SHELF_ADDPOINT_KITCHEN = 84;
		/// <summary>Has no branch in Script(): it holds the head until the script is cleared.</summary>
		public const int SCR_EMPTY_ROOP = 85;

		// Use params: the use command a shelf or a clerk's work queues.
		public const int USEPARAM_CLERKKITCHEN_STOCKT = 10;
		/// <summary>
		/// AddCommandUseShelfClerk queues these values on their own as command ids, so each must
		/// stay inside 10..23 and unequal to every SCR_ id. Here 10..19 are taken, with 18 unused.
		/// </summary>
		public const int USEPARAM_CLERKKITCHEN_COOK = 11;
		public const int USEPARAM_CLERKKITCHEN_KITCHENRELEASECOOK = 12;
		public const int USEPARAM_CLERKKITCHEN_KITCHENPUTIN = 13;
		public const int USEPARAM_CLERKKITCHEN_KITCHENGETUP = 14;
		public const int USEPARAM_CLERKKITCHEN_BREAK = 15;
		public const int USEPARAM_CLERKKITCHEN_JUICE = 16;
		public const int USEPARAM_CLERKKITCHEN_NOTE = 17;
		public const int USEPARAM_SCREENROOM_RANDOMTAKE = 19;

		// Go-states.
		public const int STATE_REGI_FROMSHOP_OUT = 2;
		public const int STATE_REGI_Q2ENTRANCE = 4;
		public const int STATE_REGI_GOQUEUEING2 = 5;
		public const int STATE_REGI_INIT2END = 6;
		public const int STATE_REGI_FROMSHOP_OUT2BYCLE = 8;

		public const int SHOPPINGSTATE_RETURN = 2;

		public const int REGITYPE_SELFPAY = 0;
		public const int REGITYPE_HITORIACT = 1;
		public const int REGITYPE_COLLECTION = 2;

		// Flags: each one bit. The literal masks 1, 2, 4, 8, 16 and 524288 are used as they are.
		public const int FLG_WAIT_JUST = 32;
		public const int FLG_SCRIPT_REPEAT = 64;
		public const int FLG_DELETE_REGIST = 128;
		public const int FLG_USE_BICYCLE = 256;
		public const int FLG_USE_REGI = 512;
		public const int FLG_FINISH_REGI = 1024;
		public const int FLG_WAIT_TALK_CLERK = 2048;
		public const int FLG_WAIT_TALK_GUEST = 4096;
		public const int FLG_USE_WAITINGRSHELF = 8192;
		public const int FLG_ACT_TALK = 16384;
		public const int FLG_REST_CLERKROOM = 32768;
		public const int FLG_WORK_SHUTTER = 65536;
		public const int FLG_SCREENROOM = 131072;

		/// <summary>
		/// The directions are numbered clockwise, starting from up.
		/// </summary>
		public const int DIRECT_UP = 0;
		public const int DIRECT_RIGHT = 1;
		public const int DIRECT_DOWN = 2;
		public const int DIRECT_LEFT = 3;

		// Poses. HUMAN_ANIME[seb] holds the cumulative frame ends of a pose; the last is its length.
		public const int SEB_NORMAL = 0;
		public const int SEB_STAND_WITHOBJ = 6;
		public const int SEB_BYCLE = 7;
		public const int SEB_HOLDANDACTION = 10;
		/// <summary>
		/// There are 18 poses, so seb_ runs from 0 to 17. For example, seb 1 {8, 16} has two frames
		/// of 8 ticks each and lasts 16 in all, while seb 0 {30} is one 30-tick frame.
		/// </summary>
		public static readonly int[][] HUMAN_ANIME = {
			new int[]{30}, new int[]{8, 16}, new int[]{8, 16}, new int[]{6, 12}, new int[]{30},
			new int[]{10, 20}, new int[]{30}, new int[]{8, 16}, new int[]{10, 20}, new int[]{6, 12},
			new int[]{6, 12}, new int[]{30}, new int[]{30}, new int[]{30}, new int[]{30},
			new int[]{30}, new int[]{8, 16}, new int[]{11, 22}};

		public const int HAVEOBJ_SHOPBAG00 = 403;
		public const int HAVEOBJ_C_CO_FRYPAN = 421;
		public const int HAVEOBJ_C_CO_POT = 422;
		public const int HAVEOBJ_C_CO_KNIFE = 423;
		/// <summary>
		/// These three ids sit just below HAVEOBJ_SHOPBAG00.
		/// </summary>
		public static readonly int[] HAVEOBJ_BUY_ACTING = {400, 401, 402};
		/// <summary>
		/// A haveIconValue_[0] of this value means that no icon is held, and it is the field's
		/// starting value.
		/// </summary>
		public const int SERVEICONKIND_NONE = -1;

		// Bubbles. The numbered ones are used as literals.
		public const int CHARA_FUKIDASHI_Q = 50;
		public const int CHARA_FUKIDASHI_BURA = 51;
		public const int CHARA_FUKIDASHI_PUNPUN = 52;
		public const int CHARA_FUKIDASHI_PUN = 53;
		public const int CHARA_FUKIDASHI_SIKAKUI = 54;
		public const int CHARA_FUKIDASHI_MON = 55;
		public const int CHARA_FUKIDASHI_FURO = 56;
		public const int CHARA_FUKIDASHI_KOHAKU = 57;
		public const int CHARA_FUKIDASHI_TE = 58;
		public const int CHARA_FUKIDASHI_ICON_EXCLAMATION = 59;
		/// <summary>Frames a bubble shows.</summary>
		public const int CHARA_FUKIDASHI_TIME = 60;

		public const int WORKID_TALK_CLERK = 6;
		public const int WORKID_USE_KITCHEN_SHELF = 9;
		public const int WORKID_CLEAN = 13;
		public const int PH_USESHELF_REMOVE = 10;

		public const int USEATTITUDE_WALKALONG = 1;
		public const int USEATTITUDE_SITORSTAND = 2;
		public const int MAPCHIP_SPINFO_TABLE = 22;
		public const int MAPCHIP_SPINFO_COOKDISPLAY_TOP = 24;
		public const int SHELFKIND_COOK = 3;
		/// <summary>
		/// This is the uid stored when there is no shelf, and it is useShelf_[3]'s starting value.
		/// </summary>
		public const int SHELFUID_NULL = -1;
		public const int MONEY_ID_YEN = 0;
		public const int PARAM_PROMOTION = 0;
		public const int MIN_TEMPTAKENUM = 1;
		public const int BUYINTEREST_METER_MAX_ = 10;
		public const int GETNUM_FOR_EVAL1 = 1;
		public const int GETNUM_FOR_EVAL2 = 10;
		public const int GETTIME_FOR_EVAL1 = 10;
		public const int GETTIME_FOR_EVAL2 = 4;
		public const int USE_START_TIME = 10;
		public static readonly int[] USEANIME_GET = {6, 12};
		public const int COOK_NOWMATERIALING = 0;
		public const int COOK_NOWCOOKING = 2;
		public const int MODE_STATECOUNTUP = 1;
		public const int CLERK_POLICY_KNOWLEDGE = 1;
		public const int CLERK_TASK_CONVERSATION = 1;
		public const int RESEARCHID_USER_INCOME = 0;

		public static readonly int[] REGI_ACT_TIME_CLERK = {20, 20, 20, 10};
		public static readonly int[] REGI_ACT_TIME_GUEST = {10, 20};
		public static readonly int[] COOKING_ACT_TIME_CLERK = {10, 20, 20, 10};
		public static readonly int[] CLERK_TALK_CLERK_TIME = {0, 60, 70, 130, 150};
		public static readonly int[] GUEST_TALK_TIME2 = {0, 60, 70, 130, 150};
		public static readonly int[] GUEST_TALK_WAIT = {300};
		public static readonly int[] BARKER_NOTICE_ANIME = {10, 22, 30};

		/// <summary>
		/// This is the character's identity. The tests' Play.Find and the host's output both key on
		/// it.
		/// </summary>
		public int uid_;
		public int charaType_;
		public AppData apdat_;
		public UserData udat_;
		public Map map_;
		public Group group_;
		public GuestData guestData_ = new GuestData();

		/// <summary>
		/// Each element is one command's int[]. Only AddCommand adds to the queue, and the head is
		/// the command running now.
		/// </summary>
		public FastVector script_ = new FastVector();
		/// <summary>-1 appends a queued command; 0 and up inserts it there.</summary>
		public int insertScriptIndex_ = -1;
		/// <summary>
		/// Bits are tested with BitUtil.Check, as the clerk rest test does with FLG_REST_CLERKROOM.
		/// </summary>
		public int flag_;

		public int seb_;
		public int sebCnt_;
		public int animeIndex_;
		public int direct_ = DIRECT_UP;
		public int smileCnt_;
		/// <summary>
		/// The host prints the y component, truncated to an int, as the character's height. The
		/// line test compares z to three places.
		/// </summary>
		public Vec3 pos_ = new Vec3();
		public Vec3 goalPos_ = new Vec3();
		public Vec3 old_pos = new Vec3();
		public Vec3 camera_pos = new Vec3();
		public Vec3 temp_goalPos = new Vec3();
		public Vec3 temp_goal1 = new Vec3();
		public Vec3 temp_goal2 = new Vec3();
		public int[] temp_goal1_address = new int[2];
		public int[] temp_goal2_address = new int[2];
		public int[] temp_address2 = new int[2];
		/// <summary>
		/// This is the character's map cell as {x, z}. A clerk's work ends with it back on the cell
		/// it started from.
		/// </summary>
		public int[] address2_ = new int[2];
		public int[] screen_pos_ = new int[2];
		/// <summary>Set when the character has left the map.</summary>
		public bool isDelete_;

		public int state_;
		public int shoppingState_;
		public int shoppingStateCnt_;
		/// <summary>
		/// A value of -1 means the character is not heading for any go-state.
		/// </summary>
		public int goState_ = -1;
		public int taskState_;
		/// <summary>
		/// A value of -1 means the character has had no work yet.
		/// </summary>
		public int workId_ = -1;
		public int workPhase_;
		public int workPhaseCnt_;
		/// <summary>
		/// This is the shelf used by AddCommandUseShelfClerkKitchenGet, and the null check in
		/// AddCommandUseShelfClerk also covers it.
		/// </summary>
		public Shelf work_shelf_;
		public Human work_human_;
		public Item work_item_;
		public int[] work_ary_;
		public int[] work_address2_ = new int[2];

		/// <summary>[0],[1] the cell chosen to use, [3] the shelf's uid.</summary>
		public int[] useShelf_ = {-1, -1, 0, SHELFUID_NULL};
		public bool isUseOtherSide_;
		/// <summary>Uids of the shelves this guest has used.</summary>
		public FastVector usedShelfList_ = new FastVector();

		/// <summary>One entry a goods bought: {shelf uid, goods id, count 1, price}.</summary>
		public FastVector buyList_ = new FastVector();
		/// <summary>
		/// The host shows slot 2 as the interest and slot 5 as its step.
		/// </summary>
		public int[] buyInterestMeter_ = new int[6];
		/// <summary>
		/// There is one slot, indexed by MONEY_ID_YEN.
		/// </summary>
		public int[] haveMoney_ = new int[1];
		/// <summary>
		/// A value of -1 means nothing is held. Otherwise the field holds a HAVEOBJ_ id.
		/// </summary>
		public int haveObj_ = -1;
		/// <summary>
		/// The layout is {kind, value}, matching the arguments of AddCommandSetHaveIconValue.
		/// </summary>
		public int[] haveIconValue_ = {SERVEICONKIND_NONE, 0};
		public FastVector haveIconList_ = new FastVector();
		/// <summary>Each entry: {bubble id, frames before it shows, frames it shows}.</summary>
		public FastVector fukidashiList_ = new FastVector();
		public int[] inviteHeart_ = new int[0];
		/// <summary>
		/// The host prints all five slots as the clerk's task.
		/// </summary>
		public int[] clerkWork_ = new int[5];
		/// <summary>
		/// Slot 1 is zeroed each time a rest in the clerk room is queued.
		/// </summary>
		public int[] clerkRecover_ = {0, 0, 0, 0, 0, 4};
		public Human clerk_barkerTarget_;
		public FastVector barker_targetList = new FastVector();
		public int exp_;
		public int satisfyPt_;
	}
}
