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
        }
    }
}
