/*
 * Keeps per-user values that outlive a run. Each property reads and writes one named entry of the
 * ApplicationSettingsBase store through its indexer. Default hands out one synchronized instance,
 * so the window and the background threads work on the same values. SystemInfo.Fill writes the
 * five machine-description entries on each start.
 */
namespace pridelin.Properties
{
    using System.Configuration;

    /// <summary>
    /// The program's user-scoped settings, saved per user by Save().
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so each property read or write takes a lock, which lets
        /// background threads touch settings while the window does; the field is built once, with
        /// the class.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            // Every caller gets this same wrapped instance; a separate new Settings() would not
            // share its unsaved changes.
            get { return defaultInstance; }
        }

        /// <summary>
        /// Each property follows one pattern: the attribute makes it per user, and the default
        /// applies until a value is set. The indexer key must equal the property name, since the
        /// base class finds the entry by that string.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string GeneralSetting
        {
            // Before any value is set, this returns the default "" rather than null.
            get { return (string)this["GeneralSetting"]; }
            set { this["GeneralSetting"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ScanSetting
        {
            get { return (string)this["ScanSetting"]; }
            set { this["ScanSetting"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ScanSettingNew
        {
            get { return (string)this["ScanSettingNew"]; }
            set { this["ScanSettingNew"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string UpdateSetting
        {
            get { return (string)this["UpdateSetting"]; }
            set { this["UpdateSetting"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string NotificationSetting
        {
            get { return (string)this["NotificationSetting"]; }
            set { this["NotificationSetting"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ReportSetting
        {
            get { return (string)this["ReportSetting"]; }
            set { this["ReportSetting"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Quarantinesetting
        {
            get { return (string)this["Quarantinesetting"]; }
            set { this["Quarantinesetting"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Checkpageval
        {
            get { return (string)this["Checkpageval"]; }
            set { this["Checkpageval"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SettingsAlertval
        {
            get { return (string)this["SettingsAlertval"]; }
            set { this["SettingsAlertval"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string taskschdl
        {
            get { return (string)this["taskschdl"]; }
            set { this["taskschdl"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string strschdlId
        {
            get { return (string)this["strschdlId"]; }
            set { this["strschdlId"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string strschdlmode
        {
            get { return (string)this["strschdlmode"]; }
            set { this["strschdlmode"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string strschdlestart_time
        {
            get { return (string)this["strschdlestart_time"]; }
            set { this["strschdlestart_time"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string strschdlday
        {
            get { return (string)this["strschdlday"]; }
            set { this["strschdlday"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string strschldate
        {
            get { return (string)this["strschldate"]; }
            set { this["strschldate"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string strschdlname
        {
            get { return (string)this["strschdlname"]; }
            set { this["strschdlname"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string newsletter
        {
            get { return (string)this["newsletter"]; }
            set { this["newsletter"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Rootkit
        {
            get { return (string)this["Rootkit"]; }
            set { this["Rootkit"] = value; }
        }

        /// <summary>
        /// SystemInfo.Fill sets sys_info through computer_info from one WMI property each, such as
        /// Win32_Processor.Name for cpu_info; each is "" when WMI does not answer.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string sys_info
        {
            get { return (string)this["sys_info"]; }
            set { this["sys_info"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string cpu_info
        {
            get { return (string)this["cpu_info"]; }
            set { this["cpu_info"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string computer_manufacture
        {
            get { return (string)this["computer_manufacture"]; }
            set { this["computer_manufacture"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string computer_info
        {
            get { return (string)this["computer_info"]; }
            set { this["computer_info"] = value; }
        }

        /// <summary>
        /// Holds the install date as Fill formats it, dd MMMM yyyy in the current culture:
        /// 20240131093000.000000+060 becomes 31 January 2024 in English; it is "" when the WMI date
        /// cannot be read.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string installed_info
        {
            get { return (string)this["installed_info"]; }
            set { this["installed_info"] = value; }
        }

        /// <summary>
        /// The default text "0" is converted to the int 0, and the cast in the getter needs the
        /// stored value to stay an int.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int schIsclose
        {
            get { return (int)this["schIsclose"]; }
            set { this["schIsclose"] = value; }
        }

        /// <summary>
        /// "False" converts to the bool false; the getter casts, so the entry must hold a bool.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool osbit
        {
            get { return (bool)this["osbit"]; }
            set { this["osbit"] = value; }
        }
    }
}
