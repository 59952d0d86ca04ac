/*
 * Fetches new malware signature records from a web service in pages, stores each page in the local
 * SQLite database, and restarts the application when done. The constructor and Window_Loaded
 * branch on Othersettings.maxid. When it is "0" or empty, a looping bar cycles until
 * Othersettings.downloadcomplate_process becomes "ok". Otherwise FillForm starts a
 * BackgroundWorker that runs download_Newvirus, while the scanprogress thread copies the shared
 * progressz value onto the determinate bar. download_Newvirus aborts that thread when it finishes,
 * and the completion handler then closes the window and either reports failure or restarts.
 */
using System;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using pridelin.Implementation;
using System.Xml.Serialization;
using web_reference.WSPCsecurity;
using System.Data;
using System.ComponentModel;
using System.Threading;
using System.Windows.Threading;
using SQLiteHelper;

namespace pridelin.winForm
{
    /// <summary>
    /// Interaction logic for downloadpopup.xaml
    /// </summary>
    public partial class Downloadpopup : Window
    {
        WebClient webclient = new WebClient();
        SQLiteOperations SQL_opt = new SQLiteOperations();
        SQLiteDatabase SQL_data = new SQLiteDatabase();
        /// <summary>
        /// Two instances of the same service client: download_Newvirus calls objval_ip first and
        /// falls back to objval only when that call throws.
        /// </summary>
        activate objval = new activate();
        activate objval_ip = new activate();
        Othersettings othobj = new Othersettings();
        public string checkval = ""; string Exepath = "";
        DataTable dtt;
        /// <summary>
        /// Set to "fail" by download_Newvirus on any exception; backgroundWorker1_Completed reads
        /// it to choose between the error box and a restart.
        /// </summary>
        string st = "";
        Thread th_pross, th_pross_loop;
        /// <summary>
        /// LIdval and GIdval are the lower and upper signature IDs passed to malware_getSignature
        /// for the current page; each later page starts one past the previous upper ID.
        /// </summary>
        int LIdval = 0;
        int GIdval = 0;

        /// <summary>
        /// How far each page advances, chosen in download_Newvirus from the number of missing IDs.
        /// </summary>
        int RecordsPerPage = 0;

        public static int progtest = 0;

        /// <summary>
        /// Static flag set to "running" while a download loop is active, and reset to "" when the
        /// paged download ends or fails.
        /// </summary>
        public static string download_viruschk = "";

        BackgroundWorker backgroundWorker1;

        /// <summary>
        /// Percentage written by the worker thread after each stored page and read by scanprogress;
        /// on the last page it can exceed 100.
        /// </summary>
        int progressz;

        public Downloadpopup()
        {
            InitializeComponent();
            // A maxid of "0" or empty means no paged download is started, so only the
            // indeterminate looping bar is shown.
            if (Othersettings.maxid == "0" || Othersettings.maxid == string.Empty)
            {
                progressBar_loop.Visibility = System.Windows.Visibility.Visible;    
                progressBar.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                progressBar_loop.Visibility = System.Windows.Visibility.Hidden;    
                progressBar.Visibility = System.Windows.Visibility.Visible;
                FillForm();
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            txtdate.Text = pridelin.Properties.Resources.Date + ": "+DateTime.Now.ToString("dd MMMM yyyy hh:mm tt");
            if (Othersettings.maxid == "0" || Othersettings.maxid == string.Empty)
            {
                // In this branch Othersettings.sqlitesave is called after the bar thread starts;
                // the bar thread ends only once Othersettings.downloadcomplate_process becomes
                // "ok".
                th_pross_loop = new Thread(loopingprogress);
                th_pross_loop.Start();
                Othersettings.sqlitesave();
            }
            else
            {
                // scanprogress mirrors progressz onto the bar until download_Newvirus aborts
                // th_pross.
                th_pross = new Thread(scanprogress);
                th_pross.Start();
            }
        }

        public double progress_bar
        {
            get { return progressBar_loop.Value; }
            set
            {
                // Dispatcher.Invoke marshals the write to the UI thread, so the setter can be
                // called from a worker thread, and it blocks until the write is applied.
                this.Dispatcher.Invoke(new System.Action(() =>
                {
                       progressBar_loop.Value = value;
                      
                }));
            }
        }

        public void loopingprogress()
        {
            // The counter advances every 20 ms and wraps from 109 back to 0 while the flag is not
            // "ok", so the bar keeps cycling; setting i to 111 ends the loop.
            for (int i = 0; i < 110; )
            {
                download_viruschk = "running";
                Thread.Sleep(20);
                i++; this.Dispatcher.Invoke(new System.Action(() =>
                  {
                      progressBar_loop.Value = i;
                  }));          
                if (Othersettings.downloadcomplate_process != "ok")
                {
                    if (i == 109)
                    { i = 0; }
                }
                else
                {
                    i = 111;
                }
            }
                  // Closing, shutting down and restarting must run on the UI thread;
                  // Application.Restart launches a new instance of the application.
                  this.Dispatcher.Invoke(new System.Action(() =>
                  {
                      download_viruschk = "";
                      Close();
                      System.Windows.Application.Current.Shutdown();
                      System.Windows.Forms.Application.Restart();
                  }));
        
        
        }     


        // to fill the details form the webservice
        public void FillForm()
        {
            try
            {
                // The outer worker sleeps one second off the UI thread. It then creates and starts
                // backgroundWorker1 on the UI thread, so backgroundWorker1's RunWorkerCompleted
                // handler also runs there and may close the window.
                BackgroundWorker Bwloadrange = new BackgroundWorker(); 
                Bwloadrange.DoWork += delegate(object param0, DoWorkEventArgs param1)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(1));
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(() =>
                        {
                            backgroundWorker1 = new BackgroundWorker();

                            backgroundWorker1.WorkerReportsProgress = true;
                            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
                            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
                            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_Completed);
                            backgroundWorker1.RunWorkerAsync();
                        }));
                };
                Bwloadrange.RunWorkerAsync();
            }
            catch
            {
  
           }
            
        }

        void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            download_virus();
        }

        void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            txtval.Text = pridelin.Properties.Resources.PleaseWaitdownloadingisinprocess;
        }

        void backgroundWorker1_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            // download_virus swallows all exceptions; a failed page leaves st at "fail", and the
            // pages stored so far stay, so the next check resumes after them.
            Close();
            if (st == "fail")
            {
                msgboxnotice.ShowBox(pridelin.Properties.Resources.Error, pridelin.Properties.Resources.SomeerroroccuredPleasetryagain);
                return;
            }
            System.Windows.Application.Current.Shutdown();
            System.Windows.Forms.Application.Restart();
        }


        public void download_virus()
        {
            try
            {
                    download_Newvirus();
            }
            catch
            { }

            MemoryManagement.FlushMemory();
        }


        // To download the new signature update, if it fails then it tries the other service
        public void download_Newvirus()
        {
            try
            {
                string filecheck = "";
                DataSet dt_ws_config = new DataSet();
                // An empty maxid is normalised to "0" so that Convert.ToInt32 can parse it; a
                // non-numeric value throws and ends in the catch that sets st to "fail".
                if (Othersettings.maxid == string.Empty)
                {
                    Othersettings.maxid = "0";
                }

                int recnocnt = 0; int total_sqltable_cnt = 0;
                // Nothing is fetched unless Othersettings.getSignID exceeds maxid; the difference
                // is the number of missing IDs.
                if (Othersettings.getSignID > Convert.ToInt32(Othersettings.maxid))
                {
                    total_sqltable_cnt = Othersettings.getSignID - Convert.ToInt32(Othersettings.maxid);
                    if (total_sqltable_cnt > 0)
                    {

                        double dbtotalrecords = 0;
                        int totalpages = 0;

                        // Page size is 1000 above 1000 missing IDs, a hundredth of the count from
                        // 101 to 1000, and 1 otherwise. For 2500 missing IDs, 2500/1000 = 2.5
                        // truncates to 2 pages and is bumped to 3 below. For 550 the size is 5
                        // with 110 pages, and for 50 there are 50 one-ID pages.
                        if (total_sqltable_cnt > 1000)
                        {
                            RecordsPerPage = 1000;
                            dbtotalrecords = (float)total_sqltable_cnt / RecordsPerPage;
                            totalpages = total_sqltable_cnt / RecordsPerPage;
                        }
                        else
                        {
                            if (total_sqltable_cnt > 100)
                            {
                                RecordsPerPage = total_sqltable_cnt / 100;
                                dbtotalrecords = (float)total_sqltable_cnt / RecordsPerPage;
                                totalpages = total_sqltable_cnt / RecordsPerPage;
                            }
                            else
                            {
                                RecordsPerPage = 1;
                                dbtotalrecords = total_sqltable_cnt;
                                totalpages = total_sqltable_cnt;
                            }
                        }
                        // dbtotalrecords keeps the fractional page count, so any remainder adds
                        // one more page.
                        if (dbtotalrecords > totalpages)
                            totalpages++;
                        for (int intpagenumber = 0; intpagenumber < totalpages; intpagenumber++)
                        {
                            download_viruschk = "running";
                            if (intpagenumber == 0)
                            {
                                // The first page starts one past maxid, and LIdval +
                                // RecordsPerPage + 1 equals the previous GIdval + 1. With maxid
                                // 100 and size 1000, the ranges are 101–1101, then 1102–2102, and
                                // so on.
                                LIdval = Convert.ToInt32(Othersettings.maxid) + 1;
                            }
                            else
                            {
                                LIdval = LIdval + RecordsPerPage + 1;
                            }
                            GIdval = LIdval + RecordsPerPage;
                            DataTable dt = new DataTable();
                            DataSet ds = new DataSet();

                            // If the objval fallback also throws, the exception leaves the loop
                            // and the remaining pages are skipped.
                            try
                            {
                                dt = Othersettings.DerializeDataTable(objval_ip.malware_getSignature(LIdval, GIdval));
                            }
                            catch
                            {
                                dt = Othersettings.DerializeDataTable(objval.malware_getSignature(LIdval, GIdval));
                            }

                            // The page goes to SQLite before the next one is requested; updateDb
                            // receives it wrapped in a fresh DataSet.
                            ds.Tables.Add(dt);
                            SQL_data.updateDb(ds);
                            recnocnt++;
                            // Progress is pages done times page size, divided by the missing
                            // count. With 2500 missing and size 1000 it reads 40, then 80, then
                            // 120.
                            decimal progressbarcnt = (Convert.ToDecimal((RecordsPerPage) * recnocnt) / total_sqltable_cnt);
                            progressz = Convert.ToInt32(progressbarcnt * 100);

                        }

                    }
                }
                download_viruschk = "";
            }

            catch
            {
                download_viruschk = "";
                st = "fail";
            }
            MemoryManagement.FlushMemory();
            // Aborting th_pross stops the scanprogress loop, which otherwise keeps cycling;
            // th_pross is null when the looping branch ran instead.
            if (th_pross != null)
            {
                th_pross.Abort();
            }
        }


        // New update for Scan
        public void scanprogress()
        {

            // Every 20 ms the bar and its text are refreshed from progressz; the counter wraps at
            // 109, so the loop runs until the thread is aborted.
            for (int i = 0; i < 110; )
            {
                pridelin.Implementation.Scan.virussignature_running = "running";

                Thread.Sleep(20);
                
                i++;
                this.Dispatcher.Invoke(new System.Action(() => 
                {
                    progressBar.Value = progressz;
                    txtprog.Text = pridelin.Properties.Resources.Progress + progressz.ToString() + " %";

                    // A value of 99 or anything above 100 is shown as 100 % after a 100 ms pause
                    // on the UI thread, which covers the 120 % overshoot of a final partial page.
                    if (progressz == 99 || progressz > 100)
                    {
                        Thread.Sleep(100);
                        progressBar.Value = 100;
                        txtprog.Text = pridelin.Properties.Resources.Progress + "100 %";

                    }
                }));
                if (i == 109)
                {
                    i = 0;
                }

            }
            pridelin.Implementation.Scan.virussignature_running = "";
        }

        private void close_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // The close button also stops the progress thread; the download worker itself is
                // not cancelled here.
                if (th_pross != null)
                {
                    th_pross.Abort();
                }
                this.Close();
             
            }
            catch { }
        }
    }
}
