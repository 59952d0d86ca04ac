namespace pridelin
{
    using System;
    using System.Data;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using Microsoft.Win32;
    using pridelin.classes;
    using pridelin.controls;
    using pridelin.Implementation;
    using pridelin.winForm;
    using SQLiteHelper;

    /// <summary>
    /// The main window: the menu, the page host grd and the dimming overlay grdopa.
    /// </summary>
    public partial class MainWindow : Window
    {
        public static MainWindow mfobj;
        public static string folderscan = "";
        public static Alertmsgbox offer;
        /// <summary>
        /// The product code sent to the service's version check.
        /// </summary>
        public static string checkversiontype = "pridelin";

        public MainWindow()
        {
            mfobj = this;
            InitializeComponent();
        }

        /// <summary>
        /// The start paths of App.mArgs: none shows the splash, then home; -schtsk runs the task
        /// start and any due scheduled scan; a folder path runs the task start too (signatures and
        /// cached settings), then opens home, which starts the scan.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SystemInfo.Fill();
            string licence = Scan.readlicence();
            if (licence == "none")
            {
                // First run: the trial sign-up, which restarts the program or ends it.
                new Newregister().ShowDialog();
                return;
            }
            if (licence == "expired")
            {
                new expirepopup(Scan.takeremainingdays, "expired") { Owner = this }.ShowDialog();
            }
            new Thread(servicecheck) { IsBackground = true }.Start();
            if (App.mArgs == null)
            {
                SplashWindow splash = new SplashWindow();
                splash.Closed += (s, a) =>
                {
                    openpage("home");
                    offeractivation();
                };
                splash.Show();
            }
            else if (App.mArgs[0] == "-schtsk")
            {
                new loadFromTask().all();
                new Othersettings().getschedulefunction();
            }
            else
            {
                new loadFromTask().all();
                openpage("home");
            }
        }

        /// <summary>
        /// The service's version row (support contact) and its events, stored for the screens.
        /// </summary>
        private void servicecheck()
        {
            Othersettings service = new Othersettings();
            service.checkversion();
            SQLiteDatabase SQL_data = new SQLiteDatabase();
            if (SQL_data.GetDataTable("select * from Anti_Events").Rows.Count == 0)
            {
                service.download_Events();
            }
            DataTable last = SQL_data.GetDataTable("select max(cast(Ws_Event_id as integer)) as id from Anti_Events");
            service.download_NewEvents(last.Rows.Count > 0 ? last.Rows[0]["id"].ToString() : "0");
        }

        /// <summary>
        /// The activation offer for an unpaid user: with no scan yet it asks to scan, else it
        /// shows the last scan's issues; a last scan that found none gets no offer.
        /// </summary>
        private void offeractivation()
        {
            if (Scan.registertype == "Paid Version")
            {
                return;
            }
            DataTable dt = new SQLiteDatabase().GetDataTable("SELECT * FROM LogDetails  where LogEntry<>'Scan Start' order by id desc limit 1");
            int error = 0;
            if (dt.Rows.Count > 0)
            {
                int.TryParse(dt.Rows[0]["virus"].ToString(), out error);
                if (error == 0)
                {
                    return;
                }
            }
            object demoscan = null;
            using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"Software\PC Smart Cleanup"))
            {
                demoscan = rk == null ? null : rk.GetValue("demoscan");
            }
            grdopa.Visibility = Visibility.Visible;
            new popup_activation(error, Convert.ToString(demoscan ?? "0"), "") { Owner = this }.ShowDialog();
            grdopa.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Marks the current menu item: "home", "scan", "setting", "logs", "update", "about" or
        /// "support".
        /// </summary>
        public void setmainmenu(string item)
        {
            foreach (TextBlock entry in menu.Children)
            {
                bool current = (string)entry.Tag == item;
                entry.FontWeight = current ? FontWeights.Bold : FontWeights.Normal;
                entry.Background = current ? Brushes.SteelBlue : Brushes.Transparent;
            }
        }

        private void menu_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            openpage((string)((TextBlock)sender).Tag);
        }

        /// <summary>
        /// With "Password protect settings" on, settings open only after the settings password.
        /// </summary>
        private bool settingsunlocked()
        {
            if (new SQLiteDatabase().GetDataTable("select id from settings where setting_key=@0 and setting_value=@1", "Password_Protect", "True").Rows.Count == 0)
            {
                return true;
            }
            grdopa.Visibility = Visibility.Visible;
            bool? match = new Security(null, "check") { Owner = this }.ShowDialog();
            grdopa.Visibility = Visibility.Hidden;
            return match == true;
        }

        private void openpage(string item)
        {
            if (item == "update")
            {
                grdopa.Visibility = Visibility.Visible;
                new Newupdate { Owner = this }.ShowDialog();
                grdopa.Visibility = Visibility.Hidden;
                return;
            }
            if (item == "setting" && !settingsunlocked())
            {
                return;
            }
            setmainmenu(item);
            switch (item)
            {
                case "scan": Othersettings.loadControl(new mainscan()); break;
                case "setting": Othersettings.loadControl(new settings()); break;
                case "logs": Othersettings.loadControl(new logDetails()); break;
                case "about": Othersettings.loadControl(new about()); break;
                case "support": Othersettings.loadControl(new Supportdoc()); break;
                default: Othersettings.loadControl(new home()); break;
            }
        }
    }
}
