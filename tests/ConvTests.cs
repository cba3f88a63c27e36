/*
 * Tests the Conv helpers for parsing and formatting numbers, nulls, dates, booleans, hex and bytes
 * by checking concrete input and output pairs. The constructor sets the current culture to en-US,
 * so each test starts from the same culture. The number-parsing theory then overrides it per case,
 * to show the results do not depend on whether the culture's decimal separator is a point or a
 * comma.
 */
using System;
using System.Collections;
using System.Globalization;
using Unity.JalvoDor.Utils;
using Xunit;

public class ConvTests
{
    public ConvTests()
    {
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
    }

    [Theory]
    [InlineData("en-US")]
    [InlineData("de-DE")]
    public void TextToNumbers(string culture)
    {
        // This runs once under a point-decimal culture and once under a comma-decimal one, and the
        // asserts below expect identical results from both, so a comma and a point must both read
        // as the decimal separator.
        CultureInfo.CurrentCulture = new CultureInfo(culture);
        Assert.Equal(1.5f, Conv.StringToSigle("1,5"));
        // Text after a second separator is expected to be dropped, so "1.5.3" reads as 1.5.
        Assert.Equal(1.5f, Conv.StringToSigle("1.5.3"));
        // Unparsable text gives 0 from the plain converters, while the Null variants below give
        // DBNull.Value for blank input, whitespace-only included.
        Assert.Equal(0, Conv.StringToSigle("abc"));
        Assert.Equal(2.25f, Conv.StringToFloatNull(" 2.25 "));
        Assert.Equal(2.25m, Conv.StringToDecimalNull("2,25"));
        Assert.Equal(DBNull.Value, Conv.StringToFloatNull("  "));
        Assert.Equal(DBNull.Value, Conv.StringToDecimalNull(""));
        Assert.Equal(DBNull.Value, Conv.StringToIntNull(" "));
        Assert.Equal(42, Conv.StringToIntNull(" 42 "));
        Assert.Equal(12, Conv.StringToInt("12"));
        // StringToInt does not accept a decimal: "1.5" gives 0 rather than a rounded or truncated
        // 1.
        Assert.Equal(0, Conv.StringToInt("1.5"));
        Assert.Equal(12, Conv.TryStringToInt("12"));
        // The second argument is the fallback returned when the text does not parse.
        Assert.Equal(7, Conv.TryStringToInt("x", 7));
    }

    [Fact]
    public void NumbersAndNullsToText()
    {
        // Padding counts digits only, so -7 at width 3 is "-007", and a width smaller than the
        // number (1234 at 2) does not truncate it.
        Assert.Equal("-007", Conv.IntToString(-7, 3));
        Assert.Equal("1234", Conv.IntToString(1234, 2));
        // 1.256 rounded to two places is "1.26"; with no places given, 1.5 keeps its single
        // decimal.
        Assert.Equal("1.26", Conv.SingleDBNullToString(1.256f, 2));
        Assert.Equal("1.5", Conv.SingleDBNullToString(1.5f));
        Assert.Equal(string.Empty, Conv.SingleDBNullToString(DBNull.Value));
        Assert.Equal("5", Conv.IntDBNullToString(5L));
        Assert.Equal(string.Empty, Conv.IntDBNullToString(null));
        Assert.Equal("NULL", Conv.NullStringToString(DBNull.Value));
        Assert.Equal("-", Conv.NullStringToString(null, "-"));
        Assert.Equal("3", Conv.NullStringToString(3));
        Assert.Equal(string.Empty, Conv.DBNullString(DBNull.Value));
        Assert.Null(Conv.StringToStringNull(string.Empty));
        Assert.Equal(DBNull.Value, Conv.StringToStringDBNull(string.Empty));
        // The separator follows every item, so a trailing comma is expected.
        Assert.Equal("a,b,", Conv.StringArrayToCommSep(new[] { "a", "b" }));
        Assert.Equal(new[] { "a", "b" }, Conv.ArrayListToStringArray(new ArrayList { "a", "b" }));
    }

    [Fact]
    public void StringToEnumIgnoresCaseAndGivesTheFirstForUnknown()
    {
        Assert.Equal(AnimatorParameterType.Trigger, Conv.StringToEnum(typeof(AnimatorParameterType), "TRIGGER"));
        // An unknown name does not throw; "none" gives Float.
        Assert.Equal(AnimatorParameterType.Float, Conv.StringToEnum(typeof(AnimatorParameterType), "none"));
    }

    [Fact]
    public void PxpDates()
    {
        var date = new DateTime(2024, 3, 5, 7, 8, 9);
        Assert.Equal("2024-03-05", Conv.DateTimeDBNullToPXPDateString(date));
        Assert.Equal("2024-03-05 07:08:09", Conv.DateTimeDBNullToPXPDateString(date, true, false));
        // The two flags pick time and compact form: (true, false) adds the time with dashes and
        // colons, and (true, true) drops all separators, giving yyyyMMdd HHmmss.
        Assert.Equal("20240305 070809", Conv.DateTimeDBNullToPXPDateString(date, true, true));
        Assert.Equal(string.Empty, Conv.DateTimeDBNullToPXPDateString(DBNull.Value));

        // Parsing accepts a point between minutes and seconds, a missing seconds part (read as 0)
        // and an unpadded month and day, but a compact 8-digit date gives null even though the
        // formatter above can produce one.
        Assert.Equal(date, Conv.PXPDateStrToDateTimeNull("2024-03-05 07:08.09"));
        Assert.Equal(new DateTime(2024, 3, 5, 7, 8, 0), Conv.PXPDateStrToDateTimeNull("2024-03-05 07:08"));
        Assert.Equal(new DateTime(2024, 3, 5), Conv.PXPDateStrToDateTimeNull("2024-3-5"));
        Assert.Null(Conv.PXPDateStrToDateTimeNull("20240305"));
        Assert.Null(Conv.PXPDateStrToDateTimeNull(null));
    }

    [Fact]
    public void Bools()
    {
        // Case and surrounding spaces are ignored. The second argument is the result for text that
        // is neither true nor false, so "false" still gives false with a default of true, and
        // "yes" gives the default.
        Assert.True(Conv.BoolFromString(" TRUE "));
        Assert.False(Conv.BoolFromString("false", true));
        Assert.True(Conv.BoolFromString("yes", true));
        Assert.True(Conv.BoolFromInt(1));
        // Only 1 maps to true; 2 gives false.
        Assert.False(Conv.BoolFromInt(2));
        Assert.Equal(1, Conv.IntFromBool(true));
        Assert.Equal(0, Conv.IntFromBool(false));
    }

    [Fact]
    public void BytesAndHex()
    {
        // An odd-length string drops its trailing half byte, so "0aFFc" gives two bytes, and hex
        // case does not matter.
        Assert.Equal(new byte[] { 0x0A, 0xFF }, Conv.HexStringToByteArray("0aFFc"));
        Assert.Equal(15, Conv.HexStringToByte("F"));
        Assert.Equal(0, Conv.HexStringToByte(""));
        // A non-hex digit counts as 0, so "ZB" is 0x0B, and an empty string is 0.
        Assert.Equal(0x0B, Conv.HexStringToByte("ZB"));
        Assert.Equal("0AFF", Conv.ByteArrayToHexString(new byte[] { 10, 255 }));
        // A value outside 0 to 15 gives a space rather than throwing.
        Assert.Equal(' ', Conv.GetHexChar(16));
        // StringEToByteArray appends a zero terminator: "Hi" becomes 72, 105, 0.
        Assert.Equal(new byte[] { 72, 105, 0 }, Conv.StringEToByteArray("Hi"));
        // Each char keeps only its low byte, so U+0105 becomes 0x05; the reverse maps each byte to
        // the char with the same code, so 255 becomes U+00FF.
        Assert.Equal(new byte[] { 72, 0x05 }, Conv.ByteArrayFromString("H\u0105"));
        Assert.Equal("H\u00FF", Conv.StringFromByteArray(new byte[] { 72, 255 }));
    }

    [Fact]
    public void DegreesAndRadians()
    {
        // The comparison is to 5 places (4 below) because the float conversions are inexact; PI12
        // must come out as 90 degrees.
        Assert.Equal(Conv.PI, Conv.DegToRad(180), 5);
        Assert.Equal(90, Conv.RadToDeg(Conv.PI12), 4);
    }

    [Fact]
    public void SingleBytesRoundTrip()
    {
        // -1.25 is exactly representable in binary, so it must survive the 4-byte round trip
        // unchanged.
        byte[] data = Conv.SingleData(-1.25f);
        Assert.Equal(4, data.Length);
        Assert.Equal(-1.25f, Conv.SingleFromData(data));
    }
}
