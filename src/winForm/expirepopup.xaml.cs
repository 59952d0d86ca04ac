/*
 * Shows a subscription-expiry notice whose text depends on the constructor used. One image closes
 * the window. The other opens a web page, then shows a modal Activation dialog owned by this
 * window, and closes this window once the dialog returns.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using pridelin.Implementation;
using System.Diagnostics;
using System.Management;

namespace pridelin.winForm
{
    public partial class expirepopup : Window
    {
        public expirepopup()
        {
            // Leaves every text block with the text set in the XAML.
            this.InitializeComponent();
        }
        public expirepopup(string tdays,string abc)
        {
            this.InitializeComponent();
            // Any non-empty abc, including null, selects the expired wording and ignores tdays;
            // only string.Empty selects the upcoming-expiry wording.
            if (abc != string.Empty)
            {
                txttitle.Text = "Your 30 days Evaluation version has expired!";
                txttitle1.Text = "Your system is prone to malware infections now!";
                txtdesc.Text = "Reactivate your protection and stay secure from malicious attacks to access your information. If you feel any problem, call us Toll Free:- "+pridelin.Properties.Resources.Tollfree.ToString();
            }
            else
            {
                // tdays is inserted as given, so "5" yields "...expire in 5 days!"; txttitle1
                // keeps its XAML text in this branch.
                txttitle.Text = "Your 30 days’ subscription of PC Smart Cleanup is going to expire in " + tdays+" days!";
                txtdesc.Text = "We hope you have enjoyed using PC Smart Cleanup Until you renew. PC Smart Cleanup cannot protect your PC or receive critical updates. Please renew your subscription now so we can continue protecting your PC from thousands of security threats that emerge daily.";
            }
        }
        private void Image_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            base.Close();
        }

        private void Image_MouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.vendor.example/vendor-antimalware.php");
            Othersettings OtherSettings = new Othersettings();
            Activation ActiPop = new Activation();
            ActiPop.Owner = this;
            // ShowDialog blocks, so the effect stays on this window only while the dialog is open
            // and is cleared before this window closes.
            OtherSettings.ApplyEffect(this);
            ActiPop.ShowDialog();
            OtherSettings.ClearEffect(this);
            base.Close();
        }
    }
}
