namespace pridelin.winForm
{
    using System.Windows;
    using pridelin.controls;
    using SQLiteHelper;

    /// <summary>
    /// Changes the settings password kept in user_details, or asks for it.
    /// </summary>
    public partial class Security : Window
    {
        private SQLiteDatabase SQL_data = new SQLiteDatabase();
        private string mode;

        /// <summary>
        /// "chgpass": the settings screen changes the password. "check": the main window asks for
        /// it before it opens settings, with one box; a match closes with DialogResult true.
        /// </summary>
        public Security(settings o, string mode)
        {
            InitializeComponent();
            this.mode = mode;
            if (mode == "check")
            {
                Title = "Settings password";
                lblold.Text = "Password";
                foreach (UIElement item in new UIElement[] { lblnew, txtnew, lblconfirm, txtconfirm })
                {
                    item.Visibility = Visibility.Collapsed;
                }
                btnsave.Content = "OK";
            }
        }

        private void btnsave_Click(object sender, RoutedEventArgs e)
        {
            if (mode == "check")
            {
                if (SQL_data.GetDataTable("select id from user_details where password=@0", txtold.Password).Rows.Count > 0)
                {
                    DialogResult = true;
                }
                else
                {
                    txtmsg.Text = "The password is wrong";
                }
            }
            else if (txtnew.Password == string.Empty || txtnew.Password != txtconfirm.Password)
            {
                txtmsg.Text = "The new passwords do not match";
            }
            else if (SQL_data.ExecuteNonQuery("update user_details set password=@1 where password=@0", txtold.Password, txtnew.Password) > 0)
            {
                Close();
            }
            else
            {
                txtmsg.Text = "The old password is wrong";
            }
        }
    }
}
