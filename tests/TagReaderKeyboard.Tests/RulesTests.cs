/*
 * Unit tests of the version rules, EPC decoding and parsing helpers, with no device or form
 * involved. They pin down that a version range includes both ends, that a null range accepts
 * anything, and that parsing ignores the current culture.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading;
using Xunit;

namespace TagReaderKeyboard.Tests
{
	/// <summary>
	/// No FormTests base, since no form is created here.
	/// </summary>
	public class RulesTests
	{
		[Fact]
		public void VersionSupportFollowsTheInclusiveRange()
		{
			VersionRange range = new VersionRange("2.2.0", "2.9.0");
			Assert.Equal(Version.Support.Supported, new Version(2, 2, 0).IsInRange(range));
			Assert.Equal(Version.Support.Supported, new Version(2, 9, 0).IsInRange(range));
			// 2.1.9999 is still below 2.2.0, however large the build.
			Assert.Equal(Version.Support.TooOld, new Version(2, 1, 9999).IsInRange(range));
			Assert.Equal(Version.Support.TooNew, new Version(3, 1, 0).IsInRange(range));
			// A null range accepts any version.
			Assert.Equal(Version.Support.Supported, new Version(new byte[] { 2, 10 }).IsInRange(null));
			Assert.Equal(Version.Support.Supported, new Version(1, 92, 0).IsInRange(new VersionRange("1.92")));
			Assert.Equal(Version.Support.Unsupported, default(Version.Support));
		}

		[Fact]
		public void VersionParsesPrintsAndCompares()
		{
			Version v = new Version("2.2.9967");
			Assert.Equal("2.2.9967", v.ToString());
			// A two-part version has build -1.
			Assert.Equal(-1, new Version("1.92").Build);
			Assert.True(new Version(2, 2, 9966) < v);
			Assert.True(new Version(2, 3, 0) > v);
			Assert.True(new Version(2, 2, 9967) >= v);
			Assert.True(v > null);
			// Null sorts below any version.
			Assert.False(null > v);
		}

		[Fact]
		public void EpcDecodesPaddedAsciiOnly()
		{
			byte[] epc = new byte[12];
			Encoding.ASCII.GetBytes("AAA123").CopyTo(epc, 0);
			Assert.Equal("AAA123", RREncryption.rrDecodeEPC(epc));
			// Non-ASCII bytes, or zeros between the characters, yield an empty string.
			Assert.Equal("", RREncryption.rrDecodeEPC(new byte[] { 0xE2, 0x00, 0x34, 0x12 }));
			Assert.Equal("", RREncryption.rrDecodeEPC(new byte[] { 0x41, 0x00, 0x42, 0x00 }));
		}

		[Fact]
		public void ParsingHelpersReadPortsAndVoltages()
		{
			int port;
			Assert.True(Utils.ExtractInt("COM12", out port));
			Assert.Equal(12, port);

			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// German culture writes decimals with a comma, so parsing "2.73" here shows the
			// current culture is not used.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				decimal voltage;
				Assert.True(Utils.ExtractDecimal("2.73 V", out voltage));
				Assert.Equal(2.73m, voltage);
				Assert.False(Utils.ExtractDecimal(null, out voltage));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
			Assert.Equal("0A-FF", Utils.BytesToHexString(new byte[] { 0x0A, 0xFF }, "-"));
			// 0x0A + 0xFF = 0x109, unsigned and not wrapped to a byte.
			Assert.Equal(0x109u, Utils.SimpleSum(new byte[] { 0x0A, 0xFF }));
		}
	}
}
