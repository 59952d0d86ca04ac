namespace pridelin.winForm
{
    using System.Windows;
    using pridelin.controls;
    using SQLiteHelper;

    /// <summary>
    /// Changes the settings password kept in user_details.
    /// </summary>
    public partial class Security : Window
    {
        private SQLiteDatabase SQL_data = new SQLiteDatabase();

        /// <summary>
        /// Opened by the settings screen in "chgpass" mode, the only one there is.
        /// </summary>
        public Security(settings o, string mode)
        {
            InitializeComponent();
        }

        private void btnsave_Click(object sender, RoutedEventArgs e)
        {
            if (txtnew.Password == string.Empty || txtnew.Password != txtconfirm.Password)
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
