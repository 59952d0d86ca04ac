using System.Windows.Controls;

namespace pridelin.controls
{
    /// <summary>
    /// Interaction logic for Supportdoc.xaml
    /// </summary>
    public partial class Supportdoc : UserControl
    {
        public Supportdoc()
        {
            // Loads the Supportdoc.xaml layout; without it the panel stays empty.
            this.InitializeComponent();
            // The service's contact, as checkversion fetched it at start; the number stored with
            // the program when the service gave none.
            string tollfree = Implementation.Othersettings.Ws_tollno != string.Empty ? Implementation.Othersettings.Ws_tollno : Implementation.Othersettings.tollfreno;
            txttollfree.Text = "Toll free: " + tollfree;
            txtemail.Text = pridelin.Properties.Resources.Email + ": " + Implementation.Othersettings.Ws_Email;
            txtdomain.Text = Implementation.Othersettings.Ws_Domain_name;
        }
    }
}
