namespace bririlin.unity.util
{
	/// <summary>
	/// Flag words: every call takes a mask, so one call can set, clear or test several bits.
	/// </summary>
	public static class BitUtil
	{
		public static int On(int flag, int mask)
		{
			return flag | mask;
		}

		public static int Off(int flag, int mask)
		{
			return flag & ~mask;
		}

		/// <summary>True when any bit of the mask is set.</summary>
		public static bool Check(int flag, int mask)
		{
			return (flag & mask) != 0;
		}
	}
}
