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
        /// Loads the malware signatures from the signature table (thread entry at start).
        /// </summary>
        public static void getallvirus()
        {
            signatures = SQL_data.GetDataTable("select id,Name,key,value from signatures");
        }

        /// <summary>
        /// Asks the service for newer signatures (filled by the updates work).
        /// </summary>
        public static void adw_signatureupdates_newupdates()
        {
        }
    }
}
