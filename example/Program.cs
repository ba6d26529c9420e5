using System;
using System.Collections;
using System.IO;
using Agilent.SAFaultDetectives.TestLib;

/// <summary>
/// A station run end to end: checks one measured value for each TOEI test of the configured model
/// against its limits and logs the result set in the station's dut folder.
/// </summary>
class Program
{
	static int Main(string[] args)
	{
		ArrayList tests = null;
		string stage = TestUtils.GetProcessStageName((int)ProcessStage.TOEI, false);
		if (args.Length > 0)
		{
			// A full path, so that Mono maps the library's backslash folders under MONO_IOMAP=all.
			string station = Path.GetFullPath(args[0]);
			new TestEnv(station + "/env.txt", station);
			TestContrl.Policy = TestEnv.GetEnvData("Policy");
			tests = TestUtils.GetCSVTestList(stage);
		}
		if (tests == null || args.Length - 1 < tests.Count)
		{
			Console.WriteLine("usage: Example.exe <station folder> <one measured value for each {0} test>", stage);
			return 1;
		}

		CSVDrivingData limits = new CSVDrivingData(TestUtils.GetCSVModelFileName(TestUtils.ReadConfigInfo("Model")));
		ResultSet set = new ResultSet(stage);
		ArrayList statuses = new ArrayList();
		for (int i = 0; i < tests.Count; i++)
		{
			string test = (string)tests[i];
			double value = Convert.ToDouble(args[i + 1]);
			double min, max, uncert;
			string units;
			limits.GetData(test, "Min", out min);
			limits.GetData(test, "Max", out max);
			limits.GetData(test, "Uncert", out uncert);
			limits.GetData(test, "Units", out units);

			int status = Limits.WithinLimits(value, min, max, uncert, false);
			set.AddItems(test, status, value, min, max, uncert, units);
			statuses.Add(status);
			if (TestContrl.StopNow(status)) break;
		}
		set.ResultSetStatus = Limits.SummarizeTestResult(statuses);

		FileUtils.CreateDir(TestUtils.GetDutDirectory());
		PrintUtils.PrintTestData(set, false);
		foreach (Item item in set)
			Console.WriteLine("{0}: {1}", item.ItemName, TestUtils.GetStatusValue(item.ItemStatus));
		Console.WriteLine("{0}: {1}", stage, TestUtils.GetStatusValue(set.ResultSetStatus));
		return 0;
	}
}
