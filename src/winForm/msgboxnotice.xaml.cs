/*
 * Shows a modal box with a title, a message and OK and cancel buttons whose captions come from the
 * program's resources. ShowBox opens it and hands back the caller's answer once it closes.
 */
namespace pridelin.winForm
{
    using System.Windows;

    /// <summary>
    /// Modal message box: OK returns "1", cancel or close returns "0".
    /// </summary>
    public partial class msgboxnotice : Window
    {
        /// <summary>
        /// Only the OK handler changes this value, so every other way of closing leaves it as is.
        /// </summary>
        private string result = "0";

        public msgboxnotice(string title, string message)
        {
            InitializeComponent();
            txttitle.Text = title;
            txtmsg.Text = message;
            btnok.Content = pridelin.Properties.Resources.ok;
            btncancel.Content = pridelin.Properties.Resources.Cancel_Log;
        }

        private void btnok_Click(object sender, RoutedEventArgs e)
        {
            // The value is set before Close because ShowBox reads it only after ShowDialog
            // returns.
            result = "1";
            Close();
        }

        public static string ShowBox(string title, string message)
        {
            msgboxnotice box = new msgboxnotice(title, message);
            // ShowDialog blocks until the window closes, and the field stays readable on the
            // closed object.
            box.ShowDialog();
            return box.result;
        }
    }
}
