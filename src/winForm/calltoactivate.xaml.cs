/*
 * Collects a license key from the user and activates the program against a remote web service. A
 * button or link starts activate_now on a worker thread, which hands its whole body back to the UI
 * dispatcher. It checks connectivity, asks the service to validate the key, and on success
 * encrypts install and expiry data, replaces the single row in the local SQLite Activation table,
 * mirrors those values in a registry key, posts a customer record and restarts the application.
 * Failures end in a popup instead. The encrypted fields are shared instance state that
 * activate_now fills before registryentry reads them.
 */
using Microsoft.Win32;
using pridelin.winForm;
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Management;
using System.Net.NetworkInformation;
using System.Runtime.Remoting.Services;
using System.Security.Cryptography;
using System.ServiceProcess;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;


namespace pridelin.winForm
{
    /// <summary>
    /// Interaction logic for calltoactivate.xaml
    /// </summary>
    public partial class CalltoActivate : Window
    {
        /// <summary>
        /// Local SQLite wrapper that receives the Activation row; the trial sign-up window writes
        /// to the same table.
        /// </summary>
        SQLiteHelper.SQLiteDatabase SQL_data = new SQLiteHelper.SQLiteDatabase();
        #region Variablledeclaration
          
          /// <summary>
          /// One generator shared by every GenerateString call, so successive order-id suffixes
          /// come from a single random sequence.
          /// </summary>
          private Random rand = new Random();
           /// <summary>
           /// Digits 1 to 9 only, so generated strings never contain a zero.
           /// </summary>
           public const string Alphabet = "123456789";
          string stringsys = "Win32_ComputerSystem";
           string DBval = "";
           /// <summary>
           /// Two service proxies built the same way; each remote call tries objval_ip first and
           /// falls back to objval if it throws.
           /// </summary>
           web_reference.WSPCsecurity.activate objval = new web_reference.WSPCsecurity.activate();
           web_reference.WSPCsecurity.activate objval_ip = new web_reference.WSPCsecurity.activate();
           /// <summary>
           /// Filled by activate_now on a successful key check and read afterwards by
           /// registryentry, so registryentry must only run after those assignments.
           /// </summary>
           string clearText = "";
           string encryptedstring = "";
           string encryptedstringdate = "";
           string encryptedstring_expirydate = "";
           string encryptedstringvalidity = "";

           
           string encryptedstringname = "";
           string email;
           string name;
           string contactno;
       
           /// <summary>
           /// Registry handle kept by registryentry after it creates or opens the program key.
           /// </summary>
           RegistryKey Key;

        #endregion
        public CalltoActivate()
        {
            InitializeComponent();
            // Shows the support phone number from the shared settings.
            contno.Text = pridelin.Implementation.Othersettings.tollfreno;
        }
        private void close_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Hides the overlay grid on the main window that sits behind this dialog; if the
                // main window is not a MainWindow the cast gives null, the next line throws, the
                // catch swallows it and this window stays open.
                MainWindow window = Application.Current.MainWindow as MainWindow;
                window.grdopa.Visibility = Visibility.Hidden;
                this.Close();
            }
            catch { }
        }
        


        #region generateid
        /// <summary>
        /// Picks each character uniformly from Alphabet, so size 4 might give "7391", and size 0
        /// gives an empty string.
        /// </summary>
        public string GenerateString(int size)
        {
            char[] chars = new char[size];
            for (int i = 0; i < size; i++)
            {
                chars[i] = Alphabet[rand.Next(Alphabet.Length)];
            }
            return new string(chars);
        }
        #endregion
      
        #region Postdata
        /// <summary>
        /// Reports the customer to the web service; the reply is turned into a string and
        /// discarded, and if both proxies fail nothing is reported, so activation carries on.
        /// </summary>
        public void InsertRec(string name, string email, string contact, string ActivationKey,string MacAddress)
        {
            string pcname = Environment.MachineName;//ok
            string serialno = "";
            string id = "";
            // The order id has the shape "SO-" + day, abbreviated month, 24-hour time to the
            // second + "-" + four random nonzero digits.
            string orderid = "SO-" + DateTime.Now.ToString("ddMMMHHmmss") + "-" + this.GenerateString(4);
            string installationdate = DateTime.Now.ToString();//ok
            id = pridelin.Implementation.Scan.system_info;
            string result;
            try
            {
                // The first attempt uses objval_ip; any exception falls through to the same call
                // on objval.
                result = objval_ip.Eltavio_InsertNewsRecord(serialno, installationdate, pcname, "", "", "", email, contact, "", orderid, name, ActivationKey,MacAddress).ToString();
            }
            catch
            {
                try
                {
                result = objval.Eltavio_InsertNewsRecord(serialno, installationdate, pcname, "", "", "", email, contact, "", orderid, name, ActivationKey, MacAddress).ToString();
                }
                catch { }
            }
        }
        #endregion

        /// <summary>
        /// Returns the hardware address of the first Ethernet adapter whose status is Up, in
        /// enumeration order; wireless or down adapters are skipped, and null comes back when none
        /// qualifies or enumeration throws.
        /// </summary>
        public static PhysicalAddress GetMacAddress()
        {
            try
            {
                NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface adapter in nics)
                {
                    if(adapter.NetworkInterfaceType==NetworkInterfaceType.Ethernet&&adapter.OperationalStatus==OperationalStatus.Up)
                        return adapter.GetPhysicalAddress();
                }
            }
            catch { }
            return null;
        }

        //Call To Action For Activatation
        public void activate_now()
        {
            // This runs on a worker thread, but Dispatcher.Invoke executes the whole body
            // synchronously on the UI thread, so control reads and popups below are allowed; the
            // sleeps inside therefore pause the UI thread too.
            this.Dispatcher.Invoke(new Action(() =>
            {
                string pattern = "";
                if (rdo_newcustomer.IsChecked == true)
                {
                    pattern = "^[a-zA-Z][\\w\\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\\w\\.-]*[a-zA-Z0-9]\\.[a-zA-Z][a-zA-Z\\.]*[a-zA-Z]$";
                }
                else
                {
                    pattern = "";
                }

                // These are stored in fields used later by the database insert and by InsertRec.
                name = txtname.Text.Trim().ToString();
                email = txtemail.Text.Trim().ToString();
                contactno = txtcontact.Text.Trim().ToString();
                 // An empty key box skips everything else and shows the "enter activation code"
                 // popup.
                 if (act1.Text != String.Empty)
                {
                    // The helper returns "run" when its test web request succeeds; any other value
                    // is treated as no internet.
                    string checkconnection = pridelin.Implementation.Othersettings.WebRequestTest();
                    if (checkconnection == "run")
                    {
                        string act1txt = act1.Text;
                        DataSet dr = new DataSet();
                        // The activation type starts as the version type; if the registry value
                        // "msource" exists it is appended, so version T and source S give "T_S". A
                        // missing key leaves the plain type; a missing value leaves o null,
                        // ToString throws and the catch keeps the plain type.
                        string Activationtype = MainWindow.checkversiontype.ToString();
                        try
                        {
                            string A = @"Software\PC Smart Cleanup";
                            RegistryKey registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(A);
                            if (registry != null)
                            {
                                Object o = registry.GetValue("msource");
                                Activationtype = MainWindow.checkversiontype.ToString() + "_" + o.ToString();
                            }
                        }
                        catch { }
                        try
                        {
                            Thread.Sleep(100);
                            // The language is appended as well, so with language L the service
                            // receives "T_S_L" along with the key.
                            dr = objval_ip.Eltavio_registration(act1txt, Activationtype + "_" + pridelin.Implementation.Scan.defaultlanguge.ToString());
                        }
                        catch(Exception e)
                        {
                            try
                            {
                                Thread.Sleep(100);
                                dr = objval.Eltavio_registration(act1txt, Activationtype + "_" + pridelin.Implementation.Scan.defaultlanguge.ToString());

                            }

                            catch(Exception e1) { }
                        }
                        // If both registration calls threw, dr is still the empty DataSet,
                        // Tables[0] throws, and the outer catch reports an internet connection
                        // error rather than an invalid key.
                        try
                        {
                            if (dr.Tables[0].Rows.Count > 0)
                            {
                                // The key is accepted only when the first returned row echoes
                                // exactly the entered key and its Status column is "0"; anything
                                // else is reported as an invalid key.
                                if (dr.Tables[0].Rows[0]["Keys"].ToString() == act1txt && dr.Tables[0].Rows[0]["Status"].ToString() == "0")
                                {
                                    clearText = dr.Tables[0].Rows[0]["Keys"].ToString();
                                    encryptedstring = pridelin.Implementation.EncryptStrings.Encrypt(clearText, "ENCRYPTION_KEY_PLACEHOLDER");
                                    // Validity is the day count from the service and is stored
                                    // unencrypted here and in the registry; a non-numeric value
                                    // makes Convert.ToInt32 throw into the connection-error catch.
                                    encryptedstringvalidity = dr.Tables[0].Rows[0]["Validity"].ToString();
                                    // In this format hh is the 12-hour hour and the trailing
                                    // digits are copied literally, so every stamp ends in the same
                                    // fraction.
                                    encryptedstringdate = pridelin.Implementation.EncryptStrings.Encrypt(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss.123123"), "ENCRYPTION_KEY_PLACEHOLDER");
                                    // Expiry is now plus the validity days, so a validity of "365"
                                    // places the expiry 365 days after the install stamp.
                                    encryptedstring_expirydate = pridelin.Implementation.EncryptStrings.Encrypt(DateTime.Now.AddDays(Convert.ToInt32(encryptedstringvalidity)).ToString("yyyy-MM-dd hh:mm:ss.123123"), "ENCRYPTION_KEY_PLACEHOLDER");
                                    encryptedstringname = pridelin.Implementation.EncryptStrings.Encrypt("Paid Version", "ENCRYPTION_KEY_PLACEHOLDER");
                                    //save data to single file
                                    int results = SQL_data.ExecuteNonQuery("delete from Activation");
                                    // Free-text fields have single quotes doubled so they fit
                                    // inside the SQL string literals; the encrypted fields are
                                    // inserted as they are.
                                    int results2 = SQL_data.ExecuteNonQuery("insert into Activation(id,Install_date,Program_Name,Code,Expiry_Date,Status,valid_days,Email,Is_Track,Name,Contact_no) values(1000,'" + encryptedstringdate + "','" + encryptedstringname + "','" + encryptedstring + "','" + encryptedstring_expirydate + "','" + dr.Tables[0].Rows[0]["Status"].ToString() + "','" + encryptedstringvalidity + "','" + email.Replace("'", "''") + "','0','" + name.Replace("'", "''") + "','" + contactno.Replace("'", "''") + "')");
                                    //save to registry
                                    try
                                    {

                                        // Registry writes go under HKEY_LOCAL_MACHINE, which
                                        // normally needs administrator rights; any failure is
                                        // swallowed, which leaves the database row as the only
                                        // record.
                                        Thread.Sleep(200);
                                        registryentry();
                                    }
                                    catch (Exception e) { }
                                    // The customer record is posted with an empty hardware
                                    // address.
                                    InsertRec(name, email, contactno, act1txt,"");
                                    Thread.Sleep(200);
                                    popupmsg popups = new popupmsg(Properties.Resources.Successful_CS, "", Properties.Resources.GarrozoPCSecurityfullversionisactivated, "", "", Properties.Resources.ok);
                                    popups.ShowDialog();
                                    // Restart launches a fresh instance so the paid state is read
                                    // at startup, and Shutdown ends this WPF instance.
                                    System.Windows.Forms.Application.Restart();
                                        Application.Current.Shutdown();
                                    

                                }
                                else
                                {

                                    // Both invalid-key branches show the same popup, owned by the
                                    // main window.
                                    MainWindow window = Application.Current.MainWindow as MainWindow;
                                    popupmsg popups = new popupmsg(Properties.Resources.ErrorInvalidlicensekey, "", Properties.Resources.Pleaseenteravalidlicensekey, "", "", Properties.Resources.Close);

                                    popups.Owner = window;
                                    popups.ShowDialog();
                                }

                            }
                            else
                            {
                                MainWindow window = Application.Current.MainWindow as MainWindow;
                                popupmsg popups = new popupmsg(Properties.Resources.ErrorInvalidlicensekey, "", Properties.Resources.Pleaseenteravalidlicensekey, "", "", Properties.Resources.Close);

                                popups.Owner = window;
                                popups.ShowDialog();
                            }

                        }
                        catch (Exception e1)
                        {
                            MainWindow window = Application.Current.MainWindow as MainWindow;
                            popupmsg popups = new popupmsg(Properties.Resources.Alert, "", Properties.Resources.InternetconnectionError, "", "", Properties.Resources.ok);

                            popups.Owner = window;
                            popups.ShowDialog();


                        }


                    }
                    else
                    {
                        MainWindow window = Application.Current.MainWindow as MainWindow;
                        popupmsg popups = new popupmsg(Properties.Resources.Alert, "", Properties.Resources.Internetconnectionisnotavailable, "", "", Properties.Resources.ok);

                        popups.Owner = window;
                        popups.ShowDialog();

                    }

                }
                else
                {
                    MainWindow window = Application.Current.MainWindow as MainWindow;
                    popupmsg popups = new popupmsg(Properties.Resources.Error, "", Properties.Resources.Pleaseenteractivationcode, "", "", Properties.Resources.ok);

                    popups.Owner = window;
                    popups.ShowDialog();

                }
                // Reached after every path that shows an error popup; both the spinner and the
                // activate button end up hidden.
                img_load.Visibility = Visibility.Hidden;
                 btn_activate.Visibility = Visibility.Hidden;
            }));
        }
         /// <summary>
         /// Shows the spinner and hides the button before starting activation on a new thread;
         /// clicks on the text block and image are routed here too.
         /// </summary>
         void Button_Click_1(object sender, RoutedEventArgs e)
        {
            img_load.Visibility = Visibility.Visible;
            btn_activate.Visibility = Visibility.Hidden;
            Thread t = new Thread(activate_now);
            t.Start();
        }
         /// <summary>
         /// Writes the encrypted activation values into the program's registry key; email, name and
         /// contact are written as empty strings, and the signupdate and scanonce flags are set.
         /// </summary>
         public void registryentry()
         {
             Key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("Software\\\\PC Smart Cleanup");
             Key.SetValue("updated", encryptedstringdate);
             Key.SetValue("Expired", encryptedstring_expirydate);
             Key.SetValue("days", encryptedstringvalidity);
             Key.SetValue("Type", encryptedstringname);
             Key.SetValue("code", encryptedstring);
             Key.SetValue("email", "");
             Key.SetValue("Name","");
             Key.SetValue("Contact_no","");

             Key.SetValue("signupdate", "1");
             Key.SetValue("scanonce", "True");
         }
         private void rdo_newcustomer_Checked_1(object sender, RoutedEventArgs e)
         {
             // Choosing new customer turns the email box placeholder into a sample address and
             // labels it Email.
             txtemail.Tag = @"eg. john@outlook.com";
             lblemail.Text = Properties.Resources.Email;
         }

         private void rdo_existcustomer_Checked_1(object sender, RoutedEventArgs e)
         {
             // Existing customers see a customer-ID placeholder and label; the text typed there
             // still ends up in the email field.
             txtemail.Tag = @"eg. AN8787S4444";
             lblemail.Text = Properties.Resources.CustomerID;
         }
        private void Image_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
         {
             try
             {
                 if (Implementation.Scan.registertype != "Trial Version")
                 {
                 }
                 else
                 {

                 }
             }
             catch { }
         }
         private void TextBlock_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
         {
             this.Button_Click_1(this, null);
         }
         private void Image_MouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
         {
            this.Button_Click_1(this, null);
         }

         /// <summary>
         /// The window starts with a transparent background and the activation grid hidden;
         /// TextBlock_MouseLeftButtonDown_2 reveals the grid on a black background.
         /// </summary>
         private void Window_Loaded_1(object sender, RoutedEventArgs e)
         {
             this.Background = Brushes.Transparent;
             grid_activate.Visibility = Visibility.Hidden;
         }

         private void TextBlock_MouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
         {
             this.Background = Brushes.Black;
             grid_activate.Visibility = Visibility.Visible;
         }

         /// <summary>
         /// Clicking the grid closes the dialog the same way the close button does, including
         /// hiding the main window overlay.
         /// </summary>
         private void Grid_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
         {
             this.close_Click(this, e);
         }

    }
}
