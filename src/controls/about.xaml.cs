/*
 * Shows an about panel that fills version, registration status and contact email from static Scan
 * values. It shows a register button only for unregistered copies and opens a modal activation
 * dialog from that button. It also swaps the button image while the mouse is over it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using pridelin.Implementation;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using pridelin.winForm;
using pridelin.Properties;

namespace pridelin.controls
{
    /// <summary>
    /// Interaction logic for about.xaml
    /// </summary>
    public partial class about : UserControl
    {
        /// <summary>
        /// Holds the current button image; each mouse event creates a new bitmap instead of reusing
        /// this one.
        /// </summary>
        BitmapImage srcnew = new BitmapImage();
        public about()
        {
            InitializeComponent();
            txtversion.Text = Scan.Soft_Version;
            
            registerdtype.Text = Scan.registertype;
            // A null email also passes this check and is assigned as is; only an exactly empty
            // string gets the fixed fallback address.
            if (Scan.email != string.Empty)
            {
                txtemail.Text = Scan.email;
            }
            else
            {
                txtemail.Text = "support@vendor.example";
            }
            // Compares the raw Scan.registertype text before it is replaced by a localized label;
            // any other value counts as unregistered.
            if (registerdtype.Text == "Paid Version")
            {
                registerdtype.Text = pridelin.Properties.Resources.Registered;
                grdbtn.Visibility = Visibility.Hidden;
            }
            else
            {
                registerdtype.Text = pridelin.Properties.Resources.Unregistered;
                grdbtn.Visibility = Visibility.Visible;
                
            }
            
        }

        private void Button_Click_1(object sender, MouseButtonEventArgs e)
        {
            try {
                MainWindow main = System.Windows.Application.Current.MainWindow as MainWindow;
                // Shows the main window's overlay grid before ShowDialog blocks; any exception is
                // swallowed without a message.
                MainWindow.mfobj.grdopa.Visibility = Visibility.Visible;
                Activation act = new Activation();
                act.Owner = main;
                act.ShowDialog();
            } catch { }
        }

        private void domainname_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Opens the page through the system's default handler; failures are ignored.
                Process.Start("https://www.vendor.example/antimalware.php");
            }
            catch
            {
            }
        }

        private void grdbtn_MouseMove_1(object sender, MouseEventArgs e)
        {
           // Hover image; MouseLeave restores the normal one.
           srcnew = new BitmapImage(new Uri("../BlackBlue/about/register-button-hover.png", UriKind.Relative));
           regbutton.Source = srcnew;
        }

        private void grdbtn_MouseLeave_1(object sender, MouseEventArgs e)
        {
           srcnew = new BitmapImage(new Uri("../BlackBlue/about/register-button.png", UriKind.Relative));
           regbutton.Source = srcnew;
        }
    }
}
