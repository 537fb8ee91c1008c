/*
 * Unit tests of NavigatorUtilities, of MoveHistory.ConvertToInt32 and of NavigatorLogger, none of
 * which touch a database. They cover conversions with fallbacks, ordering of versions and IPv4
 * addresses, XML tag wrapping, angles kept in DU, typed SqlCommand parameters and the logger's
 * Trace output. The logger's Trace output is shared static state, so its test restores it in
 * finally.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Navigator.Brivetia.Services.MoveFunctions.Tests
{
    public class UtilitiesTests
    {
        [Fact]
        public void ValueConversions()
        {
            DateTime date = new DateTime(2026, 3, 2, 10, 0, 0);

            Assert.Equal(42, NavigatorUtilities.ConvertToInt32("42", 0));
            Assert.Equal(12, MoveHistory.ConvertToInt32("12", 0));
            Assert.Equal(date, NavigatorUtilities.ConvertToDateTime("2026-03-02 10:00:00", DateTime.MinValue));
            Assert.Equal(1.5m, NavigatorUtilities.ConvertToDecimal("1.5"));
            Assert.Equal(TimeSpan.FromSeconds(90), NavigatorUtilities.ConvertToTimeSpan(90, TimeSpan.Zero));
            // The date comes from the first argument and the time of day, milliseconds included,
            // from the second.
            Assert.Equal(new DateTime(2026, 3, 2, 7, 8, 9, 10), NavigatorUtilities.CreateDateTime(date, new DateTime(1, 1, 1, 7, 8, 9, 10)));
            // DateTimeDistance is the first time minus the second in seconds, so a later second
            // argument gives -90; the Module form drops the sign.
            Assert.Equal(-90, NavigatorUtilities.DateTimeDistance(date, date.AddSeconds(90)));
            Assert.Equal(90, NavigatorUtilities.DateTimeDistanceModule(date, date.AddSeconds(90)));
            // The tolerance is taken against the second value: 0.1 of 100 allows a difference of
            // 10, so 105 passes and 111 does not.
            Assert.True(NavigatorUtilities.ComapareDecimal(105m, 100m, 0.1m));
            Assert.False(NavigatorUtilities.ComapareDecimal(111m, 100m, 0.1m));
            Assert.True(NavigatorUtilities.AskNull(""));
            Assert.False(NavigatorUtilities.AskNull("a"));
            Assert.Equal("0AFF", NavigatorUtilities.ByteArrayToString(new byte[] { 0x0A, 0xFF }));
            // Each ID is 19 digits, and 20000 IDs drawn in parallel must all differ.
            Assert.Matches("^[0-9]{19}$", NavigatorUtilities.GenerateMessageID());
            ConcurrentBag<string> ids = new ConcurrentBag<string>();
            Parallel.For(0, 20000, i => ids.Add(NavigatorUtilities.GenerateMessageID()));
            Assert.Equal(ids.Count, ids.Distinct().Count());
        }

        [Fact]
        public void ConversionsFallBackToDefaultsOnBadInput()
        {
            Assert.Equal(7, NavigatorUtilities.ConvertToInt32("x", 7));
            Assert.Equal(7, NavigatorUtilities.ConvertToInt32(null, 7));
            // 99999999999 overflows Int32, so it falls back to the default just as unparsable text
            // and null do.
            Assert.Equal(7, NavigatorUtilities.ConvertToInt32("99999999999", 7));
            Assert.Equal(3, MoveHistory.ConvertToInt32("x", 3));
            Assert.Equal(3, MoveHistory.ConvertToInt32("", 3));
            Assert.Equal(DateTime.MaxValue, NavigatorUtilities.ConvertToDateTime("not a date", DateTime.MaxValue));
            Assert.Equal(2m, NavigatorUtilities.ConvertToDecimal("abc", 2m));
            // Called without a default, ConvertToDecimal falls back to 0.
            Assert.Equal(0m, NavigatorUtilities.ConvertToDecimal(null));
            Assert.Equal(TimeSpan.Zero, NavigatorUtilities.ConvertToTimeSpan(0, TimeSpan.Zero));
            // TestNull returns the given fallback for null, or an empty string when no fallback is
            // given.
            Assert.Equal("d", NavigatorUtilities.TestNull(null, "d"));
            Assert.Equal("", NavigatorUtilities.TestNull(null));
            Assert.Equal("", NavigatorUtilities.ByteArrayToString(null));
        }

        [Fact]
        public void VersionsAndAddressesAreOrdered()
        {
            Assert.Equal(1, NavigatorUtilities.CompareSoftwareVersion("1.2.10", "1.2.9"));
            Assert.Equal(0, NavigatorUtilities.CompareSoftwareVersion("1.2", "1.2.0"));
            Assert.Equal(-1, NavigatorUtilities.CompareSoftwareVersion("1.9.0.1", "1.10"));
            // Traced: 1·10^7 + 2·10^5 + 3·10^2 + 4 = 10200304. The decimal form is 1·10^8 + 2·10^4
            // + 3 + 4·10^-4.
            Assert.Equal(10200304, NavigatorUtilities.VersionToInteger("1.2.3.4"));
            Assert.Equal(100020003.0004m, NavigatorUtilities.VersionToDecimal("1.2.3.4"));
            // 10·2^24 + 1 = 167772161.
            Assert.Equal(167772161, NavigatorUtilities.IPAddressToInteger("10.0.0.1"));
            Assert.Equal(1, NavigatorUtilities.CompareIPAdress("192.168.0.10", "192.168.0.9"));
        }

        [Fact]
        public void AddressesFrom128UpCompareAboveLowerOnes()
        {
            // Addresses whose first octet is 128 or more set the top bit, yet must still order
            // above lower addresses in both directions.
            Assert.Equal(-1, NavigatorUtilities.CompareIPAdress("10.0.0.1", "192.168.0.1"));
            Assert.Equal(1, NavigatorUtilities.CompareIPAdress("192.168.0.1", "10.0.0.1"));
            Assert.Equal(-1, NavigatorUtilities.CompareIPAdress("127.255.255.255", "128.0.0.0"));
            Assert.Equal(0, NavigatorUtilities.CompareIPAdress("192.168.0.1", "192.168.0.1"));
        }

        [Fact]
        public void XmlTagIsWrappedAndUnwrapped()
        {
            // WrapTag escapes < as &lt;, and UnWrapTag returns the tag name and the unescaped
            // text.
            string xml = NavigatorUtilities.WrapTag("name", "a<b");

            Assert.Equal("<name>a&lt;b</name>", xml);
            Assert.Equal(new[] { "name", "a<b" }, NavigatorUtilities.UnWrapTag(xml));
        }

        [Fact]
        public void AnglesInDU()
        {
            // DU counts 36000 per degree, so 55.5° is 1998000 and -37.25° is -1341000. Unparsable
            // text falls back to the second argument in degrees, so 1 gives 36000. FormatAgree
            // prints degrees, minutes and seconds.
            Assert.Equal(1998000, NavigatorUtilities.ParseAgreeValue("55.5", 0));
            Assert.Equal(-1341000, NavigatorUtilities.ParseAgreeValue("-37.25", 0));
            Assert.Equal(36000, NavigatorUtilities.ParseAgreeValue("bad", 1));
            Assert.Equal("55~30'00''", NavigatorUtilities.FormatAgree(1998000));
            Assert.Equal("-37~15'00''", NavigatorUtilities.FormatAgree(-1341000));
            Assert.Equal(55.5m, NavigatorUtilities.FromDUToGratuate(1998000));
            Assert.Equal(55.5m, NavigatorUtilities.FromDUToGratuate(1998000m));
            Assert.Equal(Math.PI, (double)NavigatorUtilities.ToRadian(180m), 12);
            Assert.Equal(Math.PI / 2, NavigatorUtilities.ToRadianD(90), 12);
        }

        [Fact]
        public void SqlCommandParametersAreTypedAndPrinted()
        {
            // The command text alone is enough, since no connection is opened. Each helper sets
            // the SQL type, the string size and nullability. Only the Null variant is nullable,
            // and a null CLob is stored as DBNull.
            SqlCommand command = new SqlCommand("dbo.Proc");

            NavigatorUtilities.AddParamInt(command, "@n", 5);
            NavigatorUtilities.AddParamString(command, "@s", 10, null);
            NavigatorUtilities.AddParamTime(command, "@t", new DateTime(2026, 3, 2));
            NavigatorUtilities.AddParamDecimalNull(command, "@d", 2, 10);

            Assert.Equal(new[] { SqlDbType.Int, SqlDbType.NVarChar, SqlDbType.DateTime, SqlDbType.Decimal },
                new[] { command.Parameters[0].SqlDbType, command.Parameters[1].SqlDbType, command.Parameters[2].SqlDbType, command.Parameters[3].SqlDbType });
            Assert.Equal(10, command.Parameters["@s"].Size);
            Assert.False(command.Parameters["@n"].IsNullable);
            Assert.True(command.Parameters["@d"].IsNullable);
            // The printout starts with the command text and lists each parameter as name=[value];
            // a null string prints as empty brackets.
            Assert.StartsWith("SQL : dbo.Proc : @n=[5]; @s=[]; @t=[", NavigatorUtilities.ParametersToString(command));
            Assert.EndsWith("]; @d=[]; ", NavigatorUtilities.ParametersToString(command));

            NavigatorUtilities.AddParamCLob(command, "@c", null);
            Assert.Equal(DBNull.Value, command.Parameters["@c"].Value);
        }

        /// <summary>
        /// Each level writes its own suffix after the library name, and exception entries append
        /// the exception's text. Nothing is written while IsEnable is false. IsEnable is set back
        /// in finally because the logger is static and later tests depend on it.
        /// </summary>
        [Fact]
        public void LoggerWritesPrefixedLinesOnlyWhileEnabled()
        {
            StringWriter log = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(log);
            Trace.Listeners.Add(listener);
            try
            {
                NavigatorLogger.Add("one");
                NavigatorLogger.AddWarning("two");
                NavigatorLogger.AddError("three");
                NavigatorLogger.AddCriticalError("four");
                NavigatorLogger.Add(new InvalidOperationException("boom"), "five");
                NavigatorLogger.MethodError(new InvalidOperationException("bang"), "Six");
                NavigatorLogger.IsEnable = false;
                NavigatorLogger.AddError("hidden");
            }
            finally
            {
                NavigatorLogger.IsEnable = true;
                Trace.Listeners.Remove(listener);
            }

            string text = log.ToString();
            Assert.Contains("FuelHistory library: one", text);
            Assert.Contains("FuelHistory library.Warning: two", text);
            Assert.Contains("FuelHistory library.Error: three", text);
            Assert.Contains("FuelHistory library.CriticalError: four", text);
            Assert.Contains("FuelHistory library.Exception: five : System.InvalidOperationException: boom", text);
            Assert.Contains("FuelHistory library: Error in Six: System.InvalidOperationException: bang", text);
            Assert.DoesNotContain("hidden", text);
        }
    }
}
