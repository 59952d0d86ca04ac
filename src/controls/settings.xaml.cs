/*
 * Loads stored options from the SQLite settings table into toggle images, radio buttons and combo
 * boxes, lets the user change them on seven tabs, and writes them back with one UPDATE. Toggle
 * handlers only flip string fields that hold True or False, swap the on/off image and mark their
 * section as changed. Nothing reaches the table until OK runs savesettingsval on the UI thread
 * after a short wait. The Schedule tab is separate: it builds a Windows Task Scheduler task,
 * records it in Schedule_Details and reloads the page. The constructor reads stored settings and
 * existing tasks before any handler runs, so the fields hold stored values wherever their keys
 * exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using SQLiteHelper;
using pridelin.Implementation;
using Microsoft.Win32;
using pridelin.winForm;
using System.Threading;
using Microsoft.Win32.TaskScheduler;
using System.Data;

namespace pridelin.controls
{
    /// <summary>
    /// Interaction logic for settings.xaml
    /// </summary>
    public partial class settings : UserControl
    {

        #region Init


        Allsettings clsobjsettings = new Allsettings();


        /// <summary>
        /// Used here only for reads: operation_Select returns a DataTable for the Schedule_Details,
        /// user_details and settings queries made by this page.
        /// </summary>
        SQLiteOperations SQL_opt = new SQLiteOperations();
        /// <summary>
        /// Used for writes and for reloading the shared settings table. The settings and schedule
        /// writes read a negative ExecuteNonQuery result as failure and zero or more as success.
        /// </summary>
        SQLiteDatabase SQL_data = new SQLiteDatabase();
        /// <summary>
        /// Helper whose returnon and returnoff give the toggle images used throughout. Its other
        /// methods are called at fixed points of the save, schedule and reset flows.
        /// </summary>
        Othersettings objoth = new Othersettings();
        /// <summary>
        /// Reassigned before each use in setmenuhover, so one BitmapImage object backs every
        /// unselected tab header at a time.
        /// </summary>
        BitmapImage srcnew = new BitmapImage();
        BitmapImage srcnewgen = new BitmapImage();
        BitmapImage srcnewrepo = new BitmapImage();
        /// <summary>
        /// Turns the hex strings #fff and #000 into brushes for the white selected label and the
        /// black unselected labels.
        /// </summary>
        BrushConverter bc = new BrushConverter();
        /// <summary>
        /// Holds the last on/off image picked by a toggle handler or by RegGetval, just before it
        /// is assigned to the matching control.
        /// </summary>
        BitmapImage src = new BitmapImage();

        /// <summary>
        /// Toggle states are strings, True or False, matching what the settings table stores; they
        /// start empty and are filled by RegGetval. A handler treats anything other than True,
        /// including the empty start value, as off, so the first click on an unloaded toggle turns
        /// it on.
        /// </summary>
        string isprotect = "";
        string Isappsett = "";
        string Isappstart = "";
        string Isidlescan = "";
        string Isrootkitscan = "";
        string IsCompress = "";
        string IsRealScan = "";
        string Isoffupdate = "";
        string Isnotevent = "";
        string Isemailnot = "";
        /// <summary>
        /// Pending email choice from the toggle; savesettingsval copies it into Isemailnot unless
        /// the newsletter flag forces False for that save.
        /// </summary>
        string newIsemalnot = "";
        string Isaudionot = "";
        string Iswindow = "";

        string Isstorereport = "";
        string Isstorereportbtn = "";
        string Ismxmfile = "";
        string Ismxmfilebtn = "";
        string Islog = "";

        string Isstrobjlonger = "";
        string Ismaxssize = "";

        /// <summary>
        /// final_scanval holds Donotscan or FullScan from the removable-drive radio buttons, and
        /// updatechkval holds Is_Autoset or Is_Mannualset from the update radio buttons; both are
        /// set by RegGetval and again at save time.
        /// </summary>
        string final_scanval = "";
        string scanval = "";
        string updatechkval = "";

        /// <summary>
        /// Texts shown by the report and quarantine combo boxes, taken at save time and compared
        /// with resource strings such as Day1 or mb5 when loading.
        /// </summary>
        string Rpt_rptcmbval = "";
        string Rpt_sizecomboval = "";
        string Quar_objcombo = "";
        string Quar_sizecmb = "";

        /// <summary>
        /// A section label such as General or Scan is set by the toggles of that tab. A non-empty
        /// label, together with the matching Properties.Settings.Default flag of 1, makes
        /// savesettingsval pass it to Insertsettingval; shedulesettingsval instead names the
        /// setting_logs row written after scheduling.
        /// </summary>
        public string gensettingsval;
        public string scansettingsval;
        public string updatesettingsval;
        public string notisettingsval;
        public string reportsettingsval;
        public string qaurantinesettingsval;
        public string shedulesettingsval;

        /// <summary>
        /// Copied from schIsclose. A value of 1 means a stored schedule is loaded into the Schedule
        /// tab. When a schedule is then registered, the task named in strschdlname is deleted.
        /// </summary>
        int isclose = 0;
        /// <summary>
        /// Set to 1 by SaveScan_Details when Schedule_Details already has a row for the task's
        /// type, which selects the update path; nothing in this class sets it back to 0.
        /// </summary>
        int taskval;
        /// <summary>
        /// Task name without its nine-character prefix, e.g. Daily, used as the opr_type value when
        /// looking up and updating the Schedule_Details row.
        /// </summary>
        string taskstr = "";
        /// <summary>
        /// Becomes 1 only after a schedule insert or update succeeds, and gates the setting_logs
        /// insert.
        /// </summary>
        string stval = "";
        string setdate = "";

        /// <summary>
        /// Reused by the protection toggle; each registry write closes the key straight after
        /// setting the value.
        /// </summary>
        RegistryKey key;

        #endregion

        /// <summary>
        /// Builds the page and fills it from stored data before the user sees it.
        /// </summary>
        public settings()
        {
            try
            {

                // InitializeComponent must come first so the named controls exist for the loaders.
                // The summary lines, stored settings and time lists are then filled in that order.
                // Any exception ends the rest of the sequence silently and leaves later controls
                // at their XAML defaults.
                this.InitializeComponent();

                present_taskdetails();
                RegGetval();
                Bindhours();
                Bindminuteseconds();

                // Only the value 1 copies a stored schedule into the Schedule tab; any other value
                // leaves that tab at its defaults.
                isclose = Properties.Settings.Default.schIsclose;
                if (isclose == 1)
                {
                    callScheduler();
                }
            }
            catch
            {


            }
            // Runs even after an exception, since it sits outside the try.
            MemoryManagement.FlushMemory();
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal: it's becomes
        /// it''s. A null stays null, and string concatenation then adds it as nothing.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Fills the summary lines from whichever "pridelin_" tasks exist. The checks run in
        /// the order OnIdle, Daily, Weekly, Monthly, and each task found overwrites the text, so
        /// when several exist the last one found wins. The boot task is not looked up, so a boot
        /// schedule leaves the lines as they are.
        /// </summary>
        public void present_taskdetails()
        {
            string status = "";

            DataTable dt = new DataTable();
            // Only the first row's scan_type is read. SaveScan_Details calls
            // TruncateScheduleDetails before each insert, so the table normally holds one
            // schedule.
            dt = SQL_opt.operation_Select("Select scan_type from Schedule_Details");
            if (dt.Rows.Count > 0)
            {
                // Example: a stored Full Scan gives the suffix [ Full Scan ], which is appended to
                // whichever summary line is written below.
                status = " [ " + dt.Rows[0]["scan_type"].ToString() + " ]";
            }
            else
            {
                status = "";
            }

            // Each lookup uses its own TaskService, and all four are disposed together at the end.
            // GetTask returns null when no task of that name exists, which skips that block.
            TaskService ts = new TaskService();
            Task onstart = ts.GetTask("pridelin_OnIdle");
            if (onstart != null)
            {
                txttaskname.Text = Properties.Resources.Type + ": " + Properties.Resources.OnIdle + status;
                taskdefination.Text = Properties.Resources.Description_Idle;
            }
            TaskService t = new TaskService();
            Task taskes = t.GetTask("pridelin_Daily");
            if (taskes != null)
            {
                txttaskname.Text = Properties.Resources.Type + ": " + Properties.Resources.Daily + status;
                // HH:mm tt prints the 24-hour time followed by the AM/PM designator, so a 14:05
                // run shows as 14:05 PM. The time comes from NextRunTime, the scheduler's next
                // occurrence, not from the stored text.
                taskdefination.Text = Properties.Resources.DescriptionAt + taskes.NextRunTime.ToString("HH:mm tt") + Properties.Resources.every_day;
            }
            TaskService ma = new TaskService();
            Task weekly = ma.GetTask("pridelin_Weekly");
            if (weekly != null)
            {
                txttaskname.Text = Properties.Resources.Type + ": " + Properties.Resources.Weekly + status;
                // The weekday is the enum name of the next run date's DayOfWeek, e.g. Monday,
                // followed by a full stop.
                taskdefination.Text = Properties.Resources.DescriptionAt + weekly.NextRunTime.ToString("HH:mm tt") + Properties.Resources.every + weekly.NextRunTime.DayOfWeek + ".";
            }
            TaskService tn = new TaskService();
            Task monthly = tn.GetTask("pridelin_Monthly");
            if (monthly != null)
            {
                txttaskname.Text = Properties.Resources.Type + ": " + Properties.Resources.Monthly + status;
                // Only the day of month of the next run is shown, e.g. 15 for a task on the 15th.
                taskdefination.Text = Properties.Resources.DescriptionAt + monthly.NextRunTime.ToString("HH:mm tt") + Properties.Resources.on_Date + monthly.NextRunTime.Day.ToString();
            }
            ts.Dispose(); t.Dispose(); ma.Dispose(); tn.Dispose();
        }

        #region Settings Navigation
        /// <summary>
        /// Returns to the home page without saving. Field changes are dropped with this control,
        /// but the protection toggle has already written its registry value.
        /// </summary>
        private void back_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                MainWindow window = System.Windows.Application.Current.MainWindow as MainWindow;
                window.setmainmenu("home");
                home h = new home();
                Othersettings.loadControl(h);
            }
            catch
            {
            }
            MemoryManagement.FlushMemory();
        }
        /// <summary>
        /// Every tab handler follows one pattern: show its own grid, hide the other six, show OK
        /// for ordinary tabs or the enable and disable schedule buttons for the Schedule tab, then
        /// recolour the tab strip.
        /// </summary>
        private void gensettings_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            grdgnsett.Visibility = Visibility.Visible;
            grdscsett.Visibility = Visibility.Hidden;
            grdupsett.Visibility = Visibility.Hidden;
            grdntsett.Visibility = Visibility.Hidden;
            grdrpsett.Visibility = Visibility.Hidden;
            grdqtsett.Visibility = Visibility.Hidden;
            grdschedulesett.Visibility = Visibility.Hidden;
            btnok.Visibility = System.Windows.Visibility.Visible;
            btnenscdl.Visibility = System.Windows.Visibility.Hidden; ;
            btndisscdl.Visibility = System.Windows.Visibility.Hidden;

            setmenuhover("general");
        }
        /// <summary>
        /// Highlights one tab header: the named tab gets a hover image and white text, and the
        /// other five get the plain tab image and black text. The report tab uses its own hover
        /// image. Names other than general, schedule, scan, update, noti and report change nothing,
        /// and the quarantine handler does not call this method, so the strip keeps its previous
        /// highlight there.
        /// </summary>
        public void setmenuhover(string name)
        {
            if (name == "general")
            {
                srcnew = new BitmapImage(new Uri("../BlackBlue/setting/genral-button-hover.png", UriKind.Relative));
                genset.Source = srcnew;

                gensettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#fff");



                srcnew = new BitmapImage(new Uri("../BlackBlue/setting/tab-button.png", UriKind.Relative));
                schscanset.Source = srcnew;
                scanset.Source = srcnew;

                updateset.Source = srcnew;
                notiset.Source = srcnew;
                reportset.Source = srcnew;


                schdlsetting.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
                scsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
                upsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
                ntsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
                rpsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
            }
            else if (name == "schedule")
            {
                // The schedule header is the image schscanset with the label schdlsetting; the
                // other cases follow the same image and label pairing.
                srcnew = new BitmapImage(new Uri("../BlackBlue/setting/tab-button-hover.png", UriKind.Relative));
                schscanset.Source = srcnew;

                schdlsetting.Foreground = (SolidColorBrush)bc.ConvertFrom("#fff");


                srcnew = new BitmapImage(new Uri("../BlackBlue/setting/tab-button.png", UriKind.Relative));
                genset.Source = srcnew;
                scanset.Source = srcnew;

                updateset.Source = srcnew;
                notiset.Source = srcnew;
                reportset.Source = srcnew;

                gensettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
                scsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
                upsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
                ntsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
                rpsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
            }
            else if (name == "scan")
            {
                srcnew = new BitmapImage(new Uri("../BlackBlue/setting/tab-button-hover.png", UriKind.Relative));
                scanset.Source = srcnew;

                scsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#fff");


                srcnew = new BitmapImage(new Uri("../BlackBlue/setting/tab-button.png", UriKind.Relative));
                schscanset.Source = srcnew;
                genset.Source = srcnew;

                updateset.Source = srcnew;
                notiset.Source = srcnew;
                reportset.Source = srcnew;

                schdlsetting.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
                gensettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
                upsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
                ntsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
                rpsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
            }
            else if (name == "update")
            {
                srcnew = new BitmapImage(new Uri("../BlackBlue/setting/tab-button-hover.png", UriKind.Relative));
                updateset.Source = srcnew;

                upsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#fff");

                srcnew = new BitmapImage(new Uri("../BlackBlue/setting/tab-button.png", UriKind.Relative));
                schscanset.Source = srcnew;

                scanset.Source = srcnew;

                genset.Source = srcnew;

                notiset.Source = srcnew;
                reportset.Source = srcnew;

                schdlsetting.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
                scsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");

                gensettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
                ntsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
                rpsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
            }
            else if (name == "noti")
            {
                srcnew = new BitmapImage(new Uri("../BlackBlue/setting/tab-button-hover.png", UriKind.Relative));
                notiset.Source = srcnew;

                ntsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#fff");

                srcnew = new BitmapImage(new Uri("../BlackBlue/setting/tab-button.png", UriKind.Relative));
                schscanset.Source = srcnew;
                scanset.Source = srcnew;

                updateset.Source = srcnew;
                genset.Source = srcnew;
                reportset.Source = srcnew;

                schdlsetting.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
                scsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
                upsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");

                gensettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
                rpsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
            }
            else if (name == "report")
            {
                srcnew = new BitmapImage(new Uri("../BlackBlue/setting/lastl-button-hover.png", UriKind.Relative));
                reportset.Source = srcnew;

                rpsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#fff");

                srcnew = new BitmapImage(new Uri("../BlackBlue/setting/tab-button.png", UriKind.Relative));
                schscanset.Source = srcnew;
                scanset.Source = srcnew;

                updateset.Source = srcnew;
                notiset.Source = srcnew;
                genset.Source = srcnew;

                schdlsetting.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
                scsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
                upsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
                ntsettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
                gensettings.Foreground = (SolidColorBrush)bc.ConvertFrom("#000");
            }


        }
        /// <summary>
        /// Entering the Schedule tab hides OK and shows the enable and disable buttons, because a
        /// schedule is saved through those buttons and not through savesettingsval. It also
        /// rechecks Full Scan every time, replacing a Quick Scan choice that callScheduler loaded.
        /// </summary>
        private void schedulesetting_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            grdgnsett.Visibility = Visibility.Hidden;
            grdscsett.Visibility = Visibility.Hidden;
            grdupsett.Visibility = Visibility.Hidden;
            grdntsett.Visibility = Visibility.Hidden;
            grdrpsett.Visibility = Visibility.Hidden;
            grdqtsett.Visibility = Visibility.Hidden;
            grdschedulesett.Visibility = Visibility.Visible;
            btnok.Visibility = System.Windows.Visibility.Hidden;
            btnenscdl.Visibility = System.Windows.Visibility.Visible;
            btndisscdl.Visibility = System.Windows.Visibility.Visible;
            btnenscdl.IsEnabled = true;
            btndisscdl.IsEnabled = true;
            // Set before setmenuhover, so Full Scan is already checked when the tab is drawn.
            fullScan.IsChecked = true;
            setmenuhover("schedule");
        }

        private void scsettings_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            grdgnsett.Visibility = Visibility.Hidden;
            grdscsett.Visibility = Visibility.Visible;
            grdupsett.Visibility = Visibility.Hidden;
            grdntsett.Visibility = Visibility.Hidden;
            grdrpsett.Visibility = Visibility.Hidden;
            grdqtsett.Visibility = Visibility.Hidden;
            grdschedulesett.Visibility = Visibility.Hidden;
           
            btnok.Visibility = System.Windows.Visibility.Visible;
            btnenscdl.Visibility = System.Windows.Visibility.Hidden; ;
            btndisscdl.Visibility = System.Windows.Visibility.Hidden;

            setmenuhover("scan");
        }
        private void upsettings_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            grdgnsett.Visibility = Visibility.Hidden;
            grdscsett.Visibility = Visibility.Hidden;
            grdupsett.Visibility = Visibility.Visible;
            grdntsett.Visibility = Visibility.Hidden;
            grdrpsett.Visibility = Visibility.Hidden;
            grdqtsett.Visibility = Visibility.Hidden;
            grdschedulesett.Visibility = Visibility.Hidden;
            
            btnok.Visibility = System.Windows.Visibility.Visible;
            btnenscdl.Visibility = System.Windows.Visibility.Hidden; ;
            btndisscdl.Visibility = System.Windows.Visibility.Hidden;

            setmenuhover("update");
        }
        private void ntsettings_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            grdgnsett.Visibility = Visibility.Hidden;
            grdscsett.Visibility = Visibility.Hidden;
            grdupsett.Visibility = Visibility.Hidden;
            grdntsett.Visibility = Visibility.Visible;
            grdrpsett.Visibility = Visibility.Hidden;
            grdqtsett.Visibility = Visibility.Hidden;
            grdschedulesett.Visibility = Visibility.Hidden;
            btnok.Visibility = System.Windows.Visibility.Visible;
            btnenscdl.Visibility = System.Windows.Visibility.Hidden; ;
            btndisscdl.Visibility = System.Windows.Visibility.Hidden;


            setmenuhover("noti");
        }
        /// <summary>
        /// Unlike the other ordinary tabs, the report and quarantine handlers also set IsEnabled:
        /// OK on and both schedule buttons off.
        /// </summary>
        private void rpsettings_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            grdgnsett.Visibility = Visibility.Hidden;
            grdscsett.Visibility = Visibility.Hidden;
            grdupsett.Visibility = Visibility.Hidden;
            grdntsett.Visibility = Visibility.Hidden;
            grdrpsett.Visibility = Visibility.Visible;
            grdqtsett.Visibility = Visibility.Hidden;
            grdschedulesett.Visibility = Visibility.Hidden;

            btnok.IsEnabled = true;
            btnenscdl.IsEnabled = false;
            btndisscdl.IsEnabled = false;

            btnok.Visibility = System.Windows.Visibility.Visible;
            btnenscdl.Visibility = System.Windows.Visibility.Hidden; ;
            btndisscdl.Visibility = System.Windows.Visibility.Hidden;

            setmenuhover("report");
        }
        /// <summary>
        /// Shows the quarantine grid with OK; the tab strip is not recoloured here.
        /// </summary>
        private void qtsettings_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            grdgnsett.Visibility = Visibility.Hidden;
            grdscsett.Visibility = Visibility.Hidden;
            grdupsett.Visibility = Visibility.Hidden;
            grdntsett.Visibility = Visibility.Hidden;
            grdrpsett.Visibility = Visibility.Hidden;
            grdqtsett.Visibility = Visibility.Visible;
            grdschedulesett.Visibility = Visibility.Hidden;

            btnok.IsEnabled = true;
            btnenscdl.IsEnabled = false;
            btndisscdl.IsEnabled = false;

            btnok.Visibility = System.Windows.Visibility.Visible;
            btnenscdl.Visibility = System.Windows.Visibility.Hidden;
            btndisscdl.Visibility = System.Windows.Visibility.Hidden;
        }
        #endregion

        #region Settings Setval
        /// <summary>
        /// Flips the tray-protection flag and writes sys_tray as 0 or 1 under a LocalMachine
        /// registry key at once. The value therefore changes without Save and stays changed after
        /// Cancel.
        /// </summary>
        private void imgprotect_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (isprotect == "True")
            {
                isprotect = "False";
                src = objoth.returnoff();
                key = Registry.LocalMachine.CreateSubKey(@"Software\PC Smart Cleanup\Settings");
                key.SetValue("sys_tray", "0");
                key.Close();
            }
            else
            {
                isprotect = "True";
                src = objoth.returnon();
                key = Registry.LocalMachine.CreateSubKey(@"Software\PC Smart Cleanup\Settings");
                key.SetValue("sys_tray", "1");
                key.Close();
            }
            imgprotect.Source = src;
            // Marks the General section as changed; savesettingsval logs a section only when this
            // flag is 1 and the label field is set.
            Properties.Settings.Default.GeneralSetting = "1";

            gensettingsval = "General";
        }
        /// <summary>
        /// Turning password protection on shows the change-password button only when user_details
        /// already has a row; turning it off always hides the button.
        /// </summary>
        private void protectappsett_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Isappsett == "True")
            {
                Isappsett = "False";
                src = objoth.returnoff();
                btnpass.Visibility = Visibility.Hidden;
            }
            else
            {
                Isappsett = "True";
                src = objoth.returnon();

                DataTable dt = new DataTable();
                dt = SQL_opt.operation_Select("select * from user_details");
                if (dt.Rows.Count > 0)
                {
                    btnpass.Visibility = Visibility.Visible;
                }
            }
            imgappsetting.Source = src;
            Properties.Settings.Default.GeneralSetting = "1";
            gensettingsval = "General";
        }
        /// <summary>
        /// Only the field and image change here. Startup registration, or removal of the startup
        /// task, happens in savesettingsval.
        /// </summary>
        private void imgstartup__MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Isappstart == "True")
            {
                Isappstart = "False";
                src = objoth.returnoff();
            }
            else
            {
                Isappstart = "True";
                src = objoth.returnon();
            }
            imgstartup.Source = src;
            Properties.Settings.Default.GeneralSetting = "1";
            gensettingsval = "General";
        }
        /// <summary>
        /// The scan-tab toggles (idle, rootkit, compress, real) share one shape and mark the Scan
        /// section as changed.
        /// </summary>
        private void imgidlescan__MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Isidlescan == "True")
            {
                Isidlescan = "False";
                src = objoth.returnoff();
            }
            else
            {
                Isidlescan = "True";
                src = objoth.returnon();
            }
            imgidlescan.Source = src;
            Properties.Settings.Default.ScanSetting = "1";
            scansettingsval = "Scan";
        }
        private void imgrootkitscan__MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Isrootkitscan == "True")
            {
                Isrootkitscan = "False";
                src = objoth.returnoff();
            }
            else
            {
                Isrootkitscan = "True";
                src = objoth.returnon();
            }
            Imgrootkitscan.Source = src;
            Properties.Settings.Default.ScanSetting = "1";
            scansettingsval = "Scan";
        }
        private void ImgComp_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsCompress == "True")
            {
                IsCompress = "False";
                src = objoth.returnoff();
            }
            else
            {
                IsCompress = "True";
                src = objoth.returnon();
            }
            ImgComp.Source = src;
            Properties.Settings.Default.ScanSetting = "1";
            scansettingsval = "Scan";
        }
        private void Imgreal_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsRealScan == "True")
            {
                IsRealScan = "False";
                src = objoth.returnoff();
            }
            else
            {
                IsRealScan = "True";
                src = objoth.returnon();
            }
            Imgreal.Source = src;
            Properties.Settings.Default.ScanSetting = "1";
            scansettingsval = "Scan";
        }
        /// <summary>
        /// The only Update-tab toggle; it marks the Update section as changed.
        /// </summary>
        private void Imgoffupdate_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Isoffupdate == "True")
            {
                Isoffupdate = "False";
                src = objoth.returnoff();
            }
            else
            {
                Isoffupdate = "True";
                src = objoth.returnon();
            }
            Imgoffupdate.Source = src;
            Properties.Settings.Default.UpdateSetting = "1";
            updatesettingsval = "Update";
        }
        /// <summary>
        /// The notification toggles mark the Notification section as changed.
        /// </summary>
        private void Imgnotevent_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Isnotevent == "True")
            {
                Isnotevent = "False";
                src = objoth.returnoff();
            }
            else
            {
                Isnotevent = "True";
                src = objoth.returnon();
            }
            Imgnotevent.Source = src;
            Properties.Settings.Default.NotificationSetting = "1";
            notisettingsval = "Notification";
        }
        /// <summary>
        /// Both branches hide the newsletter button, so this toggle never shows it. newIsemalnot
        /// records the choice for savesettingsval.
        /// </summary>
        public void Imgemailnot_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Isemailnot == "True")
            {
                Isemailnot = "False";
                newIsemalnot = "False";
                src = objoth.returnoff();
                btnnewss.Visibility = Visibility.Hidden;
            }
            else
            {
                Isemailnot = "True";
                newIsemalnot = "True";
                src = objoth.returnon();
                btnnewss.Visibility = Visibility.Hidden;
            }
            Imgemailnot.Source = src;
            Properties.Settings.Default.NotificationSetting = "1";
            notisettingsval = "Notification";
        }
        private void btnnewss_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
        private void Imgaudionot_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Isaudionot == "True")
            {
                Isaudionot = "False";
                src = objoth.returnoff();
            }
            else
            {
                Isaudionot = "True";
                src = objoth.returnon();
            }
            Imgaudionot.Source = src;
            Properties.Settings.Default.NotificationSetting = "1";
            notisettingsval = "Notification";
        }
        private void Imgwindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Iswindow == "True")
            {
                Iswindow = "False";
                src = objoth.returnoff();
            }
            else
            {
                Iswindow = "True";
                src = objoth.returnon();
            }
            Imgwindow.Source = src;
            Properties.Settings.Default.NotificationSetting = "1";
            notisettingsval = "Notification";
        }
        /// <summary>
        /// Shows the day combo only while storing reports is on. Its text is still saved as
        /// Store_Report_Time when it is hidden.
        /// </summary>
        private void Imgstorereport_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Isstorereport == "True")
            {
                Isstorereport = "False";
                Isstorereportbtn = "False";
                src = objoth.returnoff();
                Rptcomboday.Visibility = Visibility.Hidden;
            }
            else
            {
                Isstorereport = "True";
                Isstorereportbtn = "True";
                src = objoth.returnon();
                Rptcomboday.Visibility = Visibility.Visible;
            }
            Imgstorereport.Source = src;
            Properties.Settings.Default.ReportSetting = "1";
            reportsettingsval = "Report";
        }
        /// <summary>
        /// Shows the size combo only while the size limit is on. Its text is still saved as
        /// Store_Report_Size when it is hidden.
        /// </summary>
        private void Imgmxmfile_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Ismxmfile == "True")
            {
                Ismxmfile = "False";
                Ismxmfilebtn = "False";
                src = objoth.returnoff();
                Reportsizecombo.Visibility = Visibility.Hidden;
            }
            else
            {
                Ismxmfile = "True";
                Ismxmfilebtn = "True";
                src = objoth.returnon();
                Reportsizecombo.Visibility = Visibility.Visible;
            }
            Imgmxmfile.Source = src;
            Properties.Settings.Default.ReportSetting = "1";
            reportsettingsval = "Report";
        }
        /// <summary>
        /// Marks the Report section as changed, like the two report toggles above.
        /// </summary>
        private void Imglog_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Islog == "True")
            {
                Islog = "False";
                src = objoth.returnoff();
            }
            else
            {
                Islog = "True";
                src = objoth.returnon();
            }
            Imglog.Source = src;
            Properties.Settings.Default.ReportSetting = "1";
            reportsettingsval = "Report";
        }
        /// <summary>
        /// Shows the quarantine age combo only while the option is on. Its text is saved as
        /// Quarantine_Qtimeval either way.
        /// </summary>
        private void Imgstrobjlonger_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Isstrobjlonger == "True")
            {
                Isstrobjlonger = "False";
                src = objoth.returnoff();
                objcombo.Visibility = Visibility.Hidden;
            }
            else
            {
                Isstrobjlonger = "True";
                src = objoth.returnon();
                objcombo.Visibility = Visibility.Visible;
            }
            Imgstrobjlonger.Source = src;
            Properties.Settings.Default.Quarantinesetting = "1";
            qaurantinesettingsval = "Quarantine";
        }
        /// <summary>
        /// Shows the quarantine size combo only while the option is on. Its text is saved as
        /// Quarantine_Qsizeval either way.
        /// </summary>
        private void ImgmaxsQsize_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Ismaxssize == "True")
            {
                Ismaxssize = "False";
                src = objoth.returnoff();
                Quar_cmbsize.Visibility = Visibility.Hidden;
            }
            else
            {
                Ismaxssize = "True";
                src = objoth.returnon();
                Quar_cmbsize.Visibility = Visibility.Visible;
            }
            ImgmaxsQsize.Source = src;
            Properties.Settings.Default.Quarantinesetting = "1";
            qaurantinesettingsval = "Quarantine";
        }
        #endregion

        #region Save Settings
        /// <summary>
        /// Shows the progress image, then hands the save to a worker thread. The handler returns at
        /// once, so the UI can draw the image during the wait that follows.
        /// </summary>
        protected void fun()
        {
    
            Imgprocess.Visibility = System.Windows.Visibility.Visible;
            Thread thread = new Thread(WorkMethod);
            thread.Start();
            
            MemoryManagement.FlushMemory();
        }
        /// <summary>
        /// Waits about three seconds: 300 passes of a 10 ms sleep, each followed by an empty
        /// synchronous Dispatcher.Invoke that blocks until the UI thread has run it.
        /// savesettingsval then runs through the Dispatcher, because it reads and changes controls
        /// that only the UI thread may touch.
        /// </summary>
        private void WorkMethod()
        {
            int i = 0;
            while (i < 300)
            {
                Thread.Sleep(10);
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                }));
                i++;
            }
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
            {
                savesettingsval();
            }));
            MemoryManagement.FlushMemory();
        }

        #region Save
        /// <summary>
        /// Collects values from the fields and controls and writes them in one UPDATE. On success
        /// it refreshes shared scan values, records changed sections, applies the startup and
        /// cleanup options, reloads the shared settings table and returns home. If the UPDATE
        /// reports failure it warns and stays on the page; any exception shows its text in a
        /// message box.
        /// </summary>
        private void savesettingsval()
        {
            try
            {
                // Only a checked Donotscan counts as not scanning. Every other state, including
                // neither button checked, saves FullScan.
                if (chkdonotscan.IsChecked == true)
                {
                    final_scanval = "Donotscan";
                }
                else
                {
                    final_scanval = "FullScan";
                }

                // Only a checked automatic button saves Is_Autoset; any other state saves
                // Is_Mannualset.
                if (autoupdate.IsChecked == true)
                {
                    updatechkval = "Is_Autoset";
                }
                else
                {
                    updatechkval = "Is_Mannualset";
                }

                // Each combo's displayed text is taken as is. RegGetval later compares it with
                // resource strings to choose an index.
                Rpt_rptcmbval = Rptcomboday.SelectionBoxItem.ToString();
                Rpt_sizecomboval = Reportsizecombo.SelectionBoxItem.ToString();
                Quar_objcombo = objcombo.SelectionBoxItem.ToString();
                Quar_sizecmb = Quar_cmbsize.SelectionBoxItem.ToString();



                System.Collections.Generic.Dictionary<string, string> d = new System.Collections.Generic.Dictionary<string, string>();
                d.Add("Enable_Protection", isprotect.ToString());
                d.Add("Password_Protect", Isappsett.ToString());
                d.Add("System_Startup", Isappstart.ToString());
                d.Add("Idle_Scan", Isidlescan.ToString());
                d.Add("Compress_Scan", IsCompress.ToString());
                d.Add("Real_Scan", IsRealScan.ToString());
                d.Add("RootKit_Scan", Isrootkitscan.ToString());
                d.Add("Removal_Drive_Scan", final_scanval.ToString());
                d.Add("Scan_Priority", scanval.ToString());
                d.Add("Autoupdate_Signature", updatechkval.ToString());
                d.Add("Software_Not_Version", Isoffupdate.ToString());
                d.Add("IsEvent", Isnotevent.ToString());
                // A newsletter flag of 1 forces Email_Notification to False for this save and
                // resets the flag to 0. Otherwise the toggle's pending choice is used.
                if (Properties.Settings.Default.newsletter == "1")
                {
                    Isemailnot = "False";
                    Properties.Settings.Default.newsletter = "0";

                }
                else
                {
                    Isemailnot = newIsemalnot;
                }
                d.Add("Email_Notification", Isemailnot.ToString());
                d.Add("Audio_Notification", Isaudionot.ToString());
                d.Add("Window_Default_Sound", Iswindow.ToString());
                d.Add("Log_Non_Critical", Islog.ToString());
                d.Add("Report_Day_Bool", Isstorereport.ToString());
                d.Add("Report_Size_Bool", Ismxmfile.ToString());
                d.Add("Store_Report_Time", Rpt_rptcmbval.ToString());
                d.Add("Store_Report_Size", Rpt_sizecomboval.ToString());
                d.Add("Quarantine_Qday_Bool", Isstrobjlonger.ToString());
                d.Add("Quarantine_Qsize_Bool", Ismaxssize.ToString());
                d.Add("Quarantine_Qtimeval", Quar_objcombo.ToString());
                d.Add("Quarantine_Qsizeval", Quar_sizecmb.ToString());

                String strQuery = "";
                // One UPDATE rewrites every listed key through a CASE on setting_key. Rows whose
                // key is not listed keep their value through the ELSE branch and the WHERE filter.
                // Each value passes through EscapeSql, so a combo text with a quote still forms a
                // valid literal. Keys missing from the table are not created.
                strQuery = "UPDATE settings SET setting_value = CASE setting_key ";
                strQuery = strQuery + "WHEN 'Enable_Protection' THEN '" + EscapeSql(isprotect.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'Password_Protect' THEN '" + EscapeSql(Isappsett.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'System_Startup' THEN  '" + EscapeSql(Isappstart.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'Idle_Scan' THEN '" + EscapeSql(Isidlescan.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'Compress_Scan' THEN '" + EscapeSql(IsCompress.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'Real_Scan' THEN '" + EscapeSql(IsRealScan.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'RootKit_Scan' THEN '" + EscapeSql(Isrootkitscan.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'Autoupdate_Signature' THEN '" + EscapeSql(updatechkval.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'Software_Not_Version' THEN '" + EscapeSql(Isoffupdate.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'IsEvent' THEN '" + EscapeSql(Isnotevent.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'Audio_Notification' THEN '" + EscapeSql(Isaudionot.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'Window_Default_Sound' THEN '" + EscapeSql(Iswindow.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'Log_Non_Critical' THEN '" + EscapeSql(Islog.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'Report_Day_Bool' THEN '" + EscapeSql(Isstorereport.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'Report_Size_Bool' THEN '" + EscapeSql(Ismxmfile.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'Store_Report_Time' THEN '" + EscapeSql(Rpt_rptcmbval.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'Store_Report_Size' THEN '" + EscapeSql(Rpt_sizecomboval.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'Quarantine_Qday_Bool' THEN '" + EscapeSql(Isstrobjlonger.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'Quarantine_Qsize_Bool' THEN '" + EscapeSql(Ismaxssize.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'Quarantine_Qtimeval' THEN '" + EscapeSql(Quar_objcombo.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'Quarantine_Qsizeval' THEN '" + EscapeSql(Quar_sizecmb.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'Email_Notification' THEN '" + EscapeSql(Isemailnot.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'Removal_Drive_Scan' THEN '" + EscapeSql(final_scanval.ToString()) + "' ";
                strQuery = strQuery + "WHEN 'Scan_Priority' THEN '" + EscapeSql(scanval.ToString()) + "' ";
                // Every key given a WHEN above must also appear in this IN list; a key with a WHEN
                // but no entry here would not be updated.
                strQuery += "ELSE setting_value END WHERE setting_key IN('Enable_Protection','Password_Protect','System_Startup','Idle_Scan',";
                strQuery += "'Compress_Scan','RootKit_Scan','Autoupdate_Signature','Software_Not_Version','IsEvent',";
                strQuery += "'Audio_Notification','Window_Default_Sound','Log_Non_Critical','Report_Day_Bool','Report_Day_Bool','Report_Size_Bool',";
                strQuery += "'Store_Report_Time','Store_Report_Size','Quarantine_Qday_Bool','Quarantine_Qsize_Bool',";
                strQuery += "'Quarantine_Qtimeval','Quarantine_Qsizeval','Email_Notification','Scan_Priority','Removal_Drive_Scan','Real_Scan')";

                // A negative count shows a warning and skips every follow-up step. Zero or more
                // continues, even if no row matched.
                int affected = SQL_data.ExecuteNonQuery(strQuery);
                if (affected < 0)
                {
                    string msg = msgboxnotice.ShowBox(Properties.Resources.Warning, Properties.Resources.Nomorecharacter);
                }
                else
                {
                    // These static values on Scan are set right away, so code that reads them sees
                    // the new removable-drive, compression and sound choices without rereading the
                    // table.
                    pridelin.Implementation.Scan.Isremovabledrivescan = final_scanval;
                    pridelin.Implementation.Scan.IsCompress = IsCompress.ToString();
                    pridelin.Implementation.Scan.soundsettingstatus = Isaudionot.ToString();

                    // Each section whose flag is 1 and whose label is non-empty is passed to
                    // Insertsettingval with an empty first argument. The flags are not reset in
                    // this method.
                    if (Properties.Settings.Default.GeneralSetting == "1")
                    {
                        if (gensettingsval != null && gensettingsval != "")
                        {
                            objoth.Insertsettingval("", gensettingsval);
                        }
                    }

                    if (Properties.Settings.Default.ScanSetting == "1")
                    {
                        if (scansettingsval != null && scansettingsval != "")
                        {
                            objoth.Insertsettingval("", scansettingsval); ;
                        }
                    }

                    if (Properties.Settings.Default.NotificationSetting == "1")
                    {
                        if (notisettingsval != null && notisettingsval != "")
                        {
                            objoth.Insertsettingval("", notisettingsval);
                        }
                    }

                    if (Properties.Settings.Default.UpdateSetting == "1")
                    {
                        if (updatesettingsval != null && updatesettingsval != "")
                        {
                            objoth.Insertsettingval("", updatesettingsval);
                        }
                    }

                    if (Properties.Settings.Default.ReportSetting == "1")
                    {
                        if (reportsettingsval != null && reportsettingsval != "")
                        {
                            objoth.Insertsettingval("", reportsettingsval);
                        }
                    }

                    if (Properties.Settings.Default.Quarantinesetting == "1")
                    {
                        if (qaurantinesettingsval != null && qaurantinesettingsval != "")
                        {
                            objoth.Insertsettingval("", qaurantinesettingsval);
                        }
                    }

                    //Startup-OnLogin
                    if (Isappstart == "True")
                    {
                        // Startup on calls objoth.WindowsStartup, not the private WindowsStartup
                        // of this class. Startup off removes the startup task if one exists.
                        objoth.WindowsStartup();
                    }
                    else
                    {
                        // The OnStartUp choice on the Schedule tab registers a task under this
                        // same name, "pridelin_onstartup". Switching startup off here
                        // therefore also removes a boot-time scheduled scan.
                        TaskService ts = new TaskService();
                        Task task = ts.GetTask("pridelin_onstartup");
                        if (task != null)
                        {
                            TaskService tsk = new TaskService();
                            tsk.RootFolder.DeleteTask("pridelin_onstartup".ToString());
                        }
                    }

                    // Each enabled cleanup option runs its helper right after the save: quarantine
                    // by days, quarantine by size, reports by days, then reports by size.
                    if (Isstrobjlonger == "True")
                    {
                        objoth.Quar_reports_dayslogs();
                    }

                    if (Ismaxssize == "True")
                    {
                        objoth.Quar_reports_sizelogs();
                    }

                    if (Isstorereport == "True")
                    {
                        objoth.Report_days_logs();
                    }

                    if (Ismxmfile == "True")
                    {
                        objoth.Report_size_logs();
                    }

                    try
                    {
                        // The shared table is cleared and then replaced from the Settings table. A
                        // failed first read is retried once; a second failure is ignored and
                        // leaves the cleared table in place.
                        if (pridelin.Implementation.Scan.tbl_settings.Rows.Count > 0)
                        {
                            pridelin.Implementation.Scan.tbl_settings.Rows.Clear();
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        pridelin.Implementation.Scan.tbl_settings = SQL_data.GetDataTable("Select * from Settings");
                    }
                    catch
                    {
                        try
                        {
                            pridelin.Implementation.Scan.tbl_settings = SQL_data.GetDataTable("Select * from Settings");
                        }
                        catch
                        {

                        }
                    }
                    // Hides the progress image shown by fun before confirming and leaving for the
                    // home page.
                    Imgprocess.Visibility = System.Windows.Visibility.Hidden;

                    MainWindow mwin = System.Windows.Application.Current.MainWindow as MainWindow;
                    // Show opens the popup modeless, owned by the main window, so navigation to
                    // home goes on without waiting for OK.
                    popupmsg pmsg = new popupmsg("", "", Properties.Resources.SettingsSavedSuccessfully, "", "", Properties.Resources.ok);
                    pmsg.Owner = mwin;
                    pmsg.Show();

                    MainWindow objMain = System.Windows.Application.Current.MainWindow as MainWindow;
                    objMain.setmainmenu("home");
                    home h = new home();
                    Othersettings.loadControl(h);
                }
            }
            catch (Exception ex)
            {
                // ToString on the exception includes its type, message and stack trace, and all of
                // it is shown to the user.
                string str = msgboxnotice.ShowBox(Properties.Resources.Warning, ex.ToString());
            }
            MemoryManagement.FlushMemory();
        }
        #endregion

        #region Apply/Ok
        /// <summary>
        /// OK on every non-schedule tab. The save runs later, through fun and WorkMethod.
        /// </summary>
        private void apply_Click(object sender, MouseButtonEventArgs e)
        {

            fun();

        }
        #endregion

        #region Cancel
        /// <summary>
        /// Leaves without saving, so field changes are dropped with this control. The protection
        /// toggle's registry value has already been written and stays.
        /// </summary>
        private void Cancel_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                MainWindow objMain = System.Windows.Application.Current.MainWindow as MainWindow;
                objMain.setmainmenu("home");
                home h = new home();
                Othersettings.loadControl(h);
            }
            catch
            {
            }
        }
        #endregion
        #endregion

        #region Get Settings

        /// <summary>
        /// Reads every settings row and, for each known key, stores the value in its field and sets
        /// the matching control. Rows can come in any order and unknown keys are skipped; a key
        /// seen twice is applied twice, so the later row wins. The catch swallows any error, so
        /// rows after a failing one are not applied.
        /// </summary>
        public void RegGetval()
        {
            try
            {
                DataTable tbl = new DataTable();
                // DataTable column lookups by name fall back to a case-insensitive match, so
                // Setting_value finds the column however the table spells it.
                tbl = SQL_opt.operation_Select("select id,setting_key,Setting_value from settings");
                if (tbl.Rows.Count > 0)
                {
                    for (int i = 0; i < tbl.Rows.Count; i++)
                    {
                        if (tbl.Rows[i]["setting_key"].ToString() == "Enable_Protection")
                        {
                            // Only the exact text True counts as on. Any other stored value is
                            // kept in the field as it is and shown as off, and the next click
                            // turns it to True.
                            if (tbl.Rows[i]["Setting_value"].ToString() == "True")
                            {
                                isprotect = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnon();
                                imgprotect.Source = src;
                            }
                            else
                            {
                                isprotect = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnoff();
                                imgprotect.Source = src;
                            }
                        }

                        if (tbl.Rows[i]["setting_key"].ToString() == "Password_Protect")
                        {
                            if (tbl.Rows[i]["Setting_value"].ToString() == "True")
                            {
                                Isappsett = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnon();
                                imgappsetting.Source = src;
                                // Loading True shows the change-password button without checking
                                // user_details, unlike the toggle handler.
                                btnpass.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                Isappsett = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnoff();
                                imgappsetting.Source = src;
                                btnpass.Visibility = Visibility.Hidden;
                            }
                        }

                        if (tbl.Rows[i]["setting_key"].ToString() == "System_Startup")
                        {
                            if (tbl.Rows[i]["Setting_value"].ToString() == "True")
                            {
                                Isappstart = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnon();
                                imgstartup.Source = src;
                            }
                            else
                            {
                                Isappstart = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnoff();
                                imgstartup.Source = src;
                            }
                        }

                        if (tbl.Rows[i]["setting_key"].ToString() == "Removal_Drive_Scan")
                        {
                            final_scanval = tbl.Rows[i]["Setting_value"].ToString();
                            // Any value other than Donotscan checks the scan button, so an unknown
                            // stored value shows as scanning.
                            if (final_scanval == "Donotscan")
                            {
                                chkdonotscan.IsChecked = true;
                            }
                            else
                            {
                                chkdoscan.IsChecked = true;
                            }
                        }

                        if (tbl.Rows[i]["setting_key"].ToString() == "Idle_Scan")
                        {
                            if (tbl.Rows[i]["Setting_value"].ToString() == "True")
                            {
                                Isidlescan = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnon();
                                imgidlescan.Source = src;
                            }
                            else
                            {
                                Isidlescan = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnoff();
                                imgidlescan.Source = src;
                            }
                        }

                        if (tbl.Rows[i]["setting_key"].ToString() == "Compress_Scan")
                        {
                            if (tbl.Rows[i]["Setting_value"].ToString() == "True")
                            {
                                IsCompress = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnon();
                                ImgComp.Source = src;
                            }
                            else
                            {
                                IsCompress = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnoff();
                                ImgComp.Source = src;
                            }
                        }

                        if (tbl.Rows[i]["setting_key"].ToString() == "Real_Scan")
                        {
                            if (tbl.Rows[i]["Setting_value"].ToString() == "True")
                            {
                                IsRealScan = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnon();
                                Imgreal.Source = src;
                            }
                            else
                            {
                                IsRealScan = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnoff();
                                Imgreal.Source = src;
                            }
                        }

                        if (tbl.Rows[i]["setting_key"].ToString() == "RootKit_Scan")
                        {
                            if (tbl.Rows[i]["Setting_value"].ToString() == "True")
                            {
                                Isrootkitscan = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnon();
                                Imgrootkitscan.Source = src;
                                // The Rootkit user setting becomes 1 when the stored value is
                                // True; this method never sets it back when the value is False.
                                Properties.Settings.Default.Rootkit = "1";
                            }
                            else
                            {
                                Isrootkitscan = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnoff();
                                Imgrootkitscan.Source = src;
                            }
                        }

                        if (tbl.Rows[i]["setting_key"].ToString() == "Software_Not_Version")
                        {
                            if (tbl.Rows[i]["Setting_value"].ToString() == "True")
                            {
                                Isoffupdate = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnon();
                                Imgoffupdate.Source = src;
                            }
                            else
                            {
                                Isoffupdate = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnoff();
                                Imgoffupdate.Source = src;
                            }
                        }

                        if (tbl.Rows[i]["setting_key"].ToString() == "Autoupdate_Signature")
                        {
                            updatechkval = tbl.Rows[i]["Setting_value"].ToString();
                            // Only Is_Mannualset checks manual update; anything else, including an
                            // empty value, checks automatic.
                            if (updatechkval == "Is_Mannualset")
                            {
                                manuallyupdate.IsChecked = true;
                            }
                            else
                            {
                                autoupdate.IsChecked = true;
                            }
                        }

                        if (tbl.Rows[i]["setting_key"].ToString() == "IsEvent")
                        {
                            if (tbl.Rows[i]["Setting_value"].ToString() == "True")
                            {
                                Isnotevent = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnon();
                                Imgnotevent.Source = src;
                            }
                            else
                            {
                                Isnotevent = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnoff();
                                Imgnotevent.Source = src;
                            }
                        }

                        if (tbl.Rows[i]["setting_key"].ToString() == "Email_Notification")
                        {
                            if (tbl.Rows[i]["Setting_value"].ToString() == "True")
                            {
                                Isemailnot = tbl.Rows[i]["Setting_value"].ToString();
                                newIsemalnot = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnon();
                                Imgemailnot.Source = src;
                                // The newsletter button is hidden whatever the stored value is.
                                btnnewss.Visibility = System.Windows.Visibility.Hidden;
                            }
                            else
                            {
                                Isemailnot = tbl.Rows[i]["Setting_value"].ToString();
                                newIsemalnot = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnoff();
                                Imgemailnot.Source = src;
                                btnnewss.Visibility = System.Windows.Visibility.Hidden;
                            }
                        }

                        if (tbl.Rows[i]["setting_key"].ToString() == "Audio_Notification")
                        {
                            if (tbl.Rows[i]["Setting_value"].ToString() == "True")
                            {
                                Isaudionot = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnon();
                                Imgaudionot.Source = src;
                            }
                            else
                            {
                                Isaudionot = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnoff();
                                Imgaudionot.Source = src;
                            }
                        }

                        if (tbl.Rows[i]["setting_key"].ToString() == "Window_Default_Sound")
                        {
                            if (tbl.Rows[i]["Setting_value"].ToString() == "True")
                            {
                                Iswindow = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnon();
                                Imgwindow.Source = src;
                            }
                            else
                            {
                                Iswindow = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnoff();
                                Imgwindow.Source = src;
                            }
                        }

                        if (tbl.Rows[i]["setting_key"].ToString() == "Log_Non_Critical")
                        {
                            if (tbl.Rows[i]["Setting_value"].ToString() == "True")
                            {
                                Islog = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnon();
                                Imglog.Source = src;
                            }
                            else
                            {
                                Islog = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnoff();
                                Imglog.Source = src;
                            }
                        }

                        if (tbl.Rows[i]["setting_key"].ToString() == "Report_Day_Bool")
                        {
                            if (tbl.Rows[i]["Setting_value"].ToString() == "True")
                            {
                                Isstorereport = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnon();
                                Imgstorereport.Source = src;
                                Rptcomboday.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                Isstorereport = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnoff();
                                Imgstorereport.Source = src;
                                Rptcomboday.Visibility = Visibility.Hidden;
                            }
                        }

                        if (tbl.Rows[i]["setting_key"].ToString() == "Store_Report_Time")
                        {
                            Rpt_rptcmbval = tbl.Rows[i]["Setting_value"].ToString();
                            // The stored text is compared with the current resource strings Day1,
                            // Week1 and Month1 to choose index 0, 1 or 2. With no match the combo
                            // keeps its XAML selection, and a later save writes that selection's
                            // text.
                            if (Rpt_rptcmbval == Properties.Resources.Day1)
                            {
                                Rptcomboday.SelectedIndex = 0;
                            }
                            else if (Rpt_rptcmbval == Properties.Resources.Week1)
                            {
                                Rptcomboday.SelectedIndex = 1;
                            }
                            else if (Rpt_rptcmbval == Properties.Resources.Month1)
                            {
                                Rptcomboday.SelectedIndex = 2;
                            }
                        }

                        if (tbl.Rows[i]["setting_key"].ToString() == "Report_Size_Bool")
                        {
                            if (tbl.Rows[i]["Setting_value"].ToString() == "True")
                            {
                                Ismxmfile = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnon();
                                Imgmxmfile.Source = src;
                                Reportsizecombo.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                Ismxmfile = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnoff();
                                Imgmxmfile.Source = src;
                                Reportsizecombo.Visibility = Visibility.Hidden;
                            }
                        }

                        if (tbl.Rows[i]["setting_key"].ToString() == "Store_Report_Size")
                        {
                            Rpt_sizecomboval = tbl.Rows[i]["Setting_value"].ToString();
                            // Only mb5 and mb10 map to indexes 0 and 1; any other stored size
                            // leaves the selection unchanged.
                            if (Rpt_sizecomboval == Properties.Resources.mb5)
                            {
                                Reportsizecombo.SelectedIndex = 0;
                            }
                            else if (Rpt_sizecomboval == Properties.Resources.mb10)
                            {
                                Reportsizecombo.SelectedIndex = 1;
                            }
                        }

                        if (tbl.Rows[i]["setting_key"].ToString() == "Quarantine_Qday_Bool")
                        {
                            if (tbl.Rows[i]["Setting_value"].ToString() == "True")
                            {
                                Isstrobjlonger = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnon();
                                Imgstrobjlonger.Source = src;
                                objcombo.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                Isstrobjlonger = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnoff();
                                Imgstrobjlonger.Source = src;
                                objcombo.Visibility = Visibility.Hidden;
                            }
                        }

                        if (tbl.Rows[i]["setting_key"].ToString() == "Quarantine_Qtimeval")
                        {
                            Quar_objcombo = tbl.Rows[i]["Setting_value"].ToString();
                            // Same mapping as Store_Report_Time: Day1, Week1 and Month1 select 0,
                            // 1 and 2.
                            if (Quar_objcombo == Properties.Resources.Day1)
                            {
                                objcombo.SelectedIndex = 0;
                            }
                            else if (Quar_objcombo == Properties.Resources.Week1)
                            {
                                objcombo.SelectedIndex = 1;
                            }
                            else if (Quar_objcombo == Properties.Resources.Month1)
                            {
                                objcombo.SelectedIndex = 2;
                            }
                        }

                        if (tbl.Rows[i]["setting_key"].ToString() == "Quarantine_Qsize_Bool")
                        {
                            if (tbl.Rows[i]["Setting_value"].ToString() == "True")
                            {
                                Ismaxssize = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnon();
                                ImgmaxsQsize.Source = src;
                                Quar_cmbsize.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                Ismaxssize = tbl.Rows[i]["Setting_value"].ToString();

                                src = objoth.returnoff();
                                ImgmaxsQsize.Source = src;
                                Quar_cmbsize.Visibility = Visibility.Hidden;
                            }
                        }

                        if (tbl.Rows[i]["setting_key"].ToString() == "Quarantine_Qsizeval")
                        {
                            Quar_sizecmb = tbl.Rows[i]["Setting_value"].ToString();
                            // Same mapping as Store_Report_Size: mb5 selects 0 and mb10 selects 1.
                            if (Quar_sizecmb == Properties.Resources.mb5)
                            {
                                Quar_cmbsize.SelectedIndex = 0;
                            }
                            else if (Quar_sizecmb == Properties.Resources.mb10)
                            {
                                Quar_cmbsize.SelectedIndex = 1;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        #region WindowsStartup

        /// <summary>
        /// Registers a task, unless one of that name already exists, that runs the executable with
        /// -schtsk four minutes after boot at the highest run level. If anything throws, it writes
        /// a Run value under the current user's key instead; errors there are ignored.
        /// </summary>
        private void WindowsStartup()
        {
            try
            {
                TaskService ts = new TaskService();
                Task task = ts.GetTask("pridelin_onstartup");

                if (task == null)
                {

                    TaskService service = new TaskService();
                    TaskDefinition td = service.NewTask();
                    // Highest run level makes the task run elevated. If registration is refused,
                    // the code falls through to the registry alternative.
                    td.Principal.RunLevel = TaskRunLevel.Highest;
                    BootTrigger boot = td.Triggers.Add(new BootTrigger { Enabled = true });
                    // The task starts four minutes after boot, not at once.
                    boot.Delay = TimeSpan.FromMinutes(4);
                    td.Settings.DisallowStartIfOnBatteries = false;
                    td.Settings.StopIfGoingOnBatteries = false;
                    td.Settings.AllowHardTerminate = false;
                    td.Settings.StartWhenAvailable = true;
                    td.Settings.RunOnlyIfNetworkAvailable = false;
                    td.Settings.IdleSettings.StopOnIdleEnd = false;
                    td.Settings.IdleSettings.RestartOnIdle = false;
                    td.Settings.AllowDemandStart = true;
                    td.Settings.Enabled = true;
                    td.Settings.Hidden = false;
                    td.Settings.RunOnlyIfIdle = false;
                    td.Settings.WakeToRun = false;
                    // The path is quoted so a base directory with spaces still reads as one
                    // program name. BaseDirectory ends with a separator, so the file name is
                    // appended directly.
                    td.Actions.Add(new ExecAction("\"" + AppDomain.CurrentDomain.BaseDirectory + "pridelin.exe\"", "-schtsk", null));
                    service.RootFolder.RegisterTaskDefinition("pridelin_onstartup", td);



                }
            }
            catch
            {
                try
                {
                    string appPath = AppDomain.CurrentDomain.BaseDirectory + "pridelin.exe";

                    RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
                    // The Run value uses the same quoted path and -schtsk argument as the task
                    // action.
                    key.SetValue("pridelin_onstartup", @"""" + appPath + @""" -schtsk");
                }
                catch
                {
                }

            }
        }
        #endregion

        #region callScheduler
        /// <summary>
        /// When strschdlId is non-empty, copies a stored schedule from user settings into the
        /// Schedule tab. It makes the date, hour, minute, second and day combos visible and writes
        /// the stored texts into each combo's currently selected item, without changing which item
        /// is selected. Quick Scan is checked when strschdlname reads quick scan in any case;
        /// otherwise Full Scan is checked.
        /// </summary>
        public void callScheduler()
        {
            if (Properties.Settings.Default.strschdlId != "")
            {
                dates.Visibility = System.Windows.Visibility.Visible;
                hour.Visibility = System.Windows.Visibility.Visible;
                minute.Visibility = System.Windows.Visibility.Visible;
                seconds.Visibility = System.Windows.Visibility.Visible;
                days.Visibility = System.Windows.Visibility.Visible;

                isclose = Properties.Settings.Default.schIsclose;

                string hour1 = "", mnt = "", sec = "";

                ((ComboBoxItem)rptsccombo.SelectedItem).Content = Properties.Settings.Default.strschdlmode.ToString();
                // Expects hours, minutes and seconds joined by hyphens with suffixes, e.g.
                // 10Hr-30min-05sec, which yields 10, 30 and 05 once the suffixes are removed.
                // Split always returns at least one part, so fewer than three parts throw here,
                // and the constructor's catch absorbs that.
                string[] strtime = Properties.Settings.Default.strschdlestart_time.ToString().Split(new char[] { '-' });
                if (strtime.Length > 0)
                {
                    hour1 = strtime[0].ToString().Replace("Hr", "");
                    mnt = strtime[1].ToString().Replace("min", "");
                    sec = strtime[2].ToString().Replace("sec", "");

                }
                ((ComboBoxItem)hour.SelectedItem).Content = hour1;
                ((ComboBoxItem)minute.SelectedItem).Content = mnt;
                ((ComboBoxItem)seconds.SelectedItem).Content = sec;
                ((ComboBoxItem)days.SelectedItem).Content = Properties.Settings.Default.strschdlday.ToString();
                ((ComboBoxItem)dates.SelectedItem).Content = Properties.Settings.Default.strschldate.ToString();
                // Only the stored name is lowercased, so Quick Scan and QUICK SCAN both match.
                if (Properties.Settings.Default.strschdlname.ToString().ToLower() == "quick scan")
                {
                    quickScan.IsChecked = true;
                    fullScan.IsChecked = false;
                }
                else
                {
                    quickScan.IsChecked = false;
                    fullScan.IsChecked = true;
                }
            }

        }
        #endregion

        #region Scheduling

        #region btnschdl_Click
        /// <summary>
        /// Enable Schedule: builds one Task Scheduler definition for the chosen type (Daily,
        /// Weekly, Monthly, OnIdle or OnStartUp) and registers it in the root folder under a fixed
        /// name per type. It then records it through SaveScan_Details, which reloads the page. The
        /// timed types need hour, minute and second to be chosen first.
        /// </summary>
        private void Button_Click_1(object sender, MouseButtonEventArgs e)
        {
            try
            {

                // Only the Select resource text is turned away. Any other text that matches none
                // of the branches below registers nothing and shows no message.
                if (rptsccombo.SelectionBoxItem.ToString().Trim() != null && rptsccombo.SelectionBoxItem.ToString().Trim() != Properties.Resources.Select)
                {
                    // Anything thrown while building or registering the task lands in the catch
                    // below, which tells the user; SaveScan_Details is not reached.
                    try
                    {
                        using (TaskService tss = new TaskService())
                        {
                            TaskDefinition td = tss.NewTask();
                            td.RegistrationInfo.Description = "PC Smart Cleanup";

                            td.Principal.LogonType = TaskLogonType.InteractiveTokenOrPassword;
                            // RunLevel Highest makes the task run elevated. Registering such a
                            // task needs matching rights, and a refusal ends in the catch.
                            td.Principal.RunLevel = TaskRunLevel.Highest;


                            // These settings let the scan start and keep running on battery, start
                            // as soon as possible after a missed start, and run whether or not the
                            // machine is idle or online. AllowHardTerminate false keeps the task
                            // from being forced to end.
                            td.Settings.DisallowStartIfOnBatteries = false;
                            td.Settings.StopIfGoingOnBatteries = false;
                            td.Settings.AllowHardTerminate = false;
                            td.Settings.StartWhenAvailable = true;
                            td.Settings.RunOnlyIfNetworkAvailable = false;
                            td.Settings.IdleSettings.StopOnIdleEnd = false;
                            td.Settings.IdleSettings.RestartOnIdle = false;
                            td.Settings.AllowDemandStart = true;

                            td.Settings.Enabled = true;
                            td.Settings.Hidden = false;
                            td.Settings.RunOnlyIfIdle = false;
                            td.Settings.WakeToRun = false;

                            string msg;
                            if (rptsccombo.SelectionBoxItem.ToString().Trim() == Properties.Resources.Daily)
                            {
                                // HH, MM and SS are the texts shown while a part is not chosen.
                                // Each missing part shows its own message and returns before
                                // anything is registered.
                                if (hour.Text == "HH")
                                {
                                    msg = pridelin.winForm.msgboxnotice.ShowBox("OOPS!", "Please Choose Hour");
                                    return;
                                }
                                if (minute.Text == "MM")
                                {
                                    msg = pridelin.winForm.msgboxnotice.ShowBox("OOPS!", "Please Choose Minutes");
                                    return;
                                }
                                if (seconds.Text == "SS")
                                {
                                    msg = pridelin.winForm.msgboxnotice.ShowBox("OOPS!", "Please Choose Seconds");
                                    return;
                                }

                                DailyTrigger daily = td.Triggers.Add(new DailyTrigger { DaysInterval = 1 });
                                // The start boundary is today at the chosen time: 14, 05 and 00
                                // give today at 14:05:00. Convert.ToInt32 reads the two-digit
                                // texts from Bindhours and Bindminuteseconds, turning 05 into 5.
                                daily.StartBoundary = DateTime.Today + new TimeSpan(Convert.ToInt32(hour.Text), Convert.ToInt32(minute.Text), Convert.ToInt32(seconds.Text));

                                // The action starts the executable in the base directory with
                                // -schtsk, the same command line used for every task type here.
                                td.Actions.Add(new ExecAction(@"""" + AppDomain.CurrentDomain.BaseDirectory + "pridelin.exe" + @"""", "-schtsk", null));
                                // ScheduletaskDelete runs before registration.
                                // RegisterTaskDefinition then creates or replaces the task of this
                                // name.
                                objoth.ScheduletaskDelete();
                                tss.RootFolder.RegisterTaskDefinition(@"pridelin_Daily", td);
                                if (isclose == 1)
                                {
                                    tss.RootFolder.DeleteTask(Properties.Settings.Default.strschdlname.ToString());
                                }
                                SaveScan_Details(@"pridelin_Daily");

                            }
                            else if (rptsccombo.SelectionBoxItem.ToString().Trim() == Properties.Resources.Weekly)
                            {
                                if (hour.Text == "HH")
                                {
                                    msg = pridelin.winForm.msgboxnotice.ShowBox("OOPS!", "Please Choose Hour");
                                    return;
                                }
                                if (minute.Text == "MM")
                                {
                                    msg = pridelin.winForm.msgboxnotice.ShowBox("OOPS!", "Please Choose Minutes");
                                    return;
                                }
                                if (seconds.Text == "SS")
                                {
                                    msg = pridelin.winForm.msgboxnotice.ShowBox("OOPS!", "Please Choose Seconds");
                                    return;
                                }

                                // The trigger starts as Sunday and is replaced by the day chosen
                                // in the days combo. A name matching no weekday resource falls to
                                // Saturday, and null content selects all days.
                                WeeklyTrigger weekly = td.Triggers.Add(new WeeklyTrigger { DaysOfWeek = DaysOfTheWeek.Sunday, WeeksInterval = 1 });

                                weekly.StartBoundary = DateTime.Today + new TimeSpan(Convert.ToInt32(hour.Text), Convert.ToInt32(minute.Text), Convert.ToInt32(seconds.Text));


                                if (((ComboBoxItem)days.SelectedItem).Content != null)
                                {
                                    string day = ((ComboBoxItem)days.SelectedItem).Content.ToString();
                                    if (day == Properties.Resources.Sunday)
                                        weekly.DaysOfWeek = DaysOfTheWeek.Sunday;
                                    else if (day == Properties.Resources.Monday)
                                        weekly.DaysOfWeek = DaysOfTheWeek.Monday;
                                    else if (day == Properties.Resources.Tuesday)
                                        weekly.DaysOfWeek = DaysOfTheWeek.Tuesday;
                                    else if (day == Properties.Resources.Wednesday)
                                        weekly.DaysOfWeek = DaysOfTheWeek.Wednesday;
                                    else if (day == Properties.Resources.Thursday)
                                        weekly.DaysOfWeek = DaysOfTheWeek.Thursday;
                                    else if (day == Properties.Resources.Friday)
                                        weekly.DaysOfWeek = DaysOfTheWeek.Friday;
                                    else
                                        weekly.DaysOfWeek = DaysOfTheWeek.Saturday;

                                }
                                else
                                    weekly.DaysOfWeek = DaysOfTheWeek.AllDays;



                                td.Actions.Add(new ExecAction(@"""" + AppDomain.CurrentDomain.BaseDirectory + "pridelin.exe" + @"""", "-schtsk", null));
                                objoth.ScheduletaskDelete();
                                tss.RootFolder.RegisterTaskDefinition(@"pridelin_Weekly", td);
                                if (isclose == 1)
                                {
                                    tss.RootFolder.DeleteTask(Properties.Settings.Default.strschdlname.ToString());
                                }
                                SaveScan_Details(@"pridelin_Weekly");

                            }
                            else if (rptsccombo.SelectionBoxItem.ToString().Trim() == Properties.Resources.Monthly)
                            {
                                if (hour.Text == "HH")
                                {
                                    msg = pridelin.winForm.msgboxnotice.ShowBox("OOPS!", "Please Choose Hour");
                                    return;
                                }
                                if (minute.Text == "MM")
                                {
                                    msg = pridelin.winForm.msgboxnotice.ShowBox("OOPS!", "Please Choose Minutes");
                                    return;
                                }
                                if (seconds.Text == "SS")
                                {
                                    msg = pridelin.winForm.msgboxnotice.ShowBox("OOPS!", "Please Choose Seconds");
                                    return;
                                }

                                // With no date content, no trigger is added, nothing is registered
                                // and no message appears.
                                if (((ComboBoxItem)dates.SelectedItem).Content != null)
                                {
                                    MonthlyTrigger monthly = td.Triggers.Add(new MonthlyTrigger(1, MonthsOfTheYear.AllMonths));
                                    monthly.StartBoundary = DateTime.Today + new TimeSpan(Convert.ToInt32(hour.Text), Convert.ToInt32(minute.Text), Convert.ToInt32(seconds.Text));
                                    // The chosen date becomes the only day of the month, e.g. 15
                                    // runs on the 15th of every month.
                                    monthly.DaysOfMonth = new int[] { Convert.ToInt32(((ComboBoxItem)dates.SelectedItem).Content.ToString()) };
                                    monthly.MonthsOfYear = MonthsOfTheYear.AllMonths;


                                    td.Actions.Add(new ExecAction(@"""" + AppDomain.CurrentDomain.BaseDirectory + "pridelin.exe" + @"""", "-schtsk", null));
                                    objoth.ScheduletaskDelete();
                                    tss.RootFolder.RegisterTaskDefinition(@"pridelin_Monthly", td);
                                    if (isclose == 1)
                                    {
                                        tss.RootFolder.DeleteTask(Properties.Settings.Default.strschdlname.ToString());
                                    }
                                    SaveScan_Details(@"pridelin_Monthly");

                                }
                            }
                            else if (rptsccombo.SelectionBoxItem.ToString().Trim() == Properties.Resources.OnIdle)
                            {
                                // An idle trigger needs no time, so this type skips the hour,
                                // minute and second checks.
                                td.Triggers.Add(new IdleTrigger());

                                td.Actions.Add(new ExecAction(@"""" + AppDomain.CurrentDomain.BaseDirectory + "pridelin.exe" + @"""", "-schtsk", null));
                                objoth.ScheduletaskDelete();
                                tss.RootFolder.RegisterTaskDefinition(@"pridelin_OnIdle", td);
                                if (isclose == 1)
                                {
                                    tss.RootFolder.DeleteTask(Properties.Settings.Default.strschdlname.ToString());
                                }
                                SaveScan_Details(@"pridelin_OnIdle");
                            }
                            else if (rptsccombo.SelectionBoxItem.ToString().Trim() == "OnStartUp")
                            {
                                // OnStartUp is compared with a literal, not a resource string.
                                // Like WindowsStartup, the trigger fires four minutes after boot.
                                BootTrigger boot = td.Triggers.Add(new BootTrigger { Enabled = true });
                                boot.Delay = TimeSpan.FromMinutes(4);


                                td.Actions.Add(new ExecAction(@"""" + AppDomain.CurrentDomain.BaseDirectory + "pridelin.exe" + @"""", "-schtsk", null));
                                objoth.ScheduletaskDelete();
                                tss.RootFolder.RegisterTaskDefinition(@"pridelin_onstartup", td);
                                if (isclose == 1)
                                {
                                    tss.RootFolder.DeleteTask(Properties.Settings.Default.strschdlname.ToString());
                                }
                                SaveScan_Details(@"pridelin_onstartup");
                            }

                        }
                    }
                    catch (Exception)
                    {
                        // One generic warning covers any failure while building, registering or
                        // recording. SaveScan_Details swallows its own errors, so those never
                        // reach this catch.
                        msgboxnotice.ShowBox(Properties.Resources.Warning, Properties.Resources.SomeerroroccuredPleasetryagain);
                    }
                    MemoryManagement.FlushMemory();
                }
                else
                {
                    string msg = pridelin.winForm.msgboxnotice.ShowBox(Properties.Resources.Warning, Properties.Resources.Please_Choose_Run_Type);

                }
            }
            catch
            {
            }
        }
        private void Button_Click_3(object sender, MouseButtonEventArgs e)
        {
            // Disable Schedule: the scheduled task and its Schedule_Details row are removed.
            try
            {
                objoth.ScheduletaskDelete();
                objoth.TruncateScheduleDetails();
                // The summary lines are cleared in place; the page is not reloaded.
                txttaskname.Text = string.Empty;
                taskdefination.Text = string.Empty;
            }
            catch
            {
                msgboxnotice.ShowBox(Properties.Resources.Warning, Properties.Resources.SomeerroroccuredPleasetryagain);
            }
        }
        #endregion

        #region Bind Hours, Minutes, Seconds
        /// <summary>
        /// Bind Hours 
        /// </summary>
        private void Bindhours()
        {
            // Adds 00 to 23 as two-digit strings, e.g. 7 becomes 07, which Convert.ToInt32 later
            // reads back as hours.
            string hoursadd = "";
            for (int i = 0; i <= 23; i++)
            {
                if (i.ToString().Length < 2)
                {
                    hoursadd = "0" + i.ToString();
                }
                else
                    hoursadd = i.ToString();
                hour.Items.Add(hoursadd);
            }
        }
        /// <summary>
        /// Bind Minutes And Seconds
        /// </summary>
        private void Bindminuteseconds()
        {
            // Fills the minute and second combos with the same 00 to 59 strings in one loop.
            string minutesadd = "";
            string secondsadd = "";

            for (int i = 0; i <= 59; i++)
            {
                if (i.ToString().Length < 2)
                {
                    secondsadd = "0" + i.ToString();

                    minutesadd = "0" + i.ToString();
                }
                else
                {
                    minutesadd = i.ToString();
                    secondsadd = i.ToString();
                }
                seconds.Items.Add(secondsadd);
                minute.Items.Add(minutesadd);
            }
        }
        #endregion

        #region SaveScan_Details
        /// <summary>
        /// Records the chosen schedule in Schedule_Details and, after a successful write, adds a
        /// setting_logs row. It then replaces this control with a fresh settings instance so the
        /// summary is read again. taskname is one of the five "pridelin_" names registered by
        /// Button_Click_1.
        /// </summary>
        public void SaveScan_Details(string taskname)
        {

            try
            {
                string hour1 = "";
                string rptcmbval = "";
                string hourval = "";
                string minuteval = "";
                string secondval = "";
                string daysval = "";
                string tasknamenew = "";
                string datesval = "";

                rptcmbval = rptsccombo.SelectionBoxItem.ToString();
                // Defaults for OnIdle and OnStartUp, which have no chosen time. They format as
                // 12:4:4 PM, because 12 is not below 12.
                hour1 = "12";
                hourval = "12";
                minuteval = "4";
                secondval = "4";
                daysval = days.SelectionBoxItem.ToString();
                tasknamenew = taskname.ToString();
                datesval = "1";
                if (Convert.ToInt32(hourval) < (12)) { hourval = hourval + ":" + minuteval + ":" + secondval + " AM"; } else { hourval = hourval + ":" + minuteval + ":" + secondval + " PM"; }

                // Timed types replace the defaults with the combo values. 14, 05 and 00 give
                // 14:05:00 PM, and 09, 30 and 00 give 09:30:00 AM: the 24-hour number is kept and
                // the designator depends on the hour alone.
                if (taskname != "pridelin_onstartup" && taskname != "pridelin_OnIdle")
                {
                    rptcmbval = rptsccombo.SelectionBoxItem.ToString();
                    hourval = hour.SelectedValue.ToString();
                    hour1 = hour.SelectedValue.ToString();
                    minuteval = minute.SelectedValue.ToString();
                    secondval = seconds.SelectedValue.ToString();
                    daysval = days.SelectionBoxItem.ToString();
                    tasknamenew = taskname.ToString();
                    datesval = dates.SelectionBoxItem.ToString();
                    if (Convert.ToInt32(hourval) < (12)) { hourval = hourval + ":" + minuteval + ":" + secondval + " AM"; } else { hourval = hourval + ":" + minuteval + ":" + secondval + " PM"; }
                }

                string scantypenew = "";
                // If neither radio button is checked, the scan type stays empty.
                if ((bool)quickScan.IsChecked)
                {
                    scantypenew = "Quick Scan";
                }
                else if ((bool)fullScan.IsChecked)
                {
                    scantypenew = "Full Scan";
                }

                DataTable dttask = new DataTable();
                // Substring(9) drops the prefix, so pridelin_Weekly becomes Weekly. A matching
                // opr_type row sends the method down the update path.
                taskstr = taskname.Substring(9);
                dttask = SQL_opt.operation_Select("Select * from Schedule_Details where opr_type='" + EscapeSql(taskstr) + "'");
                if (dttask.Rows.Count > 0)
                {
                    taskval = 1;
                }

                String strQueryf = "";
                String strScheduleQuery = "";
                // The insert path runs when no matching row was found; a found row takes the
                // update path below.
                if (taskval != 1)
                {
                    System.Collections.Generic.Dictionary<string, string> schld = new System.Collections.Generic.Dictionary<string, string>();
                    schld.Add("opr_type", rptcmbval.ToString());
                    schld.Add("opr_start_time", hourval.ToString());
                    schld.Add("opr_day", daysval.ToString());
                    schld.Add("Scan_type", scantypenew.ToString());
                    schld.Add("Schedule_Name", tasknamenew.ToString());
                    schld.Add("Schdl_date", datesval.ToString());


                    strScheduleQuery = "";
                    // Every pass of this loop builds the same statement from the same values, so
                    // the text from the last pass is what runs. TruncateScheduleDetails is called
                    // on every pass, emptying Schedule_Details before the single insert.
                    for (int i = 0; i < schld.Count; i++)
                    {
                        var keyValue = schld.ElementAt(0);

                        var rptcmbvalq = EscapeSql(rptcmbval);
                        var hourvalq = EscapeSql(hourval);
                        var daysvalq = EscapeSql(daysval);
                        var scantypenewq = EscapeSql(scantypenew);
                        var tasknamenewq = EscapeSql(tasknamenew);
                        var datesvalq = EscapeSql(datesval);

                        if (taskname == "pridelin_onstartup")
                        {
                            objoth.TruncateScheduleDetails();
                            // Startup and idle rows store an empty time and day and a fixed
                            // description in Schdl_date.
                            strScheduleQuery = "Insert into Schedule_Details(opr_type,opr_start_time,opr_day,Scan_type," +
                                "Schedule_Name,Schdl_date) values('" + rptcmbvalq + "','','','" + scantypenewq + "','" + tasknamenewq + "','At System Startup')";
                        }
                        else if (taskname == "pridelin_OnIdle")
                        {
                            objoth.TruncateScheduleDetails();
                            strScheduleQuery = "Insert into Schedule_Details(opr_type,opr_start_time,opr_day,Scan_type," +
                               "Schedule_Name,Schdl_date) values('" + rptcmbvalq + "','','','" + scantypenewq + "','" + tasknamenewq + "','When Computer is Idle')";

                        }
                        else
                        {
                            if (taskname == "pridelin_Daily")
                            {
                                objoth.TruncateScheduleDetails();
                                // Daily, weekly and monthly rows store the formatted time and a
                                // description built from it, e.g. At 14:05:00 PM Everyday.
                                strScheduleQuery = "Insert into Schedule_Details(opr_type,opr_start_time,opr_day,Scan_type," +
                              "Schedule_Name,Schdl_date) values('" + rptcmbvalq + "','" + hourvalq + "','','" + scantypenewq + "','" + tasknamenewq + "','At " + hourvalq + " Everyday ')";
                            }
                            else if (taskname == "pridelin_Weekly")
                            {
                                objoth.TruncateScheduleDetails();
                                strScheduleQuery = "Insert into Schedule_Details(opr_type,opr_start_time,opr_day,Scan_type," +
                              "Schedule_Name,Schdl_date) values('" + rptcmbvalq + "','" + hourvalq + "','" + daysvalq + "','" + scantypenewq + "','" + tasknamenewq + "','At " + hourvalq + " every " + daysvalq + " of every week')";
                            }
                            else
                            {
                                objoth.TruncateScheduleDetails();
                                strScheduleQuery = "Insert into Schedule_Details(opr_type,opr_start_time,opr_day,Scan_type," +
                               "Schedule_Name,Schdl_date) values('" + rptcmbvalq + "','" + hourvalq + "','','" + scantypenewq + "','" + tasknamenewq + "','At " + hourvalq + " on day " + datesvalq + " of every Month')";
                            }

                        }
                    }
                    strScheduleQuery += ";";

                  
                    // Success shows a confirmation and sets stval, then goes on to the log and the
                    // reload. Failure warns and returns without reloading the page.
                    int affected = SQL_data.ExecuteNonQuery(strScheduleQuery);
                    if (affected >= 0)
                    {

                        string msg = pridelin.winForm.msgboxnotice.ShowBox("Schedular Added Successfully!", "");
                        
                        stval = "1";
                    }
                    else
                    {
                        
                        string msg = pridelin.winForm.msgboxnotice.ShowBox(Properties.Resources.Warning, Properties.Resources.SomeerroroccuredPleasetryagain);
                        return;
                    }
                }
                else
                {

                    System.Collections.Generic.Dictionary<string, string> schld = new System.Collections.Generic.Dictionary<string, string>();


                    rptcmbval = "";
                    scantypenew = "";
                    // The update path works out the same values as the insert path. The
                    // comparisons are written the other way round but give the same AM/PM result.
                    if (taskname == "pridelin_onstartup" || taskname == "pridelin_OnIdle")
                    {
                        rptcmbval = rptsccombo.SelectionBoxItem.ToString();
                        hour1 = "12";
                        hourval = "12";
                        minuteval = "4";
                        secondval = "4";
                        daysval = days.SelectionBoxItem.ToString();
                        tasknamenew = taskname.ToString();
                        datesval = "1";
                        if (Convert.ToInt32(hourval) >= (12)) { hourval = hourval + ":" + minuteval + ":" + secondval + " PM"; } else { hourval = hourval + ":" + minuteval + ":" + secondval + " AM"; }
                    }
                    else
                    {
                        rptcmbval = rptsccombo.SelectionBoxItem.ToString();
                        hourval = hour.SelectedValue.ToString();
                        hour1 = hour.SelectedValue.ToString();
                        minuteval = minute.SelectedValue.ToString();
                        secondval = seconds.SelectedValue.ToString();
                        daysval = days.SelectionBoxItem.ToString();
                        tasknamenew = taskname.ToString();
                        datesval = dates.SelectionBoxItem.ToString();
                        if (Convert.ToInt32(hourval) >= (12)) { hourval = hourval + ":" + minuteval + ":" + secondval + " PM"; } else { hourval = hourval + ":" + minuteval + ":" + secondval + " AM"; }
                    }

                    scantypenew = "";
                    if ((bool)quickScan.IsChecked)
                    {
                        scantypenew = "Quick Scan";
                    }
                    else if ((bool)fullScan.IsChecked)
                    {
                        scantypenew = "Full Scan";
                    }

                    schld.Add("opr_type", rptcmbval.ToString());
                    schld.Add("opr_start_time", hourval.ToString());
                    schld.Add("opr_day", daysval.ToString());
                    schld.Add("Scan_type", scantypenew.ToString());
                    schld.Add("Schedule_Name", tasknamenew.ToString());
                    schld.Add("Schdl_date", datesval.ToString());


                    strScheduleQuery = "";
                    for (int i = 0; i < schld.Count; i++)
                    {
                        var keyValue = schld.ElementAt(0);

                        var rptcmbvalq = EscapeSql(rptcmbval);
                        var hourvalq = EscapeSql(hourval);
                        var daysvalq = EscapeSql(daysval);
                        var scantypenewq = EscapeSql(scantypenew);
                        var tasknamenewq = EscapeSql(tasknamenew);
                        var datesvalq = EscapeSql(datesval);

                        if (taskval == 1)
                        {
                            if (taskname == "pridelin_onstartup")
                            {
                                // Updates find the row by matching opr_type against taskstr and
                                // reset status to 0 along with the new values.
                                strScheduleQuery = "update Schedule_Details set opr_type='" + rptcmbvalq + "',opr_start_time='',opr_day='',Scan_type='" + scantypenewq + "'," +
                               "Schedule_Name='" + tasknamenewq + "',status=" + 0 + ",Schdl_date='At System Startup'" +
                               "where opr_type='" + EscapeSql(taskstr) + "'";

                            }
                            else if (taskname == "pridelin_OnIdle")
                            {
                                strScheduleQuery = "update Schedule_Details set opr_type='" + rptcmbvalq + "',opr_start_time='',opr_day='',Scan_type='" + scantypenewq + "'," +
                              "Schedule_Name='" + tasknamenewq + "',status=" + 0 + ",Schdl_date='When Computer is Idle'" +
                              "where opr_type='" + EscapeSql(taskstr) + "'";
                            }
                            else
                            {
                                if (taskname == "pridelin_Daily")
                                {
                                    strScheduleQuery = "update Schedule_Details set opr_type='" + rptcmbvalq + "',opr_start_time='" + hourvalq + "',opr_day=''," +
                                  "Scan_type='" + scantypenewq + "',Schedule_Name='" + tasknamenewq + "',status=" + 0 + ",Schdl_date='At " + hourvalq + " Everyday '" +
                                  "where opr_type='" + EscapeSql(taskstr) + "'";
                                }
                                else if (taskname == "pridelin_Weekly")
                                {
                                    strScheduleQuery = "update Schedule_Details set opr_type='" + rptcmbvalq + "',opr_start_time='" + hourvalq + "',opr_day='" + daysvalq + "'," +
                                  "Scan_type='" + scantypenewq + "',Schedule_Name='" + tasknamenewq + "',status=" + 0 + ",Schdl_date='At " + hourvalq + " every " + daysvalq + " of every week'" +
                                  "where opr_type='" + EscapeSql(taskstr) + "'";
                                }
                                else
                                {
                                    strScheduleQuery = "update Schedule_Details set opr_type='" + rptcmbvalq + "',opr_start_time='" + hourvalq + "',opr_day=''," +
                                  "Scan_type='" + scantypenewq + "',Schedule_Name='" + tasknamenewq + "',status=" + 0 + ",Schdl_date='At " + hourvalq + " on day " + datesvalq + " of every Month'" +
                                  "where opr_type='" + EscapeSql(taskstr) + "'";
                                }
                            }
                        }
                    }
                    strScheduleQuery += ";";
                    
                    int affected = SQL_data.ExecuteNonQuery(strScheduleQuery);
                    if (affected >= 0)
                    {

                      
                        string msg = pridelin.winForm.msgboxnotice.ShowBox(Properties.Resources.SchedularUpdatedSuccessfully, "");
                      
                        stval = "1";
                    }
                    else
                    {
                        string msg = pridelin.winForm.msgboxnotice.ShowBox(Properties.Resources.Warning, Properties.Resources.SomeerroroccuredPleasetryagain);
                        return;
                    }

                }


                // This label becomes the Type column of the setting_logs row.
                shedulesettingsval = "Schedule Scan"; 

                setdate = DateTime.Now.ToString();

                if (stval == "1")
                {
                    // Createdon is the current time as yyyy-MM-dd HH:mm:ss with a fixed fractional
                    // suffix appended.
                    string logcat = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ".123123";
                    String strunique = "Insert into setting_logs(Createdon,Type) values('" + logcat + "','" + shedulesettingsval + "')";
                    SQL_data.ExecuteNonQuery(strunique);
                }

                // A fresh settings instance is loaded, so its constructor rereads Schedule_Details
                // and the tasks for the summary; this instance is replaced.
                MainWindow objMain = System.Windows.Application.Current.MainWindow as MainWindow;
                objMain.setmainmenu("setting");
                settings s = new settings();
                Othersettings.loadControl(s);
            }
            catch
            {
            }
        }
        #endregion

        #region rptsccombo_SelectionChanged
        /// <summary>
        /// Enables only the inputs the chosen type uses: the time combos for Daily, time plus day
        /// for Weekly, time plus date for Monthly, and none for OnIdle and OnStartUp. Unrecognised
        /// text leaves every control as it was.
        /// </summary>
        private void rptsccombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (((ComboBoxItem)rptsccombo.SelectedItem).Content != null)
            {
                string str = ((ComboBoxItem)rptsccombo.SelectedItem).Content.ToString();
                if (str == Properties.Resources.Daily)
                {
                    dates.IsEnabled = false;
                    days.IsEnabled = false;
                    txtday.IsEnabled = false;
                    txtdate.IsEnabled = false;

                    hour.IsEnabled = true;
                    minute.IsEnabled = true;
                    seconds.IsEnabled = true;
                }
                else if (str == Properties.Resources.Weekly)
                {
                    dates.IsEnabled = false;
                    days.IsEnabled = true;
                    txtday.IsEnabled = true;
                    txtdate.IsEnabled = false;

                    hour.IsEnabled = true;
                    minute.IsEnabled = true;
                    seconds.IsEnabled = true;
                }
                else if (str == Properties.Resources.Monthly)
                {
                    dates.IsEnabled = true;
                    days.IsEnabled = false;
                    txtday.IsEnabled = false;
                    txtdate.IsEnabled = true;

                    hour.IsEnabled = true;
                    minute.IsEnabled = true;
                    seconds.IsEnabled = true;
                }
                else if (str == Properties.Resources.OnIdle)
                {
                    dates.IsEnabled = false;
                    days.IsEnabled = false;
                    txtday.IsEnabled = false;
                    txtdate.IsEnabled = false;

                    hour.IsEnabled = false;
                    minute.IsEnabled = false;
                    seconds.IsEnabled = false;
                }
                else if (str == "OnStartUp")
                {
                    dates.IsEnabled = false;
                    days.IsEnabled = false;
                    txtday.IsEnabled = false;
                    txtdate.IsEnabled = false;

                    hour.IsEnabled = false;
                    minute.IsEnabled = false;
                    seconds.IsEnabled = false;
                }
            }
        }

        #endregion
        #endregion
        #endregion

        /// <summary>
        /// Opens on the General tab. That handler ignores its event arguments, so null is passed.
        /// </summary>
        private void UserControl_Loaded_1(object sender, RoutedEventArgs e)
        {
            gensettings_MouseLeftButtonDown(this, null);
        }

        /// <summary>
        /// Passes a newly built settings instance, whose constructor reloads settings and tasks, to
        /// the Security dialog in chgpass mode. ShowDialog is modal, so this handler waits until
        /// the dialog closes. Opacity is lowered slightly for the dialog and is not restored in
        /// this method.
        /// </summary>
        private void btnpass_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MainWindow window = System.Windows.Application.Current.MainWindow as MainWindow;
            settings o = new settings();
            pridelin.winForm.Security set = new pridelin.winForm.Security(o, "chgpass");
            set.Owner = window;
            this.Opacity = 0.98;
            set.ShowDialog();
        }

        /// <summary>
        /// Restore defaults: after a confirmation that returns 1, and only while no signature
        /// download is running, calls updatesettings and confirms with a modal popup. It then
        /// restarts the application: Restart starts a new instance through Windows Forms and
        /// Shutdown ends this one. While a download runs, a modal notice appears and nothing
        /// changes.
        /// </summary>
        private void TextBlock_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            string msg = pridelin.winForm.msgboxnotice.ShowBox(Properties.Resources.Warning,Properties.Resources.AreYouSurewanttomoveonDefaultSettings);
            if (msg == "1")
            {
                if (pridelin.winForm.Downloadpopup.download_viruschk != "running")
                {
                    objoth.updatesettings();
                    MainWindow window = System.Windows.Application.Current.MainWindow as MainWindow;

                    popupmsg pmsg = new popupmsg("", "", Properties.Resources.SettingsSavedSuccessfully, "", "", Properties.Resources.ok);
                    pmsg.Owner = window;
                    pmsg.ShowDialog();

                    System.Windows.Forms.Application.Restart();
                    System.Windows.Application.Current.Shutdown();
                }
                else
                {
                    MainWindow window = System.Windows.Application.Current.MainWindow as MainWindow;
                    popupmsg pmsg = new popupmsg(Properties.Resources.Alert, "", Properties.Resources.PleasewaitSignatureDownloadProcessisrunnning, "", "", Properties.Resources.ok);
                    pmsg.Owner = window;
                    pmsg.ShowDialog();
                }
            }
        }
    }
}
