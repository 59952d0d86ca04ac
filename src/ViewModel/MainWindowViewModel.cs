namespace pridelin.ViewModel
{
    using System;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows.Input;
    using Microsoft.Win32;
    using pridelin.classes;
    using pridelin.controls;
    using pridelin.Implementation;

    /// <summary>
    /// The Registry Cleaner of the scan and details screens. ScanCommand finds the invalid
    /// registry entries on a background thread: in scan mode into regtemptable, with the count
    /// shown; in fix mode (cleaning.cleanstatus "Yes") for CleanRegistryCommand, which removes them.
    /// </summary>
    public class MainWindowViewModel : BaseViewModel
    {
        private DataTable found = scanning.regtemptable.Clone();

        public ICommand ScanCommand { get; private set; }
        public ICommand CleanRegistryCommand { get; private set; }

        public MainWindowViewModel()
        {
            ScanCommand = new RelayCommand(() => new Thread(scanregistry) { IsBackground = true }.Start());
            CleanRegistryCommand = new RelayCommand(() => cleanregistry(found));
        }

        private void scanregistry()
        {
            DataTable rows = scanning.regtemptable.Clone();
            try
            {
                rows = findinvalidregistry();
            }
            catch
            {
                // A failing scan still ends the job, so the scan goes on.
            }
            if (cleaning.cleanstatus == "Yes")
            {
                found = rows;
            }
            else
            {
                scanning.regtemptable.Clear();
                scanning.regtemptable.Merge(rows);
                try
                {
                    pushcount(rows.Rows.Count);
                }
                catch
                {
                }
            }
            Scan.reg_process = "Completed";
        }

        private static void pushcount(int count)
        {
            mainscan screen = mainscan.Nfmain;
            screen.Dispatcher.Invoke((Action)(() => screen.txt_issues_reg.Text = count.ToString()));
        }

        /// <summary>
        /// Startup entries (Run keys) whose program is gone, shared DLLs and application paths
        /// that point at missing files. Root is the hive, value the parent key, Name the value or
        /// subkey to remove.
        /// </summary>
        public static DataTable findinvalidregistry()
        {
            DataTable rows = scanning.regtemptable.Clone();
            const string run = @"Software\Microsoft\Windows\CurrentVersion\Run";
            const string shared = @"Software\Microsoft\Windows\CurrentVersion\SharedDLLs";
            const string apppaths = @"Software\Microsoft\Windows\CurrentVersion\App Paths";
            foreach (RegistryKey hive in new[] { Registry.CurrentUser, Registry.LocalMachine })
            {
                using (RegistryKey key = hive.OpenSubKey(run))
                {
                    foreach (string name in key == null ? new string[0] : key.GetValueNames())
                    {
                        string file = programpath(Convert.ToString(key.GetValue(name)));
                        if (file != string.Empty && !programexists(file))
                        {
                            rows.Rows.Add("", name, hive.ToString(), "", run, "", file, scanning.now(), "Registry Cleaner");
                        }
                    }
                }
            }
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(shared))
            {
                foreach (string name in key == null ? new string[0] : key.GetValueNames().Where(n => Path.IsPathRooted(n) && !File.Exists(n)))
                {
                    rows.Rows.Add("", name, Registry.LocalMachine.ToString(), "", shared, "", name, scanning.now(), "Registry Cleaner");
                }
            }
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(apppaths))
            {
                foreach (string name in key == null ? new string[0] : key.GetSubKeyNames())
                {
                    using (RegistryKey app = key.OpenSubKey(name))
                    {
                        string file = app == null ? string.Empty : programpath(Convert.ToString(app.GetValue("")));
                        if (file != string.Empty && !programexists(file))
                        {
                            rows.Rows.Add("", name, Registry.LocalMachine.ToString(), "", apppaths, "", file, scanning.now(), "Registry Cleaner");
                        }
                    }
                }
            }
            return rows;
        }

        /// <summary>
        /// The program file of a command line: the quoted part, or the text up to ".exe".
        /// </summary>
        private static string programpath(string command)
        {
            command = Environment.ExpandEnvironmentVariables(command.Trim());
            if (command.StartsWith("\""))
            {
                int end = command.IndexOf('"', 1);
                return end > 0 ? command.Substring(1, end - 1) : string.Empty;
            }
            int exe = command.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
            return exe > 0 ? command.Substring(0, exe + 4) : command;
        }

        /// <summary>
        /// Whether a program file is there. A name without a folder is looked for where Windows
        /// finds it: the system folder, the Windows folder and the PATH folders.
        /// </summary>
        private static bool programexists(string file)
        {
            if (Path.IsPathRooted(file))
            {
                return File.Exists(file);
            }
            string[] folders = { Environment.SystemDirectory, Environment.GetFolderPath(Environment.SpecialFolder.Windows) };
            foreach (string folder in folders.Concat((Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator)))
            {
                try
                {
                    if (folder.Trim() != string.Empty && File.Exists(Path.Combine(folder.Trim('"', ' '), file)))
                    {
                        return true;
                    }
                }
                catch
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the entries found; an entry already gone is passed over, so it can run again.
        /// </summary>
        public static void cleanregistry(DataTable rows)
        {
            foreach (DataRow row in rows.Rows)
            {
                try
                {
                    using (RegistryKey parent = scanning.hivekey(row["Root"].ToString()).OpenSubKey(row["value"].ToString(), true))
                    {
                        if (parent != null)
                        {
                            parent.DeleteValue(row["Name"].ToString(), false);
                            if (parent.GetSubKeyNames().Contains(row["Name"].ToString(), StringComparer.OrdinalIgnoreCase))
                            {
                                parent.DeleteSubKeyTree(row["Name"].ToString());
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        private class RelayCommand : ICommand
        {
            private readonly Action action;

            public RelayCommand(Action action)
            {
                this.action = action;
            }

            public event EventHandler CanExecuteChanged
            {
                add { }
                remove { }
            }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                action();
            }
        }
    }
}
