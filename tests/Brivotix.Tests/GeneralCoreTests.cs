/*
 * Unit checks for Base64, AsciiUtils and Logger. The assembly attribute turns off parallel running
 * for the whole test assembly, since its tests share the static logging switch, the settings file
 * beside the binaries, and the database.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using Brivotix.General.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brivotix.Tests
{
    public class GeneralCoreTests
    {
        /// <summary>
        /// Three input bytes make four characters with no padding, as in Man; two bytes end with
        /// one '=' (Ma) and one byte ends with two (M).
        /// </summary>
        [Theory]
        [InlineData("Man", "TWFu")]
        [InlineData("Ma", "TWE=")]
        [InlineData("M", "TQ==")]
        [InlineData("secret1", "c2VjcmV0MQ==")]
        public void Base64EncodesAndDecodesWithPadding(string plain, string encoded)
        {
            Assert.Equal(encoded, new Base64().encode(Encoding.UTF8.GetBytes(plain)));
            Assert.Equal(plain, Encoding.UTF8.GetString(new Base64().decode(encoded)));
        }

        [Fact]
        public void AsciiUtilsFormatsAndEncodesHtml()
        {
            // format pads to the given width with the given character, on the left when the last
            // argument is 0 and on the right when it is 1; a longer value, such as 1234 with width
            // 3, comes back whole.
            Assert.Equal("007", AsciiUtils.format("7", "0", 3, 0));
            Assert.Equal("7  ", AsciiUtils.format("7", " ", 3, 1));
            Assert.Equal("1234", AsciiUtils.format("1234", "0", 3, 0));
            // The markup characters and the spaces become entities, and the accented letters
            // become their named entities. htmlDecode reverses this exactly and returns null for
            // null.
            Assert.Equal("&lt;a&gt;&nbsp;Mar&iacute;a&nbsp;&Ntilde;", AsciiUtils.htmlEncode("<a> María Ñ"));
            Assert.Equal("<a> María Ñ", AsciiUtils.htmlDecode("&lt;a&gt;&nbsp;Mar&iacute;a&nbsp;&Ntilde;"));
            Assert.Null(AsciiUtils.htmlDecode(null));
        }

        [Fact]
        public void LoggerWritesTheDaysFileOnlyWhileLoggingIsOn()
        {
            string app = "LoggerTest" + Guid.NewGuid().ToString("N");
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs",
                app + "_Log_" + DateTime.Now.ToShortDateString().Replace("/", "-") + ".log");
            Logger logger = new Logger(app);
            // Logging is switched off before the first write, so no file yet exists for this new
            // application name; the finally block switches it off again because the switch is
            // shared with other tests.
            DEBUG.setLogging(false);
            logger.Write("hidden");
            Assert.False(File.Exists(file));
            DEBUG.setLogging(true);
            try
            {
                logger.Write("first");
                // Each argument is written inside its own brackets, so these two give
                // [second][here].
                logger.Write("second", "here");
            }
            finally { DEBUG.setLogging(false); }
            string text = File.ReadAllText(file);
            Assert.Contains("[first]", text);
            Assert.Contains("[second][here]", text);
            Assert.DoesNotContain("hidden", text);
        }
    }
}
