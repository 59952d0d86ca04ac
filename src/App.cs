/*
 * On startup, the app switches WPF to software-only rendering when the graphics hardware tier is
 * zero. It then ends every other process named "pridelin" except the one with the latest start
 * time, and clears a registry value after each kill. Any command-line arguments are kept in the
 * static mArgs before the main window is shown. If creating or showing that window fails, the
 * error is displayed and the app shuts down with exit code 1.
 */
namespace pridelin
{
    using pridelin.Implementation;
    using SQLiteHelper;
    using System;
	using System.Windows;
    using System.Windows.Media;
	
    /// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : System.Windows.Application
	{
        #region Declarations ************************************************

        /// <summary>
        /// Stays null when no arguments are passed, because it is only assigned when e.Args has
        /// items.
        /// </summary>
        public static string[] mArgs;
        SQLiteOperations SQL_opt = new SQLiteOperations();
        SQLiteDatabase SQL_data = new SQLiteDatabase();

        #endregion

        #region Private Methods *********************************************

        /// <summary>
	    /// Method performs starting of this "App.xaml" form.
	    /// </summary>
	    private void Application_Startup(object sender, StartupEventArgs e)
        {
            #region To Desable GPU Graphics Acceleration risk **************** Start

            try
            {
                // Any failure while reading the tier or setting the render mode is swallowed,
                // which leaves the default hardware rendering in place.
                if (ForceSoftwareRendering)
                {
                    RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
                }
            }
            catch
            {
              
            }                                                                      //Multiple Instance Issue starts here

            #endregion
            #region Previous Instance Check Start

            try
            {
                System.Diagnostics.Process[] instance = System.Diagnostics.Process.GetProcessesByName("pridelin");
                if (instance.Length > 0)
                {
                    // With start times 5, 9 and 7, index 1 is kept; because the comparison is
                    // strict, a tie keeps the lower index.
                    System.DateTime StartTime = instance[0].StartTime;
                    int currentInstance_index = 0;
                    for (int inst_Count = 0; inst_Count <= instance.Length - 1; inst_Count++)
                    {
                        if (instance[inst_Count].StartTime > StartTime)
                        {
                            StartTime = instance[inst_Count].StartTime;
                            currentInstance_index = inst_Count;
                        }
                    }
                    // Only the newest process is spared. An exception from Kill reaches the outer
                    // catch, so any remaining processes are left running.
                    for (int inst_Count = 0; inst_Count <= instance.Length - 1; inst_Count++)
                    {
                        if (inst_Count == currentInstance_index)
                        {
                            continue;
                        }
                        else
                        {
                            instance[inst_Count].Kill();
                            try
                            {
                                // Opening LocalMachine for writing needs write access; failures
                                // here are ignored so the kill loop can go on.
                                Microsoft.Win32.RegistryKey RK_open = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\PC Smart Cleanup", true);
                                if (RK_open != null)
                                {
                                    RK_open.SetValue("screenstatus", "");
                                    RK_open.Close();
                                }
                            }
                            catch { }
                        }
                    }
                }
            }
            catch { }
            #endregion                                                             //Multiple instance issue Ends Here
            if (e.Args.Length > 0)                                                 // Getting Commandlineargument assigning to array mArgs.          
            {
                mArgs = e.Args;
            }
            try
            {
                MainWindow f_obj = new MainWindow();
                f_obj.Show();
            }
            catch (Exception ex)
            {
                // With no window the program would linger unseen, so the error is shown and the
                // program ends.
                MessageBox.Show(ex.Message, pridelin.Properties.Resources.Error);
                Shutdown(1);
            }
            // Runs whether the window opened or the error path was taken.
            MemoryManagement.FlushMemory();
        }

        #endregion

        /// <summary>
        /// Checks rendering tier of the current session.
        /// </summary>
        public bool ForceSoftwareRendering
        {
            // The tier sits in the high word, so 0x00020000 >> 16 gives 2 and returns false, while
            // a value below 0x00010000 gives 0 and forces software rendering.
            get
            {
                // Bit shift the value over 16 bits to get the Graphics Hardware Tier value
                int currentTier = (RenderCapability.Tier >> 16);

                if (currentTier == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
