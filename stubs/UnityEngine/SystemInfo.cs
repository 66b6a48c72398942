// Stand-in for UnityEngine.SystemInfo (and UnityEngine.DeviceType): facts about the device, read
// from this machine.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum DeviceType
    {
        Desktop = 3 // the engine's number for it: the game sends it as its device type id
    }

    public static class SystemInfo
    {
        /// <summary>The machine's product name (Linux DMI), else the OS and architecture.</summary>
        public static string deviceModel
        {
            get
            {
                string model = ReadFirstLine("/sys/devices/virtual/dmi/id/product_name");
                return string.IsNullOrEmpty(model) ? RuntimeInformation.OSDescription + " " + RuntimeInformation.OSArchitecture : model;
            }
        }

        public static string deviceName
        {
            get { return Environment.MachineName; }
        }

        public static DeviceType deviceType
        {
            get { return DeviceType.Desktop; }
        }

        /// <summary>PCI device id of the first graphics card (Linux DRM), 0 when none is found.</summary>
        public static int graphicsDeviceID
        {
            get
            {
                string id = ReadFirstLine("/sys/class/drm/card0/device/device");
                int value;
                if (id != null && int.TryParse(id.Replace("0x", ""), System.Globalization.NumberStyles.HexNumber, null, out value))
                    return value;
                return 0;
            }
        }

        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription; }
        }

        public static int processorCount
        {
            get { return Environment.ProcessorCount; }
        }

        /// <summary>The processor's model name (Linux /proc/cpuinfo), else its architecture.</summary>
        public static string processorType
        {
            get
            {
                try
                {
                    if (File.Exists("/proc/cpuinfo"))
                    {
                        string line = File.ReadLines("/proc/cpuinfo").FirstOrDefault(l => l.StartsWith("model name"));
                        if (line != null)
                            return line.Substring(line.IndexOf(':') + 1).Trim();
                    }
                }
                catch (IOException)
                {
                }
                return RuntimeInformation.ProcessArchitecture.ToString();
            }
        }

        /// <summary>The machine's memory in megabytes (Linux /proc/meminfo, else what the runtime reports).</summary>
        public static int systemMemorySize
        {
            get
            {
                try
                {
                    if (File.Exists("/proc/meminfo"))
                    {
                        string line = File.ReadLines("/proc/meminfo").FirstOrDefault(l => l.StartsWith("MemTotal:"));
                        long kb;
                        if (line != null && long.TryParse(line.Substring(9).Replace("kB", "").Trim(), out kb))
                            return (int)(kb / 1024);
                    }
                }
                catch (IOException)
                {
                }
                return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
            }
        }

        static string ReadFirstLine(string path)
        {
            try
            {
                return File.Exists(path) ? File.ReadLines(path).FirstOrDefault()?.Trim() : null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
