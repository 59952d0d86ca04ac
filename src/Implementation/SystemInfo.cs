namespace pridelin.Implementation
{
    using System;
    using System.Linq;
    using System.Management;

    /// <summary>
    /// Fills the system information that home and the scan screen show, from WMI.
    /// </summary>
    public static class SystemInfo
    {
        public static void Fill()
        {
            Scan.system_info = Environment.MachineName + " [" + Environment.UserName + "]";
            Properties.Settings.Default.sys_info = Query("Win32_OperatingSystem", "Caption");
            Properties.Settings.Default.cpu_info = Query("Win32_Processor", "Name");
            Properties.Settings.Default.computer_manufacture = Query("Win32_ComputerSystem", "Manufacturer");
            Properties.Settings.Default.computer_info = Query("Win32_ComputerSystem", "Model");
            Properties.Settings.Default.installed_info = InstallDate(Query("Win32_OperatingSystem", "InstallDate"));
        }

        /// <summary>
        /// One property of the first instance of a WMI class; "" when WMI can't answer.
        /// </summary>
        private static string Query(string wmiClass, string property)
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT " + property + " FROM " + wmiClass))
                {
                    return searcher.Get().Cast<ManagementBaseObject>().Select(o => Convert.ToString(o[property])).FirstOrDefault() ?? "";
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// A WMI date (e.g. 20240131093000.000000+060) as a plain date; "" when there is none.
        /// </summary>
        private static string InstallDate(string wmiDate)
        {
            try
            {
                return ManagementDateTimeConverter.ToDateTime(wmiDate).ToString("dd MMMM yyyy");
            }
            catch
            {
                return "";
            }
        }
    }
}
