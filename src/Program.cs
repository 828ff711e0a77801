using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;

namespace NUnit2Discovery
{
	class Program
	{
		[STAThread]
		public static int Main(string[] args)
		{
			var an = AssemblyName.GetAssemblyName(args[args.Length - 1]);
			var a = Assembly.GetEntryAssembly();
			if (an.ProcessorArchitecture == ProcessorArchitecture.X86)
			{
				string nexePath = a.Location.Substring(0, a.Location.Length - ".exe".Length) + "86.exe";
				string arguments = string.Join(" ", args.Select(QuoteArgument));
				var p = Process.Start(new ProcessStartInfo(nexePath, arguments) { UseShellExecute = false });
				p.WaitForExit();
				return p.ExitCode;
			}
			else
			{
				return TestExploreUtills.Execute(args);
			}
		}

		static string QuoteArgument(string arg)
		{
			if (arg.Length > 0 && arg.IndexOfAny(new[] { ' ', '\t', '"' }) < 0)
				return arg;
			var sb = new StringBuilder("\"");
			int backslashes = 0;
			foreach (char ch in arg)
			{
				if (ch == '\\')
				{
					backslashes++;
					continue;
				}
				if (ch == '"')
					sb.Append('\\', backslashes * 2 + 1).Append('"');
				else
					sb.Append('\\', backslashes).Append(ch);
				backslashes = 0;
			}
			sb.Append('\\', backslashes * 2).Append('"');
			return sb.ToString();
		}
	}
}
