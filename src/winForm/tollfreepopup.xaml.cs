/*
 * Shows a popup with the toll-free number from Othersettings.tollfreno; on exit it hides the main
 * window's grdopa overlay and closes, and a text click opens a payment page chosen by the current
 * language.
 */
using pridelin.Implementation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace pridelin.winForm
{
    /// <summary>
    /// Interaction logic for tollfreepopup.xaml
    /// </summary>
    public partial class tollfreepopup : Window
    {
        public tollfreepopup()
        {
            InitializeComponent();
            // The number is read once when the window is built, so later changes to
            // Othersettings.tollfreno do not show here.
            contno.Text = Othersettings.tollfreno;
        }
        private void img_exit_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                MainWindow.mfobj.grdopa.Visibility = Visibility.Hidden;
                this.Close();
            }
            catch
            {
                // The window still closes if hiding the overlay throws, for example when
                // MainWindow.mfobj is null.
                this.Close();
            }
        }

        private void TextBlock_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                
                // Only "en" and "fr" open a page; any other language does nothing, and failures to
                // launch are swallowed.
                if (pridelin.Implementation.Scan.defaultlanguge.ToString() == "en")
                {
                    System.Diagnostics.Process.Start("http://vendor-site.example/payment.php");
                }
                else if (pridelin.Implementation.Scan.defaultlanguge.ToString() == "fr")
                {
                    System.Diagnostics.Process.Start("http://vendor-site.example/fr/payment.php");
                }
            }
            catch
            {

            }
        }
    }
}
