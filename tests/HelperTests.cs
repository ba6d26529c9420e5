/*
 * Checks the Maths and StringUtils helpers and the MultiMap collection against small fixed inputs
 * whose expected results can be worked out by hand.
 */
using System;
using System.Collections;
using System.IO;
using Xunit;
using Agilent.SAFaultDetectives.TestLib;

public class HelperTests
{
	[Fact]
	public void DecibelsGiveMinusNAForNoLogarithm()
	{
		Assert.Equal(20, Maths.TenLog10(100), 9);
		Assert.Equal(20, Maths.TwentyLog10(10), 9);
		Assert.Equal(10, Maths.MagSqTodBm(1), 9);
		// Zero or negative input has no logarithm, so each conversion returns -99999 instead of
		// throwing.
		Assert.Equal(-99999, Maths.TenLog10(0));
		Assert.Equal(-99999, Maths.TwentyLog10(-1));
		Assert.Equal(-99999, Maths.MagSqTodBm(0));
	}

	[Fact]
	public void Statistics()
	{
		// The mean is 40 / 8 = 5 and the squared deviations sum to 32. Since 32 / 8 = 4 gives a
		// deviation of 2, the divisor is the count, not the count minus one. An empty array gives
		// 0 for both.
		double[] values = {2, 4, 4, 4, 5, 5, 7, 9};
		Assert.Equal(2, Maths.FindMinValue(values));
		Assert.Equal(9, Maths.FindMaxValue(values));
		Assert.Equal(5, Maths.FindAverageValue(values));
		Assert.Equal(0, Maths.FindAverageValue(new double[0]));
		Assert.Equal(5, Maths.FindMeanValue(values));
		Assert.Equal(2, Maths.FindStdDeviation(values), 9);
		Assert.Equal(0, Maths.FindStdDeviation(new double[0]));
		Assert.Equal(40, Maths.FindSumValue(values));
		Assert.Equal("A", Maths.GetStringValueFromASCII(65.0));
	}

	[Fact]
	public void BaseUnitConversions()
	{
		// The n prefix scales by 1e-9, so 2.5e-8 H is 25 nH. The min, hr and day units scale
		// seconds by 60, 3600 and 86400, and Hz carries no prefix.
		Assert.Equal(25, Maths.ConvertFromBaseUnits(2.5e-8, "nH"), 9);
		Assert.Equal(2.5e-8, Maths.ConvertToBaseUnits(25, "nH"), 15);
		Assert.Equal(2, Maths.ConvertFromBaseUnits(120, "min"));
		Assert.Equal(120, Maths.ConvertToBaseUnits(2, "min"));
		Assert.Equal(2, Maths.ConvertFromBaseUnits(7200, "hr"));
		Assert.Equal(7200, Maths.ConvertToBaseUnits(2, "hr"));
		Assert.Equal(1, Maths.ConvertFromBaseUnits(86400, "day"));
		Assert.Equal(86400, Maths.ConvertToBaseUnits(1, "day"));
		Assert.Equal(7, Maths.ConvertFromBaseUnits(7, "Hz"));
		Assert.Equal(7, Maths.ConvertToBaseUnits(7, "Hz"));
		Assert.Equal(2, Maths.ConvertFromBaseUnits(2, "mho"));
	}

	[Fact]
	public void MhoIsNotMilliWhenConvertedToBaseUnits()
	{
		// The leading m of mho is not read as milli, so the value passes through unchanged.
		Assert.Equal(2, Maths.ConvertToBaseUnits(2, "mho"));
	}

	[Fact]
	public void ParseStringSplitsAtTheFirstToken()
	{
		string first, last;
		// With no separator, the whole trimmed text becomes the first part and the second part is
		// empty; an empty input throws.
		StringUtils.ParseString(" key ", '=', out first, out last);
		Assert.Equal(new string[] {"key", ""}, new string[] {first, last});
		StringUtils.ParseString("key = value ", '=', out first, out last);
		Assert.Equal(new string[] {"key", "value"}, new string[] {first, last});
		Assert.Throws<Exception>(() => StringUtils.ParseString("", '=', out first, out last));
	}

	[Fact]
	public void ParseStringKeepsTheRestAfterTheFirstToken()
	{
		string first, last;
		// Only the first separator splits, and the rest is trimmed and kept whole as the second
		// part, separators included.
		StringUtils.ParseString("key = a=b", '=', out first, out last);
		Assert.Equal(new string[] {"key", "a=b"}, new string[] {first, last});
		StringUtils.ParseString(" a=b=c", '=', out first, out last);
		Assert.Equal(new string[] {"a", "b=c"}, new string[] {first, last});
	}

	[Fact]
	public void TextSearches()
	{
		string text = "first line\nGain = 3 dB\nlast Gain";
		// With false, the first argument is the text itself; with true, it names a file whose
		// lines are matched, here against an anchored regular expression.
		Assert.Equal(new object[] {"Gain = 3 dB", "last Gain"}, StringUtils.GetTextLines(text, "Gain", false).ToArray());
		string file = Station.Make() + @"\text.txt";
		File.WriteAllText(file, text);
		Assert.Equal(new object[] {"first line", "last Gain"}, StringUtils.GetTextLines(file, "^(first|last)", true).ToArray());
		// The fourth argument caps the number of replacements (-1 for no cap), and the fifth sets
		// where they begin.
		Assert.Equal("b-b-a", StringUtils.Replace("a-a-a", "a", "b", 2, 0));
		Assert.Equal("a-b-b", StringUtils.Replace("a-a-a", "a", "b", -1, 1));
		Assert.Equal("b-b", StringUtils.Replace("a-a", "a", "b"));
		// Occurrences count from 1: the third 'a' sits at index 4, a fourth does not exist and
		// gives null, and 0 throws ArgumentException.
		Assert.Equal(4, StringUtils.FindOccurrenceOf("a", "a-a-a", 3).Index);
		Assert.Null(StringUtils.FindOccurrenceOf("a", "a-a-a", 4));
		Assert.Throws<ArgumentException>(() => StringUtils.FindOccurrenceOf("a", "a", 0));
		Assert.Equal(2, StringUtils.FindOccurrenceOf(new ArrayList(new string[] {"B25", "P07", "X9.", "Z1"}), "B25 P07 X99"));
		Assert.Equal("***", StringUtils.RepeatString(3, '*'));
		// A count of 0 yields null, not an empty string.
		Assert.Null(StringUtils.RepeatString(0, '*'));
	}

	[Fact]
	public void ListsAndDelimitedStrings()
	{
		// Items are trimmed, and empty or blank ones are dropped.
		ArrayList list = StringUtils.ConvertStringToArrayList(" a,, b , ,c", ',');
		Assert.Equal(new object[] {"a", "b", "c"}, list.ToArray());
		Assert.Equal(1, StringUtils.FindIndexOf(list, "b"));
		// Lookup is case-sensitive, and a missing item throws.
		Assert.Throws<Exception>(() => StringUtils.FindIndexOf(list, "B"));
		Assert.Equal("a;b;c", StringUtils.ConvertCollectionToDelimeterString(list, ';'));
		// An item that contains the delimiter is rejected with ArgumentException.
		Assert.Throws<ArgumentException>(() => StringUtils.ConvertCollectionToDelimeterString(new string[] {"a;b"}, ';'));
	}

	[Fact]
	public void MultiMapKeepsAListPerKey()
	{
		MultiMap map = new MultiMap();
		map.Add("k", 1);
		map.Add("k", 2);
		// A null value for a new key creates an empty list, while a null for a key that already
		// has values throws.
		map.Add("empty", null);
		Assert.Equal(new object[] {1, 2}, map["k"].ToArray());
		Assert.Empty(map["empty"]);
		Assert.Null(map["none"]);
		Assert.Throws<ArgumentNullException>(() => map.Add("k", null));
		Assert.True(map.ContainsValue(2) && map.ContainsValue(null) && map.ContainsKey("empty"));
		Assert.False(map.ContainsValue(3));

		// Changes to the clone leave the original's lists alone, so map still holds two values
		// under k.
		MultiMap copy = (MultiMap)map.Clone();
		copy.Add("k", 3);
		copy.Remove("empty");
		Assert.Equal(2, map["k"].Count);
		Assert.False(copy.ContainsValue(null));
		Assert.Throws<ArgumentOutOfRangeException>(() => copy.Remove("empty"));
		int entries = 0;
		// Enumeration yields one entry per key with its list as the value. The empty key adds
		// nothing, so two keys hold two values.
		foreach (DictionaryEntry e in map) entries += ((ArrayList)e.Value).Count;
		Assert.Equal(new int[] {2, 2}, new int[] {map.Count, entries});
		map.Clear();
		Assert.Equal(0, map.Count);
	}
}
