/*
 * Tests the scan jobs. The file jobs find files planted in each category's folder and skip a
 * category fixed lately. findmalware flags each kind of signature and splits registry paths for
 * the registry fix. The registry scan, started from the main view model, flags startup entries
 * whose program can't be found, and cleanregistry removes them. Registry work goes to a registry
 * made fresh for the run, and the tests clean up what they create.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using pridelin.classes;
using pridelin.Implementation;
using pridelin.ViewModel;
using Xunit;

namespace pridelin.Tests
{
    public class ScanTests
    {
        /// <summary>
        /// The variable is set in the static constructor so it is in place before any test in the
        /// class touches Registry.
        /// </summary>
        static ScanTests()
        {
            // A fresh registry for the run; the program's registry work lands there.
            string reg = Path.Combine(Path.GetTempPath(), "pridelin-registry-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", reg);
        }

        /// <summary>
        /// Maps each category to a folder its job scans. Anything not named here falls through to
        /// the Firefox profiles folder, which the Browser Security case uses.
        /// </summary>
        private static string Folder(string category)
        {
            string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string roaming = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            switch (category)
            {
                case "Clean System Clutter": return Path.GetTempPath();
                case "Privacy Cleaner": return Path.Combine(roaming, "Microsoft", "Windows", "Recent");
                case "PC Optimizer": return Path.Combine(local, "Microsoft", "WebsiteCache");
                default: return Path.Combine(local, "Mozilla", "Firefox", "Profiles");
            }
        }

        /// <summary>
        /// Picks the static table that runjob fills for the category.
        /// </summary>
        private static DataTable Table(string category)
        {
            return category == "Clean System Clutter" ? scanning.temptable_cleansystem
                : category == "Privacy Cleaner" ? scanning.temptable_privacycleaner
                : category == "PC Optimizer" ? scanning.temptable_pcoptimizer : scanning.temptable_browsersecurity;
        }

        [Theory]
        [InlineData("Clean System Clutter")]
        [InlineData("Privacy Cleaner")]
        [InlineData("PC Optimizer")]
        [InlineData("Browser Security")]
        public void FileCategoryJobFindsItsFilesUnlessFixedLately(string category)
        {
            // A unique subfolder keeps runs apart, so that Single below finds exactly one matching
            // row.
            string dir = Path.Combine(Folder(category), "pridelin-test-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "trace.dat");
            File.WriteAllText(file, "x");
            try
            {
                Scan.mainScan_process = "running";
                // With no date and no type, there is no recent fix, and the job scans normally.
                scanning.runjob(category, null, null);
                DataRow row = Table(category).Select().Single(r => r["Root"].ToString() == file);
                Assert.Equal("trace.dat", row["Name"]);
                Assert.Equal(category, row["errortype"]);

                // A fix of this same category one hour ago makes the job return nothing. A fix
                // five hours ago, even of type "all", lets it find files again, so the cut-off
                // lies between those two ages.
                scanning.runjob(category, DateTime.Now.AddHours(-1).ToString(), category);
                Assert.Equal(0, Table(category).Rows.Count);
                scanning.runjob(category, DateTime.Now.AddHours(-5).ToString(), "all");
                Assert.NotEqual(0, Table(category).Rows.Count);
            }
            finally
            {
                // The folder is removed even when an assertion fails.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void MalwareJobFlagsEachKindOfSignature()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pridelin-mal-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "bad.exe"), "x");
            Registry.CurrentUser.CreateSubKey(@"Software\PridelinTest\BadKey").Close();
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(@"Software\PridelinTest"))
            {
                k.SetValue("BadValue", "1");
            }
            Registry.CurrentUser.CreateSubKey("PridelinHiveKey").Close();
            DataTable sigs = new DataTable();
            sigs.Columns.Add("id");
            sigs.Columns.Add("Name");
            sigs.Columns.Add("key");
            sigs.Columns.Add("value");
            sigs.Rows.Add("1", "Trojan.File", "File", Path.Combine(dir, "bad.exe"));
            sigs.Rows.Add("2", "Trojan.Folder", "Folder", dir);
            sigs.Rows.Add("3", "Trojan.Key", "Registry", @"HKEY_CURRENT_USER\Software\PridelinTest\BadKey");
            sigs.Rows.Add("4", "Trojan.Value", "Registry", @"HKEY_CURRENT_USER\Software\PridelinTest\BadValue");
            // "badsvc" matches "BadSvc" in the list of services passed below, so the service match
            // ignores case.
            sigs.Rows.Add("5", "Adware.Svc", "Service", "badsvc");
            sigs.Rows.Add("6", "Adware.Task", "ScheduleTask", "badtask");
            // The last file and service are absent from the system and from the lists, so they are
            // not flagged.
            sigs.Rows.Add("7", "Absent", "File", Path.Combine(dir, "absent.exe"));
            sigs.Rows.Add("8", "Absent", "Service", "goodsvc");
            sigs.Rows.Add("9", "Trojan.Hive", "Registry", @"HKEY_CURRENT_USER\PridelinHiveKey");

            // Nine signatures minus the two absent ones gives 7. The two arrays stand for the
            // services and scheduled tasks the job checks against.
            int count = scanning.findmalware(scanning.temptable_malware, sigs, new[] { "BadSvc", "other" }, new[] { "badtask" });

            Assert.Equal(7, count);
            DataRow[] rows = scanning.temptable_malware.Select();
            Assert.All(rows, r => Assert.Equal("Malware", r["errortype"]));
            // Rows come out in signature order.
            Assert.Equal(Path.Combine(dir, "bad.exe"), rows[0]["Root"]);
            Assert.Equal("File", rows[0]["key"]);
            Assert.Equal(dir, rows[1]["Root"]);
            // A registry signature is split into Root (the hive), value (the parent path) and Name
            // (the last part). A key directly under the hive gets an empty value.
            Assert.Equal("HKEY_CURRENT_USER", rows[2]["Root"]);
            Assert.Equal(@"Software\PridelinTest", rows[2]["value"]);
            Assert.Equal("BadKey", rows[2]["Name"]);
            Assert.Equal("BadValue", rows[3]["Name"]);
            Assert.Equal("badsvc", rows[4]["Name"]);
            Assert.Equal("ScheduleTask", rows[5]["key"]);
            Assert.Equal("", rows[6]["value"]);
            Assert.Equal("PridelinHiveKey", rows[6]["Name"]);

            // The registry fix of the first commit removes what the job flagged.
            cleaning.load_cleaning();
            cleaning.dt_cleaning_registry.Rows.Clear();
            // Only registry rows with a parent path go to the fix. The hive-level key is removed
            // by the test itself.
            foreach (DataRow r in rows.Where(r => r["key"].ToString() == "Registry" && r["value"].ToString() != ""))
            {
                cleaning.dt_cleaning_registry.Rows.Add(r["Name"], r["Root"], r["value"], "0");
            }
            cleaning.cleaning_Registry_folder();
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(@"Software\PridelinTest"))
            {
                Assert.Empty(k.GetSubKeyNames());
                Assert.Null(k.GetValue("BadValue"));
            }
            Registry.CurrentUser.DeleteSubKey("PridelinHiveKey");
            Directory.Delete(dir, true);
        }

        [Fact]
        public void RegistryScanFindsBrokenStartupEntriesAndCleanRemovesThem()
        {
            // Gone points to a quoted exe that doesn't exist, with arguments after it. Here points
            // to the test assembly's own file. OnPath is a bare name found through PATH.
            const string run = @"Software\Microsoft\Windows\CurrentVersion\Run";
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(run))
            {
                k.SetValue("Gone", "\"" + Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".exe") + "\" /start");
                k.SetValue("Here", "\"" + typeof(Scan).Assembly.Location + "\"");
                k.SetValue("OnPath", "pridelin-tool.exe /silent");
            }
            // A bare program name is looked for on PATH, as Windows does.
            string bin = Path.Combine(Path.GetTempPath(), "pridelin-path-" + Guid.NewGuid());
            Directory.CreateDirectory(bin);
            File.WriteAllText(Path.Combine(bin, "pridelin-tool.exe"), "x");
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", path + Path.PathSeparator + bin);
            cleaning.cleanstatus = "";
            Scan.reg_process = "running";
            // The command starts the registry scan without waiting. The loop below polls up to 100
            // × 50 ms, about 5 seconds, for reg_process to become "Completed".
            new MainWindowViewModel().ScanCommand.Execute(null);
            for (int i = 0; i < 100 && Scan.reg_process != "Completed"; i++)
            {
                Thread.Sleep(50);
            }
            // PATH is restored before the asserts, so a failure doesn't leave the extra folder on
            // it.
            Environment.SetEnvironmentVariable("PATH", path);
            Directory.Delete(bin, true);
            Assert.Equal("Completed", Scan.reg_process);
            DataRow row = scanning.regtemptable.Select().Single(r => r["Name"].ToString() == "Gone");
            Assert.Equal("HKEY_CURRENT_USER", row["Root"]);
            Assert.Equal("Registry Cleaner", row["errortype"]);
            Assert.DoesNotContain(scanning.regtemptable.Select(), r => r["Name"].ToString() == "Here" || r["Name"].ToString() == "OnPath");

            MainWindowViewModel.cleanregistry(scanning.regtemptable);
            // A second clean over entries already removed must neither fail nor touch Here.
            MainWindowViewModel.cleanregistry(scanning.regtemptable);
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(run))
            {
                Assert.Null(k.GetValue("Gone"));
                Assert.NotNull(k.GetValue("Here"));
            }
        }
    }
}
