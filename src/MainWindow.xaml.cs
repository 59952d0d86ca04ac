namespace pridelin
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using pridelin.classes;
    using pridelin.controls;
    using pridelin.Implementation;
    using pridelin.winForm;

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
        /// start and any due scheduled scan; a folder path opens home, which starts the scan.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SystemInfo.Fill();
            if (App.mArgs == null)
            {
                SplashWindow splash = new SplashWindow();
                splash.Closed += (s, a) => openpage("home");
                splash.Show();
            }
            else if (App.mArgs[0] == "-schtsk")
            {
                new loadFromTask().all();
                new Othersettings().getschedulefunction();
            }
            else
            {
                openpage("home");
            }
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

        private void openpage(string item)
        {
            if (item == "update")
            {
                grdopa.Visibility = Visibility.Visible;
                new Newupdate { Owner = this }.ShowDialog();
                grdopa.Visibility = Visibility.Hidden;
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
