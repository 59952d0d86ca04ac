/*
 * Shows a small summary of the latest scan result in the bottom-right corner of the primary
 * screen. The window is built hidden and placed once the dispatcher is idle, and Loaded fills it
 * from the newest LogDetails row, closing it without ever showing it if there is none. The fix-now
 * button sends trial users to the Activation window and other users to the full details view, then
 * closes the popup.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using pridelin.Implementation;
using SQLiteHelper;
using System.Data;

namespace pridelin.winForm
{
    /// <summary>
    /// Interaction logic for Alertmsgbox.xaml
    /// </summary>
    public partial class Alertmsgbox : Window
    {
        SQLiteOperations SQL_opt = new SQLiteOperations();
        SQLiteDatabase SQL_data = new SQLiteDatabase();
        public Alertmsgbox()
        {
            InitializeComponent();
            // Stays hidden until Window_Loaded_1 has data to show.
            this.Hide();
            // place at the bottom right corner of the working area
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
            {
                // Runs at ApplicationIdle so layout has finished and ActualWidth and ActualHeight
                // are known. The working area is in device pixels and is converted to WPF units:
                // at 150% scaling a corner at 1920,1040 becomes 1280,693.33, and the window's
                // bottom-right corner is placed on that point.
                var desktopWorkingArea = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
                var trans = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice;
                var corner = trans.Transform(new Point(desktopWorkingArea.Right, desktopWorkingArea.Bottom));
                this.Left = corner.X - this.ActualWidth;
                this.Top = corner.Y - this.ActualHeight;
            }));
        }

        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            DataTable dtscan = new DataTable();
            // Takes the highest-id row that is not a scan start entry, so the newest scan result;
            // per-area counts are shown as stored and the virus column as the total.
            dtscan = SQL_data.GetDataTable("SELECT * FROM LogDetails  where LogEntry<>'Scan Start' order by id desc limit 1");
            if (dtscan.Rows.Count > 0)
            {
                txtregistryclean.Text = dtscan.Rows[0]["registry"].ToString();
                txtmalwareprotect.Text = dtscan.Rows[0]["malware"].ToString();
                txtcleansystemclut.Text = dtscan.Rows[0]["cleansystem"].ToString();
                txtprivacycleaner.Text = dtscan.Rows[0]["privacycleaner"].ToString();
                txtpcoptimizer.Text = dtscan.Rows[0]["pcoptimizer"].ToString();
                txtbrowsersecurity.Text = dtscan.Rows[0]["browsersecurity"].ToString();
                txttotalerror.Text = dtscan.Rows[0]["virus"].ToString() + " " + Properties.Resources.issues_found_PC;
                // Counts are compared as text, so only the exact string 0 turns a category green;
                // other values keep the default colour.
                if (txtregistryclean.Text == "0")
                {
                    txtregistryclean.Foreground = Brushes.Green;
                }

                if (txtmalwareprotect.Text == "0")
                {
                    txtmalwareprotect.Foreground = Brushes.Green;
                }

                if (txtcleansystemclut.Text == "0")
                {
                    txtcleansystemclut.Foreground = Brushes.Green;
                }

                if (txtprivacycleaner.Text == "0")
                {
                    txtprivacycleaner.Foreground = Brushes.Green;
                }
                if (txtpcoptimizer.Text == "0")
                {
                    txtpcoptimizer.Foreground = Brushes.Green;
                }
                if (txtbrowsersecurity.Text == "0")
                {
                    txtbrowsersecurity.Foreground = Brushes.Green;
                }
            }
            else
            {
                // Without a scan result the popup closes and return skips Show, so it never
                // appears.
                this.Close();
                return;
            }
            this.Show();
        }

        private void img_close_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            //close popup msg
            try
            {
                this.Close();
            }
            catch { }
        }

        /// <summary>
        /// Shows the main window's overlay, then branches on Scan.registertype: trial users get the
        /// Activation dialog, others get viewdetails for all categories followed by a memory flush.
        /// Both dialogs are modal, so this popup closes only after they return.
        /// </summary>
        private void fixnowimgbtn_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                MainWindow m = Application.Current.MainWindow as MainWindow;
                MainWindow.mfobj.grdopa.Visibility = Visibility.Visible;

                //jump to paid version if trial user
                if (Scan.registertype == "Trial Version")
                {
                    try
                    {
                        MainWindow.mfobj.grdopa.Visibility = Visibility.Visible;
                        Activation ax = new Activation() { Owner = m };
                        ax.ShowDialog();
                    }
                    catch { }
                }
                else
                {
                    // open details to fix all issuses
                    try
                    {
                        try
                        {
                            Scan.delvalue = "ok";
                            MainWindow.mfobj.grdopa.Visibility = Visibility.Visible;
                            viewdetails ax = new viewdetails("all") { Owner = m };
                            ax.ShowDialog();
                        }
                        catch { }
                        //flush memory
                        MemoryManagement.FlushMemory();
                    }
                    catch { }
                }
                // close scan alert popup
                img_close_MouseLeftButtonDown_1(this, null);
            }
            catch
            { }
        }
    }
}
