/*
 * Prepares the application at startup: it starts background loading, copies stored settings into
 * shared static fields and registers an Explorer folder command. all() is the entry point; it may
 * first show the download popup, then starts three threads and records machine and OS details.
 * getsysteminfo runs on one of those threads but hands its whole body to the window's dispatcher,
 * so the settings tables it reads and the registry work in reg_shellkey run on the UI thread.
 * Every step swallows its exceptions, so a failure only skips the rest of its own block.
 */
using System;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Data;
using System.Windows;
using Microsoft.Win32;
using pridelin.Implementation;
using pridelin.winForm;
using SQLiteHelper;

namespace pridelin.classes
{
    public class loadFromTask : Window
    {
        Othersettings objset = new Othersettings();
        SQLiteOperations SQL_opt = new SQLiteOperations();
        SQLiteDatabase SQL_data = new SQLiteDatabase();


        /// <summary>
        /// Dispatcher.Invoke waits for the UI thread, so when new updates are reported the popup is
        /// shown before any worker thread starts. The three threads then run at the same time as
        /// each other and as the remaining lines of this method.
        /// </summary>
        public void all()
        {
            if (Implementation.Scan.adw_signatureupdates_newupdates()) opendownloadpopup();

            Thread th_sysinfo = new Thread(getsysteminfo);
            th_sysinfo.Start();

            Thread th1 = new Thread(scanning.LoadDataBase);
            th1.Start();

            th_new = new Thread(Implementation.Scan.getallvirus);
            th_new.Start();

           
            try
            {
                // Gives a label such as "OFFICE-PC [alice]", the machine name followed by the user
                // name in brackets.
                Implementation.Scan.system_info = System.Environment.MachineName.ToString() + " [" + System.Environment.UserName.ToString() + "]";
            }
            catch { }
            try
            {
                // osbit is true only when the WOW64 check passes; if the check throws, the setting
                // keeps whatever value it already had.
                if (Implementation.OSInfo.InternalCheckIsWow64() == true)
                {
                    Properties.Settings.Default.osbit = true;
                }
                else
                {
                    Properties.Settings.Default.osbit = false;
                }
            }
            catch { }

        }


        private System.Threading.Thread loadingThread;
        public void getsysteminfo()
        {
            // The work runs on the dispatcher's thread, and the calling thread is blocked until it
            // finishes.
            this.Dispatcher.Invoke(new Action(delegate
            {
                #region
                try
                {
                    // Only the first row is read; an empty table leaves all these static values
                    // unchanged.
                    if (Implementation.Scan.tbl_software_settings.Rows.Count > 0)
                    {
                        Implementation.Othersettings.App_Sign_version = Implementation.Scan.tbl_software_settings.Rows[0]["Signature_version"].ToString();
                        Implementation.Othersettings.App_Soft_version = Implementation.Scan.tbl_software_settings.Rows[0]["Soft_Version"].ToString();
                        Implementation.Othersettings.tollfreno = Implementation.Scan.tbl_software_settings.Rows[0]["Toolfreeno"].ToString();
                        // For example, a Soft_Version of "2.1" gives "Version 2.1".
                        Implementation.Othersettings.versions = "Version " + Implementation.Othersettings.App_Soft_version.ToString();
                        Implementation.Othersettings.soft_set_id = Implementation.Scan.tbl_software_settings.Rows[0]["sign_web_id"].ToString();

                        
                    }
                }
                catch { }

                
                #endregion

                try
                {
                    if (Implementation.Scan.tbl_settings.Rows.Count > 0)
                    {
                        foreach (DataRow dr in Implementation.Scan.tbl_settings.Rows)
                        {
                            string key = dr["setting_key"].ToString();
                            string value = dr["setting_value"].ToString();

                            // Keys and values are compared with exact, case-sensitive string
                            // equality, so "true" does not turn on Windows startup.
                            if (key == "System_Startup")
                            {
                                if (value == "True")
                                {
                                    objset.WindowsStartup();
                                }
                            }
                            if (key == "Compress_Scan")
                            {
                                Implementation.Scan.IsCompress = dr["Setting_value"].ToString();
                            }

                            if (key == "Removal_Drive_Scan")
                            {
                                Implementation.Scan.Isremovabledrivescan = dr["Setting_value"].ToString();
                            }


                        }
                    }
                }
                catch { 
                }

                // Sits outside both try blocks, so the shell command is registered even when
                // reading either table fails.
                reg_shellkey();
               
            }));

            
            

            
        }

       

        


        /// <summary>
        /// Holds the thread that all() starts for Implementation.Scan.getallvirus.
        /// </summary>
        private System.Threading.Thread th_new;
        public void opendownloadpopup()
        {
            try
            {
                this.Dispatcher.Invoke(new Action(delegate
                {
                    Downloadpopup downloadpop = new Downloadpopup();
                    downloadpop.Show();
                }));
            }
            catch { }
        }

        /// <summary>
        /// Writes under HKEY_CLASSES_ROOT and HKEY_LOCAL_MACHINE. A single try wraps everything, so
        /// if creating the shell keys throws, for example because access is denied, the startscan
        /// and demoscan values are not updated either.
        /// </summary>
        public void reg_shellkey()
        {
            try
            {
                this.Dispatcher.Invoke(new Action(delegate
            {

                string subKey ;
                string basekey;
               
                // The XP check decides whether the command goes under the Directory class or the
                // Folder class.
                if (OSInfo.getOSInfo_xp() == true)
                {
                    subKey = @"Directory\shell\PC Smart Cleanup\command";
                    basekey = @"Directory\shell\PC Smart Cleanup";
                }
                else
                {
                     subKey = @"Folder\shell\PC Smart Cleanup\command";
                     basekey = @"Folder\shell\PC Smart Cleanup";
                }
                

                RegistryKey checkexists = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(basekey);
                // Keys are created only when the base key is missing, so an existing entry is
                // never overwritten.
                if (checkexists == null)
                {
                    // The 32-bit Program Files folder is used when it exists, and Program Files
                    // otherwise. If neither exists, nothing is registered.
                    if (System.IO.Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86)))
                    {

                        RegistryKey key = Registry.ClassesRoot.CreateSubKey(basekey);
                        key.SetValue("", "Scan with PC Smart Cleanup");
                        key.SetValue("Icon", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + "\\PC Smart Cleanup\\favicon.ico");

                        RegistryKey key1 = Registry.ClassesRoot.CreateSubKey(subKey);
                        // Explorer substitutes %1 with the folder that was right-clicked. The program
                        // and the folder are quoted, so a path with spaces stays one argument.
                        key1.SetValue("", "\"" + Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + "\\PC Smart Cleanup\\pridelin.exe\" \"%1\"");

                    }
                    else if (System.IO.Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)))
                    {

                        RegistryKey key = Registry.ClassesRoot.CreateSubKey(basekey);
                        key.SetValue("", "Scan with PC Smart Cleanup");
                        key.SetValue("Icon", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\PC Smart Cleanup\\favicon.ico");

                        RegistryKey key1 = Registry.ClassesRoot.CreateSubKey(subKey);
                        key1.SetValue("", "\"" + Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\PC Smart Cleanup\\pridelin.exe\" \"%1\"");

                    }
                }



                RegistryKey key_s = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\PC Smart Cleanup", true);
                if (key_s != null)
                {
                    Object o = key_s.GetValue("startscan");
                    Object o1 = key_s.GetValue("demoscan");
                    // A value that is not a string gives null from the "as" cast, so it counts as
                    // present and is overwritten with the current time.
                    if (o == null || (o as string) == string.Empty)
                    {
                        // On the first run the stored time is set to one day earlier, so it
                        // already lies in the past.
                        Implementation.Othersettings.firstscanstatus = "OK";
                        key_s.SetValue("startscan", DateTime.Now.AddDays(-1).ToString());
                    }
                    else
                    {
                        key_s.SetValue("startscan", DateTime.Now.ToString());
                    }




                    // demoscan is only created when missing; an existing count is left as it is.
                    if (o1 == null)
                    {
                        key_s.SetValue("demoscan", "0");
                    }
                }
            }));

            }
            catch { }

        }

       

    }
}
