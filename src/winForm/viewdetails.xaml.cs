/*
 * Lists stored scan issues from the Error_Details SQLite table, for one category or for all, and
 * runs the fix for them. On load, getdetails queries the rows and binds them to list_Registry. The
 * fix handler sets the shared Scan status flags to running, hands the rows to cleaning jobs on
 * background threads and starts loopingprogress on its own thread. loopingprogress animates a
 * progress bar and polls those flags through the Dispatcher until the jobs report Completed or an
 * elapsed-time limit forces them. It then writes summary counts to Scan, logs them, stamps the
 * registry, deletes the collected file list and returns the main window to its home control;
 * dtt_temp must already be filled and fixtype set, since both jobs and poller read them.
 */
using pridelin.Implementation;
using pridelin.ViewModel;
using SQLiteHelper;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace pridelin.winForm
{
    /// <summary>
    /// Interaction logic for viewdetails.xaml
    /// </summary>
    public partial class viewdetails : Window
    {

        SQLiteOperations SQL_opt = new SQLiteOperations();
        /// <summary>
        /// Database helper used for every query in this window and for deleting the collected file
        /// list after a fix.
        /// </summary>
        SQLiteDatabase SQL_data = new SQLiteDatabase();
        string assemblyPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location).ToString().Replace(@"bin\Debug", @"images");
        /// <summary>
        /// Category chosen by the caller; six recognised values pick one category's query and
        /// cleaning job, while any other value, including the empty string the parameterless
        /// constructor leaves, selects all rows and the all-categories fix.
        /// </summary>
        string scantypetemp = "";

        /// <summary>
        /// Every Error_Details row regardless of category; after a single-category fix its
        /// per-category counts are reported for the categories that were not fixed.
        /// </summary>
        DataTable dtt_totalcount = new DataTable();

        /// <summary>
        /// Rows listed for the current category; null until getdetails succeeds, and read by the
        /// cleaning threads, the progress poller and insertlog_value.
        /// </summary>
        DataTable dtt_temp;
        /// <summary>
        /// Chosen by the fix handler: Single lets the poller finish as soon as any category flag
        /// reads Completed, Multi makes it wait for all six.
        /// </summary>
        String fixtype = "Single";
        /// <summary>
        /// Row count of dtt_totalcount, left at 0 if that load fails; used to work out the issues
        /// still left after a single-category fix.
        /// </summary>
        Int32 totalcount = 0;
        /// <summary>
        /// Thread running loopingprogress; static, so a later fix replaces the reference an earlier
        /// one stored.
        /// </summary>
        public static Thread progress_thmain;

        /// <summary>
        /// Leaves scantypetemp empty, so this window lists and fixes every category.
        /// </summary>
        public viewdetails()
        {
            InitializeComponent();
        }

        public viewdetails(string scantype)
        {
            InitializeComponent();
            scantypetemp = scantype;
            // Only this constructor sets a DataContext; the parameterless one leaves it unset.
            DataContext = new MainWindowViewModel();
        }
        /// <summary>
        /// Elapsed-time timer shared by every instance; timerstart replaces it and loopingprogress
        /// stops it when the fix ends.
        /// </summary>
        public static DispatcherTimer dt = new DispatcherTimer();

        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            // Emptied on every open, clearing a Yes left behind by a registry fix.
            classes.cleaning.cleanstatus = String.Empty;
            if (classes.cleaning.datatablestatus == String.Empty)
            {
                classes.cleaning.load_cleaning();
            }
            // getdetails runs before totalcount is loaded, so the list is bound even if the query
            // below fails.
            getdetails();

            try
            {
                // Any failure here is swallowed, leaving totalcount at 0 and dtt_totalcount empty.
                dtt_totalcount = SQL_data.GetDataTable("SELECT id,reg_id,Name,Root as Path,key,value as Type,extract,data,createdon,errortype FROM Error_Details");
                totalcount = dtt_totalcount.Rows.Count;
            }
            catch { }
            // When delvalue is ok the fix starts at once with a null event argument, which the
            // handler never reads; delvalue is then set to no so the next window opened does not
            // start on its own.
            if (Scan.delvalue == "ok")
            {
                grid_fixnow_MouseLeftButtonDown_1(this, null);
                Scan.delvalue = "no";
            }

        }

        /// <summary>
        /// While scan_running reads running, the window stays open and a modal alert owned by the
        /// main window is shown instead.
        /// </summary>
        private void img_exit_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            if (Scan.scan_running == "running")
            {
                MainWindow win1obj = Application.Current.MainWindow as MainWindow;
                popupmsg obj = new popupmsg(pridelin.Properties.Resources.Alert, "", pridelin.Properties.Resources.PleasewaitScanisrunning, "", "", pridelin.Properties.Resources.ok);
                obj.Owner = win1obj;
                obj.ShowDialog();
            }
            else
            {
                // Hides the main window's grdopa element before closing, as the end of
                // loopingprogress also does.
                MainWindow.mfobj.grdopa.Visibility = Visibility.Hidden;
                Close();
            }
        }

        /// <summary>
        /// Reloads dtt_temp for scantypetemp and binds it to list_Registry, or hides the fix button
        /// when no rows come back. It runs on load and again at the end of a fix.
        /// </summary>
        public void getdetails()
        {
            try
            {
                // On the first call dtt_temp is null, so this throws and the empty catch passes
                // over it. Clearing the old rows also empties the DataView list_Registry is still
                // bound to, before a new table replaces it.
                if (dtt_temp.Rows.Count > 0)
                {
                    dtt_temp.Rows.Clear();
                }
            }
            catch { }

            try
            {
                try
                {

                    // Each query aliases Root as Path and value as Type; the fix handler reads
                    // rows back by those alias names, so the two must stay in step.
                    if (scantypetemp == "Clean System Clutter")
                    {
                        dtt_temp = SQL_data.GetDataTable("SELECT id,reg_id,Name,Root as Path,key,value as Type,extract,data,createdon,errortype FROM Error_Details where errortype='Clean System Clutter'");
                    }
                    else if (scantypetemp == "Privacy Cleaner")
                    {
                        dtt_temp = SQL_data.GetDataTable("SELECT id,reg_id,Name,Root as Path,key,value as Type,extract,data,createdon,errortype FROM Error_Details where errortype='Privacy Cleaner'");
                    }
                    else if (scantypetemp == "PC Optimizer")
                    {
                        dtt_temp = SQL_data.GetDataTable("SELECT id,reg_id,Name,Root as Path,key,value as Type,extract,data,createdon,errortype FROM Error_Details where errortype='PC Optimizer'");
                    }
                    else if (scantypetemp == "Browser Security")
                    {
                        dtt_temp = SQL_data.GetDataTable("SELECT id,reg_id,Name,Root as Path,key,value as Type,extract,data,createdon,errortype FROM Error_Details where errortype='Browser Security'");
                    }
                    else if (scantypetemp == "Malware")
                    {
                        dtt_temp = SQL_data.GetDataTable("SELECT id,reg_id,Name,Root as Path,key,value as Type,extract,data,createdon,errortype FROM Error_Details where errortype='Malware'");
                    }
                    else if (scantypetemp == "Registry Cleaner")
                    {
                        dtt_temp = SQL_data.GetDataTable("SELECT id,reg_id,Name,Root as Path,key,value as Type,extract,data,createdon,errortype FROM Error_Details where errortype='Registry Cleaner'");

                    }

                    else
                    {
                        // Reached for an empty or unrecognised scantypetemp: every row is listed,
                        // whatever its errortype.
                        dtt_temp = SQL_data.GetDataTable("SELECT id,reg_id,Name,Root as Path,key,value as Type,extract,data,createdon,errortype FROM Error_Details");
                    }
                }
                catch
                {
                }

                // If a query throws, dtt_temp keeps its earlier table, or stays null on a first
                // call; a null here throws inside the callback and the outer catch swallows it,
                // leaving the list as it was. Invoke runs the callback synchronously, so the
                // binding is done when getdetails returns.
                Dispatcher.Invoke(new Action(() =>
                {
                    if (dtt_temp.Rows.Count > 0)
                    {
                        // Example: 7 rows gives 7 followed by the localized issues-found text.
                        txttotalvirus.Text = dtt_temp.Rows.Count.ToString() + " " + pridelin.Properties.Resources.issuesfound;
                        DataView view = new DataView(dtt_temp);
                        list_Registry.ItemsSource = view;
                    }
                    else
                    {
                        // With no rows the fix button is hidden and the count text keeps whatever
                        // it held before.
                        grid_fixnow.Visibility = Visibility.Hidden;
                    }
                }));
            }
            catch { }
        }


        /// <summary>
        /// Marks every Scan status flag running, empties the shared file list, starts the progress
        /// poller, then hands the listed rows to the job for scantypetemp, or to all jobs. Each job
        /// runs on its own thread, so this handler returns without waiting; loopingprogress decides
        /// when the fix is over.
        /// </summary>
        private void grid_fixnow_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            try
            {

                Imgprocess.Visibility = Visibility.Visible;
                // The status flags and the file list are reset here, before any cleaning job
                // starts, so a fast job's results stand.
                Scan.Scan_process = Scan.mainScan_process = "running";
                Scan.reg_process = "running";
                Scan.mal_process = "running";
                Scan.cleansystem_process = "running";
                Scan.privacycleaner_process = "running";
                Scan.pcoptimizer_process = "running";
                Scan.browsersecurity_process = "running";
                try
                {
                    // deletedatatable later deletes whatever the jobs put in the file list.
                    if (classes.cleaning.dt_cleanallfile.Rows.Count > 0)
                    {
                        classes.cleaning.dt_cleanallfile.Rows.Clear();
                    }
                }
                catch { }
                // The progress thread starts before any cleaning job. It starts the timer and
                // polls until the jobs report back.
                progress_thmain = new Thread(new ThreadStart(this.loopingprogress));
                progress_thmain.Start();


                if (scantypetemp == "Clean System Clutter")
                {
                    // dtt_temp.Select runs inside the lambda, on the new thread once it starts,
                    // and passes only this category's rows to the job; the next three branches
                    // work the same way.
                    classes.scanning.th_cleansystem = new Thread(() => classes.cleaning.cleaning_cleansystemtempset(dtt_temp.Select("errortype='Clean System Clutter'")));
                    classes.scanning.th_cleansystem.Start();
                    fixtype = "Single";
                }
                else if (scantypetemp == "Privacy Cleaner")
                {
                    classes.scanning.th_privacycleaner = new Thread(() => classes.cleaning.cleaning_privacycleanercounttemp(dtt_temp.Select("errortype='Privacy Cleaner'")));
                    classes.scanning.th_privacycleaner.Start();
                    fixtype = "Single";
                }

                else if (scantypetemp == "PC Optimizer")
                {
                    classes.scanning.th_pcoptimizer = new Thread(() => classes.cleaning.cleaning_pcoptimizercounttemp(dtt_temp.Select("errortype='PC Optimizer'")));
                    classes.scanning.th_pcoptimizer.Start();
                    fixtype = "Single";
                }

                else if (scantypetemp == "Browser Security")
                {
                    classes.scanning.th_Browser = new Thread(() => classes.cleaning.cleaning_Browsercounttemp(dtt_temp.Select("errortype='Browser Security'")));
                    classes.scanning.th_Browser.Start();
                    fixtype = "Single";
                }


                else if (scantypetemp == "Malware")
                {
                    // CleanallFunction takes no arguments, so malware rows are first appended to
                    // the shared cleaning tables; nothing here clears those tables beforehand.
                    if (list_Registry.Items.Count > 0)
                    {
                        for (int i = 0; i < list_Registry.Items.Count; i++)
                        {
                            DataRowView drv = ((DataRowView)list_Registry.Items[i]);
                            // Service, Registry, Folder, File and ScheduleTask keys each have
                            // their own table; any other key goes to the threats table with its
                            // extract and key values. drv["name"] and drv["Name"] reach the same
                            // column because DataTable column lookup falls back to a
                            // case-insensitive match.
                            if (drv["key"].ToString() == "Service")
                            {
                                classes.cleaning.dt_cleaning_services.Rows.Add(drv["name"].ToString(), drv["id"].ToString());
                            }
                            else if (drv["key"].ToString() == "Registry")
                            {
                                classes.cleaning.dt_cleaning_registry.Rows.Add(drv["Name"].ToString(), drv["Path"].ToString(), drv["Type"].ToString(), drv["id"].ToString());
                            }
                            else if (drv["key"].ToString() == "Folder")
                            {
                                // Folders get an empty string in the third column, where registry
                                // rows carry Type.
                                classes.cleaning.dt_cleaning_folders.Rows.Add(drv["Name"].ToString(), drv["Path"].ToString(), "", drv["id"].ToString());
                            }
                            else if (drv["key"].ToString() == "File")
                            {
                                classes.cleaning.dt_cleaning_files.Rows.Add(drv["Name"].ToString(), drv["Path"].ToString(), drv["id"].ToString());
                            }
                            else if (drv["key"].ToString() == "ScheduleTask")
                            {
                                classes.cleaning.dt_cleaning_Scheduletask.Rows.Add(drv["name"].ToString(), drv["id"].ToString());
                            }
                            else
                            {
                                classes.cleaning.dt_cleaning_threats.Rows.Add(drv["Name"].ToString(), drv["Path"].ToString(), drv["Type"].ToString(), drv["id"].ToString(), drv["extract"].ToString(), drv["key"].ToString());
                            }
                        }
                    }
                    // Started after the loop, so CleanallFunction finds every routed row already
                    // in place.
                    classes.scanning.th_malware = new Thread(new ThreadStart(classes.cleaning.CleanallFunction));
                    classes.scanning.th_malware.Start();
                    fixtype = "Single";

                }

                else if (scantypetemp == "Registry Cleaner")
                {
                    // Unlike the other jobs, the fillregfile thread is held only in a local, so
                    // nothing else in this file can reach it.
                    Thread fillramovefiles_thmain = new Thread(() => classes.cleaning.fillregfile(dtt_temp.Select("errortype='Registry Cleaner'")));
                    fillramovefiles_thmain.Start();
                    // Stays Yes until loopingprogress clears it after the fix; Window_Loaded
                    // clears it too.
                    classes.cleaning.cleanstatus = "Yes";
                    // The handler already runs on the UI thread, so this Invoke executes scanBtn's
                    // command synchronously before the branch goes on.
                    Dispatcher.Invoke(new Action(() =>
                    {
                        scanBtn.Command.Execute(null);

                    }));

                    fixtype = "Single";
                }

                else
                {
                    // Every listed row, of any category, is routed by key into the shared tables,
                    // then the registry command and all six jobs start. An exception inside this
                    // block stops the jobs after it from starting, yet fixtype is still set to
                    // Multi.
                    try
                    {
                        if (list_Registry.Items.Count > 0)
                        {
                            for (int i = 0; i < list_Registry.Items.Count; i++)
                            {
                                DataRowView drv = ((DataRowView)list_Registry.Items[i]);
                                if (drv["key"].ToString() == "Service")
                                {
                                    classes.cleaning.dt_cleaning_services.Rows.Add(drv["name"].ToString(), drv["id"].ToString());
                                }
                                else if (drv["key"].ToString() == "Registry")
                                {
                                    classes.cleaning.dt_cleaning_registry.Rows.Add(drv["Name"].ToString(), drv["Path"].ToString(), drv["Type"].ToString(), drv["id"].ToString());
                                }
                                else if (drv["key"].ToString() == "Folder")
                                {
                                    classes.cleaning.dt_cleaning_folders.Rows.Add(drv["Name"].ToString(), drv["Path"].ToString(), "", drv["id"].ToString());
                                }
                                else if (drv["key"].ToString() == "File")
                                {
                                    classes.cleaning.dt_cleaning_files.Rows.Add(drv["Name"].ToString(), drv["Path"].ToString(), drv["id"].ToString());
                                }
                                else if (drv["key"].ToString() == "ScheduleTask")
                                {
                                    classes.cleaning.dt_cleaning_Scheduletask.Rows.Add(drv["name"].ToString(), drv["id"].ToString());
                                }
                                else
                                {
                                    classes.cleaning.dt_cleaning_threats.Rows.Add(drv["Name"].ToString(), drv["Path"].ToString(), drv["Type"].ToString(), drv["id"].ToString(), drv["extract"].ToString(), drv["key"].ToString());
                                }
                            }
                        }


                        Thread fillramovefiles_thmain = new Thread(() => classes.cleaning.fillregfile(dtt_temp.Select("errortype='Registry Cleaner'")));
                        fillramovefiles_thmain.Start();
                        classes.cleaning.cleanstatus = "Yes";
                        Dispatcher.Invoke(new Action(() =>
                        {
                            scanBtn.Command.Execute(null);

                        }));

                        // Malware, clutter, privacy, optimizer and browser jobs start back to
                        // back, each filtering dtt_temp on its own thread.
                        classes.scanning.th_malware = new Thread(new ThreadStart(classes.cleaning.CleanallFunction));
                        classes.scanning.th_malware.Start();
                        classes.scanning.th_cleansystem = new Thread(() => classes.cleaning.cleaning_cleansystemtempset(dtt_temp.Select("errortype='Clean System Clutter'")));
                        classes.scanning.th_cleansystem.Start();

                        classes.scanning.th_privacycleaner = new Thread(() => classes.cleaning.cleaning_privacycleanercounttemp(dtt_temp.Select("errortype='Privacy Cleaner'")));
                        classes.scanning.th_privacycleaner.Start();


                        classes.scanning.th_pcoptimizer = new Thread(() => classes.cleaning.cleaning_pcoptimizercounttemp(dtt_temp.Select("errortype='PC Optimizer'")));
                        classes.scanning.th_pcoptimizer.Start();

                        classes.scanning.th_Browser = new Thread(() => classes.cleaning.cleaning_Browsercounttemp(dtt_temp.Select("errortype='Browser Security'")));
                        classes.scanning.th_Browser.Start();

                    }
                    catch { }
                    // The poller reads fixtype on every tick, so it waits for all six flags from
                    // its next pass after this line.
                    fixtype = "Multi";
                }
            }
            catch { }


        }

        /// <summary>
        /// Runs on progress_thmain. It shows the busy state and starts the elapsed timer, then
        /// every 15 ms advances a cycling progress bar and checks the shared flags inside one
        /// Dispatcher callback. Once the fix counts as done it writes the summary counts, logs,
        /// stamps the registry, reloads the list and leaves for the home screen.
        /// </summary>
        public void loopingprogress()
        {
            // DispatcherTimer binds to the thread that creates it, so timerstart is called inside
            // this callback to make the timer tick on the window's UI thread.
            Dispatcher.Invoke(new Action(() =>
            {
                Imgprocess.Visibility = Visibility.Visible;

                grid_time.Visibility = Visibility.Visible;
                grid_fixnow.Visibility = Visibility.Hidden;
                progressBar1.Visibility = Visibility.Visible;
                timerstart();
                // Uses the row count from before fixing; e.g. 12 rows gives the please-wait text,
                // 12, then the fixing text.
                txttotalvirus.Text = pridelin.Properties.Resources.Please_wait + " " + dtt_temp.Rows.Count.ToString() + " " + pridelin.Properties.Resources.issues_are_fixing;
            }));

            // Local to this run, so each fix starts with it false.
            bool regcleaned = false;
            // i runs 1 to 109 and wraps back to 0, so the bar keeps cycling until the callback
            // sets i to 200, which ends the loop. Example: 109 sleeps of 15 ms make one sweep of
            // roughly 1.6 s plus the time each Invoke takes.
            for (int i = 0; i < 110;)
            {
                Thread.Sleep(15);
                i++;
                // Invoke is synchronous, so an i changed inside the callback is seen by the wrap
                // check below on the same pass.
                Dispatcher.Invoke(new Action(() =>
                {
                    progressBar1.Value = i;
                    // With fewer than 100 rows every flag is forced to Completed once the seconds
                    // field of txteclapestime reaches 58. Example: 00 : 00 : 58 forces completion
                    // for 30 rows but not for 150.
                    if (dtt_temp.Rows.Count < 100)
                    {
                        if (Convert.ToDateTime(txteclapestime.Text).Second >= 58)
                        {
                            Scan.mainScan_process = "Completed";
                            Scan.reg_process = "Completed";
                            Scan.mal_process = "Completed";
                            Scan.cleansystem_process = "Completed";
                            Scan.privacycleaner_process = "Completed";
                            Scan.pcoptimizer_process = "Completed";
                            Scan.browsersecurity_process = "Completed";
                        }
                    }
                    else
                    {

                        // Only the minutes field is read, so larger lists get three minutes of
                        // elapsed time, e.g. 00 : 03 : 00.
                        if (Convert.ToDateTime(txteclapestime.Text).Minute >= 3)
                        {
                            Scan.mainScan_process = "Completed";
                            Scan.reg_process = "Completed";
                            Scan.mal_process = "Completed";
                            Scan.cleansystem_process = "Completed";
                            Scan.privacycleaner_process = "Completed";
                            Scan.pcoptimizer_process = "Completed";
                            Scan.browsersecurity_process = "Completed";
                        }
                    }
                    // In Single mode only one job was started; the other flags stay running from
                    // the fix handler until the time limit forces them, so any one Completed flag
                    // means the started job has reported.
                    if (fixtype == "Single")
                    {
                        if (Scan.reg_process == "Completed" || Scan.mal_process == "Completed" || Scan.cleansystem_process == "Completed" || Scan.privacycleaner_process == "Completed" || Scan.pcoptimizer_process == "Completed" || Scan.browsersecurity_process == "Completed")
                        {
                            // btncleanreg's command runs only when the registry flag is among
                            // those completed.
                            if (Scan.reg_process == "Completed")
                            {
                                Dispatcher.Invoke(new Action(() =>
                                {
                                    btncleanreg.Command.Execute(null);
                                }));
                                // This sleep runs inside the Dispatcher callback, so it holds the
                                // UI thread for 100 ms.
                                Thread.Sleep(100);
                            }
                            // A stop value, which this file only reads, is never overwritten with
                            // Completed.
                            if (Scan.mainScan_process != "stop")
                            {
                                Scan.mainScan_process = "Completed";
                            }
                        }
                    }


                    else if (fixtype == "Multi")
                    {
                        // The clean command and the temp folder delete run once, when the
                        // registry job first reports Completed.
                        if (Scan.reg_process == "Completed" && !regcleaned)
                        {
                            regcleaned = true;
                            Dispatcher.Invoke(new Action(() =>
                            {
                                btncleanreg.Command.Execute(null);
                            }));

                            Thread.Sleep(100);
                            // tempfolderdelete runs on a separate thread that nothing joins.
                            Thread t = new Thread(new ThreadStart(classes.cleaning.tempfolderdelete));
                            t.Start();
                        }

                        // Multi mode finishes only when all six flags read Completed, whether set
                        // by their jobs or by the time limit.
                        if (Scan.reg_process == "Completed" && Scan.mal_process == "Completed" && Scan.cleansystem_process == "Completed" && Scan.privacycleaner_process == "Completed" && Scan.pcoptimizer_process == "Completed" && Scan.browsersecurity_process == "Completed")
                        {
                            if (Scan.mainScan_process != "stop")
                            {
                                Scan.mainScan_process = "Completed";
                            }
                        }
                    }

                    // Either end state fills the bar, sets i past the loop bound and stops the
                    // timer, so txteclapestime keeps the final time that insertlog_value reads.
                    if (Scan.mainScan_process == "stop" || Scan.mainScan_process == "Completed")
                    {
                        progressBar1.Value = 100;
                        i = 200;
                        dt.Stop();
                        Scan.scan_running = "";
                    }
                }));
                // Skipped once i is 200, so the loop exits instead of wrapping.
                if (i == 109)
                {
                    i = 0;
                }

            }
            // Runs on the UI thread; since Invoke waits, progress_thmain stays blocked until the
            // success popup below is dismissed.
            Dispatcher.Invoke(new Action(() =>
            {
                Scan.Scan_process = Scan.scan_running = String.Empty;
                // Every branch below overwrites the count fields this sets, so of its values only
                // Type_scan, Date_scan and TimeElapsed_scan are unchanged by the time
                // insertlogdetails is called.
                insertlog_value();
                if (scantypetemp == "Clean System Clutter")
                {

                    // virus_scan becomes the issues left, the fixed category reads 0 and the
                    // others keep their counts from dtt_totalcount. Example: 40 rows in all with
                    // 12 Clean System Clutter rows gives 28; dtt_temp still holds the fixed rows
                    // here because getdetails runs later.
                    Scan.virus_scan = (totalcount - (dtt_temp.Select("errortype='Clean System Clutter'").Count())).ToString();
                    Scan.cleansystem = "0";
                    Scan.privacycleaner = (dtt_totalcount.Select("errortype='Privacy Cleaner'").Count()).ToString();
                    Scan.pcoptimizer = (dtt_totalcount.Select("errortype='PC Optimizer'").Count()).ToString();
                    Scan.browsersecurity = (dtt_totalcount.Select("errortype='Browser Security'").Count()).ToString();
                    Scan.registrycleaner = (dtt_totalcount.Select("errortype='Registry Cleaner'").Count()).ToString();
                    Scan.malwarecleaner = (dtt_totalcount.Select("errortype='Malware'").Count()).ToString();
                }
                else if (scantypetemp == "Privacy Cleaner")
                {
                    Scan.virus_scan = (totalcount - (dtt_temp.Select("errortype='Privacy Cleaner'").Count())).ToString();
                    Scan.privacycleaner = "0";
                    Scan.cleansystem = (dtt_totalcount.Select("errortype='Clean System Clutter'").Count()).ToString();
                    Scan.pcoptimizer = (dtt_totalcount.Select("errortype='PC Optimizer'").Count()).ToString();
                    Scan.browsersecurity = (dtt_totalcount.Select("errortype='Browser Security'").Count()).ToString();
                    Scan.registrycleaner = (dtt_totalcount.Select("errortype='Registry Cleaner'").Count()).ToString();
                    Scan.malwarecleaner = (dtt_totalcount.Select("errortype='Malware'").Count()).ToString();
                }
                else if (scantypetemp == "PC Optimizer")
                {
                    Scan.virus_scan = (totalcount - (dtt_temp.Select("errortype='PC Optimizer'").Count())).ToString();
                    Scan.pcoptimizer = "0";
                    Scan.cleansystem = (dtt_totalcount.Select("errortype='Clean System Clutter'").Count()).ToString();
                    Scan.privacycleaner = (dtt_totalcount.Select("errortype='Privacy Cleaner'").Count()).ToString();
                    Scan.browsersecurity = (dtt_totalcount.Select("errortype='Browser Security'").Count()).ToString();
                    Scan.registrycleaner = (dtt_totalcount.Select("errortype='Registry Cleaner'").Count()).ToString();
                    Scan.malwarecleaner = (dtt_totalcount.Select("errortype='Malware'").Count()).ToString();
                }
                else if (scantypetemp == "Browser Security")
                {
                    Scan.virus_scan = (totalcount - (dtt_temp.Select("errortype='Browser Security'").Count())).ToString();
                    Scan.browsersecurity = "0";
                    Scan.cleansystem = (dtt_totalcount.Select("errortype='Clean System Clutter'").Count()).ToString();
                    Scan.privacycleaner = (dtt_totalcount.Select("errortype='Privacy Cleaner'").Count()).ToString();
                    Scan.pcoptimizer = (dtt_totalcount.Select("errortype='PC Optimizer'").Count()).ToString();
                    Scan.registrycleaner = (dtt_totalcount.Select("errortype='Registry Cleaner'").Count()).ToString();
                    Scan.malwarecleaner = (dtt_totalcount.Select("errortype='Malware'").Count()).ToString();
                }
                else if (scantypetemp == "Registry Cleaner")
                {
                    Scan.virus_scan = (totalcount - (dtt_temp.Select("errortype='Registry Cleaner'").Count())).ToString();
                    Scan.registrycleaner = "0";
                    Scan.cleansystem = (dtt_totalcount.Select("errortype='Clean System Clutter'").Count()).ToString();
                    Scan.privacycleaner = (dtt_totalcount.Select("errortype='Privacy Cleaner'").Count()).ToString();
                    Scan.pcoptimizer = (dtt_totalcount.Select("errortype='PC Optimizer'").Count()).ToString();
                    Scan.browsersecurity = (dtt_totalcount.Select("errortype='Browser Security'").Count()).ToString();
                    Scan.malwarecleaner = (dtt_totalcount.Select("errortype='Malware'").Count()).ToString();
                }
                else if (scantypetemp == "Malware")
                {
                    Scan.virus_scan = (totalcount - (dtt_temp.Select("errortype='Malware'").Count())).ToString();
                    Scan.malwarecleaner = "0";
                    Scan.cleansystem = (dtt_totalcount.Select("errortype='Clean System Clutter'").Count()).ToString();
                    Scan.privacycleaner = (dtt_totalcount.Select("errortype='Privacy Cleaner'").Count()).ToString();
                    Scan.pcoptimizer = (dtt_totalcount.Select("errortype='PC Optimizer'").Count()).ToString();
                    Scan.browsersecurity = (dtt_totalcount.Select("errortype='Browser Security'").Count()).ToString();
                    Scan.registrycleaner = (dtt_totalcount.Select("errortype='Registry Cleaner'").Count()).ToString();
                }
                else
                {
                    // All-categories fix: every count is reported as 0.
                    Scan.virus_scan = "0";
                    Scan.cleansystem = "0";
                    Scan.privacycleaner = "0";
                    Scan.pcoptimizer = "0";
                    Scan.browsersecurity = "0";
                    Scan.registrycleaner = "0";
                    Scan.malwarecleaner = "0";
                }
                Scan.insertlogdetails("Issues Fixed");

                grid_fixnow.Visibility = Visibility.Hidden;
                classes.scanning.fixedstatushome = "fixed";
                classes.scanning.Browsercounttemp = 0;
                classes.scanning.cleansystemcounttemp = 0;
                classes.scanning.counttemp = 0;
                classes.scanning.privacycleanercounttemp = 0;
                classes.cleaning.cleanstatus = String.Empty;
                try
                {
                    Microsoft.Win32.RegistryKey key;
                    // Opens the application's key under HKEY_LOCAL_MACHINE for writing; if it is
                    // missing nothing is written, and an access failure is swallowed. fixdate uses
                    // the current culture's default format and fixtype stores scantypetemp.
                    key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\PC Smart Cleanup", true);
                    if (key != null)
                    {
                        key.SetValue("fixdate", DateTime.Now.ToString());
                        key.SetValue("fixtype", scantypetemp.ToString());
                    }
                }
                catch { }
                // Reloads dtt_temp from the database after cleaning; if no rows remain the fix
                // button stays hidden.
                getdetails();
                // Deleting dt_cleanallfile runs on its own thread while the popup below is shown.
                Thread deletedatatable_thmain = new Thread(new ThreadStart(deletedatatable));
                deletedatatable_thmain.Start();
                Imgprocess.Visibility = Visibility.Hidden;
                try
                {
                    // Unbound even though getdetails just rebound it, so no rows appear under the
                    // fixed message.
                    list_Registry.ItemsSource = null;
                    txttotalvirus.Text = pridelin.Properties.Resources.Issues_has_been_Fixed;
                    MainWindow win1obj = Application.Current.MainWindow as MainWindow;
                    popupmsg obj = new popupmsg(pridelin.Properties.Resources.Successful, "", pridelin.Properties.Resources.Issues_has_been_Fixed, "", "", pridelin.Properties.Resources.ok);
                    obj.Owner = win1obj;
                    // Modal; once dismissed, the window closes, grdopa is hidden and the main
                    // window returns to its home control.
                    obj.ShowDialog();
                    Close();

                    MainWindow.mfobj.grdopa.Visibility = Visibility.Hidden;
                    win1obj.setmainmenu("home");
                    pridelin.controls.home home = new controls.home();
                    Othersettings.loadControl(home);
                }
                catch (Exception h)
                {
                    // On any exception its text is shown in a message box, and the same return to
                    // home and Close still happen.
                    MainWindow.mfobj.grdopa.Visibility = Visibility.Hidden;
                    MessageBox.Show(h.ToString());
                    MainWindow win1obj = Application.Current.MainWindow as MainWindow;
                    win1obj.setmainmenu("home");
                    pridelin.controls.home home = new controls.home();
                    Othersettings.loadControl(home);
                    Close();
                }

            }));
        }
        /// <summary>
        /// Hands the shared dt_cleanallfile to SQL_data.deletedata; any failure is swallowed, so
        /// the success popup is shown regardless.
        /// </summary>
        public void deletedatatable()
        {
            try
            {
                SQL_data.deletedata(classes.cleaning.dt_cleanallfile);

            }
            catch { }
        }

        /// <summary>
        /// Copies fix statistics into Scan's static fields: total rows, per-category counts from
        /// dtt_temp, type, timestamp and elapsed time. It must run before dtt_temp is reloaded,
        /// since it reads the rows that were fixed.
        /// </summary>
        public void insertlog_value()
        {
            Scan.virus_scan = dtt_temp.Rows.Count.ToString();
            Scan.Type_scan = "Fix Issues";
            // DateTime.Now is written as year-month-day and 24-hour time, then a constant suffix
            // is appended unchanged.
            Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")+".123123";
            // Read after the timer has stopped, so this is the final elapsed time.
            Scan.TimeElapsed_scan = txteclapestime.Text.ToString();
            Scan.cleansystem = (dtt_temp.Select("errortype='Clean System Clutter'").Count()).ToString();
            Scan.privacycleaner = (dtt_temp.Select("errortype='Privacy Cleaner'").Count()).ToString();
            Scan.pcoptimizer = (dtt_temp.Select("errortype='PC Optimizer'").Count()).ToString();
            Scan.browsersecurity = (dtt_temp.Select("errortype='Browser Security'").Count()).ToString();
            Scan.registrycleaner = (dtt_temp.Select("errortype='Registry Cleaner'").Count()).ToString();
            Scan.malwarecleaner = (dtt_temp.Select("errortype='Malware'").Count()).ToString();
        }

        /// <summary>
        /// Adds one second to the displayed time each tick. Example: 00 : 00 : 59 parses, gains a
        /// second and is written back as 00 : 01 : 00; only hour, minute and second are kept, so
        /// the date part Convert.ToDateTime fills in is dropped.
        /// </summary>
        void dt_Tick(object sender, EventArgs e)
        {
            DateTime DT = Convert.ToDateTime(txteclapestime.Text.Trim()).AddSeconds(1);
            // Two-digit fields joined by " : " are the form this handler and the time limit in
            // loopingprogress parse on their next read.
            txteclapestime.Text = DT.Hour.ToString("00") + " : " + DT.Minute.ToString("00") + " : " + DT.Second.ToString("00");
        }

        /// <summary>
        /// Restarts the one-second elapsed-time timer; it does not reset txteclapestime, so
        /// counting carries on from whatever the text already shows.
        /// </summary>
        public void timerstart()
        {
            try
            {
                // dt is static; each fix takes a new timer, so no earlier window's handler stays.
                dt.Stop();
                dt = new DispatcherTimer();
                // Each tick adds exactly one second to the text, however late the tick itself
                // fires.
                dt.Interval = new TimeSpan(0, 0, 1);
                dt.Tick += new EventHandler(dt_Tick);
                dt.Start();
            }
            catch { }
            // Called after the try, so it runs even when setting up the timer fails.
            MemoryManagement.FlushMemory();
        }

    }
}
