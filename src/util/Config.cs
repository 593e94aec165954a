namespace bririlin.common.cfg
{
	/// <summary>
	/// Build settings. PRINT turns the debug log on.
	/// </summary>
	public static class Config
	{
		public static bool PRINT = false;
	}
}
