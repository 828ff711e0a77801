/*
 * NUnit fixture with two tests: one always fails and one writes a file.
 */
using System.IO;
using NUnit.Framework;

[TestFixture]
public class Sample
{
	[Test]
	public void Fails() { Assert.Fail("a test body ran"); }

	/// <summary>
	/// The path is relative, so ran.txt is written in the current working directory.
	/// </summary>
	[Test]
	public void LeavesFile() { File.WriteAllText("ran.txt", "a test body ran"); }
}
