// Stand-in for the Norvelia device info plugin (Norvelia.Unity.Utilities.DeviceInfo): the unique id
// of this device, read from this machine (/etc/machine-id, else the machine name).
using System;
using System.IO;

namespace Norvelia.Unity.Utilities.DeviceInfo
{
    public static class DeviceInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                try
                {
                    if (File.Exists("/etc/machine-id"))
                    {
                        string id = File.ReadAllText("/etc/machine-id").Trim();
                        if (id.Length > 0)
                            return id;
                    }
                }
                catch (IOException)
                {
                }
                return Environment.MachineName;
            }
        }
    }
}
