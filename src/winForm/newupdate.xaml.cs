/*
 * Shows the installed product version and the signature update mode, and checks a web service for
 * a newer product version. On load, Getdetails reads the first row of Scan.tbl_software_settings
 * on the UI thread. When the Autoupdate_Signature setting is not "Is_Mannualset", it runs the
 * check straight away through runsiletnexe. The check tries two service clients in turn, picks the
 * download path by Scan.defaultlanguge, and opens the Download window only when the service
 * reports a higher version than soft_Version; every other outcome shows a message.
 * MainWindow.mfobj.grdopa is made visible after each message, and close_Click hides the main
 * window's grdopa.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using web_reference.WSPCsecurity;
using Microsoft.Win32;
using pridelin.Implementation;
using System.Data;
using pridelin.controls;
using SQLiteHelper;

namespace pridelin.winForm
{
    /// <summary>
    /// Interaction logic for newupdate.xaml
    /// </summary>
    public partial class Newupdate : Window
    {
        // Getting Details From Webservice
        activate objval = new activate();
        /// <summary>
        /// Second client of the same service type; the version check tries it before objval.
        /// </summary>
        activate objval_ip = new activate();
        SQLiteOperations SQL_opt = new SQLiteOperations();
        SQLiteDatabase SQL_data = new SQLiteDatabase();

        DataSet dt = new DataSet();
        string checkwebservice = "";

        string soft_Update_Date = "";
        string App_Sign_version = "";

        string flag = "";
        public static string filefindval = "";

        /// <summary>
        /// Versions reported by the service and parsed in Border_MouseLeftButtonDown_1; they keep
        /// their default of 0 when the service returns no rows.
        /// </summary>
        float Ws_Sign_version;
        float Ws_soft_version; 

        /// <summary>
        /// Installed version read from Scan.tbl_software_settings and compared against
        /// Ws_soft_version.
        /// </summary>
        float soft_Version;
        string sign_update_date;

        string file = null;
        string status = "";
        /// <summary>
        /// Download path for the current language. It stays null unless the service returns a row
        /// and the language is "en" or "fr", and a null path leads to the no-update message.
        /// </summary>
        string Exepath = null;

        BitmapImage srcoff = new BitmapImage();

        public Newupdate()
        {
            InitializeComponent();
        }

        //To get the product details from the software settings tables
        public void Getdetails()
        {
            // The whole read runs through Dispatcher.Invoke, so controls can be set even when
            // Getdetails is called from another thread.
            this.Dispatcher.Invoke(new System.Action(() =>
            {
                try
                {
                    // Only the first settings row is used. An empty table leaves the labels
                    // unchanged, and a parse failure lands in the empty catch.
                    if (Scan.tbl_software_settings.Rows.Count > 0)
                    {

                        //Setting the product version and signature version
                        soft_Version = float.Parse(Scan.tbl_software_settings.Rows[0]["Soft_Version"].ToString(), CultureInfo.InvariantCulture);
                        soft_Update_Date = Scan.tbl_software_settings.Rows[0]["Soft_Update_Date"].ToString();
                        App_Sign_version = Scan.tbl_software_settings.Rows[0]["Signature_version"].ToString();
                        sign_update_date = Scan.tbl_software_settings.Rows[0]["Signature_update_Date"].ToString();

                        txtsoftdate.Text = soft_Update_Date;
                        txtsoftversion.Text = Convert.ToString(soft_Version);
                        DateTime now = DateTime.Now;
                        // DateTime.Parse uses the current culture, so a stored date in another
                        // format throws and skips the rest of this block, including the
                        // update-mode check.
                        DateTime dtsignupdate = DateTime.Parse(sign_update_date.ToString());
                        string dateDiff = now.Date.Subtract(dtsignupdate.Date).Days.ToString();

                        if (Scan.tbl_settings.Rows.Count > 0)
                        {

                            //Checking the signature version update through manual or automatic
                            DataRow[] dr = Scan.tbl_settings.Select("setting_key='Autoupdate_Signature'");
                            // Each matching row is checked, and any value other than
                            // "Is_Mannualset" counts as automatic. That case hides brdsetting and
                            // starts the version check at once, from inside this Invoke call.
                            for (int i = 0; i < dr.Length; i++)
                            {
                                DataRow row = dr[i];
                                if (row["Setting_value"].ToString() == "Is_Mannualset")
                                {
                                    txtrunmode.Text = pridelin.Properties.Resources.Manual;

                                }
                                else
                                {
                                    txtrunmode.Text = pridelin.Properties.Resources.Automatic;
                                    brdsetting.Visibility = System.Windows.Visibility.Hidden;
                                    runsiletnexe();

                                }
                            }
                        }

                    }
                }
                catch
                {

                }

                MemoryManagement.FlushMemory();
            }));
        }
        private void runsiletnexe()
        {
            try
            {
                // Border_MouseLeftButtonDown_1 fetches the latest version, then compares it. The
                // handler never reads its event arguments, so null is passed.
                Border_MouseLeftButtonDown_1(this, null);
            }
            catch
            {

            }
            MemoryManagement.FlushMemory();
        }

        /// <summary>
        /// Shows its own message for every outcome, so neither the click nor runsiletnexe needs a
        /// result back.
        /// </summary>
        private void Border_MouseLeftButtonDown_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            MainWindow window = System.Windows.Application.Current.MainWindow as MainWindow;
            try
            {
                DataSet getconnection = new DataSet();
                // The objval_ip service is tried first, and objval only when that call throws. If
                // both throw, the connection error is shown.
                try
                {
                    getconnection = objval_ip.Eltavio_CheckVersion_RestExe(MainWindow.checkversiontype);
                }
                catch
                {
                    try
                    {
                        getconnection = objval.Eltavio_CheckVersion_RestExe(MainWindow.checkversiontype);
                    }
                    catch (Exception ex)
                    {
                        popupmsg objpopupmsg = new popupmsg(pridelin.Properties.Resources.Alert, "", pridelin.Properties.Resources.InternetconnectionError, "", "", pridelin.Properties.Resources.ok);
                        objpopupmsg.Owner = window;
                        objpopupmsg.ShowDialog();
                        MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Visible;
                        return;
                    }
                }
                // Only the first returned row is read. English uses the "path" column and French
                // uses "path_french"; for any other language Exepath keeps its previous value.
                if (getconnection.Tables[0].Rows.Count > 0)
                {
                    if (Scan.defaultlanguge.ToString() == "en")
                    {
                        Exepath = getconnection.Tables[0].Rows[0]["path"].ToString();
                      }
                      else if (Scan.defaultlanguge.ToString() == "fr")
                      {
                        Exepath = getconnection.Tables[0].Rows[0]["path_french"].ToString();
                      }
                    // InvariantCulture makes "2.1" parse as 2.1 in any user locale; a missing or
                    // malformed value throws and ends in the no-update message.
                    Ws_Sign_version = float.Parse(getconnection.Tables[0].Rows[0]["virus_sign_version"].ToString(), CultureInfo.InvariantCulture);
                    Ws_soft_version = float.Parse(getconnection.Tables[0].Rows[0]["latestversion"].ToString(), CultureInfo.InvariantCulture);
                }
                if (Exepath != null)
                {
                    if (Ws_soft_version.ToString() == string.Empty)
                    { Ws_soft_version = 0.0F; }
                    if (soft_Version.ToString() == string.Empty)
                    { soft_Version = 0.0F; }

                    // Only a strictly higher service version opens Download modally. A service
                    // version of 2.1 against an installed 2.0 opens it, while 2.0 against 2.0
                    // shows the up-to-date message.
                    if (Convert.ToDouble(Ws_soft_version) > Convert.ToDouble(soft_Version))
                    {
                        Download objdow = new Download();
                        objdow.ShowDialog();
                    }
                    else
                    {
                        popupmsg objpopupmsg = new popupmsg(pridelin.Properties.Resources.Nonewupdateavailable, "",
                                               pridelin.Properties.Resources.Youareusingthelatestversionoftheproduct, "", "",     pridelin.Properties.Resources.ok);
                        objpopupmsg.Owner = window;
                        objpopupmsg.ShowDialog();
                        MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Visible;
                    }
                }
                else
                {
                    popupmsg objpopupmsg = new popupmsg(pridelin.Properties.Resources.Nonewupdateavailable, "",
                                               pridelin.Properties.Resources.Youareusingthelatestversionoftheproduct, "", "",     pridelin.Properties.Resources.ok);
                    objpopupmsg.Owner = window;
                    objpopupmsg.ShowDialog();
                    MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Visible;
                }
            }
            catch
            {
                // Any exception, such as an empty table or a missing column, is reported as "no
                // update" rather than as an error.
                popupmsg objpopupmsg = new popupmsg(pridelin.Properties.Resources.Nonewupdateavailable, "",
                                               pridelin.Properties.Resources.Youareusingthelatestversionoftheproduct, "", "",     pridelin.Properties.Resources.ok);
                objpopupmsg.Owner = window;
                objpopupmsg.ShowDialog();
                MainWindow.mfobj.grdopa.Visibility = System.Windows.Visibility.Visible;
            }
            MemoryManagement.FlushMemory();
        }

        private void close_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // The main window's grdopa grid is hidden before this window closes; a failure
                // here is swallowed, and the window then stays open.
                MainWindow window = System.Windows.Application.Current.MainWindow as MainWindow;
                window.grdopa.Visibility = System.Windows.Visibility.Hidden;
                this.Close();
            }
            catch { }

        }

        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            Getdetails();
        }

        /// <summary>
        /// Hovering swaps the button image to its hover version using a relative URI, and
        /// MouseLeave restores the normal image.
        /// </summary>
        private void brdsetting_MouseEnter(object sender, MouseEventArgs e)
        {
            srcoff = new BitmapImage(new Uri("../BlackBlue/update/activate-now-button-hover.png", UriKind.Relative));
            regbutton.Source = srcoff;
        }

        private void brdsetting_MouseLeave(object sender, MouseEventArgs e)
        {
            srcoff = new BitmapImage(new Uri("../BlackBlue/update/activate-now-button.png", UriKind.Relative));
            regbutton.Source = srcoff;
        }
    }
}
