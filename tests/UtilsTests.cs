/*
 * Checks the small TestUtils helpers and the TestContrl stop policy: stage names, status and limit
 * text, hashtable and list helpers, and the timestamp format.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using Xunit;
using Agilent.SAFaultDetectives.TestLib;

public class UtilsTests
{
	[Fact]
	public void ProcessStageNames()
	{
		Assert.Equal("TOEI", TestUtils.GetProcessStageName((int)ProcessStage.TOEI, false));
		Assert.Equal("LFEI", TestUtils.GetProcessStageName((int)ProcessStage.LFEI, false));
		// The three final stages share the name Final, and an unknown number such as 42 falls back
		// to TOEI.
		foreach (ProcessStage stage in new ProcessStage[] {ProcessStage.TOEF, ProcessStage.LFEF, ProcessStage.QC})
			Assert.Equal("Final", TestUtils.GetProcessStageName((int)stage, false));
		Assert.Equal("Env Field Service", TestUtils.GetProcessStageName((int)ProcessStage.FIELD, true));
		Assert.Equal("TOEI", TestUtils.GetProcessStageName(42, false));
	}

	[Fact]
	public void SequencerStopsOnlyOnAFailUnderStopOnFail()
	{
		// The constructor sets the static policy that StopNow reads. Only a plain fail stops, and
		// only under Stop On Fail.
		new TestContrl("Stop On Fail");
		Assert.True(TestContrl.StopNow((int)Status.fail));
		Assert.False(TestContrl.StopNow((int)Status.pass));
		Assert.False(TestContrl.StopNow((int)Status.failnodiag));
		TestContrl.Policy = "Continue On Fail";
		Assert.False(TestContrl.StopNow((int)Status.fail));
		// With no policy nothing stops, and the policy is left null here for any later test.
		TestContrl.Policy = null;
		Assert.False(TestContrl.StopNow((int)Status.fail));
	}

	[Fact]
	public void StatusAndLimitText()
	{
		Assert.Equal("fail", TestUtils.ToStringStatus((int)Status.fail));
		Assert.Equal("abort", TestUtils.ToStringStatus((int)Status.abort));
		// Unknown codes give undefined here and UNDEF below.
		Assert.Equal("undefined", TestUtils.ToStringStatus(7));
		Assert.Equal("SKIPPED", TestUtils.GetStatusValue((int)Status.skip));
		Assert.Equal("FAILED WITH NO DIAGNOSIS", TestUtils.GetStatusValue((int)Status.failnodiag));
		Assert.Equal("UNDEF", TestUtils.GetStatusValue(7));
		Assert.Equal("NA", TestUtils.ToStringLimit(99999));
		Assert.Equal((2.5).ToString(), TestUtils.ToStringLimit(2.5));
		// NA maps to 99999 both ways, and other text throws FormatException.
		Assert.Equal(99999, TestUtils.ToDoubleLimit("NA"));
		Assert.Equal(4, TestUtils.ToDoubleLimit(4));
		Assert.Throws<FormatException>(() => TestUtils.ToDoubleLimit("x"));
	}

	[Fact]
	public void CollectionHelpers()
	{
		Hashtable table = new Hashtable();
		table["k"] = "v";
		Assert.Equal(new object[] {"k"}, TestUtils.GetKeys(table).ToArray());
		Assert.Equal(new object[] {"v"}, TestUtils.GetValues(table).ToArray());
		Assert.Equal(new object[] {"k", "v"}, TestUtils.ArrayFromHashTable(table));
		ArrayList source = new ArrayList(new string[] {"exist", "other"});
		// Candidates found in the source come back in the candidates' order.
		Assert.Equal(new object[] {"other", "exist"},
			TestUtils.GetMatchedList(source, new ArrayList(new string[] {"other", "none", "exist"})).ToArray());
		// With a separator, only the part before it is matched, and the bare name is returned.
		Assert.Equal(new object[] {"exist"},
			TestUtils.GetMatchedList(source, new ArrayList(new string[] {"exist*1.15", "none*2"}), '*').ToArray());
		Assert.Matches(new Regex(@"^\d{8}\.\d{6}$"), TestUtils.GetFormattedDateTime());
	}

	[Fact]
	public void RemoveItemsFromListKeepsThroughStartIndex()
	{
		ArrayList list = new ArrayList(new string[] {"a", "b", "c", "d", "e"});
		// Items up to and including index 1 are kept.
		TestUtils.RemoveItemsFromList(1, ref list);
		Assert.Equal(new object[] {"a", "b"}, list.ToArray());
	}
}
