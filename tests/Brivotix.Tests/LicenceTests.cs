/*
 * Writes licences with LicenseManager.CreateLicence into temporary files, then checks their layout
 * and each refusal that ValidateLicence reports through getDescription. Licence makes a licence
 * for a given application code and CPU id, running from From to To, with quantity 25. Because
 * ValidateLicence takes the date to check against, passing InRange reaches the checks that come
 * after the date check.
 */
using System;
using System.IO;
using Xunit;

namespace Brivotix.Tests
{
    // Every licence written here ended in 2000, so none is valid now; the checks after the dates
    // are reached by validating as of a day in 2000.
    public class LicenceTests
    {
        private static readonly DateTime From = new DateTime(2000, 1, 1), To = new DateTime(2000, 12, 31), InRange = new DateTime(2000, 6, 1);

        private static string Licence(string appCode, string cpuId)
        {
            string file = Path.GetTempFileName();
            new Brivotix.LicenseManager.LicenseManager().CreateLicence(appCode, "VTSuite", cpuId, 25, "Brivotix Test", file, From, To);
            return file;
        }

        [Fact]
        public void CreateLicenceWritesTheSignedLines()
        {
            // Eight lines: a 30-hex-digit line, From and To as yyyyMMdd, four KEY=value lines, and
            // a second 30-hex-digit line. Split('\n') gives exactly eight parts only if no line
            // break ends the file.
            string[] lines = File.ReadAllText(Licence("VTS", "CPU-1")).Split('\n');
            Assert.Equal(8, lines.Length);
            Assert.Matches("^[0-9A-F]{30}$", lines[0]);
            Assert.Equal(new[] { "20000101", "20001231", "APP_CODE=VTS", "APP_NAME=VTSuite", "QUANTITY=25", "CUSTOMER=Brivotix Test" },
                         new[] { lines[1], lines[2], lines[3], lines[4], lines[5], lines[6] });
            Assert.Matches("^[0-9A-F]{30}$", lines[7]);
        }

        [Fact]
        public void ValidateLicenceRefusesEachFaultWithItsDescription()
        {
            Brivotix.LicenseManager.LicenseManager manager = new Brivotix.LicenseManager.LicenseManager();
            Assert.False(manager.ValidateLicence("VTS", "VTSuite", "/nonexistent/licence.key", InRange, false));
            Assert.StartsWith("LicenseKey File not found", manager.getDescription());

            string changed = Licence("VTS", "CPU-1");
            // Changing only the QUANTITY text is enough for validation to fail with LicenseKey
            // Changed, even with the dates in range.
            File.WriteAllText(changed, File.ReadAllText(changed).Replace("QUANTITY=25", "QUANTITY=95"));
            Assert.False(manager.ValidateLicence("VTS", "VTSuite", changed, InRange, false));
            Assert.Equal("LicenseKey Changed", manager.getDescription());

            string licence = Licence("VTS", "CPU-1");
            // Today is past To, so the licence is refused as expired; the checks that follow use
            // InRange instead.
            Assert.False(manager.ValidateLicence("VTS", "VTSuite", licence, DateTime.Today, false));
            Assert.StartsWith("License has caducated", manager.getDescription());
            Assert.False(manager.ValidateLicence("OTHER", "VTSuite", licence, InRange, false));
            Assert.Equal("Licenses is not for Application", manager.getDescription());
            // The last argument turns on the CPU check, and a licence made for CPU-1 is refused on
            // this machine. Quantity and company are still read from the file after the refusal.
            Assert.False(manager.ValidateLicence("VTS", "VTSuite", licence, InRange, true));
            Assert.Equal("CPU ID is not licensed", manager.getDescription());
            Assert.Equal(25, manager.getLicenseQuantity());
            Assert.Equal("Brivotix Test", manager.getCompany());
        }
    }
}
