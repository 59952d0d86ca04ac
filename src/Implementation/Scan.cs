namespace pridelin.Implementation
{
    using System;
    using System.Data;
    using System.Threading;
    using SQLiteHelper;

    /// <summary>
    /// State of the scan shared by every screen: progress flags, the values of the next log row,
    /// the cached settings, the licence state and the signature update state.
    /// </summary>
    public static class Scan
    {
        private static SQLiteDatabase SQL_data = new SQLiteDatabase();

        // Progress flags: "running", "Completed" or "stop".
        public static string reg_process = "";
        public static string mal_process = "";
        public static string cleansystem_process = "";
        public static string privacycleaner_process = "";
        public static string pcoptimizer_process = "";
        public static string browsersecurity_process = "";
        public static string mainScan_process = "";
        public static string Scan_process = "";
        public static string scan_running = "";

        // Values of the next LogDetails row.
        public static string virus_scan = "0";
        public static string Type_scan = "";
        public static string Date_scan = "";
        public static string TimeElapsed_scan = "";
        public static string registrycleaner = "0";
        public static string malwarecleaner = "0";
        public static string cleansystem = "0";
        public static string privacycleaner = "0";
        public static string pcoptimizer = "0";
        public static string browsersecurity = "0";

        public static Thread th;
        public static string delvalue = "";
        public static int error_objectcount = 0;

        public static DataTable tbl_settings = SQL_data.GetDataTable("Select * from Settings");
        public static DataTable tbl_software_settings = SQL_data.GetDataTable("select * from software_settings");

        public static string IsCompress = "";
        public static string Isremovabledrivescan = "";
        public static string soundsettingstatus = "";
        public static string Soft_Version = "";
        public static string system_info = "";
        public static string defaultlanguge = "en";

        // Licence state, read from the licence record at start.
        public static string registertype = "";
        public static string takeremainingdays = "";
        public static string email = "";

        // Signatures: the table the malware job matches against, and the update state.
        public static DataTable signatures = new DataTable();
        public static int signatureupdatestatus = 0;
        public static string virussignature_running = "";

        /// <summary>
        /// Writes one LogDetails row from the log fields; never throws.
        /// </summary>
        public static void insertlogdetails(string logEntry)
        {
            SQL_data.ExecuteNonQuery("insert into LogDetails(Type,LogEntry,Date,virus,TimeElapsed,registry,malware,cleansystem,privacycleaner,pcoptimizer,browsersecurity) values(@0,@1,@2,@3,@4,@5,@6,@7,@8,@9,@10)",
                Type_scan, logEntry, Date_scan, virus_scan, TimeElapsed_scan, registrycleaner, malwarecleaner, cleansystem, privacycleaner, pcoptimizer, browsersecurity);
        }

        /// <summary>
        /// Reads the licence record that sign-up and activation write (the Activation row, else
        /// the values they store beside it in the registry) and sets registertype,
        /// takeremainingdays, email and defaultlanguge. Returns "none" when there is no record,
        /// "expired" when it is past its expiry date, else "".
        /// </summary>
        public static string readlicence()
        {
            const string key = "ENCRYPTION_KEY_PLACEHOLDER";
            defaultlanguge = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "fr" ? "fr" : "en";
            string type = "", expiry = "";
            DataTable dt = SQL_data.GetDataTable("select Program_Name,Expiry_Date,Email from Activation");
            try
            {
                if (dt.Rows.Count > 0)
                {
                    type = dt.Rows[0]["Program_Name"].ToString();
                    expiry = dt.Rows[0]["Expiry_Date"].ToString();
                    email = dt.Rows[0]["Email"].ToString();
                }
                else
                {
                    using (Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\PC Smart Cleanup"))
                    {
                        if (rk == null || rk.GetValue("Type") == null)
                        {
                            registertype = "";
                            return "none";
                        }
                        type = rk.GetValue("Type").ToString();
                        expiry = rk.GetValue("Expired").ToString();
                        email = Convert.ToString(rk.GetValue("email"));
                    }
                }
                registertype = EncryptStrings.Decrypt(type, key);
                // The writers format the date in the user's culture, so it is read in that one.
                DateTime expires = DateTime.ParseExact(EncryptStrings.Decrypt(expiry, key), "yyyy-MM-dd hh:mm:ss.123123", System.Globalization.CultureInfo.CurrentCulture);
                int days = (int)Math.Ceiling((expires - DateTime.Now).TotalDays);
                takeremainingdays = Math.Max(days, 0).ToString();
                if (days > 0)
                {
                    return "";
                }
            }
            catch
            {
                // A record that does not decrypt or parse counts as expired.
            }
            // Past its expiry date no record unlocks anything.
            registertype = "";
            takeremainingdays = "0";
            return "expired";
        }

        /// <summary>
        /// Loads the malware signatures from the signature table (thread entry at start).
        /// </summary>
        public static void getallvirus()
        {
            signatures = SQL_data.GetDataTable("select id,Name,key,value from signatures");
        }

        /// <summary>
        /// Asks the service for newer signatures and sets what the download popup and home read.
        /// Returns true when there is something to fetch.
        /// </summary>
        public static bool adw_signatureupdates_newupdates()
        {
            int stored;
            int newest = checksignatures(MainWindow.checkversiontype, out stored);
            Othersettings.maxid = stored.ToString();
            Othersettings.getSignID = newest;
            return newest > stored;
        }

        /// <summary>
        /// The newest signature id the service has (0 when it can't answer) against the newest
        /// stored one. When the service has newer ones, the update is marked as running and,
        /// once fetched, as needing a restart (signatureupdatestatus 1).
        /// </summary>
        public static int checksignatures(string product, out int stored)
        {
            DataTable local = SQL_data.GetDataTable("select max(id) as id from signatures");
            stored = local.Rows.Count > 0 && local.Rows[0]["id"] != DBNull.Value ? Convert.ToInt32(local.Rows[0]["id"]) : 0;
            int newest = 0;
            DataSet ds = new DataSet();
            try
            {
                ds = new web_reference.WSPCsecurity.activate().Eltavio_CheckVersion_RestExe(product);
            }
            catch
            {
                try
                {
                    ds = new web_reference.WSPCsecurity.activate().Eltavio_CheckVersion_RestExe(product);
                }
                catch
                {
                }
            }
            try
            {
                newest = Convert.ToInt32(ds.Tables[0].Rows[0]["virus_sign_version"]);
            }
            catch
            {
            }
            if (newest > stored)
            {
                virussignature_running = "running";
                signatureupdatestatus = 1;
            }
            else
            {
                signatureupdatestatus = 0;
            }
            return newest;
        }
    }
}
