/*
 * Shows a splash window that, once loaded, starts background threads for database loading, virus
 * data and an update check, while a progress loop fills the bar for about 8.5 seconds and then
 * closes the window. Settings rows from the shared Scan tables are copied into static fields of
 * Othersettings and Scan, free space on drive C is checked, and scan-timing values are written to
 * the registry. Work that touches the window, dialogs or registry runs on the UI thread through
 * the Dispatcher, and the settings and registry steps swallow any exception.
 */
namespace pridelin
{
    using System;
    using System.Data;
    using System.IO;
    using System.Threading;
    using System.Windows;
    using pridelin.Implementation;
    using pridelin.winForm;
    using Microsoft.Win32;
    using SQLiteHelper;
	using pridelin.classes;

    /// <summary>
    /// Interaction logic for SplashWindow.xaml
    /// </summary>
    public partial class SplashWindow : Window
    {
        Thread loadingThread;
        Thread th_new;
        Othersettings objset = new Othersettings();
        SQLiteOperations SQL_opt = new SQLiteOperations();
        SQLiteDatabase SQL_data = new SQLiteDatabase();
        
		public SplashWindow()
        {
            InitializeComponent();
        }
        
		public void Check_Space()
		{
	        // Free space is truncated to whole megabytes, e.g. 104,857,599 bytes becomes 102,399
	        // KB, then 104,856,576 bytes, then 99 MB, which is below 100 and ends the process.
	        DriveInfo di = new DriveInfo("c");
	        long freespace = (di.AvailableFreeSpace / 1024) * 1024;
	        freespace = freespace / (1024 * 1024);
	        if (freespace < 100)
	        {
	            MessageBox.Show("Minimum 100 MB space is required to complete installation.");
	            System.Environment.Exit(0);
	        }
		}
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
			// This table load runs synchronously before any thread starts; the other loaders run
			// concurrently and in no fixed order.
			scanning.loadtemptable();
            loadingThread = new System.Threading.Thread(loopingprogress);
            loadingThread.Start();
            Thread thsett = new Thread(getsysteminfo);
            thsett.Start();
            Thread th_alldata = new Thread(scanning.LoadDataBase);
            th_alldata.Start();
            th_new = new Thread(Scan.getallvirus);
			th_new.Start();
            // The popup opens only when the update check returns true; the check itself runs off
            // the UI thread.
            new Thread(() => { if (Scan.adw_signatureupdates_newupdates()) opendownloadpopup(); }).Start();
        }
        public void getsysteminfo()
        {
            // The whole body is marshalled back to the UI thread, so the worker thread only waits
            // for the Dispatcher to finish it.
            this.Dispatcher.Invoke(new Action(() =>
            {
				Check_Space();
                try
                {
                    // Only the first row is read; with an empty table the static version fields
                    // keep their earlier values.
                    if (Scan.tbl_software_settings.Rows.Count > 0)
                    {
                        Othersettings.App_Sign_version = Scan.tbl_software_settings.Rows[0]["Signature_version"].ToString();
                        Othersettings.App_Soft_version = Scan.tbl_software_settings.Rows[0]["Soft_Version"].ToString();
                        Othersettings.tollfreno = Scan.tbl_software_settings.Rows[0]["Toolfreeno"].ToString();
                        Othersettings.versions = "Version " + Othersettings.App_Soft_version.ToString();
                        Othersettings.soft_set_id = Scan.tbl_software_settings.Rows[0]["sign_web_id"].ToString();
                        Scan.Soft_Version = Scan.tbl_software_settings.Rows[0]["Soft_Version"].ToString();
                    }
                }
                catch { }
                try
                {
                    if (Scan.tbl_settings.Rows.Count > 0)
                    {
                        // Rows are matched by key, and a repeated key simply overwrites the
                        // earlier value.
                        foreach (DataRow row in Scan.tbl_settings.Rows)
                        {
                            string setting_key = row["setting_key"].ToString();
                            string setting_value = row["setting_value"].ToString();
                            if (setting_key == "System_Startup")
                            {
                                // The value must equal the exact string "True"; any other text
                                // leaves the startup setting untouched.
                                if (setting_value == "True")
                                {
                                    objset.WindowsStartup();
                                }
                            }
                            if (setting_key == "Compress_Scan")
                            {
                                Scan.IsCompress = row["Setting_value"].ToString();
                            }
                            if (setting_key == "Removal_Drive_Scan")
                            {
                                Scan.Isremovabledrivescan = row["Setting_value"].ToString();
                            }
                        }
                    }
                }
                catch { }
                    
                // Runs after both settings blocks, even if either one threw.
                reg_shellkey();
            }));
        }
        public void opendownloadpopup()
        {
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    Downloadpopup dw = new Downloadpopup();
                    dw.Show();
                }));
            }
            catch
            {

            }
        }
        public void reg_shellkey()
        {
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    // The key is opened writable, and nothing is written if it does not already
                    // exist.
                    RegistryKey rkregistry2 = Registry.LocalMachine.OpenSubKey(@"Software\PC Smart Cleanup", true);
                    if (rkregistry2 != null)
                    {
                        object getcurrentStartscantime = rkregistry2.GetValue("startscan");
                        object getdemovalue = rkregistry2.GetValue("demoscan");
                        // A missing or empty start time marks a first launch and stores
                        // yesterday's time; any later launch overwrites it with the current time.
                        if (getcurrentStartscantime == null || (getcurrentStartscantime as string) == string.Empty)
                        {
                            //very first launch
                            Othersettings.firstscanstatus = "OK";
                            rkregistry2.SetValue("startscan", DateTime.Now.AddDays(-1).ToString());
                        }
                        else
                        {                            
                            rkregistry2.SetValue("startscan", DateTime.Now.ToString());
                        }
                        // The demo counter is written only when absent, so an existing value
                        // survives later launches.
                        if (getdemovalue == null)
                        {
                            rkregistry2.SetValue("demoscan", "0");
                        }
                        rkregistry2.Close();
                    }
                }));
            }
            catch
            {

            }
        }
        public void loopingprogress()
        {
            // There are 85 steps of 100 ms each, about 8.5 seconds, after which the window closes
            // whatever the loader threads are still doing.
            for (int i = 1; i <= 85; i++)
            {
                Thread.Sleep(100);
                // Invoke is synchronous, so the captured loop variable i still holds this step's
                // value when the lambda runs.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    ProgressBar1.Value = i;
                    // The scale factor 1.19 stretches the 85 steps to a percentage, e.g. i = 85
                    // gives 101.15, which is capped to 100.
                    txtprogress.Text = (Math.Min(i * 1.19, 100).ToString("##") + "%");
                }));
            }
            this.Dispatcher.Invoke(new Action(() =>
            {
                AnimatedGIFControl.bitmapstatus = "";
                this.Close();
            }));
        }
        private void Button_Loaded_1(object sender, RoutedEventArgs e)
        {

        }
    }
}
