/*
 * Runs the full-scan screen. On load it reads the last fix time and fix type from the registry,
 * starts a worker that runs scanstart on the UI thread and may execute the scan button's command,
 * and calls scanning.tempscan. Category counts come in through dispatcher-marshalled properties
 * and text blocks. Meanwhile loopingprogress, on its own thread, ticks about every 15 ms to
 * animate the progress bar, total the six counts, mark checks done and refresh each row through
 * scanstatus. The static string statuses on Scan ("running", "Completed", "stop") coordinate
 * everything, so, short of an exception, the loop ends only when the main status becomes Completed
 * or stop. At the end it logs the result, ends the worker threads held by scanning and Scan, and
 * then either saves the scanning tables through SQLiteDatabase and shows Alertmsgbox, or reports
 * no issues and returns to home.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Win32;
using SQLiteHelper;
using pridelin.classes;
using pridelin.winForm;
using pridelin.Properties;
using System.Management;
using pridelin.Implementation;
using System.ServiceProcess;


namespace pridelin.controls
{
    /// <summary>
    /// Interaction logic for mainscan.xaml
    /// </summary>
    public partial class mainscan : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Static handle to the most recently constructed instance; the constructor overwrites it
        /// each time a new mainscan is created.
        /// </summary>
        public static mainscan Nfmain;
        public static string checkthread = "";
        /// <summary>
        /// Raw registry values read in the Loaded handler and passed to allscan and
        /// scanning.tempscan. Both stay null when the key or value is absent or the read throws.
        /// </summary>
        private object fixdate = null;
        private object fixtype = null;

        public static string defaultscanfunctionname = "";
        public static string functionchnage = "";
        /// <summary>
        /// Cleared by scanstart and set to "Yes" only when the user confirms a stop. The no-issues
        /// path in loopingprogress checks it to decide whether to call stopthreads again.
        /// </summary>
        private string stopbyuserstats = "";

        /// <summary>
        /// Holds the thread running loopingprogress for the current scan; scanstart replaces it on
        /// each new scan.
        /// </summary>
        public static Thread progress_th;
        public static Thread progress_thmain;

        /// <summary>
        /// Sum of the six category counts, recomputed on every progress tick. After the loop it
        /// decides between saving the results and showing the no-issues message.
        /// </summary>
        int totalerror = 0;
        /// <summary>
        /// The timer is static; each scan takes a new one, so no earlier scan's handler stays.
        /// </summary>
        public static System.Windows.Threading.DispatcherTimer dt = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// Resets the visible counts, reads the stored fix data, starts the scan, empties the
        /// scanning tables and fills in the system info panel, in that order.
        /// </summary>
        private void UserControl_Loaded_1(object sender, RoutedEventArgs e)
        {
            
            // The counts are reset to "0" because loopingprogress and scanstatus parse them with
            // Convert.ToInt32 on every tick. The elapsed text is set to a zero time so dt_Tick has
            // a value it can parse and add seconds to.
            Scan.error_objectcount = 0;
            txt_issues_malware.Text = "0";
            txt_issues_cleansystem.Text = "0";
            txt_issues_pcoptimizer.Text = "0";
            txt_issues_privacycleaner.Text = "0";
            txt_issues_Browser.Text = "0";
            txteclapestime.Text = "00 : 00 : 00";
            try
            {
                // Opens the application's key under HKLM for writing. Any exception, such as
                // denied access, is swallowed and leaves fixdate and fixtype null, which allscan
                // treats as a reason to run the scan command.
                RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\PC Smart Cleanup", true);
                if (rk != null)
                {
                    fixdate = rk.GetValue("fixdate");
                    fixtype = rk.GetValue("fixtype");
                    rk.Close();
                }
            }
            catch
            {
            }
            // This call must come after the registry read, because startscan_now hands fixdate and
            // fixtype to tempscan, and allscan reads them.
            startscan_now();
            try
            {
                // Each table is cleared only when it has rows. scanstart clears the same tables
                // again when the scan actually starts on the UI thread.
                if (scanning.regtemptable.Rows.Count > 0)
                {
                    scanning.regtemptable.Clear();
                }
                if (scanning.temptable_cleansystem.Rows.Count > 0)
                {
                    scanning.temptable_cleansystem.Clear();
                }
                if (scanning.temptable_privacycleaner.Rows.Count > 0)
                {
                    scanning.temptable_privacycleaner.Clear();
                }
                if (scanning.temptable_pcoptimizer.Rows.Count > 0)
                {
                    scanning.temptable_pcoptimizer.Clear();
                }
                if (scanning.temptable_browsersecurity.Rows.Count > 0)
                {
                    scanning.temptable_browsersecurity.Clear();
                }
            }
            catch
            {
            }
            // Fills the system info labels from saved settings. Its failures are handled inside
            // getsysteminfo and do not affect the scan.
            getsysteminfo();
        }
        /// <summary>
        /// Besides building the XAML tree, it registers this instance in Nfmain and gives it a
        /// fresh view model as its data context.
        /// </summary>
        public mainscan()// Constructur
        {
            InitializeComponent();
            Nfmain = this;
            DataContext = new ViewModel.MainWindowViewModel();
            AnimatedGIFControl.bitmapstatus = "splash";
        }

        /// <summary>
        /// Starts allscan on a new thread, then calls scanning.tempscan with the stored fix data on
        /// the calling thread.
        /// </summary>
        public void startscan_now()
        {
            // The thread is kept in Scan.th so pausethreads, resumethreads and stopthreads can
            // suspend, resume or abort it with the other worker threads.
            Scan.th = new Thread(allscan);
            Scan.th.Start();
            scanning.tempscan(fixdate, fixtype);
        }
        /// <summary>
        /// Runs on Scan.th. It first performs scanstart on the UI thread, then decides from the
        /// stored fix time and type whether to execute the scan button's command.
        /// </summary>
        public void allscan()
        {
            MemoryManagement.FlushMemory();
            try
            {
                // Dispatcher.Invoke blocks this thread until scanstart has finished on the UI
                // thread, so every status is already "running" before the command decision below.
                Dispatcher.Invoke(() =>
               {

                   scanstart();// mainscan scanstart function run
               });
                try
                {
                    // This compares the whole hours elapsed since the stored fixdate against 2.
                    // If fixdate or fixtype is null (no registry key or value),
                    // ToString throws and the catch below still runs the scan command.
                    int lasthours = (int)(DateTime.Now - Convert.ToDateTime(fixdate.ToString())).TotalHours;
                    // For "Registry Cleaner" and "all", the command runs only when more than two
                    // whole hours have passed. For example, a fix 3.5 hours ago gives lasthours 3
                    // and runs it, while one 2.9 hours ago gives 2 and does not.
                    if (fixtype.ToString() == "Registry Cleaner")
                    {
                        if (lasthours > 2)
                        {
                            Dispatcher.Invoke(() =>
                            {
                                scanBtn.Command.Execute(null);
                            });
                        }
                    }
                    else if (fixtype.ToString() == "all")
                    {
                        if (lasthours > 2)
                        {
                            Dispatcher.Invoke(() =>
                            {
                                scanBtn.Command.Execute(null);

                            });
                        }
                    }
                    else
                    {
                        // Any other stored fix type executes the scan command with no time check.
                        Dispatcher.Invoke(() =>
                        {
                            scanBtn.Command.Execute(null);
                        });
                    }
                }
                catch
                {
                    // This covers a missing value or a fixdate that Convert.ToDateTime cannot
                    // parse: the scan command is executed anyway.
                    Dispatcher.Invoke(() =>
                    {
                        scanBtn.Command.Execute(null);
                    });
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Getter reads the text block directly, so only the UI thread may use it. The setter
        /// marshals through Dispatcher.Invoke, so worker threads can set it and are blocked until
        /// the UI shows the new value.
        /// </summary>
        public string threadfound
        {

            get { return txt_issues_malware.Text.ToString(); }
            set
            {
                this.Dispatcher.Invoke(() =>
                {
                    txt_issues_malware.Text = value;
                });
            }
        }
        /// <summary>
        /// Same pattern as threadfound: direct read on the UI thread, marshalled write from any
        /// thread.
        /// </summary>
        public string issues_cleansystem
        {

            get { return txt_issues_cleansystem.Text.ToString(); }
            set
            {
                this.Dispatcher.Invoke(() =>
                {
                    txt_issues_cleansystem.Text = value;
                });
            }
        }
        /// <summary>
        /// Same pattern as threadfound for the privacy cleaner count.
        /// </summary>
        public string issues_privacycleaner
        {

            get { return txt_issues_privacycleaner.Text.ToString(); }
            set
            {
                this.Dispatcher.Invoke(() =>
                {
                    txt_issues_privacycleaner.Text = value;
                });
            }
        }
        /// <summary>
        /// Same pattern as threadfound for the PC optimizer count.
        /// </summary>
        public string issues_pcoptimizer
        {

            get { return txt_issues_pcoptimizer.Text.ToString(); }
            set
            {
                this.Dispatcher.Invoke(() =>
                {
                    txt_issues_pcoptimizer.Text = value;
                });
            }
        }
        /// <summary>
        /// Same pattern as threadfound for the browser count.
        /// </summary>
        public string issues_Browser
        {

            get { return txt_issues_Browser.Text.ToString(); }
            set
            {
                this.Dispatcher.Invoke(() =>
                {
                    txt_issues_Browser.Text = value;
                });

            }

        }
        /// <summary>
        /// Copies the current on-screen results into the static Scan fields that
        /// Scan.insertlogdetails reads. It is called once at start and once at the end, so the end
        /// log carries the final counts and elapsed time.
        /// </summary>
        public void insertlog_value()// for insert the possible error values in log_error table
        {
            // Sums the six counts as integers and stores the total as a string. For example,
            // counts 3, 0, 5, 1, 0, 2 give "11". Any text that is not a whole number makes
            // Convert.ToInt32 throw.
            Scan.virus_scan = (Convert.ToInt32(txt_issues_reg.Text) + Convert.ToInt32(txt_issues_malware.Text) + Convert.ToInt32(txt_issues_cleansystem.Text)
                            + Convert.ToInt32(txt_issues_pcoptimizer.Text) + Convert.ToInt32(txt_issues_Browser.Text) + Convert.ToInt32(txt_issues_privacycleaner.Text)).ToString();
            Scan.Type_scan = "Full Scan";
            // Formats the current time as year-month-day and 24-hour time, then appends a fixed
            // fractional-seconds suffix.
            Scan.Date_scan = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
            Scan.TimeElapsed_scan = txteclapestime.Text.ToString();
            Scan.cleansystem = txt_issues_cleansystem.Text;
            Scan.privacycleaner = txt_issues_privacycleaner.Text;
            Scan.pcoptimizer = txt_issues_pcoptimizer.Text;
            Scan.browsersecurity = txt_issues_Browser.Text;
            Scan.registrycleaner = txt_issues_reg.Text;
            Scan.malwarecleaner = txt_issues_malware.Text;
        }

        /// <summary>
        /// Prepares a new scan on the UI thread. It resets the temporary counters, marks every
        /// check "running", empties the result tables, switches the rows to their scanning look,
        /// logs the start, starts the clock and launches the progress loop.
        /// </summary>
        public void scanstart()
        {
            try
            {

                scanning.fixedstatushome = "scan";
                scanning.cleansystemcounttemp = 0;
                scanning.privacycleanercounttemp = 0;
                scanning.pcoptimizercounttemp = 0;
                scanning.Browsercounttemp = 0;
                // These statuses must be "running" before loopingprogress starts. Otherwise values
                // left over from an earlier scan ("Completed" or "stop") would end the new loop on
                // its first tick.
                Scan.Scan_process = Scan.mainScan_process = "running";
                Scan.reg_process = "running";
                Scan.mal_process = "running";
                Scan.cleansystem_process = "running";
                Scan.privacycleaner_process = "running";
                Scan.pcoptimizer_process = "running";
                Scan.browsersecurity_process = "running";
                // Clearing this here means a stop confirmed during an earlier scan does not affect
                // the no-issues path of this one.
                stopbyuserstats = string.Empty;
                if (scanning.regtemptable.Rows.Count > 0)
                {
                    scanning.regtemptable.Clear();
                }
                if (scanning.temptable_cleansystem.Rows.Count > 0)
                {
                    scanning.temptable_cleansystem.Clear();
                }
                if (scanning.temptable_privacycleaner.Rows.Count > 0)
                {
                    scanning.temptable_privacycleaner.Clear();
                }
                if (scanning.temptable_pcoptimizer.Rows.Count > 0)
                {
                    scanning.temptable_pcoptimizer.Clear();
                }
                if (scanning.temptable_browsersecurity.Rows.Count > 0)
                {
                    scanning.temptable_browsersecurity.Clear();
                }
            }
            catch
            {
            }
            // The scanning animations are shown and both result markers hidden, so every row
            // starts in the scanning state until scanstatus decides it.
            gif_scanning_visible();
            comp_on_risk_hidden();
            safe_hidden();
            // Snapshot taken before logging, so the "Scan Start" entry carries the values shown at
            // this moment.
            insertlog_value();
            Scan.insertlogdetails("Scan Start");
            timerstart();
            // The main grid stays disabled until the final block of loopingprogress enables it
            // again.
            grid_main.IsEnabled = false;
             // The progress loop runs on its own thread and reaches the controls only through
             // Dispatcher.Invoke.
             progress_th = new Thread(loopingprogress);
            progress_th.Start();
       }
        /// <summary>
        /// Parses the shown elapsed text as a time, adds one second and writes it back in the same
        /// spaced two-digit form. For example, "00 : 00 : 59" becomes "00 : 01 : 00". Only hour,
        /// minute and second are written, so the display wraps to 00 after 23 : 59 : 59.
        /// </summary>
        void dt_Tick(object sender, EventArgs e)
        {
            DateTime t;
            t = Convert.ToDateTime(txteclapestime.Text.Trim()).AddSeconds(1);
            txteclapestime.Text = t.Hour.ToString("00") + " : " + t.Minute.ToString("00") + " : " + t.Second.ToString("00");
        }
        /// <summary>
        /// Replaces the shared timer with a new one-second timer bound to dt_Tick. It does not
        /// reset the elapsed text, so ticks add to whatever is shown, which the Loaded handler sets
        /// to zero.
        /// </summary>
        public void timerstart()
        {
            try
            {
                // The previous timer is stopped before the field is replaced, so it stops ticking
                // and its handler no longer adds seconds.
                dt.Stop();
                dt = new System.Windows.Threading.DispatcherTimer();
                dt.Interval = new TimeSpan(0, 0, 1);
                dt.Tick += new EventHandler(dt_Tick);
                dt.Start();
            }
            catch
            {
            }

            MemoryManagement.FlushMemory();
        }

        /// <summary>
        /// Runs on progress_th. Each pass of the loop sleeps, then does all its UI work in one
        /// Dispatcher.Invoke: it totals the counts, moves the bar, applies the time rules, checks
        /// for the end and refreshes the rows. After the loop, a final invoked block logs the
        /// outcome, ends the worker threads and either saves results or reports that none were
        /// found.
        /// </summary>
        public void loopingprogress()
        {
            Action mprogressTimer = null;
            try
            {
                // The loop has no increment in its header and never reaches 110 on its own,
                // because i is reset at 109. It ends only when the invoked block sets i to 200, or
                // when an exception leaves the try.
                for (int i = 0; i < 110; )
                {
                    // With 15 ms sleeps, one sweep of the bar from 1 to 109 takes at least 109 ×
                    // 15 = 1635 ms, plus the time spent in each invoke.
                    Thread.Sleep(15);
                    i++;
                    // The lambda captures the loop variable i. Because Dispatcher.Invoke is
                    // synchronous, a change to i made inside it is seen by the i == 109 check and
                    // the loop condition right after.
                    Dispatcher.Invoke(mprogressTimer = () =>
                    {

                        // Recomputes the total every tick from the six text blocks, so totalerror
                        // follows whatever workers have written through the count properties.
                        totalerror = Convert.ToInt32(txt_issues_reg.Text) + Convert.ToInt32(txt_issues_malware.Text) + Convert.ToInt32(txt_issues_cleansystem.Text)
                            + Convert.ToInt32(txt_issues_pcoptimizer.Text) + Convert.ToInt32(txt_issues_Browser.Text) + Convert.ToInt32(txt_issues_privacycleaner.Text);
                        txt_totalerror.Text = ((Convert.ToInt32(txt_issues_reg.Text) + Convert.ToInt32(txt_issues_malware.Text) + Convert.ToInt32(txt_issues_cleansystem.Text)
                            + Convert.ToInt32(txt_issues_pcoptimizer.Text) + Convert.ToInt32(txt_issues_Browser.Text) + Convert.ToInt32(txt_issues_privacycleaner.Text))).ToString() + " " + pridelin.Properties.Resources.issues_found_PC;

                        // The bar shows the pass counter, from 1 to 109, and restarts from 1 after
                        // each wrap.
                        progressBar1.Value = i;
                        // The main status becomes Completed only when all six checks report
                        // Completed. A main status of "stop", set by a confirmed user stop, is
                        // never overwritten.
                        if (Scan.reg_process == "Completed" && Scan.mal_process == "Completed" && Scan.cleansystem_process == "Completed" && Scan.privacycleaner_process == "Completed" && Scan.pcoptimizer_process == "Completed"
                            && Scan.browsersecurity_process == "Completed")
                        {
                            if (Scan.mainScan_process != "stop")
                            {
                                Scan.mainScan_process = "Completed";
                            }
                        }
                        if (Scan.registertype != "Paid Version")
                        {
                            // Anything other than "Paid Version" stops at two minutes of elapsed
                            // time. For example, at "00 : 02 : 00" every check is forced to
                            // Completed and the worker threads are suspended, then ended when the
                            // loop ends.
                            if (Convert.ToDateTime(txteclapestime.Text).Minute >= 2)
                            {

                                Scan.mainScan_process = "Completed";
                                Scan.reg_process = "Completed";
                                Scan.mal_process = "Completed";
                                Scan.cleansystem_process = "Completed";
                                Scan.privacycleaner_process = "Completed";
                                Scan.pcoptimizer_process = "Completed";
                                Scan.browsersecurity_process = "Completed";

                                pausethreads();
                            }
                        }
                        else
                        {
                            // For a paid registration, at seconds 58 and 59 of each elapsed
                            // minute, any check whose count is still 0 is marked Completed. For
                            // example, at "00 : 00 : 58" with a browser count of 0, the browser
                            // row switches to safe. The malware status is not touched here.
                            if (Convert.ToDateTime(txteclapestime.Text).Second >= 58)
                            {
                                if (Convert.ToInt32(txt_issues_cleansystem.Text) == 0)
                                {
                                    Scan.cleansystem_process = "Completed";
                                }
                                if (Convert.ToInt32(txt_issues_privacycleaner.Text) == 0)
                                {
                                    Scan.privacycleaner_process = "Completed";
                                }
                                if (Convert.ToInt32(txt_issues_pcoptimizer.Text) == 0)
                                {
                                    Scan.pcoptimizer_process = "Completed";
                                }
                                if (Convert.ToInt32(txt_issues_Browser.Text) == 0)
                                {
                                    Scan.browsersecurity_process = "Completed";
                                }
                                if (Convert.ToInt32(txt_issues_reg.Text) == 0)
                                {
                                    Scan.reg_process = "Completed";
                                }
                            }
                        }
                        // Once the main status is "stop" or "Completed", the bar is set to 100, i
                        // jumps past the loop bound, the clock stops and the running flag is
                        // cleared. This same tick still calls scanstatus.
                        if (Scan.mainScan_process == "stop" || Scan.mainScan_process == "Completed")
                        {
                            progressBar1.Value = 100;
                            // 200 is above the bound of 110 and is not 109, so the wrap check
                            // below leaves it alone and the loop exits.
                            i = 200;
                            dt.Stop();

                            Scan.scan_running = "";
                        }

                        // scanstatus is called on the UI thread here, so its own Dispatcher.Invoke
                        // runs inline.
                        scanstatus();
                    });
                    // Restarts the counter after 109 so the bar cycles until the scan ends.
                    if (i == 109)
                    {
                        i = 0;
                    }

                }
                // Final block, on the UI thread. It runs after the loop ends normally, and its
                // order of steps is fixed: clear flags, end threads, snapshot, log, reset the UI.
                Dispatcher.Invoke(() =>
                {



                    // Clearing both flags marks that no scan is running for the rest of the
                    // program before the threads are ended.
                    Scan.Scan_process = Scan.scan_running = String.Empty;
                    // Threads suspended by the trial limit or a user stop are resumed and ended
                    // here, whatever the scan found.
                    stopthreads();
#region "Update TimeElapsed"

// A second snapshot, so the end log records the final elapsed time and counts rather than those
// from the start.
insertlog_value();
#endregion
                    // "stop" comes only from a confirmed user stop. Every other exit, including
                    // the trial time limit, is logged as completed.
                    if (Scan.mainScan_process == "stop")
                    {

                        Scan.insertlogdetails("Scan stopped by user");
                    }
                    else
                    {

                        Scan.insertlogdetails("Scan Completed");

                    }

                    // The stop, fix-now and scan-again controls are shown here. The no-issues
                    // branch below hides stop and fix-now again.
                    grid_stop.Visibility = System.Windows.Visibility.Visible;
                    grid_fixnow.Visibility = System.Windows.Visibility.Visible;
                    scanagain.Visibility = System.Windows.Visibility.Visible;

                    // Resets the shared temporary counters used by scanning for the next run.
                    scanning.Browsercounttemp = 0;
                    scanning.cleansystemcounttemp = 0;
                    scanning.counttemp = 0;
                    scanning.privacycleanercounttemp = 0;

                    gif_scanning_hidden();
                    grid_main.IsEnabled = true;
                    // Recomputes the summary text once more, in case a count changed after the
                    // last tick.
                    txt_totalerror.Text = ((Convert.ToInt32(txt_issues_reg.Text) + Convert.ToInt32(txt_issues_malware.Text) + Convert.ToInt32(txt_issues_cleansystem.Text)
                            + Convert.ToInt32(txt_issues_pcoptimizer.Text) + Convert.ToInt32(txt_issues_Browser.Text) + Convert.ToInt32(txt_issues_privacycleaner.Text))).ToString() + " " + pridelin.Properties.Resources.issues_found_PC;

                    // Uses the total from the last tick. Results are saved only when at least one
                    // issue was counted.
                    if (totalerror > 0)
                    {

                        // Started on a new thread, although savescanningdata does all its work
                        // inside Dispatcher.Invoke on the UI thread.
                        Thread savedata = new Thread(savescanningdata);
                        savedata.Start();
                    }
                    else
                    {
                        // No issues were found, so there is nothing to stop or fix and those
                        // controls are hidden again.
                        grid_stop.Visibility = System.Windows.Visibility.Hidden;
                        grid_fixnow.Visibility = System.Windows.Visibility.Hidden;
                        // If the main window is not a MainWindow, the as-cast gives null. The
                        // owner is then unset here, and setmainmenu below throws and is caught.
                        MainWindow parentWindow = Application.Current.MainWindow as MainWindow;
                        // Modal: the steps below wait until the user closes the no-issues message.
                        new popupmsg(pridelin.Properties.Resources.ScanCompleted, "", pridelin.Properties.Resources.Noissuefound, "", "", pridelin.Properties.Resources.ok) { Owner = parentWindow }.ShowDialog();
                        MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Hidden;
                        // The threads were already ended when the loop ended, so this call
                        // finds them done.
                        if (stopbyuserstats == string.Empty)
                        {
                            try
                            {
                                MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Hidden;
                                stopthreads();
                            }
                            catch
                            {
                            }
                        }
                        try
                        {
                            MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Hidden;
                            // Switches the menu to home and loads a new home control in place of
                            // this one. Any failure is swallowed and this screen stays.
                            parentWindow.setmainmenu("home");
                            home ho = new home();
                            Othersettings.loadControl(ho);
                        }
                        catch
                        {
                        }
                    }

                });

            }
            catch
            {
                // Any exception from the loop or an invoked block ends the progress loop. Only the
                // overlay is hidden, so the timer and thread states stay as they were.
                MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Hidden;
            }

        }
        /// <summary>
        /// Writes all six scanning tables to SQLite and then, depending on registration, shows
        /// Alertmsgbox. From loopingprogress it runs only when totalerror is above zero.
        /// </summary>
        public void savescanningdata()
        {
            // The whole body runs on the UI thread, so the database writes and dialogs block the
            // UI until they finish.
            this.Dispatcher.Invoke(() =>
            {
                    SQLiteDatabase sldb = new SQLiteDatabase();
                    try
                    {
                        // Error_Details is emptied first. A failure here is ignored, and the saves
                        // below still run.
                        sldb.ExecuteNonQuery("Delete from Error_Details");
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Each table is saved in its own try, so one failing save does not prevent
                        // the remaining tables from being written.
                        sldb.savedata(scanning.temptable_cleansystem);// cleansystem
                    }
                    catch
                    {
                    }
                    try
                    {
                        sldb.savedata(scanning.temptable_privacycleaner);// privacycleaner
                    }
                    catch
                    {

                    }
                    try
                    {
                        sldb.savedata(scanning.temptable_pcoptimizer);// pcoptimizer
                    }
                    catch
                    {

                    }
                    try
                    {
                        sldb.savedata(scanning.temptable_browsersecurity);// browsersecurity
                    }
                    catch
                    {
                    }
                    try
                    {
                        sldb.savedata(scanning.regtemptable);// Registrycleaner
                    }
                    catch
                    {

                    }
                    try
                    {
                        sldb.savedata(scanning.temptable_malware);// malware
                    }
                    catch
                    {
                    }

                // Called from code that is already on the dispatcher thread, so this Invoke runs
                // its delegate inline rather than queueing it.
                this.Dispatcher.Invoke(() =>
                {
                    // A trial registration plays the sound clip and shows Alertmsgbox whatever the
                    // count. A paid one shows Alertmsgbox only with issues. Any other registration
                    // value shows nothing.
                    if (Scan.registertype == "Trial Version")
                    {
                        scanning.soundclips();
                        try
                        {
                            MainWindow parentWindow = Application.Current.MainWindow as MainWindow;
                            MainWindow.offer = new Alertmsgbox();
                            MainWindow.offer.Owner = parentWindow;
                            MainWindow.offer.ShowDialog();
                        }
                        catch
                        {
                        }
                    }
                    else if (Scan.registertype == "Paid Version" && totalerror > 0)
                    {
                            // From loopingprogress, totalerror is always above zero here, so a
                            // paid registration always reaches this dialog.
                            try
                            {
                                 MainWindow parentWindow = Application.Current.MainWindow as MainWindow;
                                MainWindow.offer = new Alertmsgbox();
                                MainWindow.offer.Owner = parentWindow;
                                MainWindow.offer.ShowDialog();
                            }
                            catch
                            {
                            }
                    }
                });
                

            });
        }
        /// <summary>
        /// Ends every worker thread that is not null, the scan category threads first and Scan.th
        /// last.
        /// </summary>
        public void stopthreads()
        {
            try
            {
                if (scanning.th_malware != null)
                {
                    try
                    {
                        // Thread.Abort on a suspended thread throws in .NET Framework, so the
                        // thread is resumed first. If Resume throws because the thread is not
                        // suspended or not alive, the catch tries Abort directly.
                        scanning.th_malware.Resume();
                        scanning.th_malware.Abort();
                    }
                    catch
                    {
                        scanning.th_malware.Abort();
                    }
                }
                if (scanning.th_cleansystem != null)
                {
                    try
                    {
                        scanning.th_cleansystem.Resume();
                        scanning.th_cleansystem.Abort();
                    }
                    catch
                    {
                        scanning.th_cleansystem.Abort();
                    }
                }
                if (scanning.th_privacycleaner != null)
                {
                    try
                    {
                        scanning.th_privacycleaner.Resume();
                        scanning.th_privacycleaner.Abort();
                    }
                    catch
                    {
                        scanning.th_privacycleaner.Abort();
                    }
                }
                if (scanning.th_pcoptimizer != null)
                {
                    try
                    {
                        scanning.th_pcoptimizer.Resume();
                        scanning.th_pcoptimizer.Abort();
                    }
                    catch
                    {
                        scanning.th_pcoptimizer.Abort();
                    }
                }
                if (scanning.th_Browser != null)
                {
                    try
                    {
                        scanning.th_Browser.Resume();
                        scanning.th_Browser.Abort();
                    }
                    catch
                    {
                        scanning.th_Browser.Abort();
                    }
                }
                // Scan.th is the thread that ran allscan, so it is usually finished by now and its
                // Resume throws into the catch.
                if (Scan.th != null)
                {
                    try
                    {
                        Scan.th.Resume();
                        Scan.th.Abort();
                    }
                    catch
                    {
                        Scan.th.Abort();
                    }
                }


            }
            catch
            {
                // Reached when an Abort inside an inner catch throws. Threads later in the list
                // are then skipped and only the overlay is hidden.
                MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        /// <summary>
        /// Suspends Scan.th and each scanning thread that is not null, sleeping 20 ms before each
        /// one. Both the trial limit and the stop button call it on the UI thread, so it can block
        /// the UI for up to 120 ms.
        /// </summary>
        public void pausethreads()
        {
            // Clears the running flags before suspending, so other code sees no active scan while
            // the threads are held.
            Scan.Scan_process = Scan.scan_running = string.Empty;
            #region "All Threads Pause"
            if (Scan.th != null)
            {
                try
                {
                    Thread.Sleep(20);
                    // Suspend throws for a thread that is not running, for example one already
                    // finished. Such errors are swallowed so the remaining threads are still
                    // suspended.
                    Scan.th.Suspend();
                }
                catch
                {
                }
            }
            #region "RegCleaner and Malware scan"
            if (scanning.th_malware != null)
            {
                try
                {
                    Thread.Sleep(20);
                    scanning.th_malware.Suspend();
                }
                catch
                {
                }
            }
            #endregion
            #region "CleanSystem Threads Pause"
            if (scanning.th_cleansystem != null)
            {
                try
                {
                    Thread.Sleep(20);
                    scanning.th_cleansystem.Suspend();
                }
                catch
                {
                }
            }
            #endregion
            #region "PrivacyCleaner Threads Pause"
            if (scanning.th_privacycleaner != null)
            {
                try
                {
                    Thread.Sleep(20);
                    scanning.th_privacycleaner.Suspend();
                }
                catch
                {
                }
            }
            #endregion
            #region "PCoptimizer Threads Pause"
            if (scanning.th_pcoptimizer != null)
            {
                try
                {
                    Thread.Sleep(20);
                    scanning.th_pcoptimizer.Suspend();
                }
                catch
                {
                }
            }
            #endregion
            #region "Browser Security Threads Pause"
            if (scanning.th_Browser != null)
            {
                try
                {
                    Thread.Sleep(20);
                    scanning.th_Browser.Suspend();
                }
                catch
                {
                }
            }
            #endregion

            #endregion
        }
        /// <summary>
        /// Mirror of pausethreads: resumes the same threads in the same order, 20 ms apart,
        /// ignoring threads that are not suspended.
        /// </summary>
        public void resumethreads()
        {
            // The running flags are cleared here too, not restored. loopingprogress is what
            // finally clears them again at its end.
            Scan.Scan_process = Scan.scan_running = string.Empty;
            if (Scan.th != null)
            {
                try
                {
                    Thread.Sleep(20);
                    Scan.th.Resume();
                }
                catch
                {
                }
            }
            #region "RegCleaner and Malware scan"
            if (scanning.th_malware != null)
            {
                try
                {
                    Thread.Sleep(20);
                    scanning.th_malware.Resume();
                }
                catch
                {
                }
            }
            #endregion
            #region "CleanSystem Threads resume"
            if (scanning.th_cleansystem != null)
            {
                try
                {
                    Thread.Sleep(20);
                    scanning.th_cleansystem.Resume();
                }
                catch
                {
                }
            }
            #endregion
            #region "PrivacyCleaner Threads Resume"
            if (scanning.th_privacycleaner != null)
            {
                try
                {
                    Thread.Sleep(20);
                    scanning.th_privacycleaner.Resume();
                }
                catch
                {
                }
            }
            #endregion
            #region "PCoptimizer Threads Resume"
            if (scanning.th_pcoptimizer != null)
            {
                try
                {
                    Thread.Sleep(20);
                    scanning.th_pcoptimizer.Resume();
                }
                catch
                {
                }
            }
            #endregion
            #region "Browser Security Threads Resume"
            if (scanning.th_Browser != null)
            {
                try
                {
                    Thread.Sleep(20);
                    scanning.th_Browser.Resume();
                }
                catch
                {
                }
            }
            #endregion
        }
        /// <summary>
        /// Hides every category's scanning animation and label and stops the animations. It is used
        /// when the loop ends.
        /// </summary>
        public void gif_scanning_hidden()
        {
            gif_scanning_reg.Visibility = System.Windows.Visibility.Hidden;
            gif_scanning_mal.Visibility = System.Windows.Visibility.Hidden;
            gif_scanning_Browser.Visibility = System.Windows.Visibility.Hidden;
            gif_scanning_cleansystem.Visibility = System.Windows.Visibility.Hidden;
            gif_scanning_pcoptimizer.Visibility = System.Windows.Visibility.Hidden;
            gif_scanning_privacycleaner.Visibility = System.Windows.Visibility.Hidden;
            txt_scanning_Browser.Visibility = System.Windows.Visibility.Hidden;
            txt_scanning_cleansystem.Visibility = System.Windows.Visibility.Hidden;
            txt_scanning_mal.Visibility = System.Windows.Visibility.Hidden;
            txt_scanning_pcoptimizer.Visibility = System.Windows.Visibility.Hidden;
            txt_scanning_privacycleaner.Visibility = System.Windows.Visibility.Hidden;
            txt_scanning_reg.Visibility = System.Windows.Visibility.Hidden;

            gif_scanning_reg.StopAnimate();
            gif_scanning_mal.StopAnimate();
            gif_scanning_Browser.StopAnimate();
            gif_scanning_cleansystem.StopAnimate();
            gif_scanning_pcoptimizer.StopAnimate();
            gif_scanning_privacycleaner.StopAnimate();
        }
        /// <summary>
        /// Puts every row into its scanning state: the view-details links are hidden, the
        /// animations and scanning labels are shown, and the animations start.
        /// </summary>
        public void gif_scanning_visible()
        {
            txt_viewdeatils_reg.Visibility = System.Windows.Visibility.Hidden;
            txt_viewdeatils_malware.Visibility = System.Windows.Visibility.Hidden;
            txt_viewdeatils_cleansystem.Visibility = System.Windows.Visibility.Hidden;
            txt_viewdeatils_pcoptimizer.Visibility = System.Windows.Visibility.Hidden;
            txt_viewdeatils_privacycleaner.Visibility = System.Windows.Visibility.Hidden;
            txt_viewdeatils_Browser.Visibility = System.Windows.Visibility.Hidden;

            gif_scanning_reg.Visibility = System.Windows.Visibility.Visible;
            gif_scanning_mal.Visibility = System.Windows.Visibility.Visible;
            gif_scanning_Browser.Visibility = System.Windows.Visibility.Visible;
            gif_scanning_cleansystem.Visibility = System.Windows.Visibility.Visible;
            gif_scanning_pcoptimizer.Visibility = System.Windows.Visibility.Visible;
            gif_scanning_privacycleaner.Visibility = System.Windows.Visibility.Visible;
            txt_scanning_Browser.Visibility = System.Windows.Visibility.Visible;
            txt_scanning_cleansystem.Visibility = System.Windows.Visibility.Visible;
            txt_scanning_mal.Visibility = System.Windows.Visibility.Visible;
            txt_scanning_pcoptimizer.Visibility = System.Windows.Visibility.Visible;
            txt_scanning_privacycleaner.Visibility = System.Windows.Visibility.Visible;
            txt_scanning_reg.Visibility = System.Windows.Visibility.Visible;

            gif_scanning_reg.StartAnimate();
            gif_scanning_mal.StartAnimate();
            gif_scanning_Browser.StartAnimate();
            gif_scanning_cleansystem.StartAnimate();
            gif_scanning_pcoptimizer.StartAnimate();
            gif_scanning_privacycleaner.StartAnimate();

        }
        /// <summary>
        /// Shows the at-risk label and image on all six rows at once. scanstatus instead sets them
        /// row by row.
        /// </summary>
        public void comp_on_risk_visible()
        {
            txt_comp_on_risk_Browser.Visibility = System.Windows.Visibility.Visible;
            txt_comp_on_risk_cleansystem.Visibility = System.Windows.Visibility.Visible;
            txt_comp_on_risk_mal.Visibility = System.Windows.Visibility.Visible;
            txt_comp_on_risk_pcoptimizer.Visibility = System.Windows.Visibility.Visible;
            txt_comp_on_risk_privacycleaner.Visibility = System.Windows.Visibility.Visible;
            txt_comp_on_risk_reg.Visibility = System.Windows.Visibility.Visible;
            img_comp_on_risk_reg.Visibility = System.Windows.Visibility.Visible;
            img_comp_on_risk_Browser.Visibility = System.Windows.Visibility.Visible;
            img_comp_on_risk_cleansystem.Visibility = System.Windows.Visibility.Visible;
            img_comp_on_risk_mal.Visibility = System.Windows.Visibility.Visible;
            img_comp_on_risk_pcoptimizer.Visibility = System.Windows.Visibility.Visible;
            img_comp_on_risk_privacycleaner.Visibility = System.Windows.Visibility.Visible;

        }
        /// <summary>
        /// Hides all six at-risk markers. scanstart calls it so no marker from a previous scan
        /// stays visible.
        /// </summary>
        public void comp_on_risk_hidden()
        {
            txt_comp_on_risk_Browser.Visibility = System.Windows.Visibility.Hidden;
            txt_comp_on_risk_cleansystem.Visibility = System.Windows.Visibility.Hidden;
            txt_comp_on_risk_mal.Visibility = System.Windows.Visibility.Hidden;
            txt_comp_on_risk_pcoptimizer.Visibility = System.Windows.Visibility.Hidden;
            txt_comp_on_risk_privacycleaner.Visibility = System.Windows.Visibility.Hidden;
            txt_comp_on_risk_reg.Visibility = System.Windows.Visibility.Hidden;
            img_comp_on_risk_reg.Visibility = System.Windows.Visibility.Hidden;
            img_comp_on_risk_Browser.Visibility = System.Windows.Visibility.Hidden;
            img_comp_on_risk_cleansystem.Visibility = System.Windows.Visibility.Hidden;
            img_comp_on_risk_mal.Visibility = System.Windows.Visibility.Hidden;
            img_comp_on_risk_pcoptimizer.Visibility = System.Windows.Visibility.Hidden;
            img_comp_on_risk_privacycleaner.Visibility = System.Windows.Visibility.Hidden;
        }
        /// <summary>
        /// Hides all six safe markers at the start of a scan, for the same reason as
        /// comp_on_risk_hidden.
        /// </summary>
        public void safe_hidden()
        {
            txt_safe_Browser.Visibility = System.Windows.Visibility.Hidden;
            txt_safe_cleansystem.Visibility = System.Windows.Visibility.Hidden;
            txt_safe_mal.Visibility = System.Windows.Visibility.Hidden;
            txt_safe_pcoptimizer.Visibility = System.Windows.Visibility.Hidden;
            txt_safe_privacycleaner.Visibility = System.Windows.Visibility.Hidden;
            txt_safe_reg.Visibility = System.Windows.Visibility.Hidden;
            img_safe_Browser.Visibility = System.Windows.Visibility.Hidden;
            img_safe_cleansystem.Visibility = System.Windows.Visibility.Hidden;
            img_safe_mal.Visibility = System.Windows.Visibility.Hidden;
            img_safe_pcoptimizer.Visibility = System.Windows.Visibility.Hidden;
            img_safe_privacycleaner.Visibility = System.Windows.Visibility.Hidden;
            img_safe_reg.Visibility = System.Windows.Visibility.Hidden;
        }
        /// <summary>
        /// Shows the safe label and image on all six rows at once.
        /// </summary>
        public void safe_visible()
        {
            txt_safe_Browser.Visibility = System.Windows.Visibility.Visible;
            txt_safe_cleansystem.Visibility = System.Windows.Visibility.Visible;
            txt_safe_mal.Visibility = System.Windows.Visibility.Visible;
            txt_safe_pcoptimizer.Visibility = System.Windows.Visibility.Visible;
            txt_safe_privacycleaner.Visibility = System.Windows.Visibility.Visible;
            txt_safe_reg.Visibility = System.Windows.Visibility.Visible;
            img_safe_Browser.Visibility = System.Windows.Visibility.Visible;
            img_safe_cleansystem.Visibility = System.Windows.Visibility.Visible;
            img_safe_mal.Visibility = System.Windows.Visibility.Visible;
            img_safe_pcoptimizer.Visibility = System.Windows.Visibility.Visible;
            img_safe_privacycleaner.Visibility = System.Windows.Visibility.Visible;
            img_safe_reg.Visibility = System.Windows.Visibility.Visible;
        }
        /// <summary>
        /// Refreshes each row whose status is Completed: a count above 0 shows the at-risk marker
        /// and view-details link, and 0 shows the safe marker with a green count. Rows still
        /// running are left untouched. It runs every tick, so finished rows are set again each
        /// time.
        /// </summary>
        public void scanstatus()
        {
            this.Dispatcher.Invoke(() =>
            {
                if (Scan.reg_process == "Completed")
                {
                    // Parses the row's count. For example, "4" shows at-risk with a details link
                    // and "0" shows safe. Text that is not a number throws out of the invoke.
                    if (Convert.ToInt32(txt_issues_reg.Text) > 0)
                    {
                        txt_comp_on_risk_reg.Visibility = System.Windows.Visibility.Visible;
                        img_comp_on_risk_reg.Visibility = System.Windows.Visibility.Visible;
                        gif_scanning_reg.Visibility = System.Windows.Visibility.Hidden;
                        txt_scanning_reg.Visibility = System.Windows.Visibility.Hidden;
                        txt_viewdeatils_reg.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        txt_safe_reg.Visibility = System.Windows.Visibility.Visible;
                        img_safe_reg.Visibility = System.Windows.Visibility.Visible;
                        txt_issues_reg.Foreground = Brushes.Green;
                        gif_scanning_reg.Visibility = System.Windows.Visibility.Hidden;
                        txt_scanning_reg.Visibility = System.Windows.Visibility.Hidden;
                        txt_viewdeatils_reg.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
                if (Scan.cleansystem_process == "Completed")
                {
                    if (Convert.ToInt32(txt_issues_cleansystem.Text) > 0)
                    {
                        txt_comp_on_risk_cleansystem.Visibility = System.Windows.Visibility.Visible;
                        img_comp_on_risk_cleansystem.Visibility = System.Windows.Visibility.Visible;
                        gif_scanning_cleansystem.Visibility = System.Windows.Visibility.Hidden;
                        txt_scanning_cleansystem.Visibility = System.Windows.Visibility.Hidden;
                        txt_viewdeatils_cleansystem.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        txt_safe_cleansystem.Visibility = System.Windows.Visibility.Visible;
                        img_safe_cleansystem.Visibility = System.Windows.Visibility.Visible;
                        txt_issues_cleansystem.Foreground = Brushes.Green;
                        gif_scanning_cleansystem.Visibility = System.Windows.Visibility.Hidden;
                        txt_scanning_cleansystem.Visibility = System.Windows.Visibility.Hidden;
                        txt_viewdeatils_cleansystem.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
                // The malware row is decided only by its own worker or by a forced completion,
                // because the paid-version rule in loopingprogress does not mark it.
                if (Scan.mal_process == "Completed")
                {
                    if (Convert.ToInt32(txt_issues_malware.Text) > 0)
                    {
                        txt_comp_on_risk_mal.Visibility = System.Windows.Visibility.Visible;
                        img_comp_on_risk_mal.Visibility = System.Windows.Visibility.Visible;
                        gif_scanning_mal.Visibility = System.Windows.Visibility.Hidden;
                        txt_scanning_mal.Visibility = System.Windows.Visibility.Hidden;
                        txt_viewdeatils_malware.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        txt_safe_mal.Visibility = System.Windows.Visibility.Visible;
                        img_safe_mal.Visibility = System.Windows.Visibility.Visible;
                        gif_scanning_mal.Visibility = System.Windows.Visibility.Hidden;
                        txt_scanning_mal.Visibility = System.Windows.Visibility.Hidden;
                        txt_issues_malware.Foreground = Brushes.Green;
                        txt_viewdeatils_malware.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
                if (Scan.pcoptimizer_process == "Completed")
                {

                    if (Convert.ToInt32(txt_issues_pcoptimizer.Text) > 0)
                    {
                        txt_comp_on_risk_pcoptimizer.Visibility = System.Windows.Visibility.Visible;
                        img_comp_on_risk_pcoptimizer.Visibility = System.Windows.Visibility.Visible;
                        gif_scanning_pcoptimizer.Visibility = System.Windows.Visibility.Hidden;
                        txt_scanning_pcoptimizer.Visibility = System.Windows.Visibility.Hidden;
                        txt_viewdeatils_pcoptimizer.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        txt_safe_pcoptimizer.Visibility = System.Windows.Visibility.Visible;
                        img_safe_pcoptimizer.Visibility = System.Windows.Visibility.Visible;
                        gif_scanning_pcoptimizer.Visibility = System.Windows.Visibility.Hidden;
                        txt_scanning_pcoptimizer.Visibility = System.Windows.Visibility.Hidden;
                        txt_issues_pcoptimizer.Foreground = Brushes.Green;
                        txt_viewdeatils_pcoptimizer.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
                if (Scan.privacycleaner_process == "Completed")
                {
                    if (Convert.ToInt32(txt_issues_privacycleaner.Text) > 0)
                    {
                        txt_comp_on_risk_privacycleaner.Visibility = System.Windows.Visibility.Visible;
                        img_comp_on_risk_privacycleaner.Visibility = System.Windows.Visibility.Visible;
                        gif_scanning_privacycleaner.Visibility = System.Windows.Visibility.Hidden;
                        txt_scanning_privacycleaner.Visibility = System.Windows.Visibility.Hidden;
                        txt_viewdeatils_privacycleaner.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        txt_safe_privacycleaner.Visibility = System.Windows.Visibility.Visible;
                        img_safe_privacycleaner.Visibility = System.Windows.Visibility.Visible;
                        gif_scanning_privacycleaner.Visibility = System.Windows.Visibility.Hidden;
                        txt_scanning_privacycleaner.Visibility = System.Windows.Visibility.Hidden;
                        txt_issues_privacycleaner.Foreground = Brushes.Green;
                        txt_viewdeatils_privacycleaner.Visibility = System.Windows.Visibility.Hidden;
                    }

                }
                if (Scan.browsersecurity_process == "Completed")
                {
                    if (Convert.ToInt32(txt_issues_Browser.Text) > 0)
                    {
                        txt_comp_on_risk_Browser.Visibility = System.Windows.Visibility.Visible;
                        img_comp_on_risk_Browser.Visibility = System.Windows.Visibility.Visible;
                        gif_scanning_Browser.Visibility = System.Windows.Visibility.Hidden;
                        txt_scanning_Browser.Visibility = System.Windows.Visibility.Hidden;
                        txt_viewdeatils_Browser.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        txt_safe_Browser.Visibility = System.Windows.Visibility.Visible;
                        img_safe_Browser.Visibility = System.Windows.Visibility.Visible;
                        gif_scanning_Browser.Visibility = System.Windows.Visibility.Hidden;
                        txt_scanning_Browser.Visibility = System.Windows.Visibility.Hidden;
                        txt_issues_Browser.Foreground = Brushes.Green;
                        txt_viewdeatils_Browser.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
            });
        }

        /// <summary>
        /// Opens the all-categories details dialog for a paid registration and the activation
        /// dialog for any other. The overlay is shown before either modal dialog opens.
        /// </summary>
        private void Grid_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
          if (Scan.registertype == "Paid Version")
            {
                try
                {
                    // Sets the shared Scan.delvalue flag to "ok" before viewdetails opens.
                    Scan.delvalue = "ok";
                    MainWindow parentWindow = Application.Current.MainWindow as MainWindow;
                    MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Visible;
                    new viewdetails("all") { Owner = parentWindow }.ShowDialog();
                }
                catch
                {
                }
                MemoryManagement.FlushMemory();
            }
            else
            {
                try
                {
                    MainWindow parentWindow = Application.Current.MainWindow as MainWindow;
                    MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Visible;
                    new Activation() { Owner = parentWindow }.ShowDialog();
                }
                catch
                {
                }
                MemoryManagement.FlushMemory();
            }
        }



        /// <summary>
        /// Pauses the scan and asks for confirmation. On confirmation, the statuses are set so
        /// loopingprogress ends. Otherwise the threads and animations resume.
        /// </summary>
        private void grid_stop_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                gif_scanning_reg.StopAnimate();
                gif_scanning_mal.StopAnimate();
                gif_scanning_Browser.StopAnimate();
                gif_scanning_cleansystem.StopAnimate();
                gif_scanning_pcoptimizer.StopAnimate();
                gif_scanning_privacycleaner.StopAnimate();
                // The worker threads are suspended before the question appears, so counts do not
                // change while the dialog is open. The clock and progress loop keep running.
                pausethreads();
            }
            catch
            {
            }
            MainWindow parentWindow = Application.Current.MainWindow as MainWindow;
            new popupmsg(pridelin.Properties.Resources.Alert, pridelin.Properties.Resources.Are_You_stop_scan, "", "", pridelin.Properties.Resources.Yes, pridelin.Properties.Resources.No) { Owner = parentWindow }.ShowDialog();
            // On confirmation, every check is marked Completed and the main status is set to
            // "stop". loopingprogress then ends on its next tick, logs a user stop and ends the
            // suspended worker threads.
            if (popupmsg.btnvalue == pridelin.Properties.Resources.ok)
            {
                MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Hidden;
                Scan.Scan_process = Scan.scan_running = string.Empty;
                Scan.mainScan_process = "stop";
                Scan.reg_process = "Completed";
                Scan.mal_process = "Completed";
                Scan.cleansystem_process = "Completed";
                Scan.privacycleaner_process = "Completed";
                Scan.pcoptimizer_process = "Completed";
                Scan.browsersecurity_process = "Completed";
                stopbyuserstats = "Yes";
            }
            else
            {
                // The user declined, so the overlay is hidden and the threads and scanning
                // animations resume. The statuses are left as they were.
                MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Hidden;
                resumethreads();
                gif_scanning_reg.StartAnimate();
                gif_scanning_mal.StartAnimate();
                gif_scanning_Browser.StartAnimate();
                gif_scanning_cleansystem.StartAnimate();
                gif_scanning_pcoptimizer.StartAnimate();
                gif_scanning_privacycleaner.StartAnimate();
            }
        }

        /// <summary>
        /// Fills the system info labels from stored settings and Environment. Any exception, such
        /// as a null setting, stops filling at that point and leaves the remaining labels
        /// unchanged.
        /// </summary>
        public void getsysteminfo()
        {
            try
            {
                // The operating system text gets a 64-bit or 32-bit suffix from the resources,
                // depending on the running OS.
                if (Environment.Is64BitOperatingSystem)
                {
                    txtoperating.Text = Settings.Default.sys_info.ToString() + "/" + pridelin.Properties.Resources.sixtyfourBit;
                }
                else
                {
                    txtoperating.Text = Settings.Default.sys_info.ToString() + "/" + pridelin.Properties.Resources.thirtytwoBit;
                }
                txtcomputer.Text = Environment.MachineName;
                txtprocessor.Text = Settings.Default.cpu_info.ToString();
                // The model label joins the manufacturer and model settings with a hyphen.
                txtmodel.Text = Settings.Default.computer_manufacture + "-" + Settings.Default.computer_info.ToString();
                txtinsatll.Text = Settings.Default.installed_info.ToString();
            }
            catch
            {
            }
            MemoryManagement.FlushMemory();
        }

        /// <summary>
        /// Paid registration opens the details dialog for the registry category, and any other
        /// opens activation. Only the activation branch is wrapped in a try.
        /// </summary>
        private void txt_viewdeatils_reg_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            if (Scan.registertype == "Paid Version")
            {
                MainWindow parentWindow = Application.Current.MainWindow as MainWindow;
                MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Visible;
                new viewdetails("Registry Cleaner") { Owner = parentWindow }.ShowDialog();
            }
            else
            {
                try
                {
                    MainWindow parentWindow = Application.Current.MainWindow as MainWindow;
                    MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Visible;
                    new Activation() { Owner = parentWindow }.ShowDialog();
                }
                catch
                {
                }
                MemoryManagement.FlushMemory();
            }
        }

        /// <summary>
        /// Same gating as the registry handler, for the malware category.
        /// </summary>
        private void txt_viewdeatils_malware_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            if (Scan.registertype == "Paid Version")
            {
                MainWindow parentWindow = Application.Current.MainWindow as MainWindow;
                MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Visible;
                new viewdetails("Malware") { Owner = parentWindow }.ShowDialog();
            }
            else
            {
                try
                {
                    MainWindow parentWindow = Application.Current.MainWindow as MainWindow;
                    MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Visible;
                    new Activation() { Owner = parentWindow }.ShowDialog();
                }
                catch
                {
                }
                MemoryManagement.FlushMemory();
            }
        }

        /// <summary>
        /// Same gating as the registry handler, for the clean system category.
        /// </summary>
        private void txt_viewdeatils_cleansystem_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            if (Scan.registertype == "Paid Version")
            {
                MainWindow parentWindow = Application.Current.MainWindow as MainWindow;
                MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Visible;
                new viewdetails("Clean System Clutter") { Owner = parentWindow }.ShowDialog();
            }
            else
            {
                try
                {
                    MainWindow parentWindow = Application.Current.MainWindow as MainWindow;
                    MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Visible;
                    new Activation() { Owner = parentWindow }.ShowDialog();
                }
                catch
                {
                }
                MemoryManagement.FlushMemory();
            }
        }

        /// <summary>
        /// Same gating as the registry handler, for the privacy cleaner category.
        /// </summary>
        private void txt_viewdeatils_privacycleaner_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            if (Scan.registertype == "Paid Version")
            {
                MainWindow parentWindow = Application.Current.MainWindow as MainWindow;
                MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Visible;
                new viewdetails("Privacy Cleaner") { Owner = parentWindow }.ShowDialog();
            }
            else
            {
                try
                {
                    MainWindow parentWindow = Application.Current.MainWindow as MainWindow;
                    MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Visible;
                    new Activation() { Owner = parentWindow }.ShowDialog();
                }
                catch
                {
                }
                MemoryManagement.FlushMemory();
            }
        }

        /// <summary>
        /// Same gating as the registry handler, for the PC optimizer category.
        /// </summary>
        private void txt_viewdeatils_pcoptimizer_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            if (Scan.registertype == "Paid Version")
            {
                MainWindow parentWindow = Application.Current.MainWindow as MainWindow;
                MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Visible;
                new viewdetails("PC Optimizer") { Owner = parentWindow }.ShowDialog();
            }
            else
            {
                try
                {
                    MainWindow parentWindow = Application.Current.MainWindow as MainWindow;
                    MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Visible;
                    new Activation() { Owner = parentWindow }.ShowDialog();
                }
                catch
                {
                }
                MemoryManagement.FlushMemory();
            }
        }

        /// <summary>
        /// Same gating as the registry handler, for the browser security category.
        /// </summary>
        private void txt_viewdeatils_Browser_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            if (Scan.registertype == "Paid Version")
            {
                MainWindow parentWindow = Application.Current.MainWindow as MainWindow;
                MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Visible;
                new viewdetails("Browser Security") { Owner = parentWindow }.ShowDialog();
            }
            else
            {
                try
                {
                    MainWindow parentWindow = Application.Current.MainWindow as MainWindow;
                    MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Visible;
                    new Activation() { Owner = parentWindow }.ShowDialog();
                }
                catch
                {
                }
                MemoryManagement.FlushMemory();
            }
        }

        /// <summary>
        /// Restarts scanning by replacing this control with a new mainscan. The new instance's
        /// Loaded handler resets the counts and clock and starts a new scan.
        /// </summary>
        private void scanagain_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                MainWindow parentWindow = Application.Current.MainWindow as MainWindow;
                parentWindow.setmainmenu("scan");
                // The constructor of the new instance overwrites Nfmain, so shared code from then
                // on reaches the new screen rather than this one.
                mainscan rec = new mainscan();
                Othersettings.loadControl(rec);
            }
            catch
            {
            }
            MemoryManagement.FlushMemory();
        }

    }
}
