/*
 * Shows a small update window in the bottom-right corner of the screen and updates the application
 * executable when a newer one exists. On load it asks a web service for the latest version,
 * compares it with the version stored in the local SQLite software_settings table and, if the
 * remote one is higher, calls Exedownload and sets checkval to "1". Exedownload picks the target
 * path under Program Files and starts an asynchronous WebClient download. Its progress event
 * drives the bar, and its completion event checks the file's Authenticode signature, records the
 * new version in the database and starts the file. The completion handler ends the process with
 * Environment.Exit unless its failure branch closes the window first.
 */
using System;
using System.Net;
using System.Windows;
using System.Windows.Input;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using System.ComponentModel;
using System.IO;
using SQLiteHelper;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using pridelin.winForm;
using pridelin.Properties;

namespace pridelin.controls
{
    /// <summary>
    /// Interaction logic for Download.xaml
    /// </summary>
    public partial class Download : Window
    {
        DataTable dtt = null;
        BackgroundWorker backgroundWorker1 = null;
        SQLiteOperations SQL_opt = new SQLiteOperations();
        SQLiteDatabase SQL_data = new SQLiteDatabase();
        /// <summary>
        /// Two separate service proxies: Window_Loaded calls objval_ip first and falls back to
        /// objval only if that call throws.
        /// </summary>
        web_reference.WSPCsecurity.activate objval = new web_reference.WSPCsecurity.activate();
        web_reference.WSPCsecurity.activate objval_ip = new web_reference.WSPCsecurity.activate();
        /// <summary>
        /// Set to "1" only after Exedownload has been called; the completion handler makes all of
        /// its post-download work depend on this value.
        /// </summary>
        public string checkval = "";
        /// <summary>
        /// Default file name, replaced by the service's "filename" column when the version query
        /// returns a row.
        /// </summary>
        string filename = "pridelin.exe";
        string Exepath;
        /// <summary>
        /// Latest version as text; it is parsed as a float with the invariant culture, so "2.10"
        /// becomes 2.1 and compares below "2.9".
        /// </summary>
        string websvcexeversion = "";
        string App_soft_version = "";
        string soft_set_id = "";

        string xmlpath = AppDomain.CurrentDomain.BaseDirectory + "Sys_Trace.xml";
        WebClient webclient = new WebClient();
        string foldername = "PCSC";
        /// <summary>
        /// Full target path set by Exedownload and reused by the completion handler both for the
        /// signature check and for starting the file.
        /// </summary>
        string Downloadloc = "";

        public Download()
        {
            this.InitializeComponent();
            FillForm();
        }

        public void FillForm()
        {
            
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Deferred to ApplicationIdle so that ActualWidth and ActualHeight are already laid
            // out when the window is positioned.
            this.Dispatcher.BeginInvoke(
           System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(
               delegate()
               {
                   System.Drawing.Rectangle desktopWorkingArea = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;

                   // The working area is in device pixels; TransformFromDevice converts it to WPF
                   // units, so at 150% scaling a right edge of 1920 px becomes 1280.
                   System.Windows.Media.Matrix m = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice;
                   System.Windows.Point DPIIndependent_BtmRightCorner_Position = m.Transform(new System.Windows.Point(desktopWorkingArea.Right, desktopWorkingArea.Bottom));


                   // Subtracting the window's own size makes its bottom-right corner meet the
                   // corner of the working area, above the taskbar.
                   this.Left = DPIIndependent_BtmRightCorner_Position.X - this.ActualWidth;
                   this.Top = DPIIndependent_BtmRightCorner_Position.Y - this.ActualHeight;
               }));
            txtdate.Text = Properties.Resources.Date + ": " + DateTime.Now.ToString("dd MMMM yyyy hh:mm");
            try
            {
                string currversion = "";
                DataTable dt = new DataTable();

                DataSet dssoftversiondetails = new DataSet();

                // If both service calls throw, dssoftversiondetails stays an empty DataSet, and
                // Tables[0] then throws into the outer catch, so no download starts.
                try
                {
                    dssoftversiondetails = objval_ip.Eltavio_CheckVersion_RestExe(MainWindow.checkversiontype);

                }
                catch
                {
                    try
                    {
                        dssoftversiondetails = objval.Eltavio_CheckVersion_RestExe(MainWindow.checkversiontype);

                    }
                    catch
                    {

                    }

                }

                if (dssoftversiondetails.Tables[0].Rows.Count > 0)
                {


                    websvcexeversion = dssoftversiondetails.Tables[0].Rows[0]["latestversion"].ToString();

                    // Exepath is set only for "en" and "fr"; for any other language it stays null
                    // and the Uri built in Exedownload throws into that method's catch.
                    if (Implementation.Scan.defaultlanguge.ToString() == "en")
                    {
                        Exepath = dssoftversiondetails.Tables[0].Rows[0]["path"].ToString();

                    }
                    else if (Implementation.Scan.defaultlanguge.ToString() == "fr")
                    {
                        Exepath = dssoftversiondetails.Tables[0].Rows[0]["path_french"].ToString();

                    }

                    filename = dssoftversiondetails.Tables[0].Rows[0]["filename"].ToString();

                }

                // Only the first row is read. With no rows, currversion stays empty, float.Parse
                // throws and the outer catch skips the update.
                dt = SQL_data.GetDataTable("select * from software_settings");

                if (dt.Rows.Count > 0)
                {
                    currversion = dt.Rows[0]["soft_version"].ToString();
                    App_soft_version = dt.Rows[0]["soft_Version"].ToString();
                    soft_set_id = dt.Rows[0]["sign_web_id"].ToString();
                }

                // A strict greater-than, so equal versions do nothing. For example, a service
                // value of "3.5" against a local "3.4" gives 3.5 > 3.4 and starts the download.
                if (float.Parse(websvcexeversion.ToString(), CultureInfo.InvariantCulture) > float.Parse(currversion.ToString(), CultureInfo.InvariantCulture))
                {
                    Exedownload();
                    checkval = "1";
                }

            }
            catch
            {
            }
        }
       

        private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // The byte counts are converted to doubles so that the percentage below uses
            // floating-point division.
            double progresssize = double.Parse(e.BytesReceived.ToString());
            double downloadsize = double.Parse(e.TotalBytesToReceive.ToString());

            // With no content length the total is -1 or 0, so the percentage stays 0.
            double perprogress = downloadsize > 0 ? (progresssize / downloadsize) * 100 : 0;

            // Truncation keeps 99.9% at 99 until the last bytes arrive.
            progressBar.Value = int.Parse(Math.Truncate(perprogress).ToString());

            txtprog.Text = Properties.Resources.Progress + Math.Truncate(perprogress).ToString() + " %";

            // KB divides by 1000, while MB divides by a further 1024; 2,048,000 bytes therefore
            // shows as 2048 KB and 2 MB.
            txtprogresssizeinkb.Text = Convert.ToDouble(progresssize / 1000).ToString("0.##") + " KB";
            txtprogresssizeinmb.Text = Convert.ToDouble(progresssize / 1000 / 1024).ToString("0.##") + " MB";
            txttotalsize.Text = "Total Size: " + Convert.ToDouble(downloadsize / 1000 / 1024).ToString("0.##") + " MB";
        }

        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // A failed, cancelled or unsigned download raises no version and is not run, so the
            // update is offered again.
            if (checkval == "1" && (e.Error != null || e.Cancelled || !IsTrustedFile(Downloadloc)))
            {
                msgboxnotice.ShowBox(Properties.Resources.Error, Properties.Resources.SomeerroroccuredPleasetryagain);
                this.Close();
                return;
            }
            // Reached on a successful, signed download, or with checkval not "1", in which case it
            // falls straight through to the exit.
            if (checkval == "1")
            {
                try
                {
                    string sql = "";

                    // Single quotes in the version are doubled for the SQL literal. The statement
                    // has no WHERE clause, so every row of Software_Settings receives the new
                    // version and date.
                    sql = "update Software_Settings set Soft_Update_Date='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123',Soft_Version='" + websvcexeversion.Replace("'", "''") + "'";

                    int ret = SQL_data.ExecuteNonQuery(sql);

                }
                catch
                {
                }

               string result = msgboxnotice.ShowBox("", Properties.Resources.DownloadCompleted);
               
                try
                {

                    // Starts the downloaded file; a failure to launch is ignored and the process
                    // still exits below.
                    System.Diagnostics.Process.Start(Downloadloc);

                }
                catch
                {

                }

            }

            // Ends the whole process with exit code 1 rather than only closing this window.
            Environment.Exit(1);
        }

        public void Exedownload()
        {
            try
            {
                // Creates the folder when it is missing, and in both branches points Downloadloc
                // at filename inside that folder.
                if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\" + "PC Smart Cleanup" + @"\" + foldername))
                {
                    Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\" + "PC Smart Cleanup" + @"\" + foldername);
                    Downloadloc = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\" + "PC Smart Cleanup" + @"\" + foldername + @"\" + filename;

                }
                else if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\" + "PC Smart Cleanup" + @"\" + foldername))
                {
                    Downloadloc = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\" + "PC Smart Cleanup" + @"\" + foldername + @"\" + filename;

                }
                else if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\" + "PC Smart Cleanup" + @"\" + foldername))
                {
                    Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\" + "PC Smart Cleanup" + @"\" + foldername);
                    Downloadloc = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\" + "PC Smart Cleanup" + @"\" + foldername + @"\" + filename;
                }
                else if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\" + "PC Smart Cleanup" + @"\" + foldername))
                {
                    Downloadloc = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\" + "PC Smart Cleanup" + @"\" + foldername + @"\" + filename;
                }

                WebClient client = new WebClient();
                client.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);
                client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
                // Returns immediately, and progress and completion arrive on the handlers above. A
                // null or malformed Exepath throws here and ends in the catch.
                client.DownloadFileAsync(new Uri(Exepath ?? ""), Downloadloc);
            }
            catch
            {
                msgboxnotice.ShowBox(Properties.Resources.Error, Properties.Resources.SomeerroroccuredPleasetryagain);
                this.Close();
            }
        }

        // Windows' Authenticode check (WinVerifyTrust): true only for a file whose signature is
        // intact and chains to a trusted root.
        private static bool IsTrustedFile(string path)
        {
            // cbStruct must hold the marshalled size of each structure for WinVerifyTrust to
            // accept it.
            WinTrustFileInfo file = new WinTrustFileInfo { cbStruct = Marshal.SizeOf(typeof(WinTrustFileInfo)), pcwszFilePath = path };
            // WinTrustData refers to the file information only by pointer, so the information is
            // copied into an unmanaged buffer that lives until the finally block.
            IntPtr pFile = Marshal.AllocHGlobal(file.cbStruct);
            try
            {
                // The last argument is false because the newly allocated buffer holds no earlier
                // structure to free.
                Marshal.StructureToPtr(file, pFile, false);
                // WTD_UI_NONE, WTD_REVOKE_NONE, WTD_CHOICE_FILE
                WinTrustData data = new WinTrustData { cbStruct = Marshal.SizeOf(typeof(WinTrustData)), dwUIChoice = 2, fdwRevocationChecks = 0, dwUnionChoice = 1, pFile = pFile };
                // A return value of zero means the signature verified. Any nonzero status, such as
                // one for an unsigned file, yields false.
                return WinVerifyTrust(IntPtr.Zero, new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE"), ref data) == 0;
            }
            catch
            {
                // Marshalling or interop failures count as not verified, so the completion handler
                // treats the file as failed.
                return false;
            }
            finally
            {
                // DestroyStructure frees the native copy of the pcwszFilePath string before the
                // buffer itself is released.
                Marshal.DestroyStructure(pFile, typeof(WinTrustFileInfo));
                Marshal.FreeHGlobal(pFile);
            }
        }

        /// <summary>
        /// Unicode marshalling matches the wide-character path string in WinTrustFileInfo.
        /// </summary>
        [DllImport("wintrust.dll", CharSet = CharSet.Unicode)]
        private static extern int WinVerifyTrust(IntPtr hwnd, [MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID, ref WinTrustData pWVTData);

        /// <summary>
        /// Sequential layout mirrors the native structure field for field, so the field order and
        /// types must stay as they are.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WinTrustFileInfo
        {
            public int cbStruct;
            public string pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        }

        /// <summary>
        /// The fields must keep this order and these sizes, because the native API reads them by
        /// offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct WinTrustData
        {
            public int cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPClientData;
            public int dwUIChoice;
            public int fdwRevocationChecks;
            public int dwUnionChoice;
            public IntPtr pFile;
            public int dwStateAction;
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public int dwProvFlags;
            public int dwUIContext;
        }

        /// <summary>
        /// Closes the window and loads a new home control. FlushMemory runs even when loading the
        /// control throws.
        /// </summary>
        private void close_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
                home h = new home();
                Implementation.Othersettings.loadControl(h);
            }
            catch
            {

            }
            Implementation.MemoryManagement.FlushMemory();
        }

        /// <summary>
        /// Only closes the window, without loading the home control.
        /// </summary>
        private void Image_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch
            {

            }
            Implementation.MemoryManagement.FlushMemory();

        }

        /// <summary>
        /// Same as close_Click, except that FlushMemory is not called afterwards.
        /// </summary>
        private void grid_cancel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.Close();
                home h = new home();
                Implementation.Othersettings.loadControl(h);
            }
            catch
            {

            }
        }

    }
}
