/*
 * Names the server state codes and turns a code into its name, filling the name table on the first
 * call that finds it empty.
 */
using System.Collections.Generic;
using SpringCat.NET.Wave;

namespace tellalix
{
	public static class server_state
	{
		public const short offline = 0;
		public const short normal = 1;
		public const short busy = 2;
		public const short maintenance = 3;
		public const short terminating = 4;
		public const short terminated = 5;

		private static Dictionary<short, string> names = new Dictionary<short, string>();

		public static string KeyToString(short key)
		{
			if (names.Count == 0)
			{
				names[offline] = "offline";
				names[normal] = "normal";
				names[busy] = "busy";
				names[maintenance] = "maintenance";
				names[terminating] = "terminating";
				names[terminated] = "terminated";
			}
			// A code outside 0 to 5 is not in the table, so the indexer throws
			// KeyNotFoundException.
			return names[key];
		}
	}
}
