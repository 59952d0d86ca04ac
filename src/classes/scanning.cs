namespace pridelin.classes
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Media;
    using System.ServiceProcess;
    using System.Threading;
    using Microsoft.Win32;
    using Microsoft.Win32.TaskScheduler;
    using pridelin.controls;
    using pridelin.Implementation;
    using SQLiteHelper;

    /// <summary>
    /// The scan engine: one job per category on its own thread. Each job waits until the scan
    /// screen has started the scan, fills its temp table, pushes its count to the screen and sets
    /// its flag to "Completed". The temp tables are saved in Error_Details when the scan ends.
    /// </summary>
    class scanning
    {
        public static DataTable regtemptable;
        public static DataTable temptable_malware;
        public static DataTable temptable_cleansystem;
        public static DataTable temptable_privacycleaner;
        public static DataTable temptable_pcoptimizer;
        public static DataTable temptable_browsersecurity;

        public static Thread th_malware;
        public static Thread th_cleansystem;
        public static Thread th_privacycleaner;
        public static Thread th_pcoptimizer;
        public static Thread th_Browser;

        public static int counttemp = 0;
        public static int cleansystemcounttemp = 0;
        public static int privacycleanercounttemp = 0;
        public static int pcoptimizercounttemp = 0;
        public static int Browsercounttemp = 0;

        public static string statusobject = "";
        public static int progressbar = 0;
        public static int processper = 0;
        public static int servicescount = 0;
        public static string fixedstatushome = "";

        public static DataTable dtfill_whitelist_processes = new DataTable("whitelist");

        static scanning()
        {
            dtfill_whitelist_processes.Columns.Add("content");
            loadtemptable();
        }

        /// <summary>
        /// Makes the temp tables, with the columns of Error_Details less id.
        /// </summary>
        public static void loadtemptable()
        {
            regtemptable = newtemptable("regtemptable");
            temptable_malware = newtemptable("temptable_malware");
            temptable_cleansystem = newtemptable("temptable_cleansystem");
            temptable_privacycleaner = newtemptable("temptable_privacycleaner");
            temptable_pcoptimizer = newtemptable("temptable_pcoptimizer");
            temptable_browsersecurity = newtemptable("temptable_browsersecurity");
        }

        private static DataTable newtemptable(string name)
        {
            DataTable dt = new DataTable(name);
            foreach (string col in new[] { "reg_id", "Name", "Root", "key", "value", "extract", "data", "createdon", "errortype" })
            {
                dt.Columns.Add(col, typeof(string));
            }
            return dt;
        }

        /// <summary>
        /// Refreshes the cached settings that the scan and the screens read (thread entry at start).
        /// </summary>
        public static void LoadDataBase()
        {
            SQLiteDatabase SQL_data = new SQLiteDatabase();
            Scan.tbl_settings = SQL_data.GetDataTable("Select * from Settings");
            Scan.tbl_software_settings = SQL_data.GetDataTable("select * from software_settings");
            Scan.soundsettingstatus = setting("Audio_Notification");
        }

        private static string setting(string key)
        {
            DataRow row = Scan.tbl_settings.Select("setting_key='" + key + "'").FirstOrDefault();
            return row == null ? "" : row["setting_value"].ToString();
        }

        /// <summary>
        /// The alert at the end of a scan, when audio notification is on: the Windows default
        /// sound, or the program's own.
        /// </summary>
        public static void soundclips()
        {
            try
            {
                if (setting("Audio_Notification") == "True")
                {
                    if (setting("Window_Default_Sound") == "True")
                    {
                        SystemSounds.Asterisk.Play();
                    }
                    else
                    {
                        new SoundPlayer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "media", "alert.wav")).Play();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Starts the Malware, Clean System Clutter, Privacy Cleaner, PC Optimizer and Browser
        /// Security jobs. fixdate and fixtype are the last fix's registry values.
        /// </summary>
        public static void tempscan(object fixdate, object fixtype)
        {
            th_malware = startjob("Malware", fixdate, fixtype);
            th_cleansystem = startjob("Clean System Clutter", fixdate, fixtype);
            th_privacycleaner = startjob("Privacy Cleaner", fixdate, fixtype);
            th_pcoptimizer = startjob("PC Optimizer", fixdate, fixtype);
            th_Browser = startjob("Browser Security", fixdate, fixtype);
        }

        private static Thread startjob(string category, object fixdate, object fixtype)
        {
            Thread th = new Thread(() => runjob(category, fixdate, fixtype));
            th.IsBackground = true;
            th.Start();
            return th;
        }

        /// <summary>
        /// One category job: waits for the scan to start, fills the category's temp table (unless
        /// the category was fixed under 2 hours ago), pushes the count and sets the flag.
        /// </summary>
        public static void runjob(string category, object fixdate, object fixtype)
        {
            while (Scan.mainScan_process != "running")
            {
                Thread.Sleep(50);
            }
            categorytable(category).Clear();
            int count;
            try
            {
                count = recentlyfixed(category, fixdate, fixtype) ? 0 : scancategory(category);
            }
            catch
            {
                // A failing job still ends, with what it found, so the scan goes on.
                count = categorytable(category).Rows.Count;
            }
            try
            {
                pushcount(category, count);
            }
            catch
            {
            }
            switch (category)
            {
                case "Malware": Scan.mal_process = "Completed"; break;
                case "Clean System Clutter": Scan.cleansystem_process = "Completed"; break;
                case "Privacy Cleaner": Scan.privacycleaner_process = "Completed"; break;
                case "PC Optimizer": Scan.pcoptimizer_process = "Completed"; break;
                default: Scan.browsersecurity_process = "Completed"; break;
            }
        }

        /// <summary>
        /// The rule of the scan screen: a category fixed (alone or with "all") under 2 hours ago is
        /// not scanned again.
        /// </summary>
        public static bool recentlyfixed(string category, object fixdate, object fixtype)
        {
            try
            {
                int hours = (int)(DateTime.Now - Convert.ToDateTime(fixdate.ToString())).TotalHours;
                return (fixtype.ToString() == category || fixtype.ToString() == "all") && hours <= 2;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Fills the category's temp table from this machine and returns its count.
        /// </summary>
        public static int scancategory(string category)
        {
            if (category == "Malware")
            {
                return findmalware(temptable_malware, Scan.signatures, servicenames(), tasknames());
            }
            return findfiles(categorytable(category), category, categoryfolders(category));
        }

        private static DataTable categorytable(string category)
        {
            return category == "Malware" ? temptable_malware
                : category == "Clean System Clutter" ? temptable_cleansystem
                : category == "Privacy Cleaner" ? temptable_privacycleaner
                : category == "PC Optimizer" ? temptable_pcoptimizer : temptable_browsersecurity;
        }

        /// <summary>
        /// The folders each file category covers.
        /// </summary>
        public static string[] categoryfolders(string category)
        {
            string windows = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string roaming = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string locallow = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "AppData", "LocalLow");
            string chrome = Path.Combine(local, "Google", "Chrome", "User Data", "Default");
            switch (category)
            {
                case "Clean System Clutter":
                    return new[] { Path.Combine(windows, "Temp"), Path.Combine(windows, "Prefetch"), Path.GetTempPath(), Path.Combine(local, "Microsoft", "Windows", "WER"), Path.Combine(local, "Microsoft", "Windows", "Caches"), Path.Combine(local, "CrashDumps") };
                case "Privacy Cleaner":
                    return new[] { Path.Combine(roaming, "Microsoft", "Windows", "Recent"), Path.Combine(roaming, "Microsoft", "Office", "Recent"), Path.Combine(roaming, "Macromedia", "Flash Player"), Path.Combine(roaming, "Adobe", "Flash Player", "AssetCache"), Path.Combine(locallow, "Apple Computer", "QuickTime", "downloads"), Path.Combine(locallow, "Microsoft", "CryptnetUrlCache") };
                case "PC Optimizer":
                    return new[] { Path.Combine(local, "Microsoft", "WebsiteCache"), Path.Combine(local, "Temporary Internet Files") };
                default:
                    return new[] { Path.Combine(chrome, "Cache"), Path.Combine(chrome, "Application Cache", "Cache"), Path.Combine(chrome, "Media Cache"), Path.Combine(chrome, "GPUCache"), Path.Combine(local, "Mozilla", "Firefox", "Profiles"), Environment.GetFolderPath(Environment.SpecialFolder.InternetCache) };
            }
        }

        /// <summary>
        /// Adds one row per file under the folders (Root the file's full path, Name its name) and
        /// returns the table's count. Missing or unreadable folders are passed over.
        /// </summary>
        public static int findfiles(DataTable table, string category, string[] folders)
        {
            table.Clear();
            foreach (string folder in folders.Where(f => f != string.Empty && Directory.Exists(f)))
            {
                foreach (string file in allfiles(folder))
                {
                    long size = 0;
                    try
                    {
                        size = new FileInfo(file).Length;
                    }
                    catch
                    {
                    }
                    table.Rows.Add("", Path.GetFileName(file), file, "", folder, "", size.ToString(), now(), category);
                }
            }
            return table.Rows.Count;
        }

        private static IEnumerable<string> allfiles(string folder)
        {
            List<string> files = new List<string>();
            try
            {
                files.AddRange(Directory.GetFiles(folder));
                foreach (string dir in Directory.GetDirectories(folder))
                {
                    files.AddRange(allfiles(dir));
                }
            }
            catch
            {
            }
            return files;
        }

        /// <summary>
        /// The time of a finding, in the program's stored form.
        /// </summary>
        public static string now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
        }

        /// <summary>
        /// Flags the items of this machine that the signatures name (id, Name, key, value): File
        /// and Folder by path, Registry by key or value, Service and ScheduleTask by name. A File
        /// or Folder signature without a drive is looked for on the removable drives when they are
        /// scanned. The threat's name goes into data.
        /// </summary>
        public static int findmalware(DataTable table, DataTable signatures, ICollection<string> services, ICollection<string> tasks)
        {
            table.Clear();
            foreach (DataRow sig in signatures.Rows)
            {
                string kind = sig["key"].ToString();
                string value = Environment.ExpandEnvironmentVariables(sig["value"].ToString());
                string threat = sig["Name"].ToString();
                if (kind == "File" || kind == "Folder")
                {
                    foreach (string path in candidatepaths(value))
                    {
                        if (kind == "File" ? File.Exists(path) : Directory.Exists(path))
                        {
                            table.Rows.Add(sig["id"].ToString(), Path.GetFileName(path.TrimEnd('\\', '/')), path, kind, Path.GetDirectoryName(path.TrimEnd('\\', '/')), "", threat, now(), "Malware");
                        }
                    }
                }
                else if (kind == "Registry")
                {
                    int cut = value.TrimEnd('\\').LastIndexOf('\\');
                    RegistryKey hive = cut > 0 ? hivekey(value.Substring(0, value.IndexOf('\\'))) : null;
                    if (hive != null)
                    {
                        string full = value.TrimEnd('\\');
                        int start = value.IndexOf('\\') + 1;
                        // A key directly under the hive has the hive itself as its parent.
                        string parent = cut >= start ? full.Substring(start, cut - start) : string.Empty;
                        string name = full.Substring(cut + 1);
                        try
                        {
                            RegistryKey key = parent == string.Empty ? hive : hive.OpenSubKey(parent);
                            if (key != null && (key.GetSubKeyNames().Contains(name, StringComparer.OrdinalIgnoreCase) || key.GetValue(name) != null))
                            {
                                table.Rows.Add(sig["id"].ToString(), name, hive.ToString(), kind, parent, "", threat, now(), "Malware");
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                else if ((kind == "Service" && services.Contains(value, StringComparer.OrdinalIgnoreCase)) || (kind == "ScheduleTask" && tasks.Contains(value, StringComparer.OrdinalIgnoreCase)))
                {
                    table.Rows.Add(sig["id"].ToString(), value, "", kind, value, "", threat, now(), "Malware");
                }
            }
            return table.Rows.Count;
        }

        private static IEnumerable<string> candidatepaths(string value)
        {
            if (Path.IsPathRooted(value))
            {
                return new[] { value };
            }
            if (Scan.Isremovabledrivescan != "FullScan")
            {
                return new string[0];
            }
            try
            {
                return DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.Removable && d.IsReady).Select(d => Path.Combine(d.RootDirectory.FullName, value)).ToList();
            }
            catch
            {
                return new string[0];
            }
        }

        /// <summary>
        /// The hive of a name as RegistryKey.ToString gives it, e.g. HKEY_CURRENT_USER.
        /// </summary>
        public static RegistryKey hivekey(string name)
        {
            foreach (RegistryKey hive in new[] { Registry.CurrentUser, Registry.LocalMachine, Registry.ClassesRoot, Registry.Users, Registry.CurrentConfig })
            {
                if (hive.ToString().Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    return hive;
                }
            }
            return null;
        }

        private static ICollection<string> servicenames()
        {
            try
            {
                return ServiceController.GetServices().SelectMany(s => new[] { s.ServiceName, s.DisplayName }).ToList();
            }
            catch
            {
                return new string[0];
            }
        }

        private static ICollection<string> tasknames()
        {
            try
            {
                using (TaskService ts = new TaskService())
                {
                    return ts.AllTasks.Select(t => t.Name).ToList();
                }
            }
            catch
            {
                return new string[0];
            }
        }

        /// <summary>
        /// Shows a job's count on the scan screen.
        /// </summary>
        private static void pushcount(string category, int count)
        {
            mainscan screen = mainscan.Nfmain;
            switch (category)
            {
                case "Malware": counttemp = count; screen.threadfound = count.ToString(); break;
                case "Clean System Clutter": cleansystemcounttemp = count; screen.issues_cleansystem = count.ToString(); break;
                case "Privacy Cleaner": privacycleanercounttemp = count; screen.issues_privacycleaner = count.ToString(); break;
                case "PC Optimizer": pcoptimizercounttemp = count; screen.issues_pcoptimizer = count.ToString(); break;
                default: Browsercounttemp = count; screen.issues_Browser = count.ToString(); break;
            }
        }
    }
}
