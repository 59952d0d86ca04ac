/*
 * Shows stored log records from a SQLite database in one of four list views, filtered by a date
 * range, and exports the last result as a tab-separated file. The tab handlers pick a log type,
 * reset the period, show the matching ListView and restyle the tab images and captions, but they
 * run no query. The search handler turns the date boxes or the period choice into 'yyyy-MM-dd'
 * bounds, runs the query for the selected log type and keeps the table in dataquery. Export writes
 * that kept table, so a search must run first, and the search makes the export border visible only
 * when rows come back.
 */
namespace pridelin.controls
{
    using pridelin.Implementation;
    using pridelin.winForm;
    using SQLiteHelper;
    using System;
    using System.Data;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    public partial class logDetails : UserControl
    {
        private SQLiteOperations SQL_opt = new SQLiteOperations();
        /// <summary>
        /// Runs every query in the search handler; each call returns a DataTable that is bound
        /// straight to a ListView.
        /// </summary>
        private SQLiteDatabase SQL_data = new SQLiteDatabase();
        /// <summary>
        /// Result of the last search, shared with export. It is null until a search for one of the
        /// four matched log types runs, and each later matched search replaces it.
        /// </summary>
        private DataTable dataquery = null;
        /// <summary>
        /// Scratch holder for tab images; each tab handler overwrites it before every assignment,
        /// so it carries nothing between calls.
        /// </summary>
        private BitmapImage srcnew = new BitmapImage();
        /// <summary>
        /// Turns hex strings such as "#fff" into brushes for the tab captions and the search text.
        /// </summary>
        private BrushConverter bc = new BrushConverter();
        private BitmapImage srcnew_search = new BitmapImage();
        private DataTable dtt;
        private Othersettings objoth = new Othersettings();
        public string colorval = "";

        /// <summary>
        /// Both date boxes start at today, so a search made straight away uses the explicit-date
        /// branch and covers just today.
        /// </summary>
        public logDetails()
        {
            InitializeComponent();
            fromdate.Text = DateTime.Now.ToString("yyyy-MM-dd");
            todate.Text = DateTime.Now.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Replaces this control with the home screen through Othersettings.loadControl. The event
        /// args are not read, so callers pass null. Any exception is swallowed and the current view
        /// stays.
        /// </summary>
        private void back_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Othersettings.loadControl(new home());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Search handler. Bounds are 'yyyy-MM-dd' strings compared with BETWEEN against strftime
        /// of each row's timestamp, so both end days are inclusive and string order equals date
        /// order. Any exception, for example from unparseable date text, is swallowed; because
        /// parsing happens before any visibility change, the screen then keeps its previous state.
        /// </summary>
        private void Border_MouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
        {
            try
            {
                string fromdt;
                string todt;
                // Default range if only one date box is filled: neither branch below runs, so the
                // search covers today to today.
                fromdt = DateTime.Now.ToString("yyyy-MM-dd");
                todt = DateTime.Now.ToString("yyyy-MM-dd");
                // The period list is used only when both boxes are empty; the constructor fills
                // them, so the user has to clear both first.
                if ((fromdate.Text == string.Empty) && (todate.Text == string.Empty))
                {
                    if (periods.Text != "Select")
                    {
                        // Offsets from now: Today is 0 to 0, Yesterday -1 to -1, and Week runs
                        // from seven days back through today, which is eight calendar days
                        // inclusive.
                        if (periods.Text == Properties.Resources.Today)
                        {
                            fromdt = DateTime.Now.AddDays(0).ToString("yyyy-MM-dd");
                            todt = DateTime.Now.AddDays(0).ToString("yyyy-MM-dd");
                        }
                        else if (periods.Text == Properties.Resources.Yesterday)
                        {
                            fromdt = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                            todt = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                        }
                        else if (periods.Text == Properties.Resources.Week)
                        {
                            fromdt = DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd");
                            todt = DateTime.Now.AddDays(0).ToString("yyyy-MM-dd");
                        }
                        else if (periods.Text == Properties.Resources.Month)
                        {
                            // AddMonths clamps to the last valid day, so on the 31st following a
                            // 30-day month the range starts on that month's 30th.
                            fromdt = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd");
                            todt = DateTime.Now.ToString("yyyy-MM-dd");
                        }
                    }
                    else
                    {
                        // With no period chosen, the range runs from tomorrow to the day after,
                        // both later than today.
                        fromdt = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
                        todt = DateTime.Now.AddDays(2).ToString("yyyy-MM-dd");
                    }
                }
                else if ((fromdate.Text != string.Empty) && (todate.Text != string.Empty))
                {
                    // Convert.ToDateTime parses with the current culture and throws on text it
                    // cannot read; reformatting makes any accepted input comparable with the SQL
                    // bounds.
                    fromdt = Convert.ToDateTime(fromdate.Text).ToString("yyyy-MM-dd");
                    todt = Convert.ToDateTime(todate.Text).ToString("yyyy-MM-dd");
                }
                // Export stays hidden unless a branch below lists rows.
                btn_borderexport.Visibility = Visibility.Hidden;
                // The log type text is compared with localized resource strings. Text matching
                // none of the four leaves every list unbound, keeps the export border hidden and
                // leaves dataquery unchanged.
                if (this.ddLogtype.Text.ToString() == Properties.Resources.ScanLogs)
                {
                    // Scan_Type is the uppercased Type with its last four characters dropped, so a
                    // nine-character Type keeps its first five. 'Scan Start' entries are left out,
                    // and the newest come first. Column aliases also become the export header
                    // names.
                    this.dataquery = this.SQL_data.GetDataTable("Select SUBSTR(UPPER(Type), 1,LENGTH(UPPER(Type))-4) as Scan_Type," +
                        "LogEntry,Date,virus as No_of_Virus," +
                        "TimeElapsed as Time_Elapsed," +
                        "registry as Registry_Cleaner," +
                        "malware as Malware_Protection," +
                        "cleansystem as Clean_System_Clutter," +
                        "privacycleaner as Privacy_Cleaner, pcoptimizer as PC_Optimizer,browsersecurity as Browser_Security  from LogDetails where LogEntry<>'Scan Start' and strftime('%Y-%m-%d', Date) between '" + fromdt + "' and '" + todt + "' order by  Date desc");
                    // DataContext and ItemsSource both point at the table's DefaultView, so
                    // Items.Count below counts the returned rows.
                    this.Scanlogs_listview.DataContext = this.dataquery.DefaultView;
                    this.Scanlogs_listview.ItemsSource = this.dataquery.DefaultView;

                    if (Scanlogs_listview.Items.Count > 0)
                    {
                        btn_borderexport.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        btn_borderexport.Visibility = Visibility.Hidden;
                    }
                }
                else if (this.ddLogtype.Text.ToString() == Properties.Resources.VirusLogs)
                {
                    // Virus rows are ordered by full timestamp, oldest first, unlike the other log
                    // types.
                    this.dataquery = this.SQL_data.GetDataTable("Select Name as Virus_Name,Value as File_Name,createdon as Date_Time,Root as File_Location,errortype from Error_Details_logs where strftime('%Y-%m-%d', createdon) between '" + fromdt + "' and '" + todt + "' order by strftime('%Y-%m-%d %H:%M:%S', createdon) asc");
                    this.virusdetails_listview.DataContext = this.dataquery.DefaultView;
                    this.virusdetails_listview.ItemsSource = this.dataquery.DefaultView;

                    if (virusdetails_listview.Items.Count > 0)
                    {
                        btn_borderexport.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        btn_borderexport.Visibility = Visibility.Hidden;
                    }
                }
                else if (this.ddLogtype.Text.ToString() == Properties.Resources.SettingsLogs)
                {
                    // Rows with an empty type are skipped, and the newest come first by full
                    // timestamp.
                    this.dataquery = this.SQL_data.GetDataTable("Select Type as Setting_Type,Createdon as Date from setting_logs where type<>'' and strftime('%Y-%m-%d', Createdon) between '" + fromdt + "' and '" + todt + "' order by strftime('%Y-%m-%d %H:%M:%S', Createdon) desc");
                    this.settinglogs_listview.DataContext = this.dataquery.DefaultView;
                    this.settinglogs_listview.ItemsSource = this.dataquery.DefaultView;
                    if (settinglogs_listview.Items.Count > 0)
                    {
                        btn_borderexport.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        btn_borderexport.Visibility = Visibility.Hidden;
                    }
                }
                else if (this.ddLogtype.Text.ToString() == Properties.Resources.DeletedVirusLogs)
                {
                    // Sorted by Scan_type only, so rows that share a scan type have no defined
                    // time order.
                    this.dataquery = this.SQL_data.GetDataTable("Select Scan_type,File_Name as File,Delete_date as Date_Time,File_location from Virus_Delete_logs where strftime('%Y-%m-%d', Delete_date) between '" + fromdt + "' and '" + todt + "' order by Scan_type asc");
                    this.deletedvirus_listview.DataContext = this.dataquery.DefaultView;
                    this.deletedvirus_listview.ItemsSource = this.dataquery.DefaultView;

                    if (deletedvirus_listview.Items.Count > 0)
                    {
                        btn_borderexport.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        btn_borderexport.Visibility = Visibility.Hidden;
                    }
                }

                // This inner grid becomes visible after any search that does not throw. The outer
                // btn_borderexport, set per branch from the row count, decides whether Export can
                // actually be seen. If no branch matched, the border stays hidden.
                btn_exportxc.Visibility = Visibility.Visible;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Cancel behaves exactly like back; neither argument is read.
        /// </summary>
        private void btn_cancelled_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.back_Click(this, null);
        }

        /// <summary>
        /// Asks for a path with a WinForms save dialog filtered to .xls, writes the last search
        /// result there, then shows a success or error popup owned by the main window. Cancelling
        /// the dialog does nothing.
        /// </summary>
        private void btn_export_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
            dialog.Filter = "Excel (*.xls)|*.xls";
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string filepath = dialog.FileName;
                MainWindow mw = Application.Current.MainWindow as MainWindow;
                // This writes dataquery from the last search, not the view. Sorting or filtering
                // in the ListView would not reach the file. A file that can't be written is
                // reported.
                try
                {
                    // If no matched search has run yet, dataquery is null, the write throws, and
                    // the error popup is shown.
                    logDetails.WriteDataToFile(this.dataquery, filepath);
                }
                catch (Exception)
                {
                    new popupmsg(Properties.Resources.Error, "", Properties.Resources.SomeerroroccuredPleasetryagain, "", "", Properties.Resources.ok) { Owner = mw }.ShowDialog();
                    return;
                }
                new popupmsg(Properties.Resources.Successful, "", Properties.Resources.Reporthasbeenexport, "", "", Properties.Resources.ok) { Owner = mw }.ShowDialog();
            }
        }

        /// <summary>
        /// Writes a table as tab-separated text: one header line of column names, then one line per
        /// row, with tabs between values and none after the last. The file is created or
        /// overwritten because append is false. Two columns Date and Type give the header
        /// "Date\tType". The content is plain text despite the .xls filter. At least one column is
        /// required, because the write after the loop indexes column 0 when there are none.
        /// </summary>
        public static void WriteDataToFile(DataTable submittedDataTable, string submittedFilePath)
        {
            int count = 0;
            using (StreamWriter writer = new StreamWriter(submittedFilePath, false))
            {
                for (count = 0; count < (submittedDataTable.Columns.Count - 1); count++)
                {
                    writer.Write(submittedDataTable.Columns[count].ColumnName + "\t");
                }
                // The loop stops one short of the last index, so this writes the final column name
                // without a trailing tab.
                writer.Write(submittedDataTable.Columns[count].ColumnName);
                writer.WriteLine();
                foreach (DataRow row in submittedDataTable.Rows)
                {
                    // ItemArray holds one value per column, so rows line up with the header; a
                    // DBNull value prints as an empty string.
                    object[] objArray = row.ItemArray;
                    for (count = 0; count < (objArray.Length - 1); count++)
                    {
                        writer.Write(objArray[count].ToString() + "\t");
                    }
                    writer.Write(objArray[count].ToString());
                    writer.WriteLine();
                }
            }
        }

        /// <summary>
        /// Scan logs tab. It hides export until the next search, sets the period to Today and the
        /// type to scan logs, and shows only the scan ListView. It runs no query, so the list still
        /// shows whatever an earlier search bound to it.
        /// </summary>
        private void sclog_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.btn_exportxc.Visibility = Visibility.Hidden;
            
            this.periods.Text = Properties.Resources.Today;
            this.ddLogtype.Text = Properties.Resources.ScanLogs;              

            this.Scanlogs_listview.Visibility = Visibility.Visible;
            this.virusdetails_listview.Visibility = Visibility.Hidden;
            this.deletedvirus_listview.Visibility = Visibility.Hidden;
            
            // Updatelogs_listview is hidden by every tab handler here, and no search branch binds
            // it.
            this.Updatelogs_listview.Visibility = Visibility.Hidden;
            this.settinglogs_listview.Visibility = Visibility.Hidden;

            // The selected tab gets the hover variant of its left, mid or right shape; the other
            // tabs get the plain image.
            this.srcnew = new BitmapImage(new Uri("../BlackBlue/report/left-button-hover.png", UriKind.Relative));
            this.Imgscansett.Source = this.srcnew;           
            this.srcnew = new BitmapImage(new Uri("../BlackBlue/report/mid-button.png", UriKind.Relative));
            this.Imgvirlog.Source = this.srcnew;
           
            this.srcnew = new BitmapImage(new Uri("../BlackBlue/report/mid-button.png", UriKind.Relative));
            this.ImgDvirlog.Source = this.srcnew;
                       
            this.srcnew = new BitmapImage(new Uri("../BlackBlue/report/right-button.png", UriKind.Relative));
            this.Imgsettlog.Source = this.srcnew;
                      
            // The selected tab's caption turns white and the others black; txtselect is the
            // caption the settings tab turns white.
            this.txtsclog.Foreground = (Brush)this.bc.ConvertFrom("#fff");
            this.txtvirlog.Foreground = (Brush)this.bc.ConvertFrom("#000");

            this.txtselect.Foreground = (Brush)this.bc.ConvertFrom("#000");

            this.txtDviruslog.Foreground = (Brush)this.bc.ConvertFrom("#000");
        }

        /// <summary>
        /// Settings logs tab: the same steps as the scan tab, with the settings ListView shown and
        /// the right-hand image and txtselect marked.
        /// </summary>
        private void settingtlog_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            this.btn_exportxc.Visibility = Visibility.Hidden;
            
            this.periods.Text = Properties.Resources.Today;
            this.ddLogtype.Text = Properties.Resources.SettingsLogs;

            this.Scanlogs_listview.Visibility = Visibility.Hidden;  
            this.deletedvirus_listview.Visibility = Visibility.Hidden;
            this.virusdetails_listview.Visibility = Visibility.Hidden;
            
            this.Updatelogs_listview.Visibility = Visibility.Hidden;
            this.settinglogs_listview.Visibility = Visibility.Visible;

            this.srcnew = new BitmapImage(new Uri("../BlackBlue/report/left-button.png", UriKind.Relative));
            this.Imgscansett.Source = this.srcnew;
            
            this.srcnew = new BitmapImage(new Uri("../BlackBlue/report/mid-button.png", UriKind.Relative));
            this.Imgvirlog.Source = this.srcnew;
            
            this.srcnew = new BitmapImage(new Uri("../BlackBlue/report/mid-button.png", UriKind.Relative));
            this.ImgDvirlog.Source = this.srcnew;
            
            this.srcnew = new BitmapImage(new Uri("../BlackBlue/report/right-button-hover.png", UriKind.Relative));
            this.Imgsettlog.Source = this.srcnew;
                       
            this.txtsclog.Foreground = (Brush)this.bc.ConvertFrom("#000");
            this.txtvirlog.Foreground = (Brush)this.bc.ConvertFrom("#000");

            this.txtselect.Foreground = (Brush)this.bc.ConvertFrom("#fff");

            this.txtDviruslog.Foreground = (Brush)this.bc.ConvertFrom("#000");
        }

        /// <summary>
        /// Sets a literal log type text instead of a resource string and hides all result lists. It
        /// leaves the period, tab images and captions as they were.
        /// </summary>
        private void quanrantinetlog_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            this.btn_exportxc.Visibility = Visibility.Hidden;

            this.ddLogtype.Text = "Quarantine Logs";

            this.Scanlogs_listview.Visibility = Visibility.Hidden;
            this.virusdetails_listview.Visibility = Visibility.Hidden;
            this.deletedvirus_listview.Visibility = Visibility.Hidden;
            
            this.Updatelogs_listview.Visibility = Visibility.Hidden;
            this.settinglogs_listview.Visibility = Visibility.Hidden;           
        }

        /// <summary>
        /// Virus logs tab: the same steps as the scan tab, showing the virus details ListView and
        /// marking the first mid image and txtvirlog.
        /// </summary>
        private void viruslog_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            this.btn_exportxc.Visibility = Visibility.Hidden;
            
            this.periods.Text = Properties.Resources.Today;
            this.ddLogtype.Text = Properties.Resources.VirusLogs;

            this.Scanlogs_listview.Visibility = Visibility.Hidden;
            this.virusdetails_listview.Visibility = Visibility.Visible;
            this.deletedvirus_listview.Visibility = Visibility.Hidden;
            
            this.Updatelogs_listview.Visibility = Visibility.Hidden;
            this.settinglogs_listview.Visibility = Visibility.Hidden;

            this.srcnew = new BitmapImage(new Uri("../BlackBlue/report/left-button.png", UriKind.Relative));
            this.Imgscansett.Source = this.srcnew;

            this.srcnew = new BitmapImage(new Uri("../BlackBlue/report/mid-button-hover.png", UriKind.Relative));
            this.Imgvirlog.Source = this.srcnew;
            
            this.srcnew = new BitmapImage(new Uri("../BlackBlue/report/mid-button.png", UriKind.Relative));
            this.ImgDvirlog.Source = this.srcnew;
             
            this.srcnew = new BitmapImage(new Uri("../BlackBlue/report/right-button.png", UriKind.Relative));
            this.Imgsettlog.Source = this.srcnew;
                       
            this.txtsclog.Foreground = (Brush)this.bc.ConvertFrom("#000");
            this.txtvirlog.Foreground = (Brush)this.bc.ConvertFrom("#fff");

            this.txtselect.Foreground = (Brush)this.bc.ConvertFrom("#000");

            this.txtDviruslog.Foreground = (Brush)this.bc.ConvertFrom("#000");
        }

        /// <summary>
        /// Deleted virus logs tab: shows the deleted-virus ListView and marks the second mid image
        /// and txtDviruslog white.
        /// </summary>
        private void deleteviruslog_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            this.btn_exportxc.Visibility = Visibility.Hidden;

            this.periods.Text = Properties.Resources.Today;
           
            this.ddLogtype.Text = Properties.Resources.DeletedVirusLogs;

            this.Scanlogs_listview.Visibility = Visibility.Hidden;
            this.virusdetails_listview.Visibility = Visibility.Hidden;
            this.deletedvirus_listview.Visibility = Visibility.Visible;
            
            this.Updatelogs_listview.Visibility = Visibility.Hidden;
            this.settinglogs_listview.Visibility = Visibility.Hidden;

            this.srcnew = new BitmapImage(new Uri("../BlackBlue/report/left-button.png", UriKind.Relative));
            this.Imgscansett.Source = this.srcnew;

            this.srcnew = new BitmapImage(new Uri("../BlackBlue/report/mid-button.png", UriKind.Relative));
            this.Imgvirlog.Source = this.srcnew;
            
            this.srcnew = new BitmapImage(new Uri("../BlackBlue/report/mid-button-hover.png", UriKind.Relative));
            this.ImgDvirlog.Source = this.srcnew;
             
            this.srcnew = new BitmapImage(new Uri("../BlackBlue/report/right-button.png", UriKind.Relative));
            this.Imgsettlog.Source = this.srcnew;
                       
            this.txtsclog.Foreground = (Brush)this.bc.ConvertFrom("#000");
            this.txtvirlog.Foreground = (Brush)this.bc.ConvertFrom("#000");

            this.txtselect.Foreground = (Brush)this.bc.ConvertFrom("#000");

            this.txtDviruslog.Foreground = (Brush)this.bc.ConvertFrom("#fff");
        }


        /// <summary>
        /// Opens on the scan logs tab. Passing null is allowed because the handler does not read
        /// its arguments. Export stays hidden until a search runs.
        /// </summary>
        private void UserControl_Loaded_1(object sender, RoutedEventArgs e)
        {
            this.sclog_MouseLeftButtonDown(this, null);
            this.btn_exportxc.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Like the quarantine handler, but it takes the type from the RegistryLogs resource. The
        /// period, images and captions are left unchanged.
        /// </summary>
        private void registryviruslog_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            this.btn_exportxc.Visibility = Visibility.Hidden;

            this.ddLogtype.Text = Properties.Resources.RegistryLogs;

            this.Scanlogs_listview.Visibility = Visibility.Hidden;
            this.virusdetails_listview.Visibility = Visibility.Hidden;
            this.deletedvirus_listview.Visibility = Visibility.Hidden;
            
            this.Updatelogs_listview.Visibility = Visibility.Hidden;
            this.settinglogs_listview.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Resets the period to Today and sets the temp and browser type, then hides every result
        /// list. Tab images and captions are left unchanged.
        /// </summary>
        private void tempandbrowserlog_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            this.btn_exportxc.Visibility = Visibility.Hidden;

            this.periods.Text = Properties.Resources.Today;

            this.ddLogtype.Text = Properties.Resources.TempandBrowser;

            this.Scanlogs_listview.Visibility = Visibility.Hidden;
            this.virusdetails_listview.Visibility = Visibility.Hidden;
            this.deletedvirus_listview.Visibility = Visibility.Hidden;
            
            this.Updatelogs_listview.Visibility = Visibility.Hidden;
            this.settinglogs_listview.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Hover look for the search button: the hover image and black text. MouseLeave below
        /// restores the plain image and white text.
        /// </summary>
        private void btn_cancel_MouseMove(object sender, MouseEventArgs e)
        {
            this.srcnew_search = new BitmapImage(new Uri("../BlackBlue/report/search-button-hover.png", UriKind.Relative));
            this.img_search.Source = this.srcnew_search;
            this.txtsearch.Foreground = (Brush)this.bc.ConvertFrom("#000000");
        }

        private void btn_cancel_MouseLeave(object sender, MouseEventArgs e)
        {
            this.srcnew_search = new BitmapImage(new Uri("../BlackBlue/report/search-button.png", UriKind.Relative));
            this.img_search.Source = this.srcnew_search;
            this.txtsearch.Foreground = (Brush)this.bc.ConvertFrom("#FFFFFF");
        }

        /// <summary>
        /// Forwards so a second element shares the search button's hover styling; the arguments are
        /// not read.
        /// </summary>
        private void btncancel_MouseMove(object sender, MouseEventArgs e)
        {
            this.btn_cancel_MouseMove(this, null);
        }

        private void btncancel_MouseLeave(object sender, MouseEventArgs e)
        {
            this.btn_cancel_MouseLeave(this, null);
        }

        /// <summary>
        /// Swaps the export image to its hover variant; MouseLeave restores the plain bottom-button
        /// image.
        /// </summary>
        private void btn_exportxc_MouseEnter_1(object sender, MouseEventArgs e)
        {
            this.srcnew_search = new BitmapImage(new Uri("../BlackBlue/report/bottom-button-hover.png", UriKind.Relative));
            this.imgexport.Source = this.srcnew_search;
        }

        private void btn_exportxc_MouseLeave_1(object sender, MouseEventArgs e)
        {
            this.srcnew_search = new BitmapImage(new Uri("../BlackBlue/report/bottom-button.png", UriKind.Relative));            
            this.imgexport.Source = this.srcnew_search;
        }

    }
}
