/*
 * Checks CMISC's number helpers: hex parsing, inclusive range checks, rounding half away from
 * zero, and digit counts per model.
 */
using TALRITIX;
using Xunit;

public class CmiscTests
{
	readonly CMISC misc = new CMISC();

	/// <summary>
	/// "1A" gives 1 × 16 + 10 = 26; the ninth digit's weight is 16^8 = 2^32, which wraps to 0 in a
	/// uint.
	/// </summary>
	[Theory]
	[InlineData("1A", 26u)]
	[InlineData("ff", 255u)]
	[InlineData("", 0u)]
	[InlineData("G", 23u)]           // not a hex letter: taken as a decimal digit
	[InlineData("100000000", 0u)]    // the ninth digit's weight wraps to 0
	public void StringToHex(string s, uint expected)
	{
		Assert.Equal(expected, misc.StringToHex(s));
	}

	[Fact]
	public void CheckRange_BoundsAreInclusiveAndNaNIsInRange()
	{
		Assert.Equal(0, misc.CheckRangeInt(5, 5, 10));
		Assert.Equal(0, misc.CheckRangeInt(10, 5, 10));
		Assert.Equal(1, misc.CheckRangeInt(11, 5, 10));
		Assert.Equal(1, misc.CheckRangeFloat(-0.1, 0, 1));
		Assert.Equal(0, misc.CheckRangeFloat(1, 0, 1));
		Assert.Equal(0, misc.CheckRangeFloat(double.NaN, 0, 1));
	}

	[Fact]
	public void Rounding_IsHalfAwayFromZero()
	{
		Assert.Equal(3, misc.round(2.5));
		Assert.Equal(-3, misc.round(-2.5));
		Assert.Equal(1.24, misc.double_norm_val(1.236, 2), 10);
		Assert.Equal(-1.24, misc.double_norm_val(-1.236, 2), 10);
	}

	[Fact]
	public void GetVorkomma_CountsOnlyForTheUIModels()
	{
		// Module1.device is static, so the last value assigned here carries over to later tests.
		Module1.device = Module1.UIR120_420;
		Assert.Equal(0, misc.GetVorkomma(0.5));
		Assert.Equal(3, misc.GetVorkomma(123.4));
		Module1.device = 1;
		Assert.Equal(0, misc.GetVorkomma(123.4));
	}
}
