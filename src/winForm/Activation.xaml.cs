/*
 * Activates a paid license from a key typed into the window. A click on the activate image starts
 * a worker thread that hands activate_now back to the UI thread. activate_now checks connectivity
 * and asks one web service client, then the other if that throws, to validate the key. On success
 * it rewrites the single Activation table row, writes the same encrypted values to the registry,
 * reports the activation through InsertRec and restarts the application. activate_now fills the
 * encrypted fields and registryentry only reads them, so registryentry must run after them; other
 * handlers switch between email and customer ID input and open helper popups over the main
 * window's grdopa overlay.
 */
using Microsoft.Win32;
using pridelin.Implementation;
using pridelin.Properties;
using SQLiteHelper;
using System;
using System.Data;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WSPCsecurity = web_reference.WSPCsecurity;

namespace pridelin.winForm
{
    /// <summary>
    /// Interaction logic for Activation.xaml
    /// </summary>
    public partial class Activation : Window
    {
        /// <summary>
        /// Digits 1 to 9 with no zero; GenerateString draws every character from here, so its
        /// output is always made of these digits.
        /// </summary>
        public const string Alphabet = "123456789";
        string clearText;
        /// <summary>
        /// Encrypted license values set by activate_now and written out by registryentry; they stay
        /// null until a key has been accepted.
        /// </summary>
        string encryptedstring;
        string encryptedstringdate;
        string encryptedstring_expirydate;
        string encryptedstringvalidity;
        string encryptedstringname;
        string email, name, contactno;
        Microsoft.Win32.RegistryKey Key;
        SQLiteDatabase SQL_data = new SQLiteDatabase();
        /// <summary>
        /// Two service clients used as primary and fallback: calls go to objval_ip first and are
        /// repeated on objval only if that call throws.
        /// </summary>
        WSPCsecurity.activate objval = new WSPCsecurity.activate();
        WSPCsecurity.activate objval_ip = new WSPCsecurity.activate();
        Random rand = new Random();
        string stringsys = "Win32_ComputerSystem";
        string DBval = "";
        public Activation()
        {
            InitializeComponent();
            contno.Text = Othersettings.tollfreno;
        }
        /// <summary>
        /// Hides the main window's dimming overlay before closing; any exception, for instance a
        /// null m when the main window is not a MainWindow, is swallowed.
        /// </summary>
        private void close_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                MainWindow m = Application.Current.MainWindow as MainWindow;
                m.grdopa.Visibility = Visibility.Hidden;
                this.Close();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Builds a string of size random digits from Alphabet using the shared rand instance; size
        /// 4 gives something like 7319, and size 0 gives an empty string.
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
        /// <summary>
        /// Reports an activation to the web service with an invoice number, the machine name and
        /// the user's details; the second argument sent is the current time as text. Failures on
        /// both clients are swallowed, so activation goes on even if nothing is recorded.
        /// </summary>
        public void InsertRec(string name, string email, string contact, string ActivationKey, string MacAddress)
        {
            string localip, mc, system_inf;
            string typeofinst = "";
            mc = System.Environment.MachineName;
            localip = "";
            system_inf = pridelin.Implementation.Scan.system_info;
            // Invoice number is SO-, then day, abbreviated month name, 24-hour hour, minute and
            // second, then a dash and four random digits from GenerateString.
            string invoiceno = "SO-" + DateTime.Now.ToString("ddMMMHHmmss") + "-" + GenerateString(4);
            var GetMACAddress = DateTime.Now.ToString();
            string del_popup_val; ;
            try
            {               
                del_popup_val = objval_ip.Eltavio_InsertNewsRecord(typeofinst, GetMACAddress, mc, "", "", "", email, contact, "", invoiceno, name, ActivationKey, MacAddress).ToString();
            }
            catch
            {
                // Retries the same call on the fallback client only when the primary threw.
                try
                {
                    del_popup_val = objval.Eltavio_InsertNewsRecord(typeofinst, GetMACAddress, mc, "", "", "", email, contact, "", invoiceno, name, ActivationKey, MacAddress).ToString();
                }
                catch { }
            }
        }
        /// <summary>
        /// Returns the physical address of the first Ethernet interface, in enumeration order,
        /// whose status is Up; returns null when none qualifies or enumeration throws.
        /// </summary>
        public static PhysicalAddress GetMacAddress()
        {
            try
            {
                foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (n.NetworkInterfaceType == NetworkInterfaceType.Ethernet &&
                        n.OperationalStatus == OperationalStatus.Up)
                    {
                        return n.GetPhysicalAddress();
                    }
                }
                return null;
            }
            catch
            {
            }
            return null;
        }
        /// <summary>
        /// Closes this window first, then opens CalltoActivate as a modal dialog owned by the main
        /// window, so the call blocks until that dialog closes.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch { }
            MainWindow m = Application.Current.MainWindow as MainWindow;

            CalltoActivate pax = new CalltoActivate() { Owner = m };
            pax.ShowDialog();
        }
        /// <summary>
        /// Writes the encrypted license values into a subkey under HKEY_LOCAL_MACHINE, creating it
        /// if absent, blanks the contact values and sets signupdate to 1. Must run after
        /// activate_now has filled the encrypted fields; its caller catches any failure, so a
        /// registry error does not stop activation.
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
            Key.SetValue("Name", "");
            Key.SetValue("Contact_no", "");
            Key.SetValue("signupdate", "1");
        }

        /// <summary>
        /// New customers enter an email, existing ones a customer ID; these two handlers swap the
        /// hint text and label to match, and activate_now picks its email pattern from the same
        /// radio button.
        /// </summary>
        private void rdo_newcustomer_Checked_1(object sender, RoutedEventArgs e)
        {
            txtemail.Tag = "eg. john@outlook.com";
            lblemail.Text = Properties.Resources.Email;
        }

        private void rdo_existcustomer_Checked_1(object sender, RoutedEventArgs e)
        {
            txtemail.Tag = "eg. AN8787S4444";
            lblemail.Text = Properties.Resources.CustomerID;
        }

        private void Image_MouseLeftButtonDown_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // close_Click ignores its arguments, so null arguments are accepted; it hides the
                // overlay, which is then shown again for the modal popup and hidden once
                // ShowDialog returns.
                close_Click(this, null);
                // then load popup
                MainWindow.mfobj.grdopa.Visibility = Visibility.Visible;
                MainWindow m = Application.Current.MainWindow as MainWindow;
                tollfreepopup ax = new tollfreepopup() { Owner = m };
                ax.ShowDialog();
                MainWindow.mfobj.grdopa.Visibility = Visibility.Hidden;
            }
            catch { }

        }

        private void TextBlock_MouseLeftButtonDown_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Image_MouseLeftButtonDown_1(this, null);
        }

        private void Image_MouseLeftButtonDown_2(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Button_Click_1(this, null);
        }

        /// <summary>
        /// Runs on the worker thread started by img_activeimg_MouseLeftButtonDown_1, but the whole
        /// body goes through Dispatcher.Invoke, so every step, including the web calls and sleeps,
        /// executes on the UI thread while the worker waits. It is the only place that sets the
        /// encrypted fields.
        /// </summary>
        public void activate_now()
        {
            this.Dispatcher.Invoke(new Action(() =>
            {              
                    string regex = "";
                    if (rdo_newcustomer.IsChecked == true)
                    {
                        regex = @"^[a-zA-Z][\w\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$";
                    }
                    else
                    {
                        regex = @"";
                    }

                    // Trimmed input is kept in fields because both the SQL insert and InsertRec
                    // below use it.
                    name = txtname.Text.Trim().ToString();
                    email = txtemail.Text.Trim().ToString();
                    contactno = txtcontact.Text.Trim().ToString();

                    ////license registration
                    if (act1.Text != String.Empty)
                    {
                        // WebRequestTest returns run when a connection is available; any other
                        // value shows the no-internet message.
                        String internetavailable = Othersettings.WebRequestTest();
                        if (internetavailable == "run")
                        {
                            var keys = act1.Text;
                            DataSet ds = new DataSet();
                            var typeofversion = MainWindow.checkversiontype.ToString();
                            try
                            {
                                // Appends the registry value msource to the version type with an
                                // underscore. If the key is missing the base type is kept; if
                                // msource is missing, ToString on null throws and the catch also
                                // keeps the base type.
                                Microsoft.Win32.RegistryKey keyValueto = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\PC Smart Cleanup");
                                if (keyValueto != null)
                                {
                                    var msource = keyValueto.GetValue("msource");
                                    typeofversion = MainWindow.checkversiontype.ToString() + "_" + msource.ToString();
                                }
                            }
                            catch
                            { }
                            try
                            {
                                Thread.Sleep(100);
                                // Sends the key with version type and language code joined by
                                // underscores; on an exception the same request goes to objval
                                // after another 100 ms pause.
                                ds = objval_ip.Eltavio_registration(keys, typeofversion + "_" + Scan.defaultlanguge.ToString());

                            }
                            catch (Exception)
                            {
                                try
                                {
                                    Thread.Sleep(100);
                                    ds = objval.Eltavio_registration(keys, typeofversion + "_" + Scan.defaultlanguge.ToString());
                                }
                                catch (Exception ee)
                                {
                                }
                            }
                            try
                            {
                                // If both service calls threw, ds is still the empty DataSet and
                                // Tables[0] throws, landing in the catch below with the internet
                                // connection error; a non-numeric Validity ends there too through
                                // Convert.ToInt32.
                                if (ds.Tables[0].Rows.Count > 0)
                                {
                                    // The key is accepted only when the service echoes the exact
                                    // key and Status is 0; a returned row failing either test
                                    // shows no message and falls through to hiding the controls.
                                    if (ds.Tables[0].Rows[0]["Keys"].ToString() == keys && ds.Tables[0].Rows[0]["Status"].ToString() == "0")
                                    {
                                        clearText = ds.Tables[0].Rows[0]["Keys"].ToString();
                                        encryptedstring = EncryptStrings.Encrypt(clearText, "ENCRYPTION_KEY_PLACEHOLDER");
                                        encryptedstringvalidity = ds.Tables[0].Rows[0]["Validity"].ToString();
                                        // In this format hh is the 12-hour clock and 123123 is
                                        // copied literally, so every stored time ends in .123123
                                        // and carries no AM/PM marker.
                                        encryptedstringdate = EncryptStrings.Encrypt(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss.123123"), "ENCRYPTION_KEY_PLACEHOLDER");
                                        // Expiry is now plus Validity days: Validity 365 at a
                                        // given moment gives the same clock time 365 days later.
                                        encryptedstring_expirydate = EncryptStrings.Encrypt(DateTime.Now.AddDays(Convert.ToInt32(encryptedstringvalidity)).ToString("yyyy-MM-dd hh:mm:ss.123123"), "ENCRYPTION_KEY_PLACEHOLDER");
                                        encryptedstringname = EncryptStrings.Encrypt("Paid Version", "ENCRYPTION_KEY_PLACEHOLDER");
                                        //delete and insert new entry in Activation table
                                        var s = SQL_data.ExecuteNonQuery("delete from Activation");
                                        // Single quotes in the typed email, name and contact are
                                        // doubled so they stay inside the SQL string literals,
                                        // e.g. a'b becomes a''b; the stored Status is the
                                        // service's 0.
                                        var d = SQL_data.ExecuteNonQuery("insert into Activation(id,Install_date,Program_Name,Code,Expiry_Date,Status,valid_days,Email,Is_Track,Name,Contact_no) values(1000,'"
                                            + encryptedstringdate + "','" +
                                             encryptedstringname + "','" +
                                             encryptedstring + "','" +
                                             encryptedstring_expirydate + "','" +
                                            ds.Tables[0].Rows[0]["Status"].ToString() + "','" +
                                             encryptedstringvalidity + "','" + email.Replace("'", "''") + "','0','" + name.Replace("'", "''") + "','" + contactno.Replace("'", "''") + "')");
                                        try
                                        {
                                            Thread.Sleep(200);
                                            registryentry();
                                        }
                                        catch (Exception e)
                                        {
                                        }
                                        // The MAC address argument is passed empty here.
                                        InsertRec(name, email, contactno, keys, "");
                                        Thread.Sleep(200);
                                        popupmsg pax = new popupmsg(Properties.Resources.Successful_CS, "", Properties.Resources.UltrahealPCSecurityfullversionisactivated, "", "", Properties.Resources.ok);
                                        pax.ShowDialog();
                                        // Restart starts a new instance of the application;
                                        // Shutdown then ends this WPF process so only the new
                                        // instance remains.
                                        System.Windows.Forms.Application.Restart();
                                        System.Windows.Application.Current.Shutdown();
                                    }
                                }
                                else
                                {
                                    // Reached when the service returned no rows for the key.
                                    MainWindow m = Application.Current.MainWindow as MainWindow;
                                    popupmsg pax = new popupmsg(Properties.Resources.ErrorInvalidlicensekey, "", Properties.Resources.Pleaseenteravalidlicensekey, "", "", Properties.Resources.Close) { Owner = m };
                                    pax.ShowDialog();
                                }
                            }
                            catch 
                            {
                                MainWindow m = Application.Current.MainWindow as MainWindow;
                                popupmsg pax = new popupmsg(Properties.Resources.Alert, "", Properties.Resources.InternetconnectionError, "", "", Properties.Resources.ok) { Owner = m };
                                pax.ShowDialog();
                            }
                        }
                        else
                        {
                            MainWindow m = Application.Current.MainWindow as MainWindow;
                            popupmsg pax = new popupmsg(Properties.Resources.Alert, "", Properties.Resources.Internetconnectionisnotavailable, "", "", Properties.Resources.ok) { Owner = m };
                            pax.ShowDialog();
                        }
                    }
                    else
                    {
                        MainWindow m = Application.Current.MainWindow as MainWindow;
                        popupmsg pax = new popupmsg(Properties.Resources.Error, "", Properties.Resources.Pleaseenteractivationcode, "", "", Properties.Resources.ok) { Owner = m };
                        pax.ShowDialog();
                    }
                

                // Runs after every path through the body that does not restart, so the loading
                // image and the activate button both end hidden, even after an error message.
                img_load.Visibility = Visibility.Hidden;
                btn_activate.Visibility = Visibility.Hidden;
            }));
        }

        /// <summary>
        /// Shows the loading image and hides the button before starting the worker thread that
        /// calls activate_now.
        /// </summary>
        private void img_activeimg_MouseLeftButtonDown_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            img_load.Visibility = Visibility.Visible;
            btn_activate.Visibility = Visibility.Hidden;
            Thread th = new Thread(activate_now);
            th.Start();
        }

        /// <summary>
        /// Opens the support page for English or French; any other language opens nothing, and a
        /// failure to start the process is ignored.
        /// </summary>
        private void txt_howtoregister_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (Scan.defaultlanguge.ToString() == "en")//english
                {
                    System.Diagnostics.Process.Start("http://pridelin.example/support.php");
                }
                else if (Scan.defaultlanguge.ToString() == "fr")
                {
                    System.Diagnostics.Process.Start("http://pridelin.example/fr/support.php");
                }
            }
            catch
            { }
        }
    }
}
