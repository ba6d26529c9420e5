using System;
using System.IO;
using Xunit;
using Agilent.SAFaultDetectives.TestLib;

// TestEnv, TestContrl and WriteFileInfo's tempFile.txt are shared state: no test runs in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh station folder of the test's own, with TestEnv pointed at it.
/// </summary>
static class Station
{
	static string last;

	public static string Make()
	{
		if (last != null) Directory.Delete(last, true);
		string dir = last = Path.Combine(Path.GetTempPath(), "station" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		new TestEnv(dir + @"\env.txt", dir);
		FileUtils.CreateDir(TestUtils.GetConfigDirectory());
		FileUtils.CreateDir(TestUtils.GetCSVDirectory());
		FileUtils.CreateDir(TestUtils.GetDutDirectory());
		return dir;
	}

	// The station of the family tests: family SA, model N9000, revision B.
	public static string MakeFamily()
	{
		string dir = Make();
		File.WriteAllLines(TestUtils.GetConfigFileName(), new string[] {"Family = SA", "Model = N9000", "Hardware Revision = B"});
		File.WriteAllLines(TestUtils.GetCSVFileName("TestList"), new string[] {
			"Variables,Device List,TOEI Test List,Final Test List,Options",
			"Family Names,SA;SG,None,None,None",
			"SA,None,Gain;Noise;Flatness,STD,B25;P07",
			"SG,None,Match,B25;X99,None"});
		File.WriteAllLines(TestUtils.GetCSVFileName("Application"), new string[] {
			"Variables,Firmware", "N9000,A.01", "N9010,A.02"});
		return dir;
	}
}
