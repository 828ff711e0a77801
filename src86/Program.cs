/*
 * Passes the command-line arguments to TestExploreUtills.Execute and returns its integer result as
 * the process exit code.
 */
using System;

namespace NUnit2Discovery86
{
	class Program
	{
		[STAThread]
		public static int Main(string[] args)
		{
			return NUnit2Discovery.TestExploreUtills.Execute(args);
		}
	}
}
