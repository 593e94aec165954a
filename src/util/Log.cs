namespace bririlin.unity.util
{
	/// <summary>
	/// The debug log. Lines go to standard error while Config.PRINT is on.
	/// </summary>
	public static class Log
	{
		public static void Info(string text, object context)
		{
			if (bririlin.common.cfg.Config.PRINT)
			{
				System.Console.Error.WriteLine(text);
			}
		}
	}
}
