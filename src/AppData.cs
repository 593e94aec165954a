using System.IO;
using bririlin.unity.util;
using data;
using game;

namespace main
{
	/// <summary>
	/// The app's root: the data tables, the player's data, the game screen and the map now shown.
	/// Also the shared number helpers and the random source, seeded from the scenario so that a
	/// run repeats exactly.
	/// </summary>
	public class AppData
	{
		/// <summary>Frames of the treasure effect; the last value is its length.</summary>
		public static readonly int[] EFTIME_GETTRESURE = {10, 20, 40};
		public const int DEFAULT_SEED = 1;

		static System.Random random_ = new System.Random(DEFAULT_SEED);

		public MapchipData[] mapchipData_;
		public ShelfData[] shelfData_;
		public GoodsData[] goodsData_;
		public StoreFormData[] storeFormData_;
		public DropItemData[] dropItemData_;
		public UserData udat_;
		public FrmGame frmGame_;
		public Map nowMap_;
		/// <summary>What the game played or drew this frame, for the host to show.</summary>
		public FastVector showList_ = new FastVector();

		/// <summary>The start: loads the data tables and the player's store, and opens the game screen.</summary>
		public static AppData Start(string dataPath, string scenarioPath)
		{
			AppData apdat = new AppData();
			SetSeed(DEFAULT_SEED);
			apdat.LoadData(dataPath);
			apdat.udat_ = new UserData(apdat);
			apdat.frmGame_ = new FrmGame(apdat);
			apdat.udat_.Load(File.ReadAllLines(scenarioPath));
			return apdat;
		}

		public static void SetSeed(int seed)
		{
			random_ = new System.Random(seed);
		}

		/// <summary>0 up to n - 1.</summary>
		public static int Random(int n)
		{
			return n <= 0 ? 0 : random_.Next(n);
		}

		/// <summary>Maps v from inMin..inMax onto outMin..outMax, held to the out range when clamp is set.</summary>
		public static int RateConvert(int v, int inMin, int inMax, int outMin, int outMax, bool clamp = false)
		{
			return (int) RateConvert((float) v, inMin, inMax, outMin, outMax, clamp);
		}

		public static float RateConvert(float v, float inMin, float inMax, float outMin, float outMax, bool clamp = false)
		{
			if (clamp)
			{
				v = System.Math.Clamp(v, System.Math.Min(inMin, inMax), System.Math.Max(inMin, inMax));
			}
			if (inMax == inMin)
			{
				return outMin;
			}
			return outMin + (v - inMin) * (outMax - outMin) / (inMax - inMin);
		}

		public static int Clamp(int v, int min, int max)
		{
			return v < min ? min : v > max ? max : v;
		}

		public static int ClampMin(int v, int min)
		{
			return v < min ? min : v;
		}

		public static int ClampMax(int v, int max)
		{
			return v > max ? max : v;
		}

		/// <summary>Height at frame t of a hop that peaks at height halfway through len frames.</summary>
		public static float GetParabolaValue(float height, int len, int t)
		{
			if (len <= 0)
			{
				return 0.0f;
			}
			return height * 4.0f * t * (len - t) / ((float) len * len);
		}

		public Map GetNowMap()
		{
			return nowMap_;
		}

		/// <summary>Records an effect drawn on the map and held for a moment.</summary>
		public void AddEffectVStop(int id, int mapIndex, int x, int y, int type, int value)
		{
			showList_.AddElement("effect " + id + " at " + x + "," + y + " value " + value);
		}

		/// <summary>
		/// Reads the data file: a "[name]" line opens a table, every other line is one row of
		/// numbers in the order the table's comment gives.
		/// </summary>
		public void LoadData(string path)
		{
			System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int[]>> tables = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int[]>>();
			System.Collections.Generic.List<int[]> rows = null;
			foreach (string raw in File.ReadAllLines(path))
			{
				string line = raw.Split('#')[0].Trim();
				if (line.Length == 0)
				{
					continue;
				}
				if (line.StartsWith("["))
				{
					rows = new System.Collections.Generic.List<int[]>();
					tables[line.Trim('[', ']')] = rows;
					continue;
				}
				rows.Add(System.Array.ConvertAll(line.Split((char[]) null, System.StringSplitOptions.RemoveEmptyEntries), int.Parse));
			}
			mapchipData_ = tables["mapchip"].ConvertAll(r => new MapchipData{id_ = r[0], spShelfInfo_ = r[1], table_ = r[2], width_ = r[3], depth_ = r[4]}).ToArray();
			shelfData_ = tables["shelf"].ConvertAll(r => new ShelfData{id_ = r[0], mapchipData_ = mapchipData_[r[1]], mapchipPattern_ = r[2], flag_ = r[3], useAttitude_ = r[4], usePType_ = r[5], useCapacity_ = r[6], kitchenType_ = r[7], stockMax_ = r[8]}).ToArray();
			goodsData_ = tables["goods"].ConvertAll(r => new GoodsData{id_ = r[0], param_ = r[1..]}).ToArray();
			storeFormData_ = tables["storeform"].ConvertAll(r => new StoreFormData{id_ = r[0], regiType_ = r[1], baseGoods_ = r[2], stockShelfTakeRate_ = new int[][]{r[3..5], r[5..7], r[7..9]}}).ToArray();
			dropItemData_ = tables["dropitem"].ConvertAll(r => new DropItemData{id_ = r[0], category_ = r[1]}).ToArray();
		}
	}
}
