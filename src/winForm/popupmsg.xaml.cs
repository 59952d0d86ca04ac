namespace pridelin.winForm
{
    using pridelin.controls;
    using System;
	using System.Windows;
    using System.Windows.Media.Animation;
    using System.Timers;
    using System.Windows.Markup;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;

    public partial class popupmsg : Window
	{

        #region Declarations ************************************************

        /// <summary>
        /// Static; each timerstart call replaces it with a new timer for the popup that starts it.
        /// </summary>
        public static DispatcherTimer dt = new DispatcherTimer();
        /// <summary>
        /// The scan screen reads the user's choice from here. It holds Resources.ok or
        /// Resources.Cancel_Log and keeps the last value until another choice is clicked.
        /// </summary>
        public static string btnvalue = "";
        DateTime st_time;

        #endregion

        #region Constructor *************************************************

        public popupmsg()
		{ this.InitializeComponent(); }

        #endregion

        #region Private Methods *********************************************

        /// <summary>
        /// Runs once a second while the timer is on, so a minimised popup is brought straight back
        /// to Normal.
        /// </summary>
        private void dt_Tick(object sender, EventArgs e)
        {
            popupmsg f_obj = this;
            if (f_obj.WindowState == WindowState.Minimized)
            {
                f_obj.WindowState = WindowState.Normal;
            }
        }

        public void timerstart()
        {
            try
            {
                st_time = DateTime.Now;
                dt.Stop();
                dt = new DispatcherTimer();
                dt.Interval = new TimeSpan(0, 0, 1);
                dt.Tick += new EventHandler(dt_Tick);
                dt.Start();
            }
            catch { }
        }

        #endregion

        #region Public Methods **********************************************

        /// <summary>
        /// Initializes a new instance of the "popupmsg" class.
        /// </summary>
        /// <param name="title">"string" type, tooltip title.</param>
        /// <param name="msg1">"string" type, master user message.</param>
        /// <param name="msg2">"string" type, regular user message.</param>
        /// <param name="msg3">"string" type, bold text.</param>
        /// <param name="buttonok">"string" type, ok button.</param>
        /// <param name="buttoncancel">"string" type, cancel button.</param>
        public popupmsg(string title,
                        string msg1,
                        string msg2,
                        string msg3,
                        string buttonok,
                        string buttoncancel)
        {
            this.InitializeComponent();

            txttitle.Text = title;
            txtmsg1.Text = msg1;
            txtmsg2.Text = msg2;
            txtmsg3.Text = msg3;
            txtbtnok.Text = buttonok;
            txtbtnclose.Text = buttoncancel;

            #region Buttons *********************************************

            // The OK image appears only when an OK caption is given. Hidden rather than Collapsed
            // keeps its space in row 4.
            if (txtbtnok.Text != string.Empty) { btnok.Visibility = Visibility.Visible; }
            else { btnok.Visibility = Visibility.Hidden; }

            #endregion
        }

        /// <summary>
        /// Method performs "cancelling" the action and returns flag to stop any "scan/clean" operation.
        /// </summary>
        private void btncancel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            btnvalue = pridelin.Properties.Resources.Cancel_Log;   // defining cancel message; false
            // Only the cancel paths clear functionchnage; the OK paths leave it as it is.
            mainscan.functionchnage = string.Empty;                      // clearing function name used for transition check
            this.Hide();
            this.Close();
        }

        /// <summary>
        /// Method performs "ok" functionality to continue with "scan/clean" operation.
        /// </summary>
        private void btnok_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            btnvalue = pridelin.Properties.Resources.ok;   // defining ok message; true
            this.Hide();
            this.Close();
        }

        /// <summary>
        /// Method performs "ok" functionality to continue with "scan/clean" operation.
        /// </summary>
        private void txtbtnok_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Hides the overlay that Window_Loaded_1 showed, so the main window is uncovered once
            // the popup closes.
            MainWindow.mfobj.grdopa.Visibility = Visibility.Hidden;
            btnvalue = pridelin.Properties.Resources.ok;   // defining ok message; true
            this.Close();
        }

        /// <summary>
        /// Method performs "cancelling" the action and returns flag to stop any "scan/clean" operation.
        /// </summary>
        private void txtbtnclose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MainWindow.mfobj.grdopa.Visibility = Visibility.Hidden;
            btnvalue = pridelin.Properties.Resources.Cancel_Log;   // defining cancel message; false
            mainscan.functionchnage = string.Empty;                      // clearing function name used for transition check
            this.Close();
        }

        /// <summary>
        /// Method performs loading of this "popupmsg" user control.
        /// </summary>
        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            // Covers the main window with grdopa while the popup is open. This needs
            // MainWindow.mfobj to be set before the popup loads.
            MainWindow.mfobj.grdopa.Visibility = Visibility.Visible;
        }

        #endregion

    }
}
