/*
 * Registers a trial user on first run. grid_next validates the name and email and posts the
 * customer to the web service. It then writes encrypted trial data with a 31-day expiry into the
 * local SQLite Activation table and a registry key, and restarts the application. If the web post
 * fails on both proxies, the process exits before anything is stored, and every close or cancel
 * control ends the process outright.
 */
using pridelin.Properties;
using System;
using System.ComponentModel;
using System.Management;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media.Animation;
using pridelin.Implementation;
using Microsoft.Win32;

namespace pridelin.winForm
{
    /// <summary>
    /// Interaction logic for Newregister.xaml
    /// </summary>
    public partial class Newregister : Window
    {
        /// <summary>
        /// The same SQLite wrapper type the activation dialog uses for the Activation table.
        /// </summary>
        SQLiteHelper.SQLiteDatabase SQL_data = new SQLiteHelper.SQLiteDatabase();
        #region Variablledeclaration
        string stringsys = "Win32_ComputerSystem";
        string DBval = "";
        string name,email,contact;
        /// <summary>
        /// Primary and fallback service proxies, tried in that order by InsertRec.
        /// </summary>
        web_reference.WSPCsecurity.activate objval = new web_reference.WSPCsecurity.activate();
        web_reference.WSPCsecurity.activate objval_ip = new web_reference.WSPCsecurity.activate();
        
        BackgroundWorker backgroundWorker1 = new BackgroundWorker();
        #endregion

        public Newregister()
        {
            InitializeComponent();
            // Puts the cursor in the name box when the window opens.
            txtname.Focus();
        }
        private void close_Click(object sender, MouseButtonEventArgs e)
        {
            try {
                // Exit ends the whole process with code 0, not just this window, so closing here
                // quits the program.
                System.Environment.Exit(0);
            }
            catch (Exception ex) { }
        }

        private void close1_Click(object sender, EventArgs e)
        {

                try
                {
                    System.Environment.Exit(0);
                }
                catch (Exception ex) { }   
        }

        private void minimize_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.WindowState = WindowState.Minimized;
            }
            catch (Exception ex) { }
        }

        private void grid_next_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            
            name = txtname.Text.Trim().ToString();
            email = txtemail.Text.Trim().ToString();
            contact = txtContact.Text.Trim().ToString();
            // Checks run in order: name, email presence, then email format, each with its own
            // popup, so only the first problem is reported.
            if (name != String.Empty)
            {
                if (email != String.Empty)
                {
                    //Test if input is in valid email format
                    var ss = Regex.IsMatch(email, "^[a-zA-Z][\\w\\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\\w\\.-]*[a-zA-Z0-9]\\.[a-zA-Z][a-zA-Z\\.]*[a-zA-Z]$");
                    if (ss)
                    {
                        // The record is posted before anything is stored; if both proxies fail,
                        // InsertRec exits the process, so no trial data is written.
                        InsertRec(name, email, contact, "Digital Marketing", "");

                        string encryptedstringdate, encryptedstring_expirydate, encryptedstringvalidity, encryptedstringname, clearText, encryptedstring;
                        encryptedstringdate = EncryptStrings.Encrypt(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss.123123"), "ENCRYPTION_KEY_PLACEHOLDER");
                        // The trial expiry is fixed at 31 days after now.
                        encryptedstring_expirydate = EncryptStrings.Encrypt(DateTime.Now.AddDays(31).ToString("yyyy-MM-dd hh:mm:ss.123123"), "ENCRYPTION_KEY_PLACEHOLDER");
                        // The left operand is evaluated first, so the second Now is the same or
                        // later and the stored validity is zero or a tiny negative fraction of a
                        // day.
                        encryptedstringvalidity = EncryptStrings.Encrypt(((DateTime.Now.AddDays(0)) - DateTime.Now).TotalDays.ToString(), "ENCRYPTION_KEY_PLACEHOLDER");
                        encryptedstringname = EncryptStrings.Encrypt("Trial Version", "ENCRYPTION_KEY_PLACEHOLDER");
                        // The registry "code" value receives this encrypted marker in place of a
                        // license key.
                        clearText = EncryptStrings.Encrypt("Evaluation", "ENCRYPTION_KEY_PLACEHOLDER");
                        //save data to single file
                        int results2 = SQL_data.ExecuteNonQuery("insert into Activation(id,Install_date,Program_Name,Expiry_Date,valid_days,Email,Is_Track,Name,Contact_no) values(1000,'" + encryptedstringdate + "','" + encryptedstringname + "','" + encryptedstring_expirydate + "','" + encryptedstringvalidity + "','" + email.Replace("'", "''") + "','1','" + name.Replace("'", "''") + "','" + contact.Replace("'", "''") + "')");
                        #region registry
                        // Unlike the paid activation, the registry here receives the user's email,
                        // name and contact as plain text beside the encrypted trial fields.
                        RegistryKey key;

                        key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("Software\\\\PC Smart Cleanup");
                        key.SetValue("updated", encryptedstringdate);
                        key.SetValue("Expired", encryptedstring_expirydate);
                        key.SetValue("days", encryptedstringvalidity);
                        key.SetValue("Type", encryptedstringname);
                        key.SetValue("code", clearText);

                        key.SetValue("email", email);
                        key.SetValue("Name", name);
                        key.SetValue("Contact_no", contact);
                        key.SetValue("signupdate", "1");
                        // Restarts so the new trial state is read at startup, then ends this
                        // instance.
                        System.Windows.Forms.Application.Restart();
                        System.Windows.Application.Current.Shutdown();
                        #endregion
                    }
                    else
                    {
                        // Validation popups here are shown without an owner window.
                        popupmsg popupmessage = new popupmsg("Error!", "", "Please Enter Valid Email", "", "", "OK");
                        popupmessage.ShowDialog();
                    }

                }
                else
                {
                    popupmsg popupmessage = new popupmsg("Error!", "", "Please Enter Email", "", "", "OK");
                    popupmessage.ShowDialog();
                }

            }
            else
            {
                popupmsg popupmessage = new popupmsg("Error!", "", "Please Enter Name", "", "", "OK");
                popupmessage.ShowDialog();
            }
        }
       

        private void grid_cancel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                System.Environment.Exit(0);
            }
            catch (Exception ex) { }
        }

        #region Postdata
        /// <summary>
        /// Uses the same fallback scheme as the activation dialog, but with an empty order id; when
        /// both calls fail it shows an alert and exits the process with code 3.
        /// </summary>
        public void InsertRec(string name, string email, string contact, string ActivationKey,string MacAddress)
        {
            string pcname = Environment.MachineName;//ok
            string serialno = "";
            string id = "";
            string installationdate = DateTime.Now.ToString();//ok
            id = pridelin.Implementation.Scan.system_info;
            string result;
            try
            {
                result = objval_ip.Eltavio_InsertNewsRecord(serialno, installationdate, pcname, "", "", "", email, contact, "", "", name, ActivationKey, MacAddress).ToString();
            }
            catch
            {
                try
                {
                    result = objval.Eltavio_InsertNewsRecord(serialno, installationdate, pcname, "", "", "", email, contact, "", "", name, ActivationKey, MacAddress).ToString();
                }
                catch
                {
                    popupmsg popupmessage = new popupmsg("Alert", "", "Internet connection is not available", "", "", "OK");
                    popupmessage.ShowDialog();
                    System.Environment.Exit(3);
                }
            }
        }
        #endregion
    }
}
