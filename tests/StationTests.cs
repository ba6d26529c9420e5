/*
 * Checks the station-level readers in a fresh station folder: CSV driving data read by row key and
 * column, the env.txt and dutconfig.txt key = value files, the family test lists and model data
 * that MakeFamily writes, and removal of dut log files.
 */
using System;
using System.Collections;
using System.IO;
using Xunit;
using Agilent.SAFaultDetectives.TestLib;

public class StationTests
{
	[Fact]
	public void CSVDrivingDataReadsCellsByRowAndColumn()
	{
		Station.Make();
		string file = TestUtils.GetCSVFileName("Data");
		// The first row names the columns after Variables, and each later row is keyed by its
		// first cell.
		File.WriteAllLines(file, new string[] {
			"Variables,Min,Count,Enabled,Name,Points",
			"Gain,NA,3,true,Gain test,1;2.5",
			"Noise,-140,4,false,Noise test,a; b",
			"Spur,,5,true,,"});
		CSVDrivingData data = new CSVDrivingData(file);
		double d; int n; bool b; string s; ArrayList list; double[] points; string[] names;
		data.GetData("Gain", "Min", out d);
		data.GetData("Gain", "Count", out n);
		data.GetData("Gain", "Enabled", out b);
		data.GetData("Noise", "Name", out s);
		data.GetData("Noise", "Points", out list);
		data.GetData("Noise", "Points", out names);
		data.GetData("Gain", "Points", out points);
		// An NA cell reads as 99999, and list cells split on ';' with each item trimmed, so 'a; b'
		// gives a and b.
		Assert.Equal(new object[] {99999.0, 3, true, "Noise test"}, new object[] {d, n, b, s});
		Assert.Equal(new object[] {"a", "b"}, list.ToArray());
		Assert.Equal(new string[] {"a", "b"}, names);
		Assert.Equal(new double[] {1, 2.5}, points);
		data.GetData("Spur", "Count", out n);
		data.GetData("Spur", "Name", out s);
		// Empty cells still read, so the empty Name gives an empty string.
		Assert.Equal(new object[] {5, ""}, new object[] {n, s});
		Assert.Equal(new object[] {"Gain", "Noise", "Spur"}, data.GetKeyDataList().ToArray());
		// A missing column throws, and the message names the file.
		Assert.Contains(file, Assert.Throws<ArgumentException>(() => data.GetData("Gain", "Max", out s)).Message);

		DrivingDataCollection collection = new DrivingDataCollection();
		collection.AddDrivingData(data);
		Assert.Same(data, collection.GetDrivingData(file));
		data.Clear();
		// After Clear, the same lookup throws.
		Assert.Throws<ArgumentException>(() => data.GetData("Gain", "Min", out s));
		string missing = TestUtils.GetCSVFileName("Missing");
		Assert.Contains(missing, Assert.Throws<Exception>(() => new CSVDrivingData(missing)).Message);
	}

	[Fact]
	public void StationEnvironment()
	{
		string dir = Station.Make();
		// env.txt is rewritten after TestEnv was created, and the reads below see the new lines.
		File.WriteAllLines(dir + @"\env.txt", new string[] {"Policy = Stop On Fail", "Station = 7"});
		Assert.Equal(dir, TestEnv.GetStartupPath());
		Assert.Equal("7", TestEnv.GetEnvData("Station"));
		// Spaces around '=' do not matter when a whole key = value line is tested.
		Assert.True(TestEnv.IsEnvData("Policy=Stop On Fail"));
		Assert.False(TestEnv.IsEnvData("Policy = Continue On Fail"));
		Assert.Null(TestEnv.GetEnvData("Missing"));
	}

	[Fact]
	public void DutConfigFileIsReadAndRewritten()
	{
		string dir = Station.Make();
		Assert.Equal(dir + @"\config\dutconfig.txt", TestUtils.GetConfigFileName());
		Assert.Equal(dir + @"\fdm\", TestUtils.GetFDMDirectory());
		File.WriteAllLines(TestUtils.GetConfigFileName(), new string[] {"Family = SA", "Model=N9000", "", "Serial = 1"});
		Assert.Equal("N9000", TestUtils.ReadConfigInfo("Model"));
		// WriteConfigInfo goes through a tempFile.txt, so the current directory is pointed at the
		// station and restored in finally. The assertion afterwards checks that the file is gone.
		string cwd = Environment.CurrentDirectory;
		Environment.CurrentDirectory = dir;
		try
		{
			TestUtils.WriteConfigInfo("Model", "N9010");
			TestUtils.WriteConfigInfo("Hardware Revision", "B");
		}
		finally
		{
			Environment.CurrentDirectory = cwd;
		}
		// The rewritten key gets ' = ' spacing, the blank line is gone, and the new key is
		// appended last.
		Assert.Equal(new string[] {"Family = SA", "Model = N9010", "Serial = 1", "Hardware Revision = B"},
			File.ReadAllLines(TestUtils.GetConfigFileName()));
		Assert.False(File.Exists(Path.Combine(dir, "tempFile.txt")));
		Assert.Contains("File Not Found", Assert.Throws<Exception>(() => TestUtils.ReadFileInfo(dir + @"\none.txt", "Model")).Message);
		Assert.Contains("File Not Found", Assert.Throws<Exception>(() => TestUtils.WriteFileInfo(dir + @"\none.txt", "Model", "x")).Message);
	}

	[Fact]
	public void FamilyTestListsAndModelData()
	{
		Station.MakeFamily();
		Assert.Equal(new object[] {"Gain", "Noise", "Flatness"},
			TestUtils.GetCSVTestList(TestUtils.GetProcessStageName((int)ProcessStage.TOEI, false)).ToArray());
		Assert.Equal(new object[] {"STD"}, TestUtils.GetCSVTestList("Final").ToArray());
		Assert.Equal(new object[] {"B25", "P07"}, TestUtils.GetCSVTestListItem("Options").ToArray());
		Assert.Equal("A.01", TestUtils.GetCSVApplicationItem("Firmware"));
		// With true, the hardware revision B from dutconfig is appended, giving A.01.B.
		Assert.Equal("A.01.B", TestUtils.GetCSVApplicationItem("Firmware", true));
		Assert.EndsWith(@"\csv\SA\N9000.csv", TestUtils.GetCSVModelFileName("N9000"));

		CSVDrivingData list = new CSVDrivingData(TestUtils.GetCSVFileName("TestList"));
		// SG, whose Final list holds B25 and X99, appears only with the option string that
		// contains X99.
		Assert.Equal(new object[] {"SA"}, TestUtils.GetMatchedList(list, "B25 P07", "Final Test List").ToArray());
		Assert.Equal(new object[] {"SA", "SG"}, TestUtils.GetMatchedList(list, "X99 B25", "Final Test List").ToArray());

		TestUtils.ValidateDevFamily("SG");
		// Family names are case-sensitive, and an unknown family in dutconfig makes the test-list
		// read throw with the name quoted.
		Assert.Throws<Exception>(() => TestUtils.ValidateDevFamily("sa"));
		File.WriteAllLines(TestUtils.GetConfigFileName(), new string[] {"Family = XX"});
		Assert.Contains("'XX'", Assert.Throws<Exception>(() => TestUtils.GetCSVTestList("TOEI")).Message);
	}

	[Fact]
	public void DutLogFilesAreRemoved()
	{
		Station.Make();
		string dut = TestUtils.GetDutDirectory();
		FileUtils.Write(dut + "a.txt", new string[] {"a"});
		FileUtils.Write(dut + "b.txt", new string[] {"b"});
		FileUtils.Write(dut + "c.txt", new string[] {"c"});
		TestUtils.RemoveDutLogFile("a.txt");
		// A name that is not there is passed over without an error.
		TestUtils.RemoveDutLogFiles(new ArrayList(new string[] {"b.txt", "none.txt"}));
		Assert.Equal(new object[] {"c.txt"}, FileUtils.GetAllTextFilesFromDirectory(dut).ToArray());
	}
}
