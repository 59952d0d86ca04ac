/*
 * Tests the start-up steps. These are filling the system information and reading the licence from
 * the Activation table into the Scan fields that the gates read. They also cover the signature
 * check: it compares the service's signature count with the stored one, stores a downloaded page,
 * and loads the stored signatures for the malware job. Scan state is static, so each step reads
 * what the one before it left.
 */
using System;
using System.Data;
using System.Globalization;
using Newtonsoft.Json;
using pridelin.classes;
using pridelin.Implementation;
using SQLiteHelper;
using Xunit;

namespace pridelin.Tests
{
    public class StartTests
    {
        private const string Key = "ENCRYPTION_KEY_PLACEHOLDER";
        private readonly SQLiteDatabase db = new SQLiteDatabase();

        [Fact]
        public void StartFillsTheSystemInformation()
        {
            SystemInfo.Fill();
            // system_info is the machine name followed by the user name in square brackets.
            Assert.Equal(Environment.MachineName + " [" + Environment.UserName + "]", Scan.system_info);
            Assert.NotNull(Properties.Settings.Default.sys_info);
            Assert.NotNull(Properties.Settings.Default.installed_info);
        }

        /// <summary>
        /// Replaces the Activation table with one row whose program name and expiry are both
        /// encrypted with Key. The expiry is written with a literal .123123 fraction.
        /// </summary>
        private void Record(string type, DateTime expiry)
        {
            db.ExecuteNonQuery("delete from Activation");
            db.ExecuteNonQuery("insert into Activation(id,Program_Name,Expiry_Date,Email) values(1000,@0,@1,'me@example.org')",
                EncryptStrings.Encrypt(type, Key), EncryptStrings.Encrypt(expiry.ToString("yyyy-MM-dd hh:mm:ss.123123"), Key));
        }

        [Fact]
        public void LicenceReaderSetsWhatTheGatesRead()
        {
            db.ExecuteNonQuery("delete from Activation");
            // With no row, the reader answers "none" and leaves the type short of paid.
            Assert.Equal("none", Scan.readlicence());
            Assert.NotEqual("Paid Version", Scan.registertype);

            Record("Trial Version", DateTime.Now.AddDays(10));
            Assert.Equal("", Scan.readlicence());
            Assert.Equal("Trial Version", Scan.registertype);
            // An expiry ten days ahead gives "10" remaining days.
            Assert.Equal("10", Scan.takeremainingdays);
            Assert.Equal("me@example.org", Scan.email);

            Record("Paid Version", DateTime.Now.AddDays(365));
            Assert.Equal("", Scan.readlicence());
            Assert.Equal("Paid Version", Scan.registertype);

            Record("Paid Version", DateTime.Now.AddDays(-3));
            // A past expiry gives "expired", clears registertype and sets the remaining days to
            // "0".
            Assert.Equal("expired", Scan.readlicence());
            Assert.Equal("", Scan.registertype);
            Assert.Equal("0", Scan.takeremainingdays);

            // A program name stored as plain text doesn't grant the paid type, and the past expiry
            // still gives "expired".
            db.ExecuteNonQuery("update Activation set Program_Name='Paid Version'");
            Assert.Equal("expired", Scan.readlicence());
            Assert.Equal("", Scan.registertype);

            // Written and read under a culture with another calendar (the Thai year is 543 on).
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("th-TH");
            try
            {
                Record("Trial Version", DateTime.Now.AddDays(10));
                Assert.Equal("", Scan.readlicence());
                Assert.Equal("10", Scan.takeremainingdays);
            }
            finally
            {
                // The culture is put back even on failure, so later tests run under the usual
                // calendar.
                CultureInfo.CurrentCulture = culture;
            }
            db.ExecuteNonQuery("delete from Activation");
        }

        [Fact]
        public void NewerSignaturesAreFoundStoredAndFlagged()
        {
            // The service data that ships beside the exe: five signatures, one of each kind.
            db.ExecuteNonQuery("delete from signatures");
            int stored;
            // The return value is the service's signature count, and stored is the count already
            // held. With 0 of 5 held, the status becomes 1 and the update is marked running.
            Assert.Equal(5, Scan.checksignatures("pridelin", out stored));
            Assert.Equal(0, stored);
            Assert.Equal(1, Scan.signatureupdatestatus);
            Assert.Equal("running", Scan.virussignature_running);

            // The paged download's own steps: the service's page, then updateDb.
            DataSet page = new DataSet();
            // The service's page for ids 1 to 5 is turned into a DataTable, giving updateDb the
            // same shape a download would.
            page.Tables.Add(JsonConvert.DeserializeObject<DataTable>(new web_reference.WSPCsecurity.activate().malware_getSignature(1, 5)));
            db.updateDb(page);

            Assert.Equal(5, Scan.checksignatures("pridelin", out stored));
            Assert.Equal(5, stored);
            // Once all five are held, the status drops back to 0.
            Assert.Equal(0, Scan.signatureupdatestatus);

            Scan.getallvirus();
            // With no services and a single task name, exactly one signature is flagged, and it is
            // the scheduled task.
            Assert.Equal(1, scanning.findmalware(scanning.temptable_malware, Scan.signatures, new string[0], new[] { "SampleToolbarUpdate" }));
            Assert.Equal("ScheduleTask", scanning.temptable_malware.Rows[0]["key"]);
        }
    }
}
