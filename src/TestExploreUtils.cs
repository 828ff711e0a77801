using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;

namespace NUnit2Discovery
{
	public static class TestExploreUtills
	{
		private const string code = @"
      using NUnit.Core;
      using NUnit.Core.Extensibility;
      using System.Reflection;
      
      [assembly: AssemblyTitle(""TestExploreAddin"")]
      
      namespace NUnit2TestExplore
      {
        [NUnitAddinAttribute(Type = ExtensionType.Core,
                               Name = ""Test Explore Addin"")]
        public class TestExplore : IAddin, ITestDecorator
        {
          public bool Install(IExtensionHost host)
          {
            IExtensionPoint listeners = host.GetExtensionPoint(""TestDecorators"");
            if (listeners == null)
              return false;
            listeners.Install(this);
            return true;
          }
      
          public Test Decorate(Test test, MemberInfo member)
          {
            // fake test execution engine so it skips all tests
            if (test.RunState == RunState.Runnable)
            {
              test.RunState = RunState.Skipped;
              if (string.IsNullOrEmpty(test.IgnoreReason))
                test.IgnoreReason = ""{734588FE-07F3-4C2E-8D3D-5EE05569F6C5}"";
            }
            return test;
          }
        }
      }
      ";

		static string NUnit2Path { get; set; }

		public static int Execute(string[] args)
		{
			NUnit2Path = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

			Console.SetOut(TextWriter.Null);

			PrepareExtension();

			var runnerPath = NUnit2Path + "\\lib\\nunit-console-runner.dll";
			var a = Assembly.LoadFile(runnerPath);
			var type = a.GetType("NUnit.ConsoleRunner.Runner");
			return (int)type.GetMethod("Main").Invoke(null, new object[] { args });
		}


		#region NUnit2

		private static void PrepareExtension()
		{
			var addinDirectory = NUnit2Path + "\\addins";
			Directory.CreateDirectory(addinDirectory);
			var parameters = new CompilerParameters();
			parameters.GenerateExecutable = false;
			parameters.GenerateInMemory = false;
			parameters.IncludeDebugInformation = false;
			parameters.OutputAssembly = addinDirectory + "\\TestExploreAddin.dll";
			parameters.ReferencedAssemblies.Add("System.dll");
			parameters.ReferencedAssemblies.Add(NUnit2Path + "\\lib\\nunit.core.interfaces.dll");
			var provider = CodeDomProvider.CreateProvider("CSharp");
			var results = provider.CompileAssemblyFromSource(parameters, code);
			if (results.Errors.HasErrors && !File.Exists(parameters.OutputAssembly))
				throw new InvalidOperationException("Could not compile the test explore addin: " + results.Errors[0]);
		}

		#endregion
	}
}
