/*
 * Shows a WPF popup that reports a scan outcome and sends the user either to the scan page or to
 * the activation dialog. The three-argument constructor picks one of three sets of texts from the
 * issue count and the demoscan flag. The close, fix-all and scan-now handlers each close the popup
 * and set the main window's grdopa overlay. They collapse it when returning to the main window and
 * show it behind the activation dialog. Those handlers reach grdopa only when the application's
 * main window is a MainWindow.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using pridelin.Implementation;
using System.Diagnostics;
using WinForm = System.Windows.Forms;
using pridelin.classes;
using System.ServiceProcess;
using System.Management;
using System.Data.SQLite;
using pridelin.winForm;
using pridelin.Properties;

namespace pridelin.winForm
{
    /// <summary>
    /// Interaction logic for popup_activation.xaml
    /// </summary>
    public partial class popup_activation : Window
    {
        public popup_activation()
        {
            InitializeComponent();
        }
        public popup_activation(int error,string demoscan,string fixeditems)
        {
            InitializeComponent();
            // An error count of zero means there are no scan results yet, so the scan-now button
            // is shown and the error and fix-all images are hidden.
            if (error == 0)
            {
                txtwarning.Text = Properties.Resources.Warning;
                txttotalvirus.Text = Properties.Resources.YourSystemmaybeinfected;
                txtmaincontent.Text = Properties.Resources.Popup_WithoutScan;
                txtcontent.Text = Properties.Resources.ClickScanNowtobegin;
                txtfixedissues.Text = "";
                img_notification.Visibility = Visibility.Visible;
                grid_scannow.Visibility = Visibility.Visible;
                img_error.Visibility = Visibility.Collapsed;
                img_fixall.Visibility = Visibility.Collapsed;
            }
            else
            {
                // With issues found, demoscan "0" reports only the count; any other value also
                // fills txtfixedissues. For example, error 5 and fixeditems "2" put "5 " before
                // issuesarestillneedtofixed and "2 " before issuesarefixedFREE. In both branches
                // img_fixall keeps the visibility it was given in XAML.
                if (demoscan.ToString() == "0")
                {
                    txtwarning.Text = Properties.Resources.PopupSystemStatus;
                    txttotalvirus.Text = error.ToString() + "  " + Properties.Resources.issuesarefoundonyoursystem;
                    txtmaincontent.Text = Properties.Resources.NumberofIssues_ScanResult;
                    txtcontent.Text = Properties.Resources.FixallissueswithActivatedVersion;
                    txtfixedissues.Text = "";
                    img_notification.Visibility = Visibility.Collapsed;
                    grid_scannow.Visibility = Visibility.Collapsed;
                    img_error.Visibility = Visibility.Visible;
                  
                }
                else
                {
                    txtwarning.Text =Properties.Resources.PopupSystemStatus;
                    txttotalvirus.Text = error.ToString() + " " + Properties.Resources.issuesarestillneedtofixed;
                    txtmaincontent.Text = Properties.Resources.NumberofIssues_ScanResult;
                    txtcontent.Text = Properties.Resources.FixallissueswithActivatedVersion;
                    txtfixedissues.Text = fixeditems + " " + Properties.Resources.issuesarefixedFREE;;
                    img_notification.Visibility = Visibility.Collapsed;
                    grid_scannow.Visibility = Visibility.Collapsed;
                    img_error.Visibility = Visibility.Visible;
                }
            }
           

        }
     
        /// <summary>
        /// The toll-free text is set when the window loads, so it replaces whatever the XAML
        /// declares.
        /// </summary>
        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            txttollfree.Text = "1-800-555-0100";
        }

        private void close_Click(object sender, MouseButtonEventArgs e)
        {
            // If the main window is not a MainWindow, main_window is null and the exception is
            // swallowed before Close runs, so the popup stays open.
            try
            {
                MainWindow main_window = System.Windows.Application.Current.MainWindow as MainWindow;
                main_window.grdopa.Visibility = Visibility.Collapsed;
                this.Close();
            }
            catch
            {
            }
        }

        private void img_fixall_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The inner try stops a failed browser launch from preventing the popup from
                // closing and the activation dialog from opening.
                try
                {
                    if (Scan.registertype != "Trial Version")
                    {
                        System.Diagnostics.Process.Start("https://www.vendor.example/antimalware.php");
                    }
                    else
                    {
                        System.Diagnostics.Process.Start("https://www.vendor.example/antimalware.php");
                    }
                }
                catch
                {

                }
                // The popup closes first, then grdopa is made visible so the overlay covers the
                // main window while the owned Activation dialog is open. ShowDialog blocks until
                // that dialog closes.
                this.Close();
                MainWindow main_window = System.Windows.Application.Current.MainWindow as MainWindow;
                main_window.grdopa.Visibility = Visibility.Visible;
                Activation _activation = new Activation()
                {
                    Owner = main_window
                };
                _activation.ShowDialog();
            }
            catch
            {

            }
        }
        private void grid_scannow_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            // Scan now hides the overlay, opens the scan page and closes this popup.
            MainWindow main_window = System.Windows.Application.Current.MainWindow as MainWindow;
            main_window.grdopa.Visibility = Visibility.Collapsed;
            main_window.setmainmenu("scan");
            // A new mainscan control is created on every click.
            Othersettings.loadControl(new pridelin.controls.mainscan());
            this.Close();
        }

    }
}
