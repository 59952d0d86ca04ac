/*
 * Runs housekeeping for the main window: a background cleanup that ends processes by name prefix
 * and deletes the subfolders of a fixed list of cache and temp locations, downloads from web
 * service proxies into SQLite, pruning of log tables by age or by serialized size as set in the
 * settings table, a boot task, and a startup check that picks the grid's control from pending
 * Schedule_details rows and Task Scheduler run times. Each web call tries objval_ip and falls back
 * to objval. State is shared through public static fields and through instance fields reused by
 * the pruning methods. Many steps swallow exceptions, so a failure keeps earlier work and skips
 * the rest.
 */
#pragma warning disable 1591

namespace pridelin.Implementation
{
    using Microsoft.Win32;
    using Microsoft.Win32.TaskScheduler;
    using Newtonsoft.Json;
    using SQLiteHelper;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Security.AccessControl;
    using System.Threading;
    using System.Windows;
    using System.Windows.Media.Effects;
    using web_reference.WSPCsecurity;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using controls;
    using System.Windows.Media;
    using System.Management;
    using pridelin.Implementation;
    using pridelin;
    using pridelin.winForm;
    using System.Security.Principal;
    using Action = System.Action;


    /// <summary>
    /// This class is for additional scan and cleanup processess
    /// </summary>
    internal class Othersettings
    {

        /// <summary>
        /// List of SqliteDatabase Library function.
        /// </summary>
        private SQLiteDatabase SQL_data = new SQLiteDatabase();

        /// <summary>
        /// List of SqliteOperations Library function.
        /// </summary>
        private SQLiteOperations SQL_opt = new SQLiteOperations();

        /// <summary>
        /// This proxy enables you to call the asynchronous methods without blocking the calling thread.
        /// </summary>
        //Indirect Access
        private activate objval = new activate();

        /// <summary>
        /// This proxy enables you to call the asynchronous methods without blocking the calling thread.
        /// </summary>
        //Dirct Access
        private activate objval_ip = new activate();

        /// <summary>
        /// get sign ID
        /// </summary>
        public static int getSignID = 0;

        /// <summary>
        /// Softwore Version
        /// </summary>
        public static string Ws_soft_version = "";

        /// <summary>
        /// Check Serial key value
        /// </summary>
        public static int Ws_randomno = 0;

        /// <summary>
        /// software name
        /// </summary>
        public static string Ws_soft_Name = "";

        /// <summary>
        /// get Email id
        /// </summary>
        public static string Ws_Email = "";

        /// <summary>
        /// get toll free no
        /// </summary>
        public static string Ws_tollno = "";

        /// <summary>
        /// Doman Name
        /// </summary>
        public static string Ws_Domain_name = "";

        /// <summary>
        /// get first scan date
        /// </summary>
        public static string firstscan = "";

        /// <summary>
        /// get firstscanstatus
        /// </summary>
        public static string firstscanstatus = "";

        /// <summary>
        /// get sign version
        /// </summary>
        public static string App_Sign_version = "";

        /// <summary>
        /// get software version
        /// </summary>
        public static string App_Soft_version = "";

        /// <summary>
        /// toll free number
        /// </summary>
        public static string tollfreno = "";

        /// <summary>
        /// software version
        /// </summary>
        public static string versions = "";

        /// <summary>
        /// get sign update id.
        /// </summary>
        public static string soft_set_id = "";


        /// <summary>
        /// Point variable
        /// </summary>
        private Point _inactiveMousePosition = new Point(0, 0);
        //Virus scan Data Table Declaration
        public static DataSet myds = new DataSet();

        /// <summary>
        /// declare datatable.
        /// </summary>
        public static DataTable foundfolders = new DataTable();
        /// <summary>
        /// Running id for rows added to foundfolders: reset by each cleanup run, incremented in
        /// DeleteDirectory.
        /// </summary>
        private static int folderid = 0;

        /// <summary>
        /// declare downloadcomplate_process variable.
        /// </summary>
        public static string downloadcomplate_process = "";

        /// <summary>
        /// get set id
        /// </summary>
        public static string progset = "";

        /// <summary>
        /// Set maxid.
        /// </summary>
        public static string maxid;

        /// <summary>
        /// check schedule.
        /// </summary>
        public static string checkschedule;

        /// <summary>
        /// Get schedule id.
        /// </summary>
        public static int SchID;

        /// <summary>
        /// schedule status.
        /// </summary>
        public static int status;

        /// <summary>
        /// value position of the system.
        /// </summary>
        public static string positionofsystem;
        /// <summary>
        /// Set by returnval to "pass" or "fail" and returned from it. It keeps the last result
        /// until the next call.
        /// </summary>
        public string condval = "";
        /// <summary>
        /// checkey holds the on/off text ("True" or otherwise) read by the pruning methods.
        /// checkval holds the period or size text they then branch on. Both are overwritten by each
        /// pruning call.
        /// </summary>
        string checkey;
        string checkval;
        /// <summary>
        /// Holds the last statement built by a pruning method or by TruncateScheduleDetails. Being
        /// an instance field, each call overwrites it.
        /// </summary>
        string sql;
        /// <summary>
        /// Cutoff date used by the age-based pruning, always formatted yyyy-MM-dd so it compares as
        /// text against strftime('%Y-%m-%d', ...) in SQLite.
        /// </summary>
        string setdate;
        /// <summary>
        /// Status of the first pending schedule row, read in getschedulefunction.
        /// </summary>
        int statusnew;
        int id;

        /// <summary>
        /// check box status
        /// </summary>
        public void Checkfunction()
        {
            // ShowBox returns a string, and only "1" is taken as confirmation. On any other reply
            // nothing changes.
            string msgval = msgboxnotice.ShowBox("Alert", "Please Save the Setting while Switch to Another Window");
            if (msgval == "1")
            {
                settings settingnew = new settings();
                // Only the in-memory Settings values change here. Nothing in this method calls
                // Save, so they last for the session unless something else saves them.
                pridelin.Properties.Settings.Default.SettingsAlertval = "alertval";
                pridelin.Properties.Settings.Default.ScanSetting = "0";
            }
        }

        /// <summary>
        /// Global thread declaration
        /// </summary>
        public static void deletedir()
        {           
            // Thread is a foreground thread by default, so the process stays alive until
            // RunCleanup returns. Because RunCleanup asks Dispatcher.CurrentDispatcher from this
            // new thread, it gets a dispatcher for this thread, and Invoke runs the work right
            // here rather than on the UI thread.
            Thread delete_directory = new Thread(RunCleanup);
            delete_directory.Start();
            
        }

        /// <summary>
        /// Chat window loding
        /// </summary>
        /// <param name="ctrl"></param>
        public static void chatloadControl(UIElement ctrl)
        {
            // Application.MainWindow can only be read on the UI thread, so this method must be
            // called there. After it runs, the grid holds exactly one child, ctrl, and the
            // children it replaced are hidden first.
            var win = Application.Current.MainWindow as MainWindow;
            foreach (UIElement uie in win.grd.Children)
            {
                uie.Visibility = Visibility.Hidden;
            }
            win.grd.Children.Clear();
            win.grd.Children.Add(ctrl);

        }

        /// <summary>
        /// Chat window removing control
        /// </summary>
        /// <param name="ctrl"></param>
        public static void RemoveloadControl(UIElement ctrl)
        {
            // Every child is hidden and the collection is cleared before Remove runs. By then
            // Remove finds nothing, so the grid ends with no children whatever ctrl is.
            var win = Application.Current.MainWindow as MainWindow;
            foreach (UIElement uie in win.grd.Children)
            {
                uie.Visibility = Visibility.Hidden;
            }
            win.grd.Children.Clear();
            win.grd.Children.Remove(ctrl);

        }
        /// <summary>
        /// Ends every running process whose name begins with the given text. An empty argument
        /// matches every process name, since any string starts with "".
        /// </summary>
        public static void KillProcess(string ProcessName)
        {
            try
            {
                // Both sides are lowercased so the prefix test ignores case, as in "FireFox" given
                // and "firefox" running.
                ProcessName = ProcessName.ToLower();
                // GetProcesses takes a snapshot. A process started after this call is not seen,
                // and one that exits in between makes its Kill throw, which the inner catch
                // absorbs.
                Process[] procs = Process.GetProcesses();

                for (int i = 0; i < procs.Length; i++)
                {
                    Process currentproc = procs[i];
                    // The match is a case-insensitive prefix test, so "chrome" ends any process
                    // whose name starts with it. A Kill that throws skips only that process.
                    if (currentproc.ProcessName.ToLower().StartsWith(ProcessName))
                    {
                        try { currentproc.Kill(); } catch { }
                    }
                }
            }
            catch
            { }
            // Runs after the loop whether or not an error was caught.
            MemoryManagement.FlushMemory();
        }

        /// <summary>
        /// Run Cleanup Global thread Declaration.
        /// </summary>
        public static void RunCleanup()
        {
            // On the thread started by deletedir this Invoke runs the delegate at once on that
            // same thread, so the whole cleanup, including the recursive walk, happens off the UI
            // thread.
            Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
            {
                // The table is created on each run, after any left by an earlier run is removed,
                // and its ids start again at 1.
                myds.Tables.Clear();
                // Resetting the counter matters because the deletion pass below looks rows up by
                // id, counting down from the row count. Ids must run 1..N with no gaps for every
                // row to be reached.
                folderid = 0;
                foundfolders = myds.Tables.Add("virusfounder");
                DataColumn idcol = new DataColumn();
                // Both columns are strings, so the id filter below compares text, as in id='12',
                // not numbers.
                idcol.DataType = Type.GetType("System.String");
                idcol.ColumnName = "id";
                foundfolders.Columns.Add(idcol);

                DataColumn pathcol = new DataColumn();
                pathcol.DataType = Type.GetType("System.String");
                pathcol.ColumnName = "path";
                foundfolders.Columns.Add(pathcol);

                // Each prefix is ended in its own try, so a failure with one does not stop the
                // next. KillProcess already catches its own errors, so these catches rarely fire.
                try
                {
                    KillProcess("iexplore");
                }
                catch { }
                try
                {
                    KillProcess("FireFox");
                }
                catch { }
                try
                {
                    KillProcess("Chrome");
                }
                catch { }
                
                string intpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal).ToLower().Replace("documents", "");
             // Most entries hang off the profile root built above. One comes from the
             // InternetCache special folder and two are absolute paths under the Windows folder.
             // Only subfolders of these locations are gathered: the listed folders themselves, and
             // files lying directly in them, stay.
             string[] toppath = { 
                 intpath + @"AppData\Roaming\Macromedia\Flash Player\#SharedObjects",
                 intpath + @"AppData\Roaming\Macromedia\Flash Player\macromedia.com\support\flashplayer\sys\#local",                 
                 intpath + @"AppData\Local\Temporary Internet Files",
                 Environment.GetFolderPath(Environment.SpecialFolder.InternetCache),
                 intpath + @"AppData\Local\Microsoft\Windows\Wer",
                 @"C:\\Windows\Temp",
                 @"C:\\Windows\Prefetch",
                 intpath + @"AppData\Local\Microsoft\Windows\Caches",
                 intpath + @"AppData\Local\Microsoft\WebsiteCache",
                 intpath + @"AppData\Local\Temp",
                 intpath + @"AppData\Local\Google\Chrome\User Data\Default\Cache",
                 intpath + @"AppData\Local\Google\Chrome\User Data\Default\Application Cache\Cache",
                 intpath + @"AppData\LocalLow\Microsoft\CryptnetUrlCache",
                 intpath + @"AppData\LocalLow\Apple Computer\QuickTime\downloads",
                 intpath + @"AppData\Local\Mozilla\Firefox\Profiles",               
                 intpath + @"AppData\Roaming\Microsoft\Office\Recent",
                 intpath + @"AppData\Roaming\Adobe\Flash Player\AssetCache",
             };

                foreach (string Path in toppath)
                {
                    // GetFolderPath can return an empty string when a special folder does not
                    // exist. This test skips such an entry instead of walking an empty path.
                    if (Path != string.Empty)
                    {
                        // Fills foundfolders with one row per subfolder found at any depth below
                        // Path.
                        DeleteDirectory(Path);
                    }
                }
               
                // Rows are deleted from the highest id down. Each outer pass finds the single row
                // whose id equals counter, deletes its folder with contents, then lowers counter.
                // With ids 1..3 the order is 3, 2, 1, so folders found later in the walk, such as
                // children, go before the folders found earlier, such as their parents.
                int counter = foundfolders.Rows.Count;               
                foreach (DataRow Row in foundfolders.Rows)
                {
                    foreach (DataRow folderrow in foundfolders.Select("id='" + counter + "'"))
                    {      
                        try
                            {
                                // A recursive delete that hits a locked or denied file throws. The
                                // catch skips that folder and moves on, and any part removed
                                // before the throw stays removed.
                                Directory.Delete(folderrow["path"].ToString(), true);
                            }
                            catch { }                        
                        counter--;
                    }
                }
               
                // Clears the rows and removes the table so the next run starts from an empty
                // DataSet.
                if (foundfolders.Rows.Count > 0)
                {
                    foundfolders.Rows.Clear();
                    myds.Tables.Clear();
                }
            }));   
        }

        /// <summary>
        /// Delete Directory global thread declaration.
        /// </summary>
        /// <param name="path"></param>
        public static void DeleteDirectory(string path)
        {
            // Walks the tree depth first and gives each subfolder the next id before descending
            // into it. For A holding A1 and A2, with A1 holding A1a, the ids are A1=1, A1a=2,
            // A2=3. An error listing a folder ends only that folder's branch, because each
            // recursive call catches its own.
            try
            {
                foreach (string directory in Directory.GetDirectories(path))
                {
                    // Called from RunCleanup's thread, this Invoke also runs in place on the same
                    // thread, so folderid and foundfolders are changed in order with the walk.
                    Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
                    {
                        folderid++;
                        foundfolders.Rows.Add(folderid.ToString(), directory);

                    }));       

                    DeleteDirectory(directory);
                }
            }
            catch { }
        }

        #region Sql Lite operations Global thread declarations

        //Sql Lite Save data's globle thread declaration.
        /// <summary>
        /// Process running and ThreadStart functions.
        /// </summary>
        public static void sqlitesave()
        {
            // Runs the download in a separate foreground thread so the caller returns at once.
            Thread alert = new Thread(getxmldata);
            alert.Start();
        }

        //SqlLite save wsdl service to xml to table code
        /// <summary>
        /// save wsdl service to xml to table.
        /// </summary>
        public static void getxmldata()
        {
            #region getdataxmlsave in SQLite DB
            //Making instance of WebServices
            SQLiteDatabase SQL_data = new SQLiteDatabase();
            web_reference.WSPCsecurity.activate objval = new web_reference.WSPCsecurity.activate();
            web_reference.WSPCsecurity.activate objval_ip = new web_reference.WSPCsecurity.activate();

            DataSet dataSet=new DataSet();
            // If both proxies throw, dataSet stays the empty DataSet made above, with no tables.
            try
            {
                dataSet = objval_ip.malware_GetVirusFileList();

            }
            catch
            {
                try
                {
                    dataSet = objval.malware_GetVirusFileList();
                }
                catch (Exception)
                {
                }
            }

            // With no reply from either service there is no table, and nothing is fetched.
            for (int i = 0; dataSet.Tables.Count > 0 && i < dataSet.Tables[0].Rows.Count; i++)
            {
                // Tested once per row. Once the flag is "ok", which the end of this method sets,
                // further calls in the same process skip every row. The flag is a static field, so
                // a new process starts with "".
                if (downloadcomplate_process != "ok")
                {
                    string insDate = "";

                    //IT will update how many downloaded files, when user close the application open again start download another next level files alerady download files.

                    insDate = "Insert into down_file(filename,records) values('" + dataSet.Tables[0].Rows[i]["filenm"].ToString().Replace("'", "''") + "','" + dataSet.Tables[0].Rows[i]["records"].ToString().Replace("'", "''") + "')";
                    // The down_file row is written before the download, with single quotes doubled
                    // so names containing a quote stay inside the SQL literal.
                    SQL_data.ExecuteNonQuery(insDate);

                    // The text file address is the row's url value followed by its filenm and
                    // ".txt". A url ending in a slash with filenm "sig1" gives ".../sig1.txt".
                    string urltxt = dataSet.Tables[0].Rows[i]["url"].ToString() + dataSet.Tables[0].Rows[i]["filenm"].ToString() + ".txt";

                    // A file that fails to download keeps status 0 in down_file; the rest go on.
                    try
                    {
                        ReadJSON(urltxt, dataSet.Tables[0].Rows[i]["filenm"].ToString());
                    }
                    catch
                    {
                    }
                }
            }
            // Set after the loop whether the downloads worked or not, which makes later calls in
            // this process skip the loop.
            downloadcomplate_process = "ok";
            #endregion   
        }//End getxmldata

        /// <summary>
        /// ReadJSON code.Deserialization JSON to dataset and update sqlite
        /// </summary>
        /// <param name="url"></param>
        /// <param name="filename"></param>
        public static void ReadJSON(string url, string filename)
        {
            // Called from getxmldata's worker thread. The Invoke calls below then run
            // synchronously on that thread, one after the other.
            var dataSet = new DataSet();
            SQLiteDatabase SQL_data = new SQLiteDatabase();

            #region Call Dispatcher

            Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
            {
                WebClient wclient = new WebClient();
                // A download failure throws out of Invoke and out of this method. The caller's
                // catch absorbs it, and the status update further down never runs.
                string jsondata = wclient.DownloadString(url); //Getting JSON

                // The service returns a bare JSON array. Wrapping it as an object with one
                // property makes Json.NET build a DataSet holding one table named Table1, so
                // "[{...}]" becomes "{'Table1':[{...}]}". Json.NET accepts the single-quoted
                // property name.
                jsondata = "{'Table1':" + jsondata + "}";

                //--------------------------Newtonsoft.Json package required to run the block of code------------------------------ 
                #region Deserialization JSON values to Datatable
                //Convert JSON values to Datatable
                dataSet = JsonConvert.DeserializeObject<DataSet>(jsondata);

                #endregion
            }));

            Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
            {
                #region Updating JSON to SQlLite
                // If updateDb throws, the exception leaves this method before the status update,
                // so down_file keeps status 0 for this file.
                SQL_data.updateDb(dataSet);
               
                //IT will update downloaded file after completing the files store into DB.
                try
                {
                    // Marks the file done only after its data is stored. A null filename becomes
                    // an empty string, and quotes are doubled for the SQL literal.
                    SQL_data.ExecuteNonQuery("update down_file set status=1 where filename='" + (filename ?? "").Replace("'", "''") + "'");
                }
                catch (Exception)
                {
                }

                #endregion
            }));
               
                #endregion
         
        }//End ReadJSON

        #endregion

        /// <summary>
        /// Checkversion function to get the current version.
        /// </summary>
        public void checkversion()
        {
            // Fills the static Ws_ fields from the first row returned by the version service. They
            // keep their earlier values if nothing arrives.
            DataSet dataSet = new DataSet();

            try
            {
                // The version type comes from a static field on MainWindow and is passed unchanged
                // to both proxies.
                dataSet = objval_ip.Eltavio_CheckVersion_RestExe(MainWindow.checkversiontype);
            }
            catch
            {
                try
                {
                    dataSet = objval.Eltavio_CheckVersion_RestExe(MainWindow.checkversiontype);
                }
                catch
                {
                }
            }
            #region version get
            try
            {
                // With no reply from either proxy, dataSet has no tables, so Tables[0] throws and
                // the catch leaves every Ws_ field as it was.
                if (dataSet.Tables[0].Rows.Count > 0)
                {
                    Ws_soft_version = dataSet.Tables[0].Rows[0]["latestversion"].ToString();
                    // A non-numeric IsActive throws FormatException here after Ws_soft_version has
                    // already been set. Name, email, number and domain then keep their earlier
                    // values.
                    Ws_randomno = Convert.ToInt32(dataSet.Tables[0].Rows[0]["IsActive"].ToString());
                    Ws_soft_Name = dataSet.Tables[0].Rows[0]["Software_Name"].ToString();
                    Ws_Email = dataSet.Tables[0].Rows[0]["Email"].ToString();
                    Ws_tollno = dataSet.Tables[0].Rows[0]["Toll_free_no"].ToString();
                    Ws_Domain_name = dataSet.Tables[0].Rows[0]["Domain_Name"].ToString();
                }
            }
            catch
            { }
            #endregion
        }//End checkversion

        /// <summary>
        /// Log deatils function.
        /// </summary>
        public void LogdetaislRD()
        {
            // Shows a new settings control in the main grid. It needs the UI thread, like
            // loadControl.
            settings settingnew = new settings();
            loadControl(settingnew);
            // Clearing Checkpageval makes returnval answer "fail" until something sets it back to
            // "checkpagesetting".
            pridelin.Properties.Settings.Default.Checkpageval = "";
        }//End Log deatils

        /// <summary>
        /// Return value declaration.
        /// </summary>
        /// <returns></returns>
        public string returnval()
        {
            // Passes only when at least one of the seven setting flags is "1" and Checkpageval is
            // "checkpagesetting". On a pass, ScanSettingNew is reset to "0", so a second call
            // passes only if another flag is still "1".
            if ((pridelin.Properties.Settings.Default.ScanSetting == "1" || pridelin.Properties.Settings.Default.ReportSetting == "1" || pridelin.Properties.Settings.Default.UpdateSetting == "1" || pridelin.Properties.Settings.Default.Quarantinesetting == "1" || pridelin.Properties.Settings.Default.NotificationSetting == "1" || pridelin.Properties.Settings.Default.GeneralSetting == "1" || pridelin.Properties.Settings.Default.ScanSettingNew == "1") && pridelin.Properties.Settings.Default.Checkpageval == "checkpagesetting")
            {
                condval = "pass";
                pridelin.Properties.Settings.Default.ScanSettingNew = "0";
            }
            else
            {
                condval = "fail";
            }
            return condval;

        }//End return value

        //bool converter store images in variable
        #region check continons
        /// <summary>
        /// bool converter code.
        /// </summary>
        /// <returns></returns>
        public BitmapImage returnon()
        {
            // Each call creates a new BitmapImage from a relative URI, stores it in the field and
            // returns it. The field only keeps the last image made.
            srcon = new BitmapImage(new Uri(@"/BlackBlue/setting/on.png", UriKind.Relative));
            return srcon;
        }//End bool value

        /// <summary>
        /// bool converter.
        /// </summary>
        /// <returns></returns>
        public BitmapImage returnoff()
        {
            srcoff = new BitmapImage(new Uri(@"/BlackBlue/setting/off.png", UriKind.Relative));
            return srcoff;
        }//End

        /// <summary>
        /// bool converter.
        /// </summary>
        /// <param name="Color"></param>
        /// <returns></returns>
        public BitmapImage returnsetting(string Color)
        {
            // The argument is appended to a relative folder path, so "red.png" gives
            // "../images/scan/red.png". The argument must include the file extension.
            srcsetting = new BitmapImage(new Uri(@"../images/scan/" + Color, UriKind.Relative));
            return srcsetting;
        }
        #endregion

        /// <summary>
        /// Setting value declaration to insert.
        /// </summary>
        /// <param name="Date"></param>
        /// <param name="Settingval"></param>
        public void Insertsettingval(string Date, string Settingval)
        {
            // The Date argument is replaced by the current local time to the second, followed by a
            // fixed ".123123" fraction, so the value passed in has no effect on the row.
            Date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
            string Inscomp = "";
            // A null Settingval is stored as an empty string, and single quotes are doubled so the
            // text stays inside the SQL literal.
            Inscomp = "Insert into setting_logs(Createdon,Type) values('" + Date + "','" + (Settingval ?? "").Replace("'", "''") + "')";
            SQL_data.ExecuteNonQuery(Inscomp);
        }

        /// <summary>
        /// Schedule Update status value declaration.
        /// </summary>
        /// <param name="schiD"></param>
        public void updateschedule(int schiD)
        {
            string sql = "";
            // schiD is an int, so it goes into the statement as a plain number and only the
            // matching Sc_Id row is marked as status 1.
            sql = "update Schedule_details set status=1 where Sc_Id=" + schiD;
            SQL_data.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// system start up task scheduler.
        /// </summary>
        public void WindowsStartup()
        {
            #region Schtasks
            // Registers the boot task only when no task of that name exists, so repeated calls
            // leave an existing registration alone.
            try
            {
                TaskService taskservice = new TaskService();
                // GetTask returns null when the task is missing, which is the only case that
                // builds a new definition.
                Task t = taskservice.GetTask("pridelin_onstartup");

                if (t == null)
                {
                    TaskService ts = new TaskService();
                    TaskDefinition onstartup = ts.NewTask();
                    // The Highest run level needs rights to register. If registration fails, the
                    // catch below falls back to a per-user Run key instead.
                    onstartup.Principal.RunLevel = TaskRunLevel.Highest;
                    BootTrigger bs = onstartup.Triggers.Add(new BootTrigger() { Enabled = true });
                    // The task starts four minutes after boot rather than at once.
                    bs.Delay = TimeSpan.FromMinutes(4);
                    onstartup.Settings.DisallowStartIfOnBatteries = false;
                    onstartup.Settings.StopIfGoingOnBatteries = false;
                    onstartup.Settings.AllowHardTerminate = false;
                    // StartWhenAvailable lets a start that was missed run as soon as the scheduler
                    // can. The battery, idle and network settings keep those conditions from
                    // blocking or stopping the task.
                    onstartup.Settings.StartWhenAvailable = true;
                    onstartup.Settings.RunOnlyIfNetworkAvailable = false;
                    onstartup.Settings.IdleSettings.StopOnIdleEnd = false;
                    onstartup.Settings.IdleSettings.RestartOnIdle = false;
                    onstartup.Settings.AllowDemandStart = true;
                    onstartup.Settings.Enabled = true;
                    onstartup.Settings.Hidden = false;
                    onstartup.Settings.RunOnlyIfIdle = false;
                    onstartup.Settings.WakeToRun = false;
                    // The executable path is quoted so a base directory with spaces still works.
                    // The -schtsk argument is passed on every boot start.
                    onstartup.Actions.Add(new ExecAction("\"" + AppDomain.CurrentDomain.BaseDirectory + "pridelin.exe\"", "-schtsk", null));
                    ts.RootFolder.RegisterTaskDefinition(@"pridelin_onstartup", onstartup);
                }

            }
            catch
            {
                try
                {
                    string applocadd = AppDomain.CurrentDomain.BaseDirectory + "pridelin.exe";
                    // The Run key starts the program at user logon, with no delay, instead of at
                    // boot. If OpenSubKey returns null, SetValue throws and the empty catch ends
                    // the method.
                    RegistryKey rkApp = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                    rkApp.SetValue("pridelin_onstartup", @"""" + applocadd + @""" -schtsk");
                }
                catch
                {
                }
            }
            #endregion
        }//End System start up task

        /// <summary>
        /// Update Setting Tabel value to sql port.
        /// </summary>
        public void updatesettings()
        {

            #region Update
            // A single UPDATE resets a fixed set of setting_key rows to set values through CASE.
            // Rows outside the IN list are not touched, and any listed key without a WHEN keeps
            // its value through ELSE. Store_Report_Time appears twice in the CASE, and SQLite uses
            // the first WHEN that matches.
            string sql = "UPDATE settings SET setting_value = CASE setting_key " +
                                                              "WHEN 'Enable_Protection' THEN 'True' " +
                                                              "WHEN 'Password_Protect' THEN 'False' " +
                                                              "WHEN 'System_Startup' THEN 'True' " +
                                                              "WHEN'Idle_Scan' THEN 'True'" +
                                                              "WHEN 'Compress_Scan' THEN 'True' " +
                                                              "WHEN 'RootKit_Scan' THEN 'False'" +
                                                              "WHEN 'Software_Not_Version' THEN 'True'" +
                                                              "WHEN 'IsEvent' THEN 'True'" +
                                                              "WHEN 'Email_Notification' THEN 'True'" +
                                                              "WHEN 'Audio_Notification' THEN 'True'" +
                                                              "WHEN 'Window_Default_Sound' THEN 'False' " +
                                                              "WHEN 'Report_Day_Bool' THEN 'True'" +
                                                              "WHEN 'Report_Size_Bool' THEN 'True'" +
                                                              "WHEN 'Store_Report_Time' THEN '1 Month'" +
                                                              "WHEN 'Store_Report_Time' THEN '1 Month' " +
                                                              "WHEN 'Store_Report_Size' THEN '5 mb'" +
                                                              "WHEN 'Quarantine_Qday_Bool' THEN 'True'" +
                                                              "WHEN 'Real_Scan'  THEN 'True'" +
                                                              "WHEN 'Quarantine_Qsize_Bool' THEN 'True'" +
                                                              "WHEN 'Quarantine_Qtimeval' THEN '1 Month'" +
                                                              "WHEN 'Quarantine_Qsizeval' THEN '5 mb'" +
                                                              "ELSE setting_value END " +
                                                              "WHERE setting_key IN('Enable_Protection'" +
                                                              ",'Password_Protect'" +
                                                              ",'System_Startup'" +
                                                              ",'Idle_Scan'" +
                                                              ",'Compress_Scan'" +
                                                              ",'RootKit_Scan'" +
                                                              ",'Software_Not_Version'" +
                                                              ",'IsEvent'" +
                                                              ",'Email_Notification'" +
                                                              ",'Audio_Notification'" +
                                                              ",'Window_Default_Sound'" +
                                                              ",'Report_Day_Bool'" +
                                                              ",'Report_Size_Bool'" +
                                                              ",'Store_Report_Time'" +
                                                              ",'Store_Report_Size'" +
                                                              ",'Quarantine_Qday_Bool'" +
                                                              ",'Quarantine_Qsize_Bool'" +
                                                              ",'Quarantine_Qtimeval'" +
                                                              ",'Quarantine_Qsizeval'" +
                                                              ",'Real_Scan')";


            // Throws to the caller on failure, since this method has no catch.
            SQL_data.ExecuteNonQuery(sql);

            #endregion
        }//End Update Tabel
        #region Quarantine logs delete
        //Quarantine reports deletion depends on setting value Days            
        /// <summary>
        /// Quarantine reports logs deletion depends on Days.
        /// </summary>
        public void Quar_reports_dayslogs()
        {
            // Deletes quarantine_logs rows older than a cutoff, but only when Quarantine_Qday_Bool
            // is "True". The period comes from Quarantine_Qtimeval.
            try
            {

                DataTable DT_selecteddays = new DataTable();
                DT_selecteddays = SQL_opt.operation_Select("select setting_key,setting_value from settings where setting_key='Quarantine_Qday_Bool'");

                if (DT_selecteddays.Rows.Count > 0)
                {
                    if (DT_selecteddays.Rows[0]["setting_key"].ToString() == "Quarantine_Qday_Bool")
                    {
                        checkey = DT_selecteddays.Rows[0]["setting_value"].ToString();
                        if (checkey == "True")
                        {
                            DataTable DTvalues = new DataTable();
                            // The period row is read without a row count test. If it is missing,
                            // Rows[0] throws and the outer catch ends the method without deleting
                            // anything.
                            DTvalues = SQL_opt.operation_Select("select setting_key,setting_value from settings where setting_key='Quarantine_Qtimeval'");

                            if (DTvalues.Rows[0]["setting_key"].ToString() == "Quarantine_Qtimeval")
                            {
                                checkval = DTvalues.Rows[0]["setting_value"].ToString();
                                // The periods map to days back from now: 1 Day=1, 1 Week=7, 1
                                // Month=30, 6 Month=180, 1 Year=365. With "1 Week", the cutoff is
                                // today minus 7 days. Rows dated before it go, and rows dated on
                                // the cutoff day stay because the test is a strict "<".
                                if (checkval == "1 Day")
                                {
                                    setdate = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                                    // strftime yields NULL for a created_on it cannot parse, and a
                                    // NULL comparison is not true, so such rows are never deleted.
                                    delQuar_Daylogs = "delete from quarantine_logs where strftime('%Y-%m-%d', created_on) <'" + setdate + "'";
                                }
                                else if (checkval == "1 Week")
                                {
                                    setdate = DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd");
                                    delQuar_Daylogs = "delete from quarantine_logs where strftime('%Y-%m-%d', created_on) <'" + setdate + "'";
                                }
                                else if (checkval == "1 Month")
                                {
                                    setdate = DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd");
                                    delQuar_Daylogs = "delete from quarantine_logs where strftime('%Y-%m-%d', created_on) <'" + setdate + "'";
                                }
                                else if (checkval == "6 Month")
                                {
                                    setdate = DateTime.Now.AddDays(-180).ToString("yyyy-MM-dd");
                                    delQuar_Daylogs = "delete from quarantine_logs where strftime('%Y-%m-%d', created_on) <'" + setdate + "'";
                                }
                                else if (checkval == "1 Year")
                                {
                                    setdate = DateTime.Now.AddDays(-365).ToString("yyyy-MM-dd");
                                    delQuar_Daylogs = "delete from quarantine_logs where strftime('%Y-%m-%d', created_on) <'" + setdate + "'";
                                }

                                // With a period matching none of the five texts, delQuar_Daylogs
                                // keeps whatever it held before. That is "" on a new instance,
                                // giving just ";", or the statement from an earlier call on the
                                // same instance.
                                sql = delQuar_Daylogs + ";";
                                SQL_data.ExecuteNonQuery(sql);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Quarantine reports logs deletion depends on Size.
        /// </summary>
        public void Quar_reports_sizelogs()
        {
            // Deletes every quarantine_logs row once the table's serialized size reaches the limit
            // in Quarantine_Qsizeval, but only when Quarantine_Qsize_Bool is "True".
            try
            {

                DataTable DT_selecteddays = new DataTable();
                DT_selecteddays = SQL_opt.operation_Select("select setting_key,setting_value from settings where setting_key='Quarantine_Qsize_Bool'");

                if (DT_selecteddays.Rows.Count > 0)
                {
                    if (DT_selecteddays.Rows[0]["setting_key"].ToString() == "Quarantine_Qsize_Bool")
                    {
                        checkey = DT_selecteddays.Rows[0]["setting_value"].ToString();
                        if (checkey == "True")
                        {
                            #region delete quarantine logs Size


                            DataTable DTvalues = new DataTable();
                            DTvalues = SQL_opt.operation_Select("select setting_key,setting_value from settings where setting_key='Quarantine_Qsizeval'");



                            DataTable reportdata = new DataTable();
                            reportdata = SQL_opt.operation_Select("select * from Quarantine_logs");

                            // The size measured is the length of the whole table serialized by
                            // BinaryFormatter into memory, not the size of a database file.
                            IFormatter formatter = new BinaryFormatter();

                            MemoryStream ms = new MemoryStream();
                            formatter.Serialize(ms, reportdata);
                            long reportlen = ms.Length;

                            float reportfilesize = 0.00f;

                            // Convert.ToInt32 throws OverflowException for a length above
                            // int.MaxValue. The outer catch then ends the method with nothing
                            // deleted.
                            reportfilesize = Convert.ToInt32(reportlen);

                            float sizein = 0.00f;
                            // Reset so that a size text matching neither branch runs just ";"
                            // rather than an earlier statement.
                            DelQuarsizelogs = "";

                            if (DTvalues.Rows.Count > 0)
                            {
                                if (DTvalues.Rows[0]["setting_key"].ToString() == "Quarantine_Qsizeval")
                                {
                                    checkval = DTvalues.Rows[0]["setting_value"].ToString();

                                    if (checkval == "5 mb")
                                    {
                                        // 5 mb is 5 × 1024 × 1024 = 5,242,880 bytes. A serialized
                                        // table of 6,000,000 bytes meets it, and all rows are
                                        // deleted. The 10 mb branch works the same with
                                        // 10,485,760.
                                        sizein = 5;
                                        sizein = sizein * 1024 * 1024;
                                        if (sizein <= reportfilesize)
                                        {
                                            DelQuarsizelogs = "delete from quarantine_logs";

                                        }
                                    }
                                    else if (checkval == "10 mb")
                                    {
                                        sizein = 10;
                                        sizein = sizein * 1024 * 1024;
                                        if (sizein <= reportfilesize)
                                        {
                                            DelQuarsizelogs = "delete from quarantine_logs";

                                        }
                                    }


                                    sql = DelQuarsizelogs + ";";
                                    SQL_data.ExecuteNonQuery(sql);

                                }
                            }

                            #endregion
                        }
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        #region Report Logs Delete
        //Report logs Deletion depends on DAY setting
        /// <summary>
        /// Report logs deletion depends on Days.
        /// </summary>
        public void Report_days_logs()
        {
            // Deletes rows older than a cutoff from six log tables, but only when Report_Day_Bool
            // is "True". The period comes from Store_Report_Time, with the same mapping as the
            // quarantine method.
            try
            {

                DataTable DT_selecteddays = new DataTable();
                DT_selecteddays = SQL_opt.operation_Select("select setting_key,setting_value from settings where setting_key='Report_Day_Bool'");

                if (DT_selecteddays.Rows.Count > 0)
                {
                    if (DT_selecteddays.Rows[0]["setting_key"].ToString() == "Report_Day_Bool")
                    {
                        checkey = DT_selecteddays.Rows[0]["setting_value"].ToString();
                        if (checkey == "True")
                        {
                            DataTable getvaldatatble = new DataTable();
                            getvaldatatble = SQL_opt.operation_Select("select setting_key,setting_value from settings where setting_key='Store_Report_Time'");

                            // No row count test here either. A missing Store_Report_Time row makes
                            // Rows[0] throw, and the outer catch ends the method.
                            if (getvaldatatble.Rows[0]["setting_key"].ToString() == "Store_Report_Time")
                            {
                                checkval = getvaldatatble.Rows[0]["setting_value"].ToString();

                                if (checkval == "1 Day")
                                {

                                    // Each table is cleared by its own statement. If one throws,
                                    // the outer catch skips the remaining tables, while the
                                    // deletes already done stay.
                                    setdate = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");

                                    // LogDetails keeps its date in Date, the next four tables in
                                    // createdon, and virus_delete_logs in Delete_date, so each
                                    // statement names its own column.
                                    delreportDeylogs = "delete from LogDetails where strftime('%Y-%m-%d', Date) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from Error_Details_logs where strftime('%Y-%m-%d', createdon) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from setting_logs where strftime('%Y-%m-%d', createdon) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from templogs where strftime('%Y-%m-%d', createdon) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from registrylog where strftime('%Y-%m-%d', createdon) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from virus_delete_logs where strftime('%Y-%m-%d', Delete_date) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                }
                                else if (checkval == "1 Week")
                                {
                                    setdate = DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd");

                                    delreportDeylogs = "delete from LogDetails where strftime('%Y-%m-%d', Date) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from Error_Details_logs where strftime('%Y-%m-%d', createdon) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from setting_logs where strftime('%Y-%m-%d', createdon) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from templogs where strftime('%Y-%m-%d', createdon) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from registrylog where strftime('%Y-%m-%d', createdon) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from virus_delete_logs where strftime('%Y-%m-%d', Delete_date) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                }
                                else if (checkval == "1 Month")
                                {
                                    setdate = DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd");

                                    delreportDeylogs = "delete from LogDetails where strftime('%Y-%m-%d', Date) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from Error_Details_logs where strftime('%Y-%m-%d', createdon) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from setting_logs where strftime('%Y-%m-%d', createdon) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from templogs where strftime('%Y-%m-%d', createdon) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from registrylog where strftime('%Y-%m-%d', createdon) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    // SQLite table names ignore case, so Virus_delete_logs names
                                    // the same table as virus_delete_logs in the other branches.
                                    delreportDeylogs = "delete from Virus_delete_logs where strftime('%Y-%m-%d', Delete_date) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                }
                                else if (checkval == "6 Month")
                                {
                                    setdate = DateTime.Now.AddDays(-180).ToString("yyyy-MM-dd");

                                    delreportDeylogs = "delete from LogDetails where strftime('%Y-%m-%d', Date) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from Error_Details_logs where strftime('%Y-%m-%d', createdon) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from setting_logs where strftime('%Y-%m-%d', createdon) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from templogs where strftime('%Y-%m-%d', createdon) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from registrylog where strftime('%Y-%m-%d', createdon) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from virus_delete_logs where strftime('%Y-%m-%d', Delete_date) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                }
                                else if (checkval == "1 Year")
                                {
                                    setdate = DateTime.Now.AddDays(-365).ToString("yyyy-MM-dd");

                                    delreportDeylogs = "delete from LogDetails where strftime('%Y-%m-%d', Date) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from Error_Details_logs where strftime('%Y-%m-%d', createdon) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from setting_logs where strftime('%Y-%m-%d', createdon) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from templogs where strftime('%Y-%m-%d', createdon) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from registrylog where strftime('%Y-%m-%d', createdon) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                    delreportDeylogs = "delete from virus_delete_logs where strftime('%Y-%m-%d', Delete_date) <'" + setdate + "';";
                                    SQL_data.ExecuteNonQuery(delreportDeylogs);
                                }

                            }

                        }
                    }
                }

            }
            catch
            {
            }
        }

        //Logs deletion depends on Size passed.
        /// <summary>
        /// Report logs deletion depends on Size.
        /// </summary>
        public void Report_size_logs()
        {
            // Deletes all rows of the six log tables once their combined serialized size reaches
            // the Store_Report_Size limit, but only when Report_Size_Bool is "True".
            try
            {

                DataTable DT_selecteddays = new DataTable();
                DT_selecteddays = SQL_opt.operation_Select("select setting_key,setting_value from settings where setting_key='Report_Size_Bool'");

                if (DT_selecteddays.Rows.Count > 0)
                {
                    if (DT_selecteddays.Rows[0]["setting_key"].ToString() == "Report_Size_Bool")
                    {
                        checkey = DT_selecteddays.Rows[0]["setting_value"].ToString();
                        if (checkey == "True")
                        {
                            DataTable getvaldatatble = new DataTable();
                            getvaldatatble = SQL_opt.operation_Select("select setting_key,setting_value from settings where setting_key='Store_Report_Size'");



                            IFormatter formatter = new BinaryFormatter();

                            // One MemoryStream collects all six serializations, so ms.Length after
                            // the last one is the combined size. The reportlen values set in
                            // between are each replaced by the next.
                            MemoryStream ms = new MemoryStream();
                            DataTable reportdata = new DataTable();
                            reportdata = SQL_opt.operation_Select("select * from LogDetails");
                            formatter.Serialize(ms, reportdata);
                            long reportlen = ms.Length;

                            reportdata = SQL_opt.operation_Select("select * from Error_Details_logs");
                            formatter.Serialize(ms, reportdata);
                            reportlen = ms.Length;

                            reportdata = SQL_opt.operation_Select("select * from setting_logs");
                            formatter.Serialize(ms, reportdata);
                            reportlen = ms.Length;

                            reportdata = SQL_opt.operation_Select("select * from templogs");
                            formatter.Serialize(ms, reportdata);
                            reportlen = ms.Length;

                            reportdata = SQL_opt.operation_Select("select * from registrylog");
                            formatter.Serialize(ms, reportdata);
                            reportlen = ms.Length;

                            reportdata = SQL_opt.operation_Select("select * from Virus_delete_logs");
                            formatter.Serialize(ms, reportdata);
                            reportlen = ms.Length;

                            float reportfilesize = 0.00f;

                            // As in the quarantine method, a length above int.MaxValue throws here
                            // and the catch ends the method with nothing deleted.
                            reportfilesize = Convert.ToInt32(reportlen);




                            // The starting value is replaced in both branches. A size text other
                            // than "5 mb" or "10 mb" deletes nothing.
                            float sizein = 5.00f;

                            if (getvaldatatble.Rows.Count > 0)
                            {
                                if (getvaldatatble.Rows[0]["setting_key"].ToString() == "Store_Report_Size")
                                {
                                    checkval = getvaldatatble.Rows[0]["setting_value"].ToString();

                                    if (checkval == "5 mb")
                                    {
                                        sizein = 5;
                                        sizein = sizein * 1024 * 1024;
                                        // If the six tables serialize to about 1,000,000 bytes
                                        // each, the total of about 6,000,000 meets the
                                        // 5,242,880-byte limit and all six tables are emptied. A
                                        // failed delete skips the tables after it.
                                        if (sizein <= reportfilesize)
                                        {
                                            Delreportsizelogs = "delete from LogDetails;";
                                            SQL_data.ExecuteNonQuery(Delreportsizelogs);

                                            Delreportsizelogs = "delete from Error_Details_logs";
                                            SQL_data.ExecuteNonQuery(Delreportsizelogs);

                                            Delreportsizelogs = "delete from setting_logs";
                                            SQL_data.ExecuteNonQuery(Delreportsizelogs);

                                            Delreportsizelogs = "delete from templogs";
                                            SQL_data.ExecuteNonQuery(Delreportsizelogs);

                                            Delreportsizelogs = "delete from registrylog";
                                            SQL_data.ExecuteNonQuery(Delreportsizelogs);

                                            Delreportsizelogs = "delete from virus_delete_logs";
                                            SQL_data.ExecuteNonQuery(Delreportsizelogs);
                                        }

                                    }
                                    else if (checkval == "10 mb")
                                    {
                                        sizein = 10;
                                        sizein = sizein * 1024 * 1024;
                                        if (sizein <= reportfilesize)
                                        {
                                            Delreportsizelogs = "delete from LogDetails;";
                                            SQL_data.ExecuteNonQuery(Delreportsizelogs);

                                            Delreportsizelogs = "delete from Error_Details_logs";
                                            SQL_data.ExecuteNonQuery(Delreportsizelogs);

                                            Delreportsizelogs = "delete from setting_logs";
                                            SQL_data.ExecuteNonQuery(Delreportsizelogs);

                                            Delreportsizelogs = "delete from templogs";
                                            SQL_data.ExecuteNonQuery(Delreportsizelogs);

                                            Delreportsizelogs = "delete from registrylog";
                                            SQL_data.ExecuteNonQuery(Delreportsizelogs);

                                            Delreportsizelogs = "delete from virus_delete_logs";
                                            SQL_data.ExecuteNonQuery(Delreportsizelogs);

                                        }
                                    }



                                }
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

        /// <summary>
        /// Statement text fields used by the pruning methods. They keep their last value between
        /// calls on the same instance.
        /// </summary>
        string delQuar_Daylogs = "";

        string DelQuarsizelogs = "";

        string delreportDeylogs = "";

        string Delreportsizelogs = "";

        /// <summary>
        /// Hold the images last built by returnon, returnoff and returnsetting.
        /// </summary>
        private BitmapImage srcon = new BitmapImage();

        private BitmapImage srcoff = new BitmapImage();

        private BitmapImage srcsetting = new BitmapImage();

        /// <summary>
        /// scantype and oprtype hold scan_type and opr_type of the first pending schedule row in
        /// getschedulefunction.
        /// </summary>
        private string scantype = "";

        private string oprtype = "";

        private string oprtime = "";

        /// <summary>
        /// Captured once when the instance is built. getschedulefunction compares run times against
        /// this moment, not against the time of the call.
        /// </summary>
        private DateTime systime = DateTime.Now;

        private string format = "yyyy MM dd HH:mm";


        //Process is Used to download all Events from WS to App Events.
        /// <summary>
        /// For download events the process is used to Download all Events from web service to app Events.
        /// </summary>
        public void download_Events()
        {
            // WebRequestTest always returns "run", so the service call below is always attempted.
            try
            {

                #region Target Webservice
                string ret = WebRequestTest();
                if (ret == "run")
                {
                    DataSet dataset = new DataSet();
                    try
                    {
                        // If both proxies throw, dataset stays the empty DataSet made above, and
                        // that empty set is what updateDbEvents receives.
                        dataset = objval_ip.Eltavio_GetNotification();
                    }
                    catch
                    {
                        try
                        {
                            dataset = objval.Eltavio_GetNotification();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    #region update Database
                    SQL_data.updateDbEvents(dataset);
                    #endregion
                }
                #endregion
            }
            catch { }
        }//End Download_Events

        /// <summary>
        /// The process is used to Download New Events from web service to  app Events.
        /// </summary>
        /// <param name="lastEvent_Id"></param>
        public void download_NewEvents(string lastEvent_Id)
        {
            // Inserts each event returned after lastEvent_Id into Anti_Events with Isshow '0'.
            try
            {
                #region Declarations
                // This local hides the static maxid, so the static field is not changed here.
                string maxid = "";
                #endregion

                #region Target Webservice
                DataSet dataset = new DataSet();

                try
                {
                    dataset = objval_ip.malware_getEventsID(lastEvent_Id);
                }
                catch
                {
                    try
                    {
                        dataset = objval.malware_getEventsID(lastEvent_Id);
                    }
                    catch (Exception)
                    {
                    }
                }
                #endregion

                #region Update Database
                // With no reply from either proxy, dataset has no tables and Tables[0] throws, so
                // the catch skips all inserts. If an insert fails partway, the rows already
                // inserted stay.
                for (int i = 0; dataset.Tables[0].Rows.Count > i; i++)
                {
                    //get data
                    string tit = dataset.Tables[0].Rows[i]["Event_title"].ToString().Replace("'", "''");
                    string desc = dataset.Tables[0].Rows[i]["Event_Desc"].ToString().Replace("'", "''");
                    string cat = dataset.Tables[0].Rows[i]["Category"].ToString().Replace("'", "''");
                    string d = dataset.Tables[0].Rows[i]["Event_date"].ToString().Replace("'", "''");
                    // After the loop, maxid holds the Id of the last row read. Quotes are doubled
                    // in every value so each stays inside its SQL literal.
                    maxid = dataset.Tables[0].Rows[i]["Id"].ToString().Replace("'", "''");
                    // Prepare the command text to insert data in to the database
                    string Inscomp = "";
                    Inscomp = "Insert into Anti_Events(Event_title,Event_Desc,Category,Event_Date,Isshow,Ws_Event_id) values('" + tit + "','" + desc + "','" + cat + "','" + d + "','0','" + maxid + "')";
                    SQL_data.ExecuteNonQuery(Inscomp);
                }
                #endregion
            }
            catch { }



            // Runs whether or not the inserts succeeded.
            MemoryManagement.FlushMemory();
        }//End DownloadNew_Events

        /// <summary>
        /// To Check the Web service is whether connecting or not.
        /// </summary>
        /// <returns></returns>
        public static string WebRequestTest()
        {
            // Returns the same constant on every call and makes no request.
            return "run";
        }

        /// <summary>
        /// Loading the enumerantor position in Works space.
        /// </summary>
        /// <param name="ctrl"></param>
        public static void loadControl(UIElement ctrl)
        {
            // Same steps as chatloadControl: hides and clears every child, then adds ctrl as the
            // only one. It needs the UI thread because it reads Application.MainWindow.
            var win = Application.Current.MainWindow as MainWindow;
            //chat ennumretor loading position 
            foreach (UIElement uie in win.grd.Children)
            {
                uie.Visibility = Visibility.Hidden;
            }
            win.grd.Children.Clear();
            win.grd.Children.Add(ctrl);
        }//End loadControl

        /// <summary>
        /// To convert byte to datatable.
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static System.Data.DataTable DerializeDataTable(string json)
        {
            // Json.NET builds the table from a JSON array of objects, one row per object and one
            // column per property.
            System.Data.DataTable dt = JsonConvert.DeserializeObject<System.Data.DataTable>(json);
            return dt;
        }//End DataTable
        //Draw Effect
       
        /// <summary>
        /// To Apply Effect.
        /// </summary>
        /// <param name="win"></param>
        public void ApplyEffect(Window win)
        {
            // A blur with radius 30 covers the whole window, content included. It replaces any
            // effect already set.
            System.Windows.Media.Effects.BlurEffect objBlur = new System.Windows.Media.Effects.BlurEffect();
            objBlur.Radius = 30;
            win.Effect = objBlur;
        }

        /// <summary>
        /// To Clear Effect.
        /// </summary>
        /// <param name="win"></param>
        public void ClearEffect(Window win)
        {
            // Setting null removes any effect on the window, not only a blur set by ApplyEffect.
            win.Effect = null;
        }


      /// <summary>
        ///  To Truncate ScheduleDetails 
      /// </summary>
        public void TruncateScheduleDetails()
        {
            // Deletes every row of Schedule_Details. A failure throws to the caller, since there
            // is no catch.
            sql = "Delete from Schedule_Details;";
            SQL_data.ExecuteNonQuery(sql);
        }


        /// <summary>
        /// Using schedule task functionality when task is not running means call the schedule task deletion rtf functionality.
        /// </summary>
        public void ScheduletaskDelete()
        {
            // Deletes whichever of the four schedule tasks exist and skips those that are missing.
            // There is no catch, so an error on one task stops the later ones and reaches the
            // caller.
            TaskService taskservice = new TaskService();
            Task d = taskservice.GetTask("pridelin_Daily");

            if (d != null)
            {
                taskservice.RootFolder.DeleteTask("pridelin_Daily");
            }
            Task m = taskservice.GetTask("pridelin_Monthly");
            if (m != null)
            {
                taskservice.RootFolder.DeleteTask("pridelin_Monthly");
            }
            Task w = taskservice.GetTask("pridelin_Weekly");
            if (w != null)
            {
                taskservice.RootFolder.DeleteTask("pridelin_Weekly");
            }
            Task o = taskservice.GetTask("pridelin_OnIdle");
            if (o != null)
            {
                taskservice.RootFolder.DeleteTask("pridelin_OnIdle");
            }
        }//End schedule Task


        /// <summary>
        /// Get schedule function call declaration.
        /// </summary>
        public void getschedulefunction()
        {         

            try
            {
                // Invoke on the calling thread's own dispatcher runs the delegate right away on
                // that thread. The window and control calls inside need this to be the UI thread.
                Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
                {

                    TaskService taskservice = new TaskService();
                    string format = "yyyy MM dd HH:mm";

                    DataTable DT_schedule = new DataTable();
                    // Only rows with Status 0 that are not OnIdle are read, and only the first one
                    // decides what the grid shows.
                    DT_schedule = SQL_opt.operation_Select("select Sc_Id,opr_type, status,scan_type,opr_start_time from Schedule_details where Status=0 and opr_type<>'OnIdle'");


                    if (DT_schedule.Rows.Count > 0)
                    {
                        scantype = DT_schedule.Rows[0]["scan_type"].ToString();
                        oprtype = DT_schedule.Rows[0]["opr_type"].ToString();
                        // SQLite column names ignore case, so status is the same column the WHERE
                        // filters on. Any row read here therefore has status 0, and every
                        // statusnew == 0 test below holds.
                        statusnew = Convert.ToInt32(DT_schedule.Rows[0]["status"]);

                        // The branch is picked by opr_type and scan_type together. A pair matching
                        // none of the branches, or a Daily, Weekly or Monthly task that does not
                        // exist, ends with the home control.
                        if (oprtype == "Daily" && scantype == "Full Scan" && statusnew == 0)
                        {
                            Task t = taskservice.GetTask("pridelin_Daily");
                            if (t != null)
                            {
                                // RunTime holds the task's next run time in the Daily and Weekly
                                // branches. Only the Monthly branches read the task's last run
                                // time.
                                string RunTime = t.NextRunTime.ToString(format);
                                // For example, a next run at 14:30 on the following day and a
                                // systime of 14:30:45 both give "14:30", so the Daily test matches
                                // even though the dates differ.
                                string CurrentTime = systime.ToString(format);
                                // "HH" is the 24-hour clock. Seconds are dropped by the format, so
                                // the match is to the minute.
                                if (Convert.ToDateTime(RunTime).ToString("HH:mm")
                                     == Convert.ToDateTime(CurrentTime).ToString("HH:mm"))
                                {                                   

                                    // Each branch that starts a scan writes its own taskschdl
                                    // value: 5 Daily Full, 6 Daily Quick, 7 Weekly Full, 8 Weekly
                                    // Quick, 9 Monthly Quick, 10 Monthly Full.
                                    pridelin.Properties.Settings.Default.taskschdl = "5";
                                    checkschedule = "Yes";
                                    var win = Application.Current.MainWindow as MainWindow;
                                    // The menu is switched to "scan" before the scan control is
                                    // loaded into the grid.
                                    win.setmainmenu("scan");
                                    mainscan scan = new mainscan();
                                    loadControl(scan);
                                }
                                else
                                {
                                    // Without a time match the home control is shown, and
                                    // checkschedule keeps whatever value it held before.
                                    home homenew = new home();
                                    loadControl(homenew);
                                }
                            }
                            else
                            {
                                var win = Application.Current.MainWindow as MainWindow;
                                win.setmainmenu("home");
                                home homenew = new home();
                                loadControl(homenew);
                            }
                        }
                        else if (oprtype == "Daily" && scantype == "Quick Scan" && statusnew == 0)
                        {
                            Task t = taskservice.GetTask("pridelin_Daily");
                            if (t != null)
                            {
                                string RunTime = t.NextRunTime.ToString(format);
                                string CurrentTime = systime.ToString(format);
                                if (Convert.ToDateTime(RunTime).ToString("HH:mm")
                                     == Convert.ToDateTime(CurrentTime).ToString("HH:mm"))
                                {                                   

                                    pridelin.Properties.Settings.Default.taskschdl = "6";
                                    checkschedule = "Yes";
                                    var win = Application.Current.MainWindow as MainWindow;
                                    win.setmainmenu("scan");
                                    mainscan scan = new mainscan();

                                    loadControl(scan);
                                }
                                else
                                {
                                    var win = Application.Current.MainWindow as MainWindow;
                                    win.setmainmenu("home");
                                    home homenew = new home();
                                    loadControl(homenew);
                                }
                            }
                            else
                            {
                                home homenew = new home();
                                loadControl(homenew);
                            }
                        }

                        else if (oprtype == "Weekly" && scantype == "Full Scan" && statusnew == 0)
                        {
                            Task t = taskservice.GetTask("pridelin_Weekly");
                            if (t != null)
                            {
                                string RunTime = t.NextRunTime.ToString(format);
                                string CurrentTime = systime.ToString(format);
                                // A Weekly match needs the same weekday as well as the same
                                // time.
                                if (Convert.ToDateTime(RunTime).DayOfWeek == Convert.ToDateTime(CurrentTime).DayOfWeek)
                                {
                                    if (Convert.ToDateTime(RunTime).ToString("HH:mm")
                                     == Convert.ToDateTime(CurrentTime).ToString("HH:mm"))
                                    {                                       

                                        pridelin.Properties.Settings.Default.taskschdl = "7";
                                        checkschedule = "Yes";
                                        var win = Application.Current.MainWindow as MainWindow;
                                        win.setmainmenu("scan");
                                        mainscan scan = new mainscan();

                                        loadControl(scan);
                                    }
                                    else
                                    {
                                        var win = Application.Current.MainWindow as MainWindow;
                                        win.setmainmenu("home");
                                        home homenew = new home();
                                        loadControl(homenew);
                                    }
                                }
                                else
                                {
                                    var win = Application.Current.MainWindow as MainWindow;
                                    win.setmainmenu("home");
                                    home homenew = new home();
                                    loadControl(homenew);
                                }
                            }
                            else
                            {
                                home homenew = new home();
                                loadControl(homenew);
                            }
                        }

                        else if (oprtype == "Weekly" && scantype == "Quick Scan" && statusnew == 0)
                        {
                            Task t = taskservice.GetTask("pridelin_Weekly");
                            if (t != null)
                            {
                                string RunTime = t.NextRunTime.ToString(format);
                                string CurrentTime = systime.ToString(format);
                                if (Convert.ToDateTime(RunTime).DayOfWeek == Convert.ToDateTime(CurrentTime).DayOfWeek)
                                {
                                    if (Convert.ToDateTime(RunTime).ToString("HH:mm")
                                     == Convert.ToDateTime(CurrentTime).ToString("HH:mm"))
                                    {                                      

                                        pridelin.Properties.Settings.Default.taskschdl = "8";
                                        checkschedule = "Yes";
                                        var win = Application.Current.MainWindow as MainWindow;
                                        win.setmainmenu("scan");
                                        mainscan scan = new mainscan();

                                        loadControl(scan);
                                    }
                                    else
                                    {
                                        var win = Application.Current.MainWindow as MainWindow;
                                        win.setmainmenu("home");
                                        home homenew = new home();
                                        loadControl(homenew);
                                    }
                                }
                                else
                                {
                                    var win = Application.Current.MainWindow as MainWindow;
                                    win.setmainmenu("home");
                                    home homenew = new home();
                                    loadControl(homenew);
                                }
                            }
                            else
                            {
                                home homenew = new home();
                                loadControl(homenew);
                            }
                        }

                        else if (oprtype == "Monthly" && scantype == "Quick Scan" && statusnew == 0)
                        {
                            Task t = taskservice.GetTask("pridelin_Monthly");
                            if (t != null)
                            {
                                // LastRunTime is compared with the day, month, year and minute of
                                // systime.
                                string RunTime = t.LastRunTime.ToString(format);
                                string CurrentTime = systime.ToString(format);
                                // Monthly compares date and time together. It matches only when
                                // the task last ran on the same day and in the same minute
                                // as systime.
                                if (Convert.ToDateTime(RunTime).ToString("dd-MM-yyyy HH:mm")
                                     == Convert.ToDateTime(CurrentTime).ToString("dd-MM-yyyy HH:mm"))
                                {                                   

                                    pridelin.Properties.Settings.Default.taskschdl = "9";
                                    checkschedule = "Yes";
                                    var win = Application.Current.MainWindow as MainWindow;
                                    win.setmainmenu("scan");
                                    mainscan scan = new mainscan();

                                    loadControl(scan);
                                }
                                else
                                {
                                    var win = Application.Current.MainWindow as MainWindow;
                                    win.setmainmenu("home");
                                    home homenew = new home();
                                    loadControl(homenew);
                                }
                            }
                            else
                            {
                                var win = Application.Current.MainWindow as MainWindow;
                                win.setmainmenu("home");
                                home homenew = new home();
                                loadControl(homenew);
                            }
                        }
                        else if (oprtype == "Monthly" && scantype == "Full Scan" && statusnew == 0)
                        {
                            Task t = taskservice.GetTask("pridelin_Monthly");
                            if (t != null)
                            {
                                string RunTime = t.LastRunTime.ToString(format);
                                string CurrentTime = systime.ToString(format);
                                if (Convert.ToDateTime(RunTime).ToString("dd-MM-yyyy HH:mm")
                                     == Convert.ToDateTime(CurrentTime).ToString("dd-MM-yyyy HH:mm"))
                                {                                   

                                    pridelin.Properties.Settings.Default.taskschdl = "10";
                                    checkschedule = "Yes";
                                    var win = Application.Current.MainWindow as MainWindow;
                                    win.setmainmenu("scan");
                                    mainscan scan = new mainscan();

                                    loadControl(scan);
                                }
                                else
                                {
                                    var win = Application.Current.MainWindow as MainWindow;
                                    win.setmainmenu("home");
                                    home homenew = new home();
                                    loadControl(homenew);
                                }
                            }
                            else
                            {
                                var win = Application.Current.MainWindow as MainWindow;
                                win.setmainmenu("home");
                                home homenew = new home();
                                loadControl(homenew);
                            }
                        }
                        else if (oprtype == "OnStartUp" && statusnew == 0)
                        {
                            // The boot task is what started the program, so the scan is due now.
                            checkschedule = "Yes";
                            var win = Application.Current.MainWindow as MainWindow;
                            win.setmainmenu("scan");
                            mainscan scan = new mainscan();
                            loadControl(scan);
                        }
                        else
                        {
                            home homenew = new home();
                            loadControl(homenew);
                        }
                    }
                    else
                    {
                        // Only an empty result sets "No". Branches that find a row but do not
                        // match leave checkschedule as it was.
                        checkschedule = "No";
                        home homenew = new home();
                        loadControl(homenew);
                    }
                    // Reached only if nothing above throws. An exception skips Dispose and is
                    // absorbed by the catch below.
                    taskservice.Dispose();
                }));
            }
            catch (Exception)
            {

            }

            // Runs after the schedule check whether or not it threw.
            MemoryManagement.FlushMemory();

        }//End getschedulefunction
          
    }
}
