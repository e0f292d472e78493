using System;
using System.IO;
using System.Linq;

namespace Brivotix.HardwareInfo
{
    /// <summary>
    /// Facts about this machine's hardware that the licences are bound to.
    /// </summary>
    public class HardwareInfo
    {
        /// <summary>
        /// This machine's processor identifier. WMI is not in Mono, so it is read from what Linux
        /// shows of the first processor: vendor, family, model and stepping, for example
        /// "GenuineIntel-6-85-7"; on Arm, which shows none of these, implementer, architecture,
        /// variant, part and revision, for example "0x41-8-0x3-0xd0c-1".
        /// </summary>
        public string GetCPUId()
        {
            string[] first = File.ReadAllText("/proc/cpuinfo").Split(new[] { "\n\n" }, StringSplitOptions.None)[0].Split('\n');
            string[] keys = first.Any(line => line.Split(':')[0].Trim() == "vendor_id")
                ? new[] { "vendor_id", "cpu family", "model", "stepping" }
                : new[] { "CPU implementer", "CPU architecture", "CPU variant", "CPU part", "CPU revision" };
            return string.Join("-", keys.Select(key =>
                first.Where(line => line.Split(':')[0].Trim() == key).Select(line => line.Split(':')[1].Trim()).FirstOrDefault()));
        }
    }
}
