/*
 * Removes what a scan flagged: files, folders, browser extension data, registry keys and values,
 * services, scheduled tasks and entries inside zip archives. It also empties temp and cache
 * folders. load_cleaning builds the static DataTables that hold the flagged rows, and other code
 * fills them. CleanallFunction then runs the services, registry, files and folders steps in that
 * order. For each handled row, the matching Error_Details row is deleted and a Virus_delete_logs
 * row is inserted through SQL_data. Paths that cannot be deleted are written to unhandlefiles.
 * Progress and status go through static fields on scanning and Scan. The tables are null until
 * load_cleaning has run, so it must come first.
 */
using System;
using System.ServiceProcess;
using System.Data;
using System.Windows.Threading;
using System.Linq;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using System.Management;
using Microsoft.Win32.TaskScheduler;
using System.Threading;
using SQLiteHelper;
using Ionic.Zip;
using System.Text.RegularExpressions;
using pridelin.Implementation; 
using System.Windows;
using Action = System.Action;
namespace pridelin.classes
{
    class cleaning
    {
        /// <summary>
        /// The one database helper every method here writes through. All SQL is built by joining
        /// strings, with each value from a row or path passed through EscapeQuotes first.
        /// </summary>
        public static SQLiteDatabase SQL_data = new SQLiteDatabase();
        /// <summary>
        /// Assigned outside this class. removeprocess and demoversion read its row count, and
        /// CleanallFunction clears its rows at the end of a run.
        /// </summary>
        public static DataTable dtallmalware;
        //CLEANALL OPTION START

        public static   int totalvirussetting = 0;
        /// <summary>
        /// Running count of removed items. removeprocess adds to it, and CleanallFunction sets it
        /// back to 0 when a run ends.
        /// </summary>
        public static  int removevirus = 0;
        /// <summary>
        /// load_cleaning sets this to "Yes" when it finishes, even if building the tables threw
        /// part way through.
        /// </summary>
        public static  string datatablestatus = "";
        /// <summary>
        /// Owns every table load_cleaning creates. Tables are added by name, so a second call to
        /// load_cleaning throws DuplicateNameException on the first Add. That exception is
        /// swallowed, and the static fields keep the tables from the first call.
        /// </summary>
        public static DataSet myds_cleaning = new DataSet();
        /// <summary>
        /// Built by load_cleaning with Name, Path, Type and id. Path holds a hive name such as
        /// HKEY_CURRENT_USER, Type a subkey path under that hive, and Name the subkey or value to
        /// remove.
        /// </summary>
        public static DataTable dt_cleaning_registry;
        /// <summary>
        /// Built by load_cleaning with Name, Path, Type, id, extract and key. removetthreats reads
        /// Type as the full file or archive path and key as the log's scan type.
        /// </summary>
        public static DataTable dt_cleaning_threats;
        /// <summary>
        /// Columns Name, Path and id. cleaning_files deletes each Path as a single file.
        /// </summary>
        public static DataTable dt_cleaning_files;
        /// <summary>
        /// Columns Name, Path, status and id. cleaning_folders reads only Path, Name and id.
        /// </summary>
        public static DataTable dt_cleaning_folders;
        /// <summary>
        /// load_cleaning does not create this table. cleaning_chorme reads its Path, Name and id
        /// columns.
        /// </summary>
        public static DataTable dt_cleaning_Chrome_extensions;
        /// <summary>
        /// load_cleaning does not create this table either. cleaning_firefox_mozila reads its Path,
        /// Name and id columns.
        /// </summary>
        public static DataTable dt_cleaning_firefox_extensions;
        /// <summary>
        /// Columns name and id. Lookups written as ["Name"] still find the lower-case column,
        /// because DataTable column names resolve without regard to case when there is no exact
        /// match.
        /// </summary>
        public static DataTable dt_cleaning_Scheduletask;
        /// <summary>
        /// Columns name and id. name may hold a service name or a display name, and
        /// Servives_and_process_kill tries both.
        /// </summary>
        public static DataTable dt_cleaning_services;
        /// <summary>
        /// Record of processed entries, with columns in the order Name, Path, Date, errortype, id.
        /// fillregfile and the *counttemp methods add rows to it by position.
        /// </summary>
        public static DataTable dt_cleanallfile;
        
        public static string cleanstatus = "";

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal in both the SQL
        /// strings and DataTable.Select filters. For example, it's becomes it''s. Null comes back
        /// as null, and joining null into a string adds nothing.
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Strips the characters &amp; | &lt; &gt; ^ " % so a name passed to cmd.exe or schtasks
        /// cannot chain a command, redirect output, escape, close a quote or expand a variable. For
        /// example, ab&amp;cd becomes abcd. Null comes back as null.
        /// </summary>
        private static string CmdSafe(string value)
        {
            return value == null ? null : Regex.Replace(value, "[&|<>^\"%]", "");
        }

        /// <summary>
        /// Runs the full removal in a fixed order: services and tasks, then registry entries, then
        /// files, then folders. Services are asked to stop before their files are deleted, because
        /// Windows generally refuses to delete a file that a running process holds open. Browser
        /// extensions and threats are not part of this run. Their methods are called separately.
        /// </summary>
        public static void CleanallFunction()
        {
            // These scanning fields are read elsewhere to show progress. The status text moves
            // from "Stoping Services..." to "Cleaned..." as the run advances.
            scanning.progressbar = 1;
            scanning.processper = 10;
            scanning.statusobject = "Stoping Services...";
            // The short sleeps between steps give up the thread briefly and do no other work.
            Thread.Sleep(1);
            Servives_and_process_kill();
            Thread.Sleep(1);
            cleaning_Registry_folder();
            Thread.Sleep(1);
            cleaning_files();
            Thread.Sleep(1);
            cleaning_folders();
            Thread.Sleep(1);
            // Incremented once per run, however many services were removed.
            scanning.servicescount++;
            Thread.Sleep(1);
            scanning.statusobject = "Cleaned...";
            scanning.progressbar = 0;
            // Resets both counters so the next run's removeprocess arithmetic starts from zero.
            totalvirussetting = 0;
            removevirus = 0;
            // Wrapped in try because dtallmalware may never have been assigned. The
            // NullReferenceException is swallowed and the run still completes.
            try
            {
                dtallmalware.Rows.Clear();
            }
            catch
            {
            }
            
            // Signals to Scan that the malware clean-up has finished. This is set even when
            // individual items failed.
            pridelin.Implementation.Scan.mal_process = "Completed";
        }
        /// <summary>
        /// Called with 1 after each logged item. It adds the count to removevirus and compares the
        /// total against totalvirussetting. Any exception, including a null dtallmalware, is
        /// swallowed.
        /// </summary>
        public static void removeprocess(int remvirus)
        {
            try
            {
                removevirus += remvirus;
               
                Thread.Sleep(2);
                int rempercent = 0;
                // Remaining items. For example, a total of 5 with 6 removed gives -1. Only a
                // negative remainder takes the else branch and sets the status.
                rempercent = totalvirussetting - removevirus;
                if (rempercent >=0)
                {
                    double divperper = Convert.ToDouble(dtallmalware.Rows.Count) / 100;
                    double removedvalueper = rempercent / divperper;
                
                }
                else
                {
                    // Reached when more items were counted as removed than totalvirussetting held,
                    // for example when it is still 0.
                    scanning.statusobject = "Cleaned...";
                }
            }
            catch
            {
            }
        }
        #region "File details"
        /// <summary>
        /// Deletes each flagged file and then updates the database. File.Delete does not throw for
        /// a missing file, so a file that is already gone counts as removed. The table must exist.
        /// A null table throws straight out of this method and out of CleanallFunction.
        /// </summary>
        public static void cleaning_files()
        {

            // An empty table skips the loop, and nothing is logged or counted.
            if (dt_cleaning_files.Rows.Count > 0)
            {
              
                foreach (DataRow dtt in dt_cleaning_files.Rows)
                {
                   
                    try
                    {
                        Thread.Sleep(1);
                        // Throws for locked, read-only or access-denied files, or a bad path.
                        // Control then moves to the catch below, which still logs the row.
                        File.Delete(dtt["Path"].ToString());
                        // Removes the finding from Error_Details by its id, so the item no longer
                        // shows as pending.
                        SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dtt["id"].ToString()) + "'");
                        // Current time in the log format with the fixed text .123123 appended. The
                        // value is kept in Scan.Date_scan, which fillregfile later reuses.
                        Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                        // Name and Path go into the log row. Scan_type marks the entry as a file.
                        SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dtt["Name"].ToString()) + "','" + EscapeQuotes(dtt["Path"].ToString()) + "','" + Scan.Date_scan + "','Malware(File)')");
                        removeprocess(1);
                    }
                    catch 
                    {
                        
                        Thread.Sleep(1);
                        // A file that could not be deleted is recorded with a dd-MMM-yyyy date, a
                        // different format from the delete log. The row is then still removed from
                        // Error_Details, logged and counted like a success.
                        SQL_data.ExecuteNonQuery("insert into unhandlefiles(createddate,path) values('" + DateTime.Now.ToString("dd-MMM-yyyy") + "','" + EscapeQuotes(dtt["Path"].ToString()) + "')");
                        SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dtt["id"].ToString()) + "'");
                        Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                        SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dtt["Name"].ToString()) + "','" + EscapeQuotes(dtt["Path"].ToString()) + "','" + Scan.Date_scan + "','Malware(File)')");
                        removeprocess(1);
                    }
                }
            }
        }
        #endregion
        #region "Folder details"
        /// <summary>
        /// Deletes each flagged folder with everything under it. Directory.Delete throws for a
        /// folder that no longer exists, so a missing folder takes the catch path and ends up in
        /// unhandlefiles. Either way the row is cleared from Error_Details, logged and counted.
        /// </summary>
        public static void cleaning_folders()
        {
            if (dt_cleaning_folders.Rows.Count > 0)
            {
                foreach (DataRow dtt in dt_cleaning_folders.Rows)
                {
                   
                    try
                    {
                        Thread.Sleep(1);
                        // The true argument removes every file and subfolder. Any read-only or
                        // locked file inside makes the whole call throw.
                        Directory.Delete(dtt["Path"].ToString(), true);
                        SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dtt["id"].ToString()) + "'");
                        Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                        SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dtt["Name"].ToString()) + "','" + EscapeQuotes(dtt["Path"].ToString()) + "','" + Scan.Date_scan + "','Malware(Folder)')");
                        removeprocess(1);
                    }
                    catch
                    {
                        
                        // Unlike the file step, this branch has no sleep before writing the failed
                        // path.
                        SQL_data.ExecuteNonQuery("insert into unhandlefiles(createddate,path) values('" + DateTime.Now.ToString("dd-MMM-yyyy") + "','" + EscapeQuotes(dtt["Path"].ToString()) + "')");
                        SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dtt["id"].ToString()) + "'");
                        Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                        SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dtt["Name"].ToString()) + "','" + EscapeQuotes(dtt["Path"].ToString()) + "','" + Scan.Date_scan + "','Malware(Folder)')");
                        removeprocess(1);
                    }
                }
            }
        }
        #endregion
        #region "Chorme"
        /// <summary>
        /// Handles Chrome rows in one of two ways. When Path ends in the file name Web Data, every
        /// occurrence of Name is blanked out of that file in the Default profile. Otherwise the
        /// file at Path and the folder Path\Name are both deleted. Inner failures are swallowed, so
        /// a row is logged and counted even if nothing was removed. Only an exception in the
        /// logging itself skips it.
        /// </summary>
        public static void cleaning_chorme()
        {
            if (dt_cleaning_Chrome_extensions.Rows.Count > 0)
            {
                foreach (DataRow dtt in dt_cleaning_Chrome_extensions.Rows)
                {
                    try
                    {
                        Thread.Sleep(1);

                        // The comparison is exact and case-sensitive on the last path segment. For
                        // example, ...\Default\Web Data matches, and ...\default\web data does
                        // not.
                        if (Path.GetFileName(dtt["Path"].ToString()) == "Web Data")
                        {
                            try
                            {
                                string profilepath = Environment.GetFolderPath(Environment.SpecialFolder.Personal).ToLower().Replace("documents", "");
                                // The whole file is read into memory before the writer opens it.
                                // Opening it for writing truncates the file, so reading afterwards
                                // would return nothing.
                                string webdata = File.ReadAllText(profilepath + "\\AppData\\Local\\Google\\Chrome\\User Data\\Default\\" + "\\Web Data");

                                // The false argument overwrites rather than appends. If the file
                                // is locked, this throws and the inner catch leaves the file as it
                                // was.
                                StreamWriter objWriter = new StreamWriter(profilepath + "\\AppData\\Local\\Google\\Chrome\\User Data\\Default\\" + "\\Web Data", false);
                                // Replaces every occurrence of Name with one space. For example,
                                // Name abc in xabcy gives x y. The text is written back with a
                                // trailing newline added by WriteLine.
                                string cleaned = webdata.Replace(dtt["Name"].ToString(), " ");
                                objWriter.WriteLine(cleaned);
                                objWriter.Close();
                            }
                            catch
                            {
                            }
                        }

                        else
                        {
                            // Both deletes are tried because the row's Path may name a file or a
                            // folder. A failure in either is ignored.
                            try
                            {
                                File.Delete(dtt["Path"].ToString());
                            }
                            catch
                            {

                            }
                            try
                            {
                                // The folder is Path joined with Name by a backslash. For example,
                                // Path C:\ext and Name abc give C:\ext\abc.
                                Directory.Delete(dtt["Path"].ToString() + "\\" + dtt["Name"].ToString(), true);
                            }
                            catch
                            {

                            }
                        }

                        // Reached whether or not the deletes above succeeded, because their
                        // exceptions were caught separately.
                        SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dtt["id"].ToString()) + "'");
                        Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                        SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dtt["Name"].ToString()) + "','" + EscapeQuotes(dtt["Path"].ToString()) + "','" + Scan.Date_scan + "','Malware(chrome)')");
                        removeprocess(1);
                    }
                    catch
                    {
                    }
                }
            }
        }
        #endregion
        #region "FireBox"
        /// <summary>
        /// Tries each Path first as a file and then as a folder, and each delete that does not
        /// throw is logged and counted separately. A missing path passes File.Delete, which does
        /// not throw, and then fails Directory.Delete. An existing folder fails the file delete and
        /// passes the folder delete.
        /// </summary>
        public static void cleaning_firefox_mozila()
        {
            if (dt_cleaning_firefox_extensions.Rows.Count > 0)
            {
                foreach (DataRow dtt in dt_cleaning_firefox_extensions.Rows)
                {
                   
                    try
                    {
                        Thread.Sleep(1);
                        // If this or any logging call after it throws, the rest of this block is
                        // skipped and nothing is counted for this attempt.
                        File.Delete(dtt["Path"].ToString());
                        SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dtt["id"].ToString()) + "'");
                        Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                        SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dtt["Name"].ToString()) + "','" + EscapeQuotes(dtt["Path"].ToString()) + "','" + Scan.Date_scan + "','Malware(Firefox)')");
                        removeprocess(1);
                    }
                    catch
                    {}
                    try
                    {
                        Thread.Sleep(1);
                        // The folder is removed with all its contents. A missing folder throws and
                        // is ignored.
                        Directory.Delete(dtt["Path"].ToString(), true);
                        SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dtt["id"].ToString()) + "'");
                        Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                        SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dtt["Name"].ToString()) + "','" + EscapeQuotes(dtt["Path"].ToString()) + "','" + Scan.Date_scan + "','Malware(Firefox)')");
                        removeprocess(1);
                    }
                    catch { }
                }
            }
        }
        #endregion
        #region "Servives_and_process_kill"
        /// <summary>
        /// Works in three stages: stop and delete flagged services, remove their registry keys,
        /// then remove scheduled tasks and startup entries. Each services row is matched twice,
        /// first against ServiceName and then against DisplayName. Each time an exact match is
        /// tried before a match that ignores case, and the first service found is used.
        /// </summary>
        public static void Servives_and_process_kill()
        {


            if (dt_cleaning_services.Rows.Count > 0)
            {
                foreach (DataRow dttarr in dt_cleaning_services.Rows)
                {
                    // The service list is fetched again for every row, so a service deleted
                    // earlier in the loop no longer matches. The match here is exact and
                    // case-sensitive against ServiceName.
                    ServiceController sc = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == dttarr["name"].ToString());
                    if (sc != null)
                    {
                        // A service that is already Stopped or StopPending is not asked to stop
                        // again; the delete command is sent directly. A service that can't be
                        // stopped is still marked for deletion.
                        if (sc.Status.Equals(ServiceControllerStatus.Stopped) | sc.Status.Equals(ServiceControllerStatus.StopPending))
                        {
                            // Path.GetFileName keeps the text after the last backslash. For
                            // example, a\b becomes b, and a plain name is unchanged. The trailing
                            // & Exit closes the shell once sc delete returns.
                            string command = "sc delete " + CmdSafe(Path.GetFileName(dttarr["name"].ToString())) + " & Exit";
                            // The command runs hidden through cmd.exe. Nothing here waits for it
                            // or reads its exit code.
                            ProcessStartInfo startinfo = new ProcessStartInfo("cmd.exe");
                            startinfo.WindowStyle = ProcessWindowStyle.Hidden;
                            startinfo.CreateNoWindow = true;
                            startinfo.Arguments = "runas /env /user:Administrator /K \"" + command + "\"";
                            startinfo.UseShellExecute = true;
                            try
                            {
                                // Process.Start returns once the shell is launched. The
                                // Error_Details delete and the log insert therefore run whether or
                                // not sc delete succeeded. Only a failure to launch skips them.
                                Process.Start(startinfo);
                                SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dttarr["id"].ToString()) + "'");
                                Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                                // Services have no file location, so an empty string is logged in
                                // that column. Unlike the file steps, removeprocess is not called
                                // here.
                                SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dttarr["Name"].ToString()) + "','" + string.Empty + "','" + Scan.Date_scan + "','Malware(Service)')");
                            }
                            catch
                            {
                            }

                        }
                        else
                        {
                           

                          
                                // Stop only sends the stop request and does not wait for the
                                // Stopped state. An exception, such as a service that rejects
                                // stopping, is ignored.
                                try { sc.Stop(); } catch { }
                                // Uses the row's own name, which here equals the matched
                                // ServiceName because the match was exact.
                                string command = "sc delete " + CmdSafe(Path.GetFileName(dttarr["name"].ToString())) + " & Exit";
                                ProcessStartInfo startinfo = new ProcessStartInfo("cmd.exe");
                                startinfo.WindowStyle = ProcessWindowStyle.Hidden;
                                startinfo.CreateNoWindow = true;
                                startinfo.Arguments = "runas /env /user:Administrator /K \"" + command + "\"";
                                startinfo.UseShellExecute = true;
                                try
                                {
                                    Process.Start(startinfo);
                                    SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dttarr["id"].ToString()) + "'");
                                    Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                                    SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dttarr["Name"].ToString()) + "','" + string.Empty + "','" + Scan.Date_scan + "','Malware(Service)')");
                                }
                                catch
                                {
                                }
                            
                        }
                    }
                    else
                    {
                        // Fallback: the service whose ServiceName equals the row's name in another
                        // case, as the scan matched it; that service's own name is deleted.
                        ServiceController sc1 = ServiceController.GetServices().FirstOrDefault(s => string.Equals(s.ServiceName, dttarr["name"].ToString(), StringComparison.OrdinalIgnoreCase));
                        if (sc1 != null)
                        {
                            if (sc1.Status.Equals(ServiceControllerStatus.Stopped) | sc1.Status.Equals(ServiceControllerStatus.StopPending))
                            {
                                // sc1.ServiceName is the installed service's real name, so sc
                                // delete gets the exact spelling the system uses.
                                string command = "sc delete " + CmdSafe(sc1.ServiceName) + " & Exit";
                                ProcessStartInfo startinfo = new ProcessStartInfo("cmd.exe");
                                startinfo.WindowStyle = ProcessWindowStyle.Hidden;
                                startinfo.CreateNoWindow = true;
                                startinfo.Arguments = "runas /env /user:Administrator /K \"" + command + "\"";
                                startinfo.UseShellExecute = true;
                                try
                                {
                                    Process.Start(startinfo);
                                    SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dttarr["id"].ToString()) + "'");
                                    Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                                    SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dttarr["Name"].ToString()) + "','" + string.Empty + "','" + Scan.Date_scan + "','Malware(Service)')");
                                }
                                catch
                                {
                                }

                            }
                            else
                            {

                              
                                    // The same stop-then-delete order as the exact-match branch.
                                    // The only difference is the name taken from the matched
                                    // service.
                                    try { sc1.Stop(); } catch { }
                                    string command = "sc delete " + CmdSafe(sc1.ServiceName) + " & Exit";
                                    ProcessStartInfo startinfo = new ProcessStartInfo("cmd.exe");
                                    startinfo.WindowStyle = ProcessWindowStyle.Hidden;
                                    startinfo.CreateNoWindow = true;
                                    startinfo.Arguments = "runas /env /user:Administrator /K \"" + command + "\"";
                                    startinfo.UseShellExecute = true;
                                    try
                                    {
                                        Process.Start(startinfo);
                                        SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dttarr["id"].ToString()) + "'");
                                        Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                                        SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dttarr["Name"].ToString()) + "','" + string.Empty + "','" + Scan.Date_scan + "','Malware(Service)')");
                                    }
                                    catch
                                    {
                                    }
                                
                            }
                        }
                    }
                }

                // Second pass over the same rows, this time matched against DisplayName, for rows
                // that hold a display name rather than a service name; sc delete is given the
                // matched service's name.
                foreach (DataRow dttarr in dt_cleaning_services.Rows)
                {
                    // Exact, case-sensitive match on DisplayName. If the service is still listed,
                    // a row already handled in the first pass can match again, and it is then
                    // logged a second time.
                    ServiceController sc = ServiceController.GetServices().FirstOrDefault(s => s.DisplayName == dttarr["name"].ToString());
                    if (sc != null)
                    {
                        if (sc.Status.Equals(ServiceControllerStatus.Stopped) | sc.Status.Equals(ServiceControllerStatus.StopPending))
                        {
                            // The display name can contain spaces and other characters that sc
                            // delete would not take. The matched service's ServiceName is used
                            // instead.
                            string command = "sc delete " + CmdSafe(sc.ServiceName) + " & Exit";
                            ProcessStartInfo startinfo = new ProcessStartInfo("cmd.exe");
                            startinfo.WindowStyle = ProcessWindowStyle.Hidden;
                            startinfo.CreateNoWindow = true;
                            startinfo.Arguments = "runas /env /user:Administrator /K \"" + command + "\"";
                            startinfo.UseShellExecute = true;
                            try
                            {
                                Process.Start(startinfo);
                                SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dttarr["id"].ToString()) + "'");
                                Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                                SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dttarr["Name"].ToString()) + "','" + string.Empty + "','" + Scan.Date_scan + "','Malware(Service)')");
                            }
                            catch
                            {
                            }

                        }
                        else
                        {


                          
                                // Any exception from Stop is swallowed, and the delete command is
                                // still sent.
                                try { sc.Stop(); } catch { }
                                string command = "sc delete " + CmdSafe(sc.ServiceName) + " & Exit";
                                ProcessStartInfo startinfo = new ProcessStartInfo("cmd.exe");
                                startinfo.WindowStyle = ProcessWindowStyle.Hidden;
                                startinfo.CreateNoWindow = true;
                                startinfo.Arguments = "runas /env /user:Administrator /K \"" + command + "\"";
                                startinfo.UseShellExecute = true;
                                try
                                {
                                    Process.Start(startinfo);
                                    SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dttarr["id"].ToString()) + "'");
                                    Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                                    SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dttarr["Name"].ToString()) + "','" + string.Empty + "','" + Scan.Date_scan + "','Malware(Service)')");
                                }
                                catch
                                {
                                }
                            
                        }
                    }
                    else
                    {
                        // Case-insensitive DisplayName fallback, used only when no exact display
                        // name matched.
                        ServiceController sc1 = ServiceController.GetServices().FirstOrDefault(s => string.Equals(s.DisplayName, dttarr["name"].ToString(), StringComparison.OrdinalIgnoreCase));
                        if (sc1 != null)
                        {
                            if (sc1.Status.Equals(ServiceControllerStatus.Stopped) | sc1.Status.Equals(ServiceControllerStatus.StopPending))
                            {
                                // CmdSafe is still applied to the service name, though it comes
                                // from the system rather than from the table.
                                string command = "sc delete " + CmdSafe(sc1.ServiceName) + " & Exit";
                                ProcessStartInfo startinfo = new ProcessStartInfo("cmd.exe");
                                startinfo.WindowStyle = ProcessWindowStyle.Hidden;
                                startinfo.CreateNoWindow = true;
                                startinfo.Arguments = "runas /env /user:Administrator /K \"" + command + "\"";
                                startinfo.UseShellExecute = true;
                                try
                                {
                                    Process.Start(startinfo);
                                    SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dttarr["id"].ToString()) + "'");
                                    Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                                    SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dttarr["Name"].ToString()) + "','" + string.Empty + "','" + Scan.Date_scan + "','Malware(Service)')");
                                }
                                catch
                                {
                                }

                            }
                            else
                            {

                          
                                    // Same handling as the other stop branches. Stop is not waited
                                    // on, and the delete follows straight away.
                                    try { sc1.Stop(); } catch { }
                                    string command = "sc delete " + CmdSafe(sc1.ServiceName) + " & Exit";
                                    ProcessStartInfo startinfo = new ProcessStartInfo("cmd.exe");
                                    startinfo.WindowStyle = ProcessWindowStyle.Hidden;
                                    startinfo.CreateNoWindow = true;
                                    startinfo.Arguments = "runas /env /user:Administrator /K \"" + command + "\"";
                                    startinfo.UseShellExecute = true;
                                    try
                                    {
                                        Process.Start(startinfo);
                                        SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dttarr["id"].ToString()) + "'");
                                        Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                                        SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dttarr["Name"].ToString()) + "','" + string.Empty + "','" + Scan.Date_scan + "','Malware(Service)')");
                                    }
                                    catch
                                    {
                                    }
                                
                            }
                        }
                    }

                }
            }
          
            try
            {
                // Opening for write under HKLM usually needs administrator rights. A security
                // exception lands in the outer catch and skips both registry loops.
                RegistryKey regkey = Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\services", true);
                if (regkey != null)
                {
                    // Each subkey is looked up in the services table. DataTable.Select compares
                    // strings without regard to case by default, so subkey Foo finds a row named
                    // foo.
                    string[] key_val_names = regkey.GetSubKeyNames();
                    foreach (string subkey in key_val_names)
                    {
                        DataRow dttarr = dt_cleaning_services.Select("name='" + EscapeQuotes(subkey) + "'").FirstOrDefault();
                        if (dttarr != null)
                        {
                            try
                            {
                                Thread.Sleep(1);
                                // Deleted by the row's name. Registry key names ignore case, so
                                // this is the same key as subkey. With throwOnMissing true, an
                                // already removed key throws and is ignored.
                                regkey.DeleteSubKeyTree(dttarr["name"].ToString(), true);

                            }
                            catch
                            {
                            }
                        }
                    }
                    // Also tries the row name with Svc appended. For example, abc becomes abcSvc.
                    // Each attempt is in its own try, so a missing key does not stop the other.
                    foreach (DataRow dttarr in dt_cleaning_services.Rows)
                    {
                        try
                        {
                            Thread.Sleep(1);
                            try
                            {
                                regkey.DeleteSubKeyTree(dttarr["name"].ToString() + "Svc", true);
                            }
                            catch
                            {
                            }
                            try
                            {
                                regkey.DeleteSubKeyTree(dttarr["name"].ToString()  + "svc", true);
                            }
                            catch
                            {
                            }

                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
            // Status text read elsewhere while the task clean-up runs.
            scanning.statusobject = "Stoping Tasks...";
            // Task definition files are named after their task, so the file name is matched
            // against the schedule-task rows. An unreadable folder gives no files.
            string[] fileEntries = new string[0];
            try
            {
                // Only files directly in this folder are listed. Tasks stored in subfolders are
                // not matched.
                fileEntries = Directory.GetFiles("C:\\Windows\\System32\\Tasks\\");
            }
            catch
            {
            }
            foreach (string filename in fileEntries)
            {
                // Select returns every row with that name, so duplicate rows each run schtasks and
                // write a log entry for the same file.
                foreach (DataRow dttarr in dt_cleaning_Scheduletask.Select("name='" + EscapeQuotes(Path.GetFileName(filename)) + "'"))
                {
                    try
                    {
                        // schtasks removes the task through the scheduler. The file is then also
                        // deleted directly, whether or not schtasks has finished.
                        // schtasks is run directly, the task name quoted as one argument.
                        ProcessStartInfo startinfo = new ProcessStartInfo("schtasks.exe");
                        // CmdSafe removes any double quote from the name, so the name cannot end
                        // the quoted /tn argument early.
                        startinfo.Arguments = "/delete /tn \"" + CmdSafe(Path.GetFileName(filename)) + "\" /f";
                        startinfo.UseShellExecute = true;
                        // Not waited on. The database updates and the file delete below go ahead
                        // at once.
                        Process.Start(startinfo);
                        SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dttarr["id"].ToString()) + "'");
                        Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                        SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dttarr["Name"].ToString()) + "','" + string.Empty + "','" + Scan.Date_scan + "','Malware(ScheduleTask)')");
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Separate try, so the file is deleted even if schtasks could not be
                        // started or logging failed.
                        File.Delete(filename);
                    }
                    catch
                    {
                    }
                }

            }
            // Folder for the legacy task format. An unreadable folder leaves the array empty, as
            // above.
            string[] legacyfileEntries = new string[0];
            try
            {
                legacyfileEntries = Directory.GetFiles("C:\\Windows\\Tasks\\");
            }
            catch
            {
            }
            foreach (string filename in legacyfileEntries)
            {
                // Matched by full file name with its extension. For example, only a row named
                // x.job matches the file x.job.
                foreach (DataRow dttarr in dt_cleaning_Scheduletask.Select("name='" + EscapeQuotes(Path.GetFileName(filename)) + "'"))
                {
                    try
                    {
                        Thread.Sleep(1);
                        // Files here are only deleted. No schtasks call, Error_Details delete or
                        // log row is made for them.
                        File.Delete(filename);
                    }
                    catch
                    {
                    }
                    
                }
            }
            try
            {
                // Task cache subkeys are matched by key name against the schedule-task rows. Each
                // match is deleted with its whole subtree.
                RegistryKey regkey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion\Schedule\Taskcache\Tasks", true);
                if (regkey != null)
                {
                    string[] key_val_names = regkey.GetSubKeyNames();
                    foreach (string subkey in key_val_names)
                    {
                        // As in the services loop, Select matches without regard to case. Only the
                        // first matching row is used.
                        DataRow dttarr = dt_cleaning_Scheduletask.Select("name='" + EscapeQuotes(subkey) + "'").FirstOrDefault();
                        if (dttarr != null)
                        {
                            try
                            {
                                Thread.Sleep(1);
                                regkey.DeleteSubKeyTree(dttarr["name"].ToString(), true);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            try
            {
                // Only the top level of Tree is visited. Task entries nested under folder keys are
                // not compared.
                RegistryKey regkey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion\Schedule\Taskcache\Tree", true);
                if (regkey != null)
                {
                    string[] key_val_names = regkey.GetSubKeyNames();
                    foreach (string subkey in key_val_names)
                    {
                        DataRow dttarr = dt_cleaning_Scheduletask.Select("name='" + EscapeQuotes(subkey) + "'").FirstOrDefault();
                        if (dttarr != null)
                        {
                            try
                            {
                                Thread.Sleep(1);
                                regkey.DeleteSubKeyTree(dttarr["name"].ToString(), true);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            // Status text for the startup-entry step that follows.
            scanning.statusobject = "Stoping process...";
          
            try
            {
                // Values under these startup keys named after a flagged service or task are
                // removed, as its registry keys and task cache entries are. Each value is first
                // set to an empty string, so if DeleteValue then fails the entry no longer names
                // a program to start.
                string[] machinerunkeys = new string[] { @"Software\\Microsoft\\Windows\\CurrentVersion\\Run", @"Software\\Microsoft\\Windows\\CurrentVersion\\RunServices" };
                foreach (string regkeyname in machinerunkeys)
                {
                    // A null key, which means it does not exist, is skipped. An access failure
                    // throws to the outer catch and skips every remaining Run key.
                    RegistryKey regkey = Registry.LocalMachine.OpenSubKey(regkeyname, true);
                    if (regkey != null)
                    {
                        // Entries are compared by value name against both the services and the
                        // schedule-task tables. An entry whose name is in neither is left alone.
                        string[] key_val_names = regkey.GetValueNames();
                        foreach (string subkey in key_val_names)
                        {
                            // Both lookups use the same quote escaping and case-insensitive
                            // matching as the other Select calls.
                            if (dt_cleaning_services.Select("name='" + EscapeQuotes(subkey) + "'").Length == 0 && dt_cleaning_Scheduletask.Select("name='" + EscapeQuotes(subkey) + "'").Length == 0)
                            {
                                continue;
                            }
                            try
                            {
                                regkey.SetValue(subkey, "");
                                regkey.DeleteValue(subkey, true);
                            }
                            catch
                            {
                            }
                        }
                    }
                   

                }

                // The current-user list has RunOnce where the machine list has RunServices.
                string[] userrunkeys = new string[] { @"Software\\Microsoft\\Windows\\CurrentVersion\\Run", @"Software\\Microsoft\\Windows\\CurrentVersion\\RunOnce" };
                foreach (string regkeyname in userrunkeys)
                {
                    // Opened for write under HKCU, which normally needs no administrator rights.
                    RegistryKey regkey = Registry.CurrentUser.OpenSubKey(regkeyname, true);
                    if (regkey != null)
                    {
                        string[] key_val_names = regkey.GetValueNames();
                        foreach (string subkey in key_val_names)
                        {
                            if (dt_cleaning_services.Select("name='" + EscapeQuotes(subkey) + "'").Length == 0 && dt_cleaning_Scheduletask.Select("name='" + EscapeQuotes(subkey) + "'").Length == 0)
                            {
                                continue;
                            }
                            try
                            {
                                regkey.SetValue(subkey, "");
                                regkey.DeleteValue(subkey, true);
                            }
                            catch
                            {
                            }
                        }
                    }
                  
                }

            }
            catch
            {
            }

        }
        #endregion
        #region "Uninstall Program"
        /// <summary>
        /// Searches installed products through WMI for one whose Name equals ProgramName exactly,
        /// and invokes Uninstall on the first match. Returns true when Uninstall answers 0, false
        /// when it fails, no product matches or the query fails. An error on one product is
        /// ignored and the search moves on. Win32_Product enumeration reads every installed
        /// product, so this call can take a long time.
        /// </summary>
        public static bool UninstallProgram(string ProgramName)
        {
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Product");
                foreach (ManagementObject objects in searcher.Get())
                {
                    try
                    {
                        // Exact, case-sensitive comparison. A product with no Name throws on
                        // ToString, and the inner catch moves on to the next product.
                        if (objects["Name"].ToString() == ProgramName)
                        {
                            object o = objects.InvokeMethod("Uninstall", null);
                            // Uninstall returns a numeric code, where 0 means success. For
                            // example, a return of 1603 gives false.
                            return Convert.ToUInt32(o) == 0;
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        #endregion
        #region "registry folder and values"
        /// <summary>
        /// Chooses the hive whose name, such as HKEY_LOCAL_MACHINE, equals the row's Path, and
        /// opens Type under it with write access. Name is first deleted as a subkey tree. Only if
        /// that throws is it tried as a value. Rows whose Path names none of the five hives are
        /// skipped without any logging.
        /// </summary>
        public static void cleaning_Registry_folder()
        {
            if (dt_cleaning_registry.Rows.Count > 0)
            {
                foreach (DataRow dttarr in dt_cleaning_registry.Rows)
                {
                   
                    // RegistryKey.ToString gives the hive's full name, so Path must be exactly
                    // HKEY_CURRENT_USER here, with matching case.
                    if (Registry.CurrentUser.ToString() == dttarr["Path"].ToString())
                    {
                        RegistryKey root;

                        // Path equals the hive name in this branch, so the Type subkey is the one
                        // opened.
                        if (dttarr["Path"].ToString() != string.Empty)
                        {
                            // OpenSubKey returns null for a missing subkey. The row is then
                            // skipped and stays in Error_Details.
                            root = Registry.CurrentUser.OpenSubKey(dttarr["Type"].ToString(), true);
                        }

                        else
                        {
                            root = Registry.CurrentUser;
                        }
                        if (root != null)
                        {
                            string subkeydeleted = string.Empty;
                            try
                            {
                                Thread.Sleep(1);
                                // throwOnMissingSubKey is true, so a Name that is a value rather
                                // than a subkey throws here and moves on to the value branch.
                                root.DeleteSubKeyTree(dttarr["Name"].ToString(), true);
                                // Marks success so the value branch below is skipped.
                                subkeydeleted = "ok";
                                SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dttarr["id"].ToString()) + "'");
                                Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                                // File_Location is written as Type, a slash, then the hive name.
                                // For example, Software\X/HKEY_CURRENT_USER.
                                SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dttarr["Name"].ToString()) + "','" + EscapeQuotes(dttarr["Type"].ToString()) + "/"+ EscapeQuotes(dttarr["Path"].ToString()) + "','" + Scan.Date_scan + "','Malware(Registry)')");
                                removeprocess(1);
                            }
                            catch
                            {
                            }
                            // Empty means DeleteSubKeyTree or the logging after it threw.
                            if (subkeydeleted == string.Empty)
                            {
                                try
                                {
                                    // Throws for a missing value, and that exception is ignored.
                                    root.DeleteValue(dttarr["Name"].ToString(), true);
                                }
                                catch
                                {
                                }
                                try
                                {
                                    // Runs whether or not DeleteValue succeeded, so the row is
                                    // logged and counted either way.
                                    SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dttarr["id"].ToString()) + "'");
                                    Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                                    SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dttarr["Name"].ToString()) + "','" + EscapeQuotes(dttarr["Type"].ToString()) + "/" + EscapeQuotes(dttarr["Path"].ToString()) + "','" + Scan.Date_scan + "','Malware(Registry)')");
                                    removeprocess(1);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    else if (Registry.LocalMachine.ToString() == dttarr["Path"].ToString())
                    {
                        // Same steps as the current-user branch, applied under HKEY_LOCAL_MACHINE.
                        // Opening for write there normally needs administrator rights.
                        RegistryKey root;

                        if (dttarr["Path"].ToString() != string.Empty)
                        {
                            // Null for a missing subkey or when write access is refused without an
                            // exception. The row is then skipped.
                            root = Registry.LocalMachine.OpenSubKey(dttarr["Type"].ToString(), true);
                        }

                        else
                        {
                            root = Registry.LocalMachine;
                        }
                        if (root != null)
                        {
                            string subkeydeleted = string.Empty;
                            try
                            {
                                Thread.Sleep(1);
                                // A subtree deletion fails as a whole if any key inside cannot be
                                // removed.
                                root.DeleteSubKeyTree(dttarr["Name"].ToString(), true);
                                subkeydeleted = "ok";
                                SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dttarr["id"].ToString()) + "'");
                                Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                                SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dttarr["Name"].ToString()) + "','" + EscapeQuotes(dttarr["Type"].ToString()) + "/" + EscapeQuotes(dttarr["Path"].ToString()) + "','" + Scan.Date_scan + "','Malware(Registry)')");
                                removeprocess(1);
                            }
                            catch
                            {
                            }
                            if (subkeydeleted == string.Empty)
                            {
                                try
                                {
                                    // Value fallback, used only when the subkey deletion threw.
                                    root.DeleteValue(dttarr["Name"].ToString(), true);
                                }
                                catch
                                {
                                }
                                try
                                {
                                    SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dttarr["id"].ToString()) + "'");
                                    Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                                    SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dttarr["Name"].ToString()) + "','" + EscapeQuotes(dttarr["Type"].ToString()) + "/" + EscapeQuotes(dttarr["Path"].ToString()) + "','" + Scan.Date_scan + "','Malware(Registry)')");
                                    removeprocess(1);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    else if (Registry.ClassesRoot.ToString() == dttarr["Path"].ToString())
                    {
                        // Same steps under HKEY_CLASSES_ROOT.
                        RegistryKey root;

                        if (dttarr["Path"].ToString() != string.Empty)
                        {
                            root = Registry.ClassesRoot.OpenSubKey(dttarr["Type"].ToString(), true);
                        }

                        else
                        {
                            root = Registry.ClassesRoot;
                        }
                        if (root != null)
                        {
                            string subkeydeleted = string.Empty;
                            try
                            {
                                Thread.Sleep(1);
                                // As above, a Name that is only a value throws here and is handled
                                // below.
                                root.DeleteSubKeyTree(dttarr["Name"].ToString(), true);
                                subkeydeleted = "ok";
                                SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dttarr["id"].ToString()) + "'");
                                Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                                SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dttarr["Name"].ToString()) + "','" + EscapeQuotes(dttarr["Type"].ToString()) + "/" + EscapeQuotes(dttarr["Path"].ToString()) + "','" + Scan.Date_scan + "','Malware(Registry)')");
                                removeprocess(1);
                            }
                            catch
                            {
                            }
                            if (subkeydeleted == string.Empty)
                            {
                                try
                                {
                                    // Value fallback for the classes-root hive.
                                    root.DeleteValue(dttarr["Name"].ToString(), true);
                                }
                                catch
                                {
                                }
                                try
                                {
                                    SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dttarr["id"].ToString()) + "'");
                                    Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                                    SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dttarr["Name"].ToString()) + "','" + EscapeQuotes(dttarr["Type"].ToString()) + "/" + EscapeQuotes(dttarr["Path"].ToString()) + "','" + Scan.Date_scan + "','Malware(Registry)')");
                                    removeprocess(1);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    else if (Registry.Users.ToString() == dttarr["Path"].ToString())
                    {
                        // Same steps under HKEY_USERS, where Type typically begins with a user's
                        // SID.
                        RegistryKey root;

                        if (dttarr["Path"].ToString() != string.Empty)
                        {
                            root = Registry.Users.OpenSubKey(dttarr["Type"].ToString(), true);
                        }

                        else
                        {
                            root = Registry.Users;
                        }
                        if (root != null)
                        {
                            string subkeydeleted = string.Empty;
                            try
                            {
                                Thread.Sleep(1);
                                // With throwOnMissing true, an already removed subkey throws and
                                // falls through to the value attempt.
                                root.DeleteSubKeyTree(dttarr["Name"].ToString(), true);
                                subkeydeleted = "ok";
                                SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dttarr["id"].ToString()) + "'");
                                Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                                SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dttarr["Name"].ToString()) + "','" + EscapeQuotes(dttarr["Type"].ToString()) + "/" + EscapeQuotes(dttarr["Path"].ToString()) + "','" + Scan.Date_scan + "','Malware(Registry)')");
                                removeprocess(1);
                            }
                            catch
                            {
                            }
                            if (subkeydeleted == string.Empty)
                            {
                                try
                                {
                                    // Value fallback for HKEY_USERS.
                                    root.DeleteValue(dttarr["Name"].ToString(), true);
                                }
                                catch
                                {
                                }
                                try
                                {
                                    SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dttarr["id"].ToString()) + "'");
                                    Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                                    SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dttarr["Name"].ToString()) + "','" + EscapeQuotes(dttarr["Type"].ToString()) + "/" + EscapeQuotes(dttarr["Path"].ToString()) + "','" + Scan.Date_scan + "','Malware(Registry)')");
                                    removeprocess(1);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    else if (Registry.CurrentConfig.ToString() == dttarr["Path"].ToString())
                    {
                        // Same steps under HKEY_CURRENT_CONFIG.
                        RegistryKey root;

                        if (dttarr["Path"].ToString() != string.Empty)
                        {
                            root = Registry.CurrentConfig.OpenSubKey(dttarr["Type"].ToString(), true);
                        }

                        else
                        {
                            root = Registry.CurrentConfig;
                        }
                        if (root != null)
                        {
                            string subkeydeleted = string.Empty;
                            try
                            {
                                Thread.Sleep(1);
                                // Subkey attempt for the current-config hive.
                                root.DeleteSubKeyTree(dttarr["Name"].ToString(), true);
                                subkeydeleted = "ok";
                                SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dttarr["id"].ToString()) + "'");
                                Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                                SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dttarr["Name"].ToString()) + "','" + EscapeQuotes(dttarr["Type"].ToString()) + "/" + EscapeQuotes(dttarr["Path"].ToString()) + "','" + Scan.Date_scan + "','Malware(Registry)')");
                                removeprocess(1);
                            }
                            catch
                            {
                            }
                            if (subkeydeleted == string.Empty)
                            {
                                try
                                {
                                    // Value fallback. The log and count below follow whatever the
                                    // outcome.
                                    root.DeleteValue(dttarr["Name"].ToString(), true);
                                }
                                catch
                                {
                                }
                                try
                                {
                                    SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dttarr["id"].ToString()) + "'");
                                    Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                                    SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(dttarr["Name"].ToString()) + "','" + EscapeQuotes(dttarr["Type"].ToString()) + "/" + EscapeQuotes(dttarr["Path"].ToString()) + "','" + Scan.Date_scan + "','Malware(Registry)')");
                                    removeprocess(1);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region "Cleaning_removethreats_process"
        /// <summary>
        /// Runs through Dispatcher.CurrentDispatcher.Invoke. That gets or creates a dispatcher for
        /// the calling thread, and invoking from the same thread runs the action straight away, so
        /// the work stays synchronous on the caller's thread. Any exception ends the loop, and the
        /// remaining rows are left untouched.
        /// </summary>
        public static void removetthreats()
        {

           

            Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
            {
                try
                {
                    if (dt_cleaning_threats.Rows.Count > 0)
                    {
                        foreach (DataRow dttarr in dt_cleaning_threats.Rows)
                        {
                            // extract is .zip, .rar or 0 for a plain file. Type holds the archive
                            // or file's full path, and key is written as the log's Scan_type.
                            string extract = dttarr["extract"].ToString();
                            string Type = dttarr["Type"].ToString();
                            string name = dttarr["Name"].ToString();
                            string key = dttarr["key"].ToString();
                            string[] segments = Type.Split('\\');
                           
                            // Only zip archives are edited. A .rar row is not modified here.
                            if (extract == ".zip" || extract == ".rar")
                            {
                                if (extract == ".zip")
                                {
                                    try
                                    {
                                        // The archive is opened from Type, and the entry whose
                                        // name equals Name is removed. Save rewrites the archive
                                        // in place. A missing entry or an unreadable archive
                                        // throws and is ignored.
                                        using (Ionic.Zip.ZipFile archive = new Ionic.Zip.ZipFile(Type))
                                        {
                                            archive.RemoveEntry(name);
                                            archive.Save();
                                        }
                                    }
                                    catch
                                    {

                                    }
                                }
                            }
                            string actualpath = "";
                            // Rebuilds Type without its last segment and keeps a trailing
                            // backslash. For example, C:\a\b.txt gives C:\a\, and path_1 then
                            // becomes C:\a\ followed by Name.
                            for (int i = 0; i < segments.Length - 1; i++)
                            {
                                actualpath = actualpath + segments[i] + "\\";
                            }
                            string path_1 = actualpath + name;
                            string path = actualpath;
                            // Plain-file rows are deleted only when the parent folder exists. A
                            // missing file inside it does not throw.
                            if (extract == "0")
                            {
                                try
                                {
                                    if (Directory.Exists(path))
                                    {
                                        File.Delete(path_1);
                                    }
                                }
                                catch
                                {
                                }
                            }
                            // .rar rows keep their Error_Details row and get no log entry. Zip and
                            // plain rows are logged even when the removal above failed.
                            if (extract != ".rar" )
                            {
                                SQL_data.ExecuteNonQuery("Delete from Error_Details where id='" + EscapeQuotes(dttarr["id"].ToString()) + "'");
                                // The delete date is formatted in place here rather than stored in
                                // Scan.Date_scan. removeprocess is not called for threats.
                                SQL_data.ExecuteNonQuery("Insert into Virus_delete_logs(File_Name,File_Location,Delete_date,Scan_type) values('" + EscapeQuotes(name) + "','" + EscapeQuotes(Type) + "','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123" + "','" + EscapeQuotes(key) + "')");
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

            }));
        }
        #endregion
       
        #region "load_cleaning"
        /// <summary>
        /// Creates the seven cleaning tables with string columns in a fixed order, and then sets
        /// datatablestatus. A failure part way through leaves the later tables null and is
        /// swallowed, and datatablestatus still becomes "Yes".
        /// </summary>
        public static void load_cleaning()
        {
            try
            {

                //Add dts
                dt_cleaning_threats = myds_cleaning.Tables.Add("threatsclean1");
                // A new DataColumn is made for every column because a column can belong to only
                // one table. Adding the same instance twice throws.
                DataColumn dc = new DataColumn();
                // Type.GetType("System.String") resolves to the string type, so every column holds
                // text.
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "Name";
                dt_cleaning_threats.Columns.Add(dc);


                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "Path";
                dt_cleaning_threats.Columns.Add(dc);

                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "Type";
                dt_cleaning_threats.Columns.Add(dc);

                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "id";
                dt_cleaning_threats.Columns.Add(dc);

                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "extract";
                dt_cleaning_threats.Columns.Add(dc);


                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "key";
                // key is copied verbatim into Virus_delete_logs.Scan_type by removetthreats.
                dt_cleaning_threats.Columns.Add(dc);

  
                // Registry rows. The meaning of each column comes from how
                // cleaning_Registry_folder reads it: Path is the hive name, Type the subkey path,
                // and Name the key or value to remove.
                dt_cleaning_registry = myds_cleaning.Tables.Add("registryclean2");
                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "Name";
                dt_cleaning_registry.Columns.Add(dc);


                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "Path";
                dt_cleaning_registry.Columns.Add(dc);

                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "Type";
                dt_cleaning_registry.Columns.Add(dc);


                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "id";
                dt_cleaning_registry.Columns.Add(dc);

    
                // File rows hold only Name, Path and id. Each Path must be a full file path.
                dt_cleaning_files = myds_cleaning.Tables.Add("filesclean");
                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "Name";
                dt_cleaning_files.Columns.Add(dc);


                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "Path";
                dt_cleaning_files.Columns.Add(dc);
                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "id";
                dt_cleaning_files.Columns.Add(dc);

  
                // Folder rows also carry a status column, which no method here reads.
                dt_cleaning_folders = myds_cleaning.Tables.Add("foldersclean");
                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "Name";
                dt_cleaning_folders.Columns.Add(dc);


                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "Path";
                dt_cleaning_folders.Columns.Add(dc);
                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "status";
                dt_cleaning_folders.Columns.Add(dc);



                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "id";
                dt_cleaning_folders.Columns.Add(dc);

                

                // Task rows use a lower-case name column. Select filters and the ["Name"] lookups
                // both reach it.
                dt_cleaning_Scheduletask = myds_cleaning.Tables.Add("Scheduletaskclean");
                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "name";
                dt_cleaning_Scheduletask.Columns.Add(dc);

                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "id";
                dt_cleaning_Scheduletask.Columns.Add(dc);
                
                // Service rows hold either a service name or a display name in name, and both
                // passes in Servives_and_process_kill try it.
                dt_cleaning_services = myds_cleaning.Tables.Add("services");
                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "name";
                dt_cleaning_services.Columns.Add(dc);


                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "id";
                dt_cleaning_services.Columns.Add(dc);


                // Rows.Add with a list of values fills columns by position. Callers must therefore
                // pass Name, Path, Date, errortype and id in exactly this order.
                dt_cleanallfile = myds_cleaning.Tables.Add("dt_cleanallfile");

                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "Name";
                dt_cleanallfile.Columns.Add(dc);

                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "Path";
                dt_cleanallfile.Columns.Add(dc);

                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "Date";
                dt_cleanallfile.Columns.Add(dc);

                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "errortype";
                dt_cleanallfile.Columns.Add(dc);


                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = "id";
                dt_cleanallfile.Columns.Add(dc);
            }
            catch
            {
            }
            datatablestatus = "Yes";
        }
        #endregion
        #region "Clean sys"
        /// <summary>
        /// Empties temp, cache, error-report and prefetch folders by deleting their subfolders,
        /// each through RemoveSpywareFiles. Files that sit directly in these folders are not
        /// touched by this path.
        /// </summary>
        public static void RunCleanup()
        {
            Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
            {

                string profilepath = Environment.GetFolderPath(Environment.SpecialFolder.Personal).ToLower().Replace("documents", "");
                // The root is empty because the InternetCache path is already complete.
                RemoveSpywareFiles("", Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), true);
                RemoveSpywareFiles(profilepath, "AppData\\Local\\Microsoft\\Windows\\Wer", true);
                // Joined as C:\ + Windows\Temp + a trailing backslash.
                RemoveSpywareFiles("C:\\", "Windows\\Temp", true);
                RemoveSpywareFiles("C:\\", "Windows\\Prefetch", true);
                RemoveSpywareFiles(profilepath, "AppData\\Local\\Microsoft\\Windows\\Caches", true);
                RemoveSpywareFiles(profilepath, "AppData\\Local\\Microsoft\\WebsiteCache", true);
                RemoveSpywareFiles(profilepath, "AppData\\Local\\Temp", true);

            }));

        }
        /// <summary>
        /// Joins RootPath, Path and a trailing backslash. It then deletes each immediate subfolder
        /// with all its contents and writes any failure to unhandlefiles. Files directly in the
        /// folder stay, and a missing folder does nothing.
        /// </summary>
        public static void RemoveSpywareFiles(string RootPath, string Path, bool Recursive)
        {
            try
            {
                string completePath = RootPath + Path + @"\";
                if (Directory.Exists(completePath))
                {
                    DirectoryInfo baseDir = new DirectoryInfo(completePath);
                    // The subfolder list is read once, before any deletion starts.
                    foreach (var dir in baseDir.GetDirectories())
                    {
                        Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
                        {
                            try
                            {
                                // A locked file anywhere under the subfolder makes the whole
                                // delete throw, and that subfolder is then recorded as unhandled.
                                dir.Delete(true);
                            }
                            catch
                            {
                                // The directory's text form is stored with a dd-MMM-yyyy date.
                                SQL_data.ExecuteNonQuery("insert into unhandlefiles(createddate,path) values('" + DateTime.Now.ToString("dd-MMM-yyyy") + "','" + EscapeQuotes(dir.ToString()) + "')");
                            }

                        }

                        ));
                    }
                }
            }
            catch (Exception)
            {

            }
            // Called after every folder, whether or not it existed or an exception occurred.
            MemoryManagement.FlushMemory();
        }
        /// <summary>
        /// Deletes files, not folders, throughout each listed tree, including Chrome caches and
        /// every Firefox profile folder. Entries that start with profilepath rely on it ending in a
        /// backslash.
        /// </summary>
        public static void clean_temp()
        {
            string profilepath = Environment.GetFolderPath(Environment.SpecialFolder.Personal).ToLower().Replace("documents", "");
            string[] Dirs = new string[] { profilepath + @"AppData\Local\Microsoft\Windows\Wer", @"C:\Windows\Temp", @"C:\Windows\Prefetch", profilepath + @"AppData\Local\Microsoft\Windows\Caches", profilepath + @"AppData\Local\Microsoft\WebsiteCache", profilepath + @"AppData\Local\Temp", profilepath + @"AppData\Local\Google\Chrome\User Data\Default\Cache", profilepath + @"AppData\Local\Google\Chrome\User Data\Default\Application Cache\Cache", profilepath + @"AppData\Local\Mozilla\Firefox\Profiles" };
            foreach (string dir in Dirs)
            {
                if (dir != string.Empty)
                {
                    // Each tree is walked recursively. A folder that is missing or cannot be read
                    // is skipped silently.
                    SearchForFiles_tempandbrowser(dir);
                }
            }
        }



        /// <summary>
        /// Deletes every file in path, then recurses into each subfolder, so folders themselves are
        /// kept. A listing failure at any level ends processing of that folder and its children,
        /// and the exception is swallowed.
        /// </summary>
        public static void SearchForFiles_tempandbrowser(string path)
        {
            try
            {
                // Files are deleted before the recursion, so each level is emptied on the way
                // down.
                foreach (string fileName in Directory.GetFiles(path))
                {
                    // Each file gets its own captured fileName, because foreach gives every
                    // iteration a new variable.
                    Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
                    {
                        try
                        {
                            File.Delete(fileName);
                        }
                        catch
                        {
                            // A file that cannot be deleted is recorded with its full path.
                            SQL_data.ExecuteNonQuery("insert into unhandlefiles(createddate,path) values('" + DateTime.Now.ToString("dd-MMM-yyyy") + "','" + EscapeQuotes(fileName.ToString()) + "')");
                        }
                    }));
                }
                // The recursion depth follows the folder depth. Each level opens its own listing.
                foreach (string dir in Directory.GetDirectories(path))
                {
                    SearchForFiles_tempandbrowser(dir);
                }
            }
            catch
            {

            }
        }
        #endregion
        /// <summary>
        /// Kills every running process whose name is not found in the whitelist. This program's own
        /// process is spared, matched case-insensitively against pridelin.
        /// </summary>
        public static void demoversion()
        {
            double noofviruses = Convert.ToDouble(dtallmalware.Rows.Count);

            // Joins the whitelist contents into one comma-led string. For example, rows explorer
            // and svchost give ",explorer,svchost".
            string whiteliststring = string.Empty;
            foreach (DataRow rr in scanning.dtfill_whitelist_processes.Rows)
            {
                whiteliststring = whiteliststring + "," + rr["content"].ToString();
            }
            foreach (Process theprocess in Process.GetProcesses())
            {
                try
                {

                    // A plain, case-sensitive substring check. For example, a process named host
                    // counts as whitelisted because ",svchost" contains it.
                    if (!whiteliststring.Contains(theprocess.ProcessName.ToString()))
                    {
                        // The process named pridelin is kept even when it is not whitelisted.
                        if (theprocess.ProcessName.ToString().ToLower() != "pridelin".ToLower())
                        {
                            // A process that refuses to end or has already exited throws, and the
                            // catch moves on to the next process.
                            theprocess.Kill();

                        }

                    }

                }
                catch
                {


                }
            }

        }


        /// <summary>
        /// Copies each given row into dt_cleanallfile without deleting anything. Every copy gets
        /// the current Scan.Date_scan, so all rows in one call share one date. The source rows must
        /// have Name, Path, errortype and id columns.
        /// </summary>
        public static void fillregfile(DataRow[] dttnew)
        {
            Dispatcher.CurrentDispatcher.Invoke(new Action(() => {


                foreach (DataRow dttarr in dttnew)
                {
                    Thread.Sleep(2);
                    // Values are passed in the column order that load_cleaning set up for
                    // dt_cleanallfile.
                    dt_cleanallfile.Rows.Add(dttarr["Name"].ToString(), dttarr["Path"].ToString(), Scan.Date_scan, dttarr["errortype"].ToString(), dttarr["id"].ToString());
                }
            }
            ));
        }

        /// <summary>
        /// Deletes each given file and adds the row to dt_cleanallfile whether or not the delete
        /// worked. A failed path is also written to unhandlefiles. Scan.cleansystem_process is set
        /// to "Completed" once the loop finishes. File.Delete does not throw for missing files, so
        /// those count as deleted.
        /// </summary>
        public static void cleaning_cleansystemtempset(DataRow[] dttnew)
        {
            Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
            {
                foreach (DataRow dttarr in dttnew)
                {

                    try
                    {
                        Thread.Sleep(2);
                        File.Delete(dttarr["Path"].ToString());
                        // A fresh time is stamped per row, so rows in one call can get different
                        // dates.
                        Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                        dt_cleanallfile.Rows.Add(dttarr["Name"].ToString(), dttarr["Path"].ToString(), Scan.Date_scan, dttarr["errortype"].ToString(), dttarr["id"].ToString());
                    }
                    catch
                    {
                        Thread.Sleep(2);
                        // Only reached when the delete throws. The row is still added below with
                        // the same fields.
                        cleaning.SQL_data.ExecuteNonQuery("insert into unhandlefiles(createddate,path) values('" + DateTime.Now.ToString("dd-MMM-yyyy") + "','" + EscapeQuotes(dttarr["Path"].ToString()) + "')");
                        Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                        dt_cleanallfile.Rows.Add(dttarr["Name"].ToString(), dttarr["Path"].ToString(), Scan.Date_scan, dttarr["errortype"].ToString(), dttarr["id"].ToString());
                    }

                    
                }
                // Set inside the invoked action, after the last row, so it marks the end of this
                // batch.
                Scan.cleansystem_process = "Completed";
            }
            ));
        }


        /// <summary>
        /// Same delete, record and fallback steps as cleaning_cleansystemtempset, ending by setting
        /// Scan.privacycleaner_process instead.
        /// </summary>
        public static void cleaning_privacycleanercounttemp(DataRow[] dttnew)
        {
            Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
            {
                foreach (DataRow dttarr in dttnew)
                {

                    try
                    {
                        Thread.Sleep(2);
                        // Each path is deleted as a single file. A folder path throws and is
                        // recorded as unhandled.
                        File.Delete(dttarr["Path"].ToString());
                        Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                        dt_cleanallfile.Rows.Add(dttarr["Name"].ToString(), dttarr["Path"].ToString(), Scan.Date_scan, dttarr["errortype"].ToString(), dttarr["id"].ToString());
                    }
                    catch
                    {
                        Thread.Sleep(2);
                        cleaning.SQL_data.ExecuteNonQuery("insert into unhandlefiles(createddate,path) values('" + DateTime.Now.ToString("dd-MMM-yyyy") + "','" + EscapeQuotes(dttarr["Path"].ToString()) + "')");
                        Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                        dt_cleanallfile.Rows.Add(dttarr["Name"].ToString(), dttarr["Path"].ToString(), Scan.Date_scan, dttarr["errortype"].ToString(), dttarr["id"].ToString());
                    }
             
                }
                 // Marks this batch as done once every row has been tried.
                 Scan.privacycleaner_process = "Completed";
            }
            ));
        }

        /// <summary>
        /// Same steps again, ending by setting Scan.pcoptimizer_process.
        /// </summary>
        public static void cleaning_pcoptimizercounttemp(DataRow[] dttnew)
        {
            Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
            {

                foreach (DataRow dttarr in dttnew)
                {

                    try
                    {
                        Thread.Sleep(2);
                        // Each row pauses 2 ms before deleting, so a batch takes at least twice as
                        // many milliseconds as it has rows.
                        File.Delete(dttarr["Path"].ToString());
                        Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                        dt_cleanallfile.Rows.Add(dttarr["Name"].ToString(), dttarr["Path"].ToString(), Scan.Date_scan, dttarr["errortype"].ToString(), dttarr["id"].ToString());
                    }
                    catch
                    {
                        Thread.Sleep(2);
                        cleaning.SQL_data.ExecuteNonQuery("insert into unhandlefiles(createddate,path) values('" + DateTime.Now.ToString("dd-MMM-yyyy") + "','" + EscapeQuotes(dttarr["Path"].ToString()) + "')");
                        Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                        dt_cleanallfile.Rows.Add(dttarr["Name"].ToString(), dttarr["Path"].ToString(), Scan.Date_scan, dttarr["errortype"].ToString(), dttarr["id"].ToString());
                    }
                
                }
                // Set after the loop, whatever the individual deletes returned.
                Scan.pcoptimizer_process = "Completed";
            }
            ));
        }

        /// <summary>
        /// Same steps again, ending by setting Scan.browsersecurity_process.
        /// </summary>
        public static void cleaning_Browsercounttemp(DataRow[] dttnew)
        {
            Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
            {

                foreach (DataRow dttarr in dttnew)
                {

                    try
                    {
                        Thread.Sleep(2);
                        // A failure here moves the row to the catch, which writes unhandlefiles
                        // and still adds the row.
                        File.Delete(dttarr["Path"].ToString());
                        Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                        dt_cleanallfile.Rows.Add(dttarr["Name"].ToString(), dttarr["Path"].ToString(), Scan.Date_scan, dttarr["errortype"].ToString(), dttarr["id"].ToString());
                    }
                    catch
                    {
                        Thread.Sleep(2);
                        cleaning.SQL_data.ExecuteNonQuery("insert into unhandlefiles(createddate,path) values('" + DateTime.Now.ToString("dd-MMM-yyyy") + "','" + EscapeQuotes(dttarr["Path"].ToString()) + "')");
                        Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                        dt_cleanallfile.Rows.Add(dttarr["Name"].ToString(), dttarr["Path"].ToString(), Scan.Date_scan, dttarr["errortype"].ToString(), dttarr["id"].ToString());
                    }

                }
                // Completion flag for the browser batch.
                Scan.browsersecurity_process = "Completed";
            }
            ));
        }
        /// <summary>
        /// Deletes the subfolders of temp, crash-dump, recent-items and browser cache folders
        /// through SearchForFiles_tempfolderdelete. Files lying directly in those folders are left
        /// in place. A missing folder is skipped silently.
        /// </summary>
        public static void tempfolderdelete()
        {
            // Same documents-stripping as the other methods. The profile entries below then add
            // their own leading backslash.
            string profilepath = Environment.GetFolderPath(Environment.SpecialFolder.Personal).ToLower().Replace("documents", "");
            try
            {
                string[] Dirs = new string[] { @"C:\Windows\Temp",profilepath + @"\AppData\Local\Temp", profilepath + @"\AppData\Local\Microsoft\Windows\WER\ReportArchive", profilepath + @"\AppData\Local\Microsoft\Windows\WER\ReportQueue"
                                        , profilepath + @"\AppData\Local\CrashDumps" ,profilepath + @"\AppData\Roaming\Microsoft\Windows\Recent",profilepath + @"\AppData\Local\Google\Chrome\User Data\Default\Cache"
                                        , profilepath + @"\AppData\Local\Google\Chrome\User Data\Default\Media Cache",profilepath + @"\AppData\Local\Google\Chrome\User Data\Default\GPUCache",profilepath + @"\AppData\Local\Microsoft\Windows\Temporary Internet Files"};
                foreach (string dir in Dirs)
                {
                    if (dir != string.Empty)
                    {
                       
                        // Each entry is handled independently, and a failure in one does not stop
                        // the rest.
                        SearchForFiles_tempfolderdelete(dir);
                    }
                }
            }
            catch
            {

            }
        }



        /// <summary>
        /// Deletes each immediate subfolder of path, with everything under it, and leaves the files
        /// in path itself. A failure to list path ends the call silently. A failure on one
        /// subfolder skips only that subfolder.
        /// </summary>
        public static void SearchForFiles_tempfolderdelete(string path)
        {
            Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
            {
                try
                {
                    foreach (string dir in Directory.GetDirectories(path))
                    {

                        try
                        {
                            // Each subfolder pauses 5 ms, so a folder with 20 subfolders waits at
                            // least 100 ms in total.
                            Thread.Sleep(5);
                            // Recursive delete. A locked file inside leaves that subfolder partly
                            // deleted, and nothing is recorded.
                            Directory.Delete(dir, true);
                        }
                        catch
                        {

                        }
                    }
                }
                catch
                {

                }
            }

            ));
        }

    }
}
