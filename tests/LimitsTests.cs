/*
 * Checks the comparisons in Limits: the two-sided and one-sided kinds at their edges, type
 * promotion in Compare, the uncertainty bands of the WithinLimits overloads, and how a list of
 * statuses is summarized. A value of 99999 is used as NA.
 */
using System;
using System.Collections;
using Xunit;
using Agilent.SAFaultDetectives.TestLib;

public class LimitsTests
{
	const int P = TestUtils.TEST_RESULT_PASSED, F = TestUtils.TEST_RESULT_FAILED, S = TestUtils.TEST_RESULT_SKIPPED;
	const double NA = 99999;

	/// <summary>
	/// Each kind is tried with the value on the min and on the max; an inside value always passes
	/// and one above max always fails.
	/// </summary>
	[Theory]
	[InlineData(Limits.TwoSidedType.Inclusive, P, P)]
	[InlineData(Limits.TwoSidedType.Exclusive, F, F)]
	[InlineData(Limits.TwoSidedType.MinInclusiveMaxExclusive, P, F)]
	[InlineData(Limits.TwoSidedType.MinExclusiveMaxInclusive, F, P)]
	public void TwoSidedKindsAtTheirEdges(Limits.TwoSidedType kind, int atMin, int atMax)
	{
		// Ints and doubles are mixed in the arguments, so the comparison must promote them.
		Assert.Equal(atMin, Limits.DoTwoSidedComparison(kind, 1, 1.0, 5.0));
		Assert.Equal(atMax, Limits.DoTwoSidedComparison(kind, 5.0, 1, 5.0));
		Assert.Equal(P, Limits.DoTwoSidedComparison(kind, 3.0, 1.0, 5.0));
		Assert.Equal(F, Limits.DoTwoSidedComparison(kind, 5.5, 1.0, 5.0));
	}

	[Theory]
	[InlineData(Limits.OneSidedType.LessThan, F, P)]
	[InlineData(Limits.OneSidedType.LessThanOrEqual, P, P)]
	[InlineData(Limits.OneSidedType.GreaterThan, F, F)]
	[InlineData(Limits.OneSidedType.GreaterThanOrEqual, P, F)]
	[InlineData((Limits.OneSidedType)9, P, F)]
	public void OneSidedKinds(Limits.OneSidedType kind, int atValue, int below)
	{
		// The arguments are the kind, the value and the limit, so LessThan passes 2 against 3 but
		// not 3 against 3.
		Assert.Equal(atValue, Limits.DoOneSidedComparison(kind, 3.0, 3));
		Assert.Equal(below, Limits.DoOneSidedComparison(kind, 2.0, 3));
	}

	[Fact]
	public void CompareTypePromotionAndErrors()
	{
		Assert.Equal(1, Limits.Compare(3, 2.5));
		Assert.Equal(0, Limits.Compare(2L, 2.0m));
		Assert.True(Limits.IsEqualTo(2, 2.0f));
		Assert.True(Limits.IsLessThan(1.5f, 2) && Limits.IsGreaterThan(3, 2.5) && Limits.IsGreaterThanOrEqualTo(2, 2.0));
		// A string cannot be promoted, so Compare throws with both values quoted in the message
		// and the cause kept as the inner exception.
		Exception e = Assert.Throws<Exception>(() => Limits.Compare("a", 1));
		Assert.Contains("'a' and '1'", e.Message);
		Assert.NotNull(e.InnerException);
		Assert.Throws<Exception>(() => Limits.IsLessThan(null, 1));
		Assert.Equal(NA, Limits.PromoteToDouble(ConstValue.NA));
		Assert.Throws<Exception>(() => Limits.PromoteToDouble("1"));
		Assert.True(Limits.CompareArraySize(new int[2], new double[2]));
		Assert.False(Limits.CompareArraySize(new int[2], new int[3]));
		// A 2 by 1 array does not match a length-2 array, because their ranks differ.
		Assert.False(Limits.CompareArraySize(new int[2, 1], new int[2]));
	}

	[Fact]
	public void IsFailedLimitsExcludesBothBounds()
	{
		// A value equal to either bound counts as failed.
		Assert.True(Limits.IsFailedLimits(1, 1, 5));
		Assert.True(Limits.IsFailedLimits(5, 1, 5));
		Assert.False(Limits.IsFailedLimits(3, 1, 5));
	}

	[Fact]
	public void UncertaintyBandsSkipAroundEachLimit()
	{
		// In this overload, a band of the uncertainty around each limit skips: 0.9 and 5.1 lie
		// within 0.2 of 1 and 5, while 0.8, at the band's edge, fails.
		Assert.Equal(S, Limits.WithinLimits(0.9, 1, 5, 0.2));
		Assert.Equal(S, Limits.WithinLimits(5.1, 1, 5, 0.2));
		Assert.Equal(F, Limits.WithinLimits(0.8, 1, 5, 0.2));
		Assert.Equal(P, Limits.WithinLimits(3, 1, 5, 0.2));
		Assert.Equal(F, Limits.WithinLimits(6, 1, 5, 0.2));
	}

	[Fact]
	public void ScalarLimitsWithNAAndUncertainty()
	{
		// With false, values within the uncertainty inside a limit skip, such as 1.1 and 4.9 for
		// limits 1 and 5 with 0.2. An NA limit leaves that side open, and min above max or an NA
		// uncertainty throws.
		Assert.Equal(F, Limits.WithinLimits(0.7, 1, 5, -0.2, false));
		Assert.Equal(S, Limits.WithinLimits(1.1, 1, 5, 0.2, false));
		Assert.Equal(S, Limits.WithinLimits(4.9, 1, 5, 0.2, false));
		Assert.Equal(P, Limits.WithinLimits(3, 1, 5, 0.2, false));
		Assert.Equal(P, Limits.WithinLimits(1e6, 1, NA, 0.2, false));
		Assert.Equal(P, Limits.WithinLimits(-1e6, NA, 5, 0.2, false));
		Assert.Equal(F, Limits.WithinLimits(6, NA, 5, 0.2, false));
		Assert.Throws<Exception>(() => Limits.WithinLimits(3, 5, 1, 0.2, false));
		Assert.Throws<Exception>(() => Limits.WithinLimits(3, 1, 5, NA, false));
	}

	[Fact]
	public void ArrayLimitsGiveEachElementItsResult()
	{
		string[] passFail;
		// Each element gets its own text: 1.1 skips despite a negative uncertainty, an NA
		// measurement reads NA, and the 0.5 fail decides the overall result.
		int result = Limits.WithinLimits(new double[] {3, 1.1, NA, 0.5}, new double[] {1, 1, 1, 1},
			new int[] {5, 5, 5, 5}, new double[] {0.2, -0.2, 0.2, 0.2}, out passFail);
		Assert.Equal(new string[] {"pass", "skip", "NA", "fail"}, passFail);
		Assert.Equal(F, result);
		Assert.Equal(S, Limits.WithinLimits(new double[] {4.9}, new double[] {NA}, new double[] {5}, new double[] {0.2}, out passFail));
		// A min above max throws, and so do lists of different lengths.
		Assert.Throws<Exception>(() => Limits.WithinLimits(new double[] {3}, new double[] {5}, new double[] {1}, new double[] {0}, out passFail));
		Assert.Throws<Exception>(() => Limits.WithinLimits(new double[] {3}, new double[] {1, 1}, new double[] {5}, new double[] {0}, out passFail));
	}

	[Fact]
	public void ArrayFailIsNotHiddenByALaterSkip()
	{
		string[] passFail;
		// A fail stays the overall result even when a skip follows it.
		Assert.Equal(F, Limits.WithinLimits(new double[] {0.5, 1.1}, new double[] {1, 1}, new double[] {5, 5}, new double[] {0.2, 0.2}, out passFail));
		Assert.Equal(new string[] {"fail", "skip"}, passFail);
	}

	[Fact]
	public void SummarizeTestResultFailsOnAnyFail()
	{
		// A skip leaves a pass as a pass, any fail wins, and an empty list passes.
		Assert.Equal(P, Limits.SummarizeTestResult(P, S, P));
		Assert.Equal(F, Limits.SummarizeTestResult(F, P, S));
		Assert.Equal(P, Limits.SummarizeTestResult(new ArrayList()));
		Assert.Equal(F, Limits.SummarizeTestResult(new ArrayList(new int[] {S, F, P})));
		// Statuses outside those accepted, such as 2 or Status.abort, throw.
		Assert.Throws<Exception>(() => Limits.SummarizeTestResult(P, 2));
		Assert.Throws<Exception>(() => Limits.SummarizeTestResult(new ArrayList(new int[] {(int)Status.abort})));
	}
}
