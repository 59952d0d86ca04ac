/*
 * Builds the home dashboard. The constructor fills system details from saved settings and the
 * protection state from the settings table, then decides from the first launch argument whether a
 * folder scan is pending. On load, the control either opens the mainscan page for that folder or
 * reads the newest non-start log row to set the health meter, status strip and per-category
 * counts, and it may offer a restart after a signature update. Scan.registertype decides which
 * panel is shown and whether the fix area opens a details view or the activation window. Hover
 * handlers and getscanstatus share the srcnew image field.
 */
using pridelin.classes;
using pridelin.Implementation;
using pridelin.Properties;
using pridelin.winForm;
using SQLiteHelper;
using System;
using System.Data;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using forms = System.Windows.Forms;

namespace pridelin.controls
{
    public partial class home : UserControl
    {

        public home()
        {
            // InitializeComponent must run first so the named text blocks exist before
            // getsysteminfo and mn_window_details write to them.
            this.InitializeComponent();

            // Resets the static bitmapstatus on AnimatedGIFControl every time a home is built.
            AnimatedGIFControl.bitmapstatus = string.Empty;

            this.getsysteminfo();
            this.mn_window_details();
            // strArray is copied from App.mArgs once, when the type is first used, and cleared
            // once read, so only the first home opens the scan.
            if (home.strArray != null)
            {
                // Only the first argument is used; UserControl_Loaded_1 later reads
                // MainWindow.folderscan to choose between the scan page and the status view.
                MainWindow.folderscan = home.strArray[0].ToString();
                home.strArray = null;
                // An argument containing any of these four markers is treated as a launch switch
                // rather than a folder, so folderscan is blanked: "/Passive" leaves it empty,
                // while "C:\Data" keeps it.
                if (MainWindow.folderscan.Contains("/Passive") || MainWindow.folderscan.Contains("/NORESTART") || MainWindow.folderscan.Contains("/legacylogin") || MainWindow.folderscan.Contains("-schtsk"))
                {
                    MainWindow.folderscan = string.Empty;
                }
            }
            else
            {
                // Every later home finds strArray already null and resets folderscan, so an
                // earlier pending scan is not reopened.
                MainWindow.folderscan = string.Empty;
            }

        }

        public void getsysteminfo()
        {
            // Any failure while reading settings is swallowed, so fields set before the failure
            // keep their new text and the rest keep their XAML text.
            try
            {
                // Checks the operating system rather than the process, so a 32-bit process on
                // 64-bit Windows still shows the sixtyfourBit suffix.
                if (Environment.Is64BitOperatingSystem)
                {
                    this.txtoperating.Text = Settings.Default.sys_info.ToString() + "/" + pridelin.Properties.Resources.sixtyfourBit;
                }
                else
                {
                    this.txtoperating.Text = Settings.Default.sys_info.ToString() + "/" + pridelin.Properties.Resources.thirtytwoBit;
                }
                this.txtcomputer.Text = Environment.MachineName;
                this.txtprocessor.Text = Settings.Default.cpu_info.ToString();
                // Joins the manufacturer and computer_info with a hyphen.
                this.txtmodel.Text = Settings.Default.computer_manufacture + "-" + Settings.Default.computer_info.ToString();
                this.txtinsatll.Text = Settings.Default.installed_info.ToString();
    
            }
            catch
            {
    
            }
            // Runs whether or not the try block succeeded.
            MemoryManagement.FlushMemory();

        }

        private void mn_window_details()
        {
            // Scans every settings row and compares keys exactly, so a differently cased key is
            // ignored and a duplicate key is settled by its last row.
            for (int i = 0; i < Scan.tbl_settings.Rows.Count; i++)
            {
                if (Scan.tbl_settings.Rows[i]["setting_key"].ToString() == "Password_Protect")
                {
                    // Stored in the static passwdpotection, so the value is shared by all home
                    // instances.
                    passwdpotection = Scan.tbl_settings.Rows[i]["setting_value"].ToString();
                }
                if (Scan.tbl_settings.Rows[i]["setting_key"].ToString() == "Real_Scan")
                {
                    protection = Scan.tbl_settings.Rows[i]["setting_value"].ToString();
                    // Only the exact string "True" shows the on resource; "true", "1" or anything
                    // else shows off. With no Real_Scan row, txtprotection keeps its XAML text.
                    if (protection == "True")
                    {
                        protection = pridelin.Properties.Resources.on;
                    }
                    else
                    {
                        protection = pridelin.Properties.Resources.off;
                    }
                    this.txtprotection.Text = protection;
                }
            }
            // The database date label is always set to the uptodate resource, with no check behind
            // it.
            this.txtDbdate.Text = pridelin.Properties.Resources.uptodate;

        }

        private void UserControl_Loaded_1(object sender, RoutedEventArgs e)
        {
            MainWindow window;
            // A folderscan that is not empty replaces this control with a new mainscan page and
            // highlights the scan menu, skipping the status refresh and the restart prompt.
            if (MainWindow.folderscan != string.Empty)
            {
                window = System.Windows.Application.Current.MainWindow as MainWindow;
                mainscan page = new mainscan();
                Othersettings.loadControl(page);
                window.setmainmenu("scan");
            }
            else
            {
                // The dashboard is filled before any restart prompt appears.
                this.getscanstatus();
                window = System.Windows.Application.Current.MainWindow as MainWindow;
                // The prompt appears only when no signature update is marked running and
                // signatureupdatestatus is exactly 1.
                if (Scan.virussignature_running != "running")
                {
                    if (Scan.signatureupdatestatus == 1)
                    {
                        try
                        {
                            // The dialog reports its choice through the static popupmsg.btnvalue,
                            // which is read after ShowDialog returns.
                            Window popup = new popupmsg("Virus Signature Updates", "Application must restart to take effect. Do you want to restart the application?", "", "", pridelin.Properties.Resources.Yes, pridelin.Properties.Resources.No)
                            {
                                Owner = window
                            };
                            popup.ShowDialog();
                            if (popupmsg.btnvalue == pridelin.Properties.Resources.ok)
                            {
                                // Starts a new instance through WinForms and then shuts down the
                                // WPF application. If either call throws, the catch leaves the
                                // application running.
                                forms.Application.Restart();
                                System.Windows.Application.Current.Shutdown();
                            }
                        }
                        catch
                        {
                        }
                    }

                }
            }
            // Only the exact text "Paid Version" swaps belowportion for afteractivation; otherwise
            // both keep their XAML visibility.
            if (Scan.registertype == "Paid Version")
            {
                this.belowportion.Visibility = Visibility.Hidden;
                this.afteractivation.Visibility = Visibility.Visible;
            }
            this.txtremaindays.Text = Scan.takeremainingdays;
            this.txtversion.Text = Scan.Soft_Version;
            if (Scan.registertype == "Paid Version")
            {
                this.txtstaus.Text = pridelin.Properties.Resources.Registered;
            }
            else
            {
                this.txtstaus.Text = pridelin.Properties.Resources.Unregistered;
            }
            
        }

        public void getscanstatus()
        {
            DataTable dt = new DataTable();
            try
            {
                // Fetches the single newest LogDetails row by id, skipping 'Scan Start' entries.
                // With no rows, Rows[0] throws, the catch swallows it, and the labels keep their
                // current text.
                dt = this.SQL_data.GetDataTable("SELECT * FROM LogDetails  where LogEntry<>'Scan Start' order by id desc limit 1");
            
                // The virus count picks one of three bands: 1 to 24, 25 and up, or exactly 0. A
                // negative count matches none, so only the category counts are copied. For
                // example, 12 gives the fair strip and meter, the title "12 " plus the issues
                // text, and Moderate in dark orange; 30 gives the red strip and the poor meter.
                int num = Convert.ToInt32(dt.Rows[0]["virus"]);

                if (num > 0 && num < 25)
                {
                    this.txttitle.Foreground = System.Windows.Media.Brushes.Black;
                    this.triangleimg.Visibility = Visibility.Hidden;
                    this.txtstatusmain.Text = pridelin.Properties.Resources.poor;
                    this.txtstatusmain.Foreground = System.Windows.Media.Brushes.Red;

                    this.srcnew = new BitmapImage(new Uri("/BlackBlue/fair-strip.png", UriKind.Relative));
                    this.srcnew_meter = new BitmapImage(new Uri("/BlackBlue/fair-meter.png", UriKind.Relative));

                    this.txttitle.Text = num + " " + pridelin.Properties.Resources.issues_found_PC;
                    this.statusmain.Text = pridelin.Properties.Resources.Moderate;
                    this.statusmain.Foreground = System.Windows.Media.Brushes.DarkOrange;
                    this.scanagain.Visibility = Visibility.Hidden;
                }
                else if (num >= 25)
                {
                    this.txttitle.Foreground = System.Windows.Media.Brushes.White;
                    this.txtstatusmain.Text = pridelin.Properties.Resources.poor;
                    this.txtstatusmain.Foreground = System.Windows.Media.Brushes.Red;

                    this.srcnew = new BitmapImage(new Uri("/BlackBlue/red-strip.png", UriKind.Relative));
                    this.srcnew_meter = new BitmapImage(new Uri("/BlackBlue/poor-meter.png", UriKind.Relative));

                    this.txttitle.Text = num + " " + pridelin.Properties.Resources.issues_found_PC;

                    this.statusmain.Text = pridelin.Properties.Resources.Your_PC_high;
                    this.statusmain.Foreground = System.Windows.Media.Brushes.DarkRed;
                    this.scanagain.Visibility = Visibility.Hidden;
                }
                else if (num == 0)
                {
                    // In the zero band the six counts are first coloured dark green. The checks
                    // after the try then recolour any count that reads "0" to plain Green.
                    this.txtregisterclean.Foreground = System.Windows.Media.Brushes.DarkGreen;
                    this.txtmalwarepro.Foreground = System.Windows.Media.Brushes.DarkGreen;
                    this.txtcleansystem.Foreground = System.Windows.Media.Brushes.DarkGreen;
                    this.txtprivacyclean.Foreground = System.Windows.Media.Brushes.DarkGreen;
                    this.txtpcopti.Foreground = System.Windows.Media.Brushes.DarkGreen;
                    this.txtbrowser.Foreground = System.Windows.Media.Brushes.DarkGreen;

                    this.errordetails.Visibility = Visibility.Hidden;
                    this.scanagain.Visibility = Visibility.Visible;
                    this.triangleimg.Visibility = Visibility.Hidden;
                    this.txttitle.Foreground = System.Windows.Media.Brushes.Black;
                    this.txtstatusmain.Text = pridelin.Properties.Resources.poor;
                    this.txtstatusmain.Foreground = System.Windows.Media.Brushes.Red;

                    this.srcnew = new BitmapImage(new Uri("/BlackBlue/good-strip.png", UriKind.Relative));
                    this.srcnew_meter = new BitmapImage(new Uri("/BlackBlue/good-meter.png", UriKind.Relative));

                    // The title changes only when fixedstatushome is "scan" or "fixed"; any other
                    // value leaves the earlier title.
                    if (classes.scanning.fixedstatushome == "scan")
                    {
                        this.txttitle.Text = pridelin.Properties.Resources.No_issue_found_PC;
                    }
                    else if (classes.scanning.fixedstatushome == "fixed")
                    {
                        this.txttitle.Text = pridelin.Properties.Resources.All_issues_fixed;
                    }
                    this.statusmain.Text = pridelin.Properties.Resources.Your_PC_safe;
                    this.statusmain.Foreground = System.Windows.Media.Brushes.DarkGreen;
                }
                // Counts are copied as strings, and a DBNull becomes empty text. A missing column
                // throws into the catch and leaves that label and the ones after it unchanged.
                this.txtregisterclean.Text = dt.Rows[0]["registry"].ToString();
                this.txtmalwarepro.Text = dt.Rows[0]["malware"].ToString();
                this.txtcleansystem.Text = dt.Rows[0]["cleansystem"].ToString();
                this.txtprivacyclean.Text = dt.Rows[0]["privacycleaner"].ToString();
                this.txtpcopti.Text = dt.Rows[0]["pcoptimizer"].ToString();
                this.txtbrowser.Text = dt.Rows[0]["browsersecurity"].ToString();

                
            }
            catch 
            {
            }
            // These checks sit outside the try, so they also run after a failed read, comparing
            // whatever text each label shows.
            if (this.txtregisterclean.Text == "0")
            {
                this.txtregisterclean.Foreground = System.Windows.Media.Brushes.Green;
            }
            if (this.txtmalwarepro.Text == "0")
            {
                this.txtmalwarepro.Foreground = System.Windows.Media.Brushes.Green;
            }
            if (this.txtprivacyclean.Text == "0")
            {
                this.txtprivacyclean.Foreground = System.Windows.Media.Brushes.Green;
            }
            if (this.txtcleansystem.Text == "0")
            {
                this.txtcleansystem.Foreground = System.Windows.Media.Brushes.Green;
            }
            if (this.txtpcopti.Text == "0")
            {
                this.txtpcopti.Foreground = System.Windows.Media.Brushes.Green;
            }
            if (this.txtbrowser.Text == "0")
            {
                this.txtbrowser.Foreground = System.Windows.Media.Brushes.Green;
            }
            // Assigns whatever the image fields hold. After a failed read that is the initial
            // empty image, or an image set earlier by the fix-area hover handlers, which also
            // write srcnew.
            this.img_meter.Source = this.srcnew_meter;
            this.img_titlestatus.Source = this.srcnew;
        }

        private void errordetails_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
           
            // Paid users get the viewdetails("all") window and everyone else gets Activation. Both
            // are modal and owned by the main window, and the grdopa overlay is shown first.
            if (Scan.registertype == "Paid Version")
            {
                try
                {
                    // Sets Scan.delvalue to "ok" before the details window opens.
                    Scan.delvalue = "ok";
                    MainWindow window = System.Windows.Application.Current.MainWindow as MainWindow;
                    // The overlay is made visible here but is not hidden again in this method.
                    MainWindow.mfobj.grdopa.Visibility = Visibility.Visible;
                    Window popup = new winForm.viewdetails("all")
                    {
                        Owner = window
                    };
                    popup.ShowDialog();
                }
                catch
                {
                }
                MemoryManagement.FlushMemory();
            }
            else
            {
                try
                {
                    MainWindow window = System.Windows.Application.Current.MainWindow as MainWindow;
                    MainWindow.mfobj.grdopa.Visibility = Visibility.Visible;
                    Window popup = new winForm.Activation()
                    {
                        Owner = window
                    };
                    popup.ShowDialog();
                }
                catch
                {
                }
                MemoryManagement.FlushMemory();
            }
        }

        /// <summary>
        /// MouseMove fires on every pointer move, so a new BitmapImage is created each time the
        /// pointer moves over the button.
        /// </summary>
        private void grid_quickscan_MouseMove(object sender, MouseEventArgs e)
        {
            this.srcnew1 = new BitmapImage(new Uri("../BlackBlue/quick-scan-button-hover.png", UriKind.Relative));
            this.img_quick.Source = this.srcnew1;
            this.txt_quickscan.Foreground = System.Windows.Media.Brushes.Black;
        }

        private void grid_quickscan_MouseLeave(object sender, MouseEventArgs e)
        {
            this.srcnew1 = new BitmapImage(new Uri("../BlackBlue/quick-scan-button.png", UriKind.Relative));
            this.img_quick.Source = this.srcnew1;
            // BrushConverter reads the short hex "#fff" as white, restoring the normal text
            // colour.
            this.txt_quickscan.Foreground = (Brush)this.bc.ConvertFrom("#fff");
        }

        private void grid_quickscan_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Reuses the scan-again handler, so the quick scan button and scan again open the same
            // page.
            this.scanagain_MouseLeftButtonDown_1(sender, e);
        }

        private void errordetails_MouseMove_1(object sender, MouseEventArgs e)
        {
            // Writes srcnew, the same field getscanstatus uses for the status strip.
            this.srcnew = new BitmapImage(new Uri("/BlackBlue/fix-hover.png", UriKind.Relative));
            this.imgfix.Source = this.srcnew;
        }

        private void errordetails_MouseLeave_1(object sender, MouseEventArgs e)
        {
            this.srcnew = new BitmapImage(new Uri("/BlackBlue/fixnow.png", UriKind.Relative));
            this.imgfix.Source = this.srcnew;
        }

        /// <summary>
        /// Always opens the Activation window, whatever the registration state.
        /// </summary>
        private void Grid_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                MainWindow window = System.Windows.Application.Current.MainWindow as MainWindow;
                MainWindow.mfobj.grdopa.Visibility = Visibility.Visible;
                Window popup = new winForm.Activation()
                {
                    Owner = window
                };
                popup.ShowDialog();
            }
            catch
            {
            }
            MemoryManagement.FlushMemory();
        }

        private void scanagain_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                MainWindow window = System.Windows.Application.Current.MainWindow as MainWindow;
                // Sets the scan menu before loading the page; UserControl_Loaded_1 loads the page
                // first.
                window.setmainmenu("scan");
                mainscan page = new mainscan();
                Othersettings.loadControl(page);
            }
            catch
            {
            }
            MemoryManagement.FlushMemory();
        }

        private void txtneedanyhelp_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
           
            try
            {
                // Only "en" and "fr" open a help page; any other language does nothing. A failure
                // to start the process is swallowed.
                if (Scan.defaultlanguge.ToString() == "en")
                {
                    Process.Start("http://helpdesk.example/support.php");
                }
                else if (Scan.defaultlanguge.ToString() == "fr")
                {
                    Process.Start("http://helpdesk.example/fr/support.php");
                }
            }
            catch
            {
            }
            MemoryManagement.FlushMemory();

        }
    
        /// <summary>
        /// Empty until mn_window_details finds a Password_Protect row.
        /// </summary>
        public static string passwdpotection = "";
        /// <summary>
        /// The static initializer copies App.mArgs once, when the type is first used.
        /// </summary>
        public static string[] strArray = App.mArgs;
    
        private SQLiteOperations SQL_opt = new SQLiteOperations();
        /// <summary>
        /// Per-instance database helper that getscanstatus queries.
        /// </summary>
        private SQLiteDatabase SQL_data = new SQLiteDatabase();

        /// <summary>
        /// Holds the raw Real_Scan setting, then is replaced with the on or off resource text.
        /// </summary>
        private string protection = "";
        private BitmapImage src = new BitmapImage();
        private BitmapImage src1 = new BitmapImage();
        /// <summary>
        /// Used both for the status strip in getscanstatus and for the fix-area hover image.
        /// </summary>
        private BitmapImage srcnew = new BitmapImage();
        private BitmapImage srcnew_meter = new BitmapImage();
        private BitmapImage srcnew1 = new BitmapImage();
        /// <summary>
        /// Parses the hex colour string used in grid_quickscan_MouseLeave.
        /// </summary>
        private BrushConverter bc = new BrushConverter();
    }
}
