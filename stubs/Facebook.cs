// Plain stand-in for the Facebook SDK (sign-in is not rebuilt): FB.Init only prints.
// Facebook.MiniJSON is here only so that its using compiles.
using System;

namespace Facebook.Unity
{
	public static class FB
	{
		public static void Init ()
		{
			Console.WriteLine ("[FB] Init");
		}
	}
}

namespace Facebook.MiniJSON
{
	static class Json
	{
	}
}
