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
        web_reference.WSPCsecurity.activate objval = new web_reference.WSPCsecurity.activate();
        web_reference.WSPCsecurity.activate objval_ip = new web_reference.WSPCsecurity.activate();
        public string checkval = "";
        string filename = "pridelin.exe";
        string Exepath;
        string websvcexeversion = "";
        string App_soft_version = "";
        string soft_set_id = "";

        string xmlpath = AppDomain.CurrentDomain.BaseDirectory + "Sys_Trace.xml";
        WebClient webclient = new WebClient();
        string foldername = "PCSC";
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
            this.Dispatcher.BeginInvoke(
           System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(
               delegate()
               {
                   System.Drawing.Rectangle desktopWorkingArea = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;

                   System.Windows.Media.Matrix m = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice;
                   System.Windows.Point DPIIndependent_BtmRightCorner_Position = m.Transform(new System.Windows.Point(desktopWorkingArea.Right, desktopWorkingArea.Bottom));


                   this.Left = DPIIndependent_BtmRightCorner_Position.X - this.ActualWidth;
                   this.Top = DPIIndependent_BtmRightCorner_Position.Y - this.ActualHeight;
               }));
            txtdate.Text = Properties.Resources.Date + ": " + DateTime.Now.ToString("dd MMMM yyyy hh:mm");
            try
            {
                string currversion = "";
                DataTable dt = new DataTable();

                DataSet dssoftversiondetails = new DataSet();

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

                dt = SQL_data.GetDataTable("select * from software_settings");

                if (dt.Rows.Count > 0)
                {
                    currversion = dt.Rows[0]["soft_version"].ToString();
                    App_soft_version = dt.Rows[0]["soft_Version"].ToString();
                    soft_set_id = dt.Rows[0]["sign_web_id"].ToString();
                }

                if (float.Parse(websvcexeversion.ToString()) > float.Parse(currversion.ToString()))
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
            double progresssize = double.Parse(e.BytesReceived.ToString());
            double downloadsize = double.Parse(e.TotalBytesToReceive.ToString());

            double perprogress = (progresssize / downloadsize) * 100;

            progressBar.Value = int.Parse(Math.Truncate(perprogress).ToString());

            txtprog.Text = Properties.Resources.Progress + Math.Truncate(perprogress).ToString() + " %";

            txtprogresssizeinkb.Text = Convert.ToDouble(progresssize / 1000).ToString("0.##") + " KB";
            txtprogresssizeinmb.Text = Convert.ToDouble(progresssize / 1000 / 1024).ToString("0.##") + " MB";
            txttotalsize.Text = "Total Size: " + Convert.ToDouble(downloadsize / 1000 / 1024).ToString("0.##") + " MB";
        }

        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (checkval == "1")
            {
                try
                {
                    string sql = "";

                    sql = "update Software_Settings set Soft_Update_Date='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123',Soft_Version='" + websvcexeversion.Replace("'", "''") + "'";

                    int ret = SQL_data.ExecuteNonQuery(sql);

                }
                catch
                {
                }

               string result = msgboxnotice.ShowBox("", Properties.Resources.DownloadCompleted);
               
                try
                {

                    System.Diagnostics.Process.Start(Downloadloc);

                }
                catch
                {

                }

            }

            Environment.Exit(1);
        }

        public void Exedownload()
        {
            try
            {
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
                client.DownloadFileAsync(new Uri(Exepath ?? ""), Downloadloc);
            }
            catch
            {
            }
        }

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
