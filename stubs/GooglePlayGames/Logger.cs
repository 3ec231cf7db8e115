// Stands in for the Play Games plugin's debug logger.
using System;

namespace GooglePlayGames.OurUtils
{
	public static class Logger
	{
		public static void d(string msg)
		{
			Console.WriteLine("gpgs: " + msg);
		}
	}
}
