/*
 * Builds result sets, collections and diagnoses in memory, then checks the text files that
 * PrintUtils and DiagnoseCollection write from them. The Toei helper supplies one passing, one
 * failing and one skipped item, with an NA min on Noise, so each print format meets each case.
 */
using System;
using System.Collections;
using System.IO;
using Xunit;
using Agilent.SAFaultDetectives.TestLib;

public class ReportTests
{
	const int P = TestUtils.TEST_RESULT_PASSED, F = TestUtils.TEST_RESULT_FAILED, S = TestUtils.TEST_RESULT_SKIPPED;

	static ResultSet Toei()
	{
		ResultSet set = new ResultSet("TOEI");
		set.AddItems("Gain", P, 3, 1, 5, 2, "dB");
		set.AddItems("Noise", F, -130, 99999, -140, 1, "dBm");
		set.AddItems("Flatness", S, 99999, 0, 1, 0, "dB");
		set.ResultSetStatus = F;
		return set;
	}

	[Fact]
	public void ResultSetsCollectNamedResults()
	{
		ResultSet set = Toei();
		// Adding an item by name and status returns the new item's zero-based index.
		Assert.Equal(3, set.AddItems("Spur", F));
		Assert.Equal("Spur", set.GetResultSet(3).ItemName);
		Assert.True(set.Contains("Noise"));
		// Name lookup is case-sensitive.
		Assert.False(set.Contains("noise"));
		ArrayList names = new ArrayList();
		foreach (Item item in set) names.Add(item.ItemName);
		Assert.Equal(new object[] {"Gain", "Noise", "Flatness", "Spur"}, names.ToArray());

		ResultCollection results = new ResultCollection();
		results.AddResult(set);
		results.AddResult(new ResultSet("LFEI"));
		// AddName returns 0 for the name already held and adds no third set, as the enumeration
		// shows.
		Assert.Equal(0, results.AddName("TOEI"));
		ArrayList sets = new ArrayList();
		foreach (ResultSet each in results) sets.Add(each.ResultSetName);
		Assert.Equal(new object[] {"TOEI", "LFEI"}, sets.ToArray());
		Assert.Same(set, results.GetResult(0));
		// A set whose status was never assigned reports 0.
		Assert.Equal(new object[] {F, 0}, TestUtils.GetStatusList(results).ToArray());
		results.Clear();
		Assert.Equal(0, results.Count);
	}

	[Fact]
	public void ResultLogsAreWritten()
	{
		string dir = Station.Make() + @"\";
		ResultSet set = Toei();
		// With false, <stage>.txt is written in the dut folder. The measurement gets two decimals,
		// the 99999 min prints as NA, and the skipped item shows only its header line.
		PrintUtils.PrintTestData(set, false);
		Assert.Equal(new string[] {"\tTOEI: fail", "",
			"\tGain: pass", "\tMeas\tUnits\tMin\tMax\tMU\tResult", "\t3.00\tdB\t1\t5\t2\tpass", "",
			"\tNoise: fail", "\tMeas\tUnits\tMin\tMax\tMU\tResult", "\t-130.00\tdBm\tNA\t-140\t1\tfail", "",
			"\tFlatness: skip", ""}, File.ReadAllLines(TestUtils.GetDutDirectory() + "TOEI.txt"));
		// With true, a log named after the stage and the set's status letter is written, starting
		// with today's long date.
		PrintUtils.PrintTestData(set, true);
		string[] log = File.ReadAllLines(TestUtils.GetDutDirectory() + "TOEI_F_Log.txt");
		Assert.StartsWith(DateTime.Now.ToLongDateString(), log[0]);
		Assert.Equal("\tTOEI: fail", log[2]);
		set.ResultSetStatus = P;
		PrintUtils.PrintTestData(set, true);
		Assert.True(File.Exists(TestUtils.GetDutDirectory() + "TOEI_P_Log.txt"));

		ResultSet lfei = new ResultSet("LFEI");
		lfei.AddItems("Spur", F);
		ResultCollection results = new ResultCollection();
		results.AddResult(set);
		results.AddResult(lfei);
		// Only the TOEI items are listed, without tabs, and the LFEI item Spur appears in neither
		// the summary nor the tr file.
		PrintUtils.PrintSummaryResults(dir + "summary.txt", results);
		Assert.Equal(new string[] {"Gain: pass", "", "Noise: fail", "", "Flatness: skip", ""}, File.ReadAllLines(dir + "summary.txt"));
		PrintUtils.PrintTrResults(dir + "tr.txt", "N9000", results);
		string tr = File.ReadAllText(dir + "tr.txt");
		Assert.StartsWith("test_result(N9000\n,\"", tr);
		Assert.Contains("\",\nNoise,\nfail\n).", tr);
		Assert.DoesNotContain("Spur", tr);

		// Failing items from both sets are listed.
		PrintUtils.PrintFailedData(dir + "failed.txt", results);
		Assert.Equal(new string[] {"\tNoise: fail", "\tSpur: fail"}, Array.FindAll(File.ReadAllLines(dir + "failed.txt"), l => l.EndsWith(": fail")));
		PrintUtils.PrintSkippedData(dir + "skipped.txt", results);
		string[] skipped = File.ReadAllLines(dir + "skipped.txt");
		Assert.Equal(new object[] {4, "\tFlatness: skip"}, new object[] {skipped.Length, skipped[0]});
		results.Clear();
		results.AddResult(lfei);
		// With no skipped item in the collection, no file is written.
		PrintUtils.PrintSkippedData(dir + "none.txt", results);
		Assert.False(File.Exists(dir + "none.txt"));
	}

	/// <summary>
	/// Each diagnosis gets two components, and only the first shows in the summary rows checked
	/// below.
	/// </summary>
	static Diagnose Diag(int num, double score, string comp, params Plausible[] plausibles)
	{
		Diagnose diag = new Diagnose();
		diag.DiagNum = num;
		diag.Score = score;
		diag.Compnt.Add(new Compnt(comp, comp + " fault", ""));
		diag.Compnt.Add(new Compnt("U9", "never printed", ""));
		diag.Plausible.AddRange(plausibles);
		return diag;
	}

	[Fact]
	public void DiagnosisReportRanksPlausibles()
	{
		string file = Station.Make() + @"\diag.txt";
		DiagnoseCollection diags = new DiagnoseCollection();
		diags.AddDiagnose(Diag(2, 12.3, "U2", new Plausible(9, 50, "U2", "path,")));
		diags.AddDiagnose(Diag(1, 87.456, "U1", new Plausible(10, 10, "U1", "p, R10 + C1"), new Plausible(75, 75, "U1", "p, R75 + C2"),
			new Plausible(40, 40, "U1", "p, R40"), new Plausible(5, 5, "U1", "p, R5"), new Plausible(30, 30, "U1", "p, R30"), new Plausible(20, 20, "U1", "p, R20")));
		Assert.Equal(2, diags.GetNumberOfDiagnoses());
		Assert.Null(diags.GetDiagnose(3));
		// Diagnoses are listed highest score first with two decimals, and the detail takes its
		// sub-component from the plausible scored 75.
		diags.PrintDiagnoseResult(file, 2);
		string[] lines = File.ReadAllLines(file);
		Assert.Equal(new string[] {"87.46|U1|U1 fault|", "12.30|U2|U2 fault|", "", "DETAIL DIAGNOSES:", "",
			"Failure Score for Total Sub-Assembly: 87.46%", "Failure Score for most likely Sub Component: 75.00%",
			"Most likely failing Sub Component: R75", "", "The details of diagnose 1", "\tPlausible Diagnose Index: 75"},
			new ArrayList(lines).GetRange(0, 11).ToArray());
		// U1's six plausibles print highest first and the one at 5 is left out; U2's single one
		// follows.
		Assert.Equal(new string[] {"\tPlausible Diagnose Index: 75", "\tPlausible Diagnose Index: 40", "\tPlausible Diagnose Index: 30",
			"\tPlausible Diagnose Index: 20", "\tPlausible Diagnose Index: 10", "\tPlausible Diagnose Index: 9"},
			Array.FindAll(lines, l => l.StartsWith("\tPlausible")));

		string comp, subComp;
		double score, subScore;
		// For U2, the detail gives the sub-component NA with a sub-score of 0.
		diags.GetDetailDiagnose(2, out comp, out score, out subComp, out subScore);
		Assert.Equal(new object[] {"U2", 12.3, "NA", 0.0}, new object[] {comp, score, subComp, subScore});
		diags.Clear();
		Assert.Equal(0, diags.GetNumberOfDiagnoses());
	}
}
