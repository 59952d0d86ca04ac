/*
 * Tests the database helper and the data paths that pass through it. Scan result tables are saved
 * to Error_Details and logged, and fixed rows are removed and written to Virus_delete_logs.
 * Downloaded signatures are stored, and log entries are written. The test classes share one
 * database and the static tables of scanning, cleaning and Scan, so parallel runs are turned off
 * for the whole assembly. Tests that count rows clear those tables first.
 */
using System;
using System.Data;
using System.IO;
using pridelin.classes;
using pridelin.Implementation;
using SQLiteHelper;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace pridelin.Tests
{
    public class DataTests
    {
        private readonly SQLiteDatabase db = new SQLiteDatabase();

        private DataTable Rows(string sql)
        {
            return db.GetDataTable(sql);
        }

        [Fact]
        public void ErrorGivesMinusOneAndAnEmptyTable()
        {
            // A failed statement gives -1 instead of throwing, and a failed query gives an empty
            // table, not null, so callers can count rows without a null check.
            Assert.Equal(-1, db.ExecuteNonQuery("insert into no_such_table values(1)"));
            DataTable dt = db.GetDataTable("select * from no_such_table");
            Assert.NotNull(dt);
            Assert.Equal(0, dt.Rows.Count);
        }

        [Fact]
        public void SeveralStatementsRunInOneText()
        {
            db.ExecuteNonQuery("delete from unhandlefiles");
            // Both inserts in one text run, and the returned count adds them up: 1 + 1 = 2.
            Assert.Equal(2, db.ExecuteNonQuery("insert into unhandlefiles(path) values('a');insert into unhandlefiles(path) values('b');"));
            Assert.Equal(2, Rows("select * from unhandlefiles").Rows.Count);
            // A text with no statement in it still gives a count that is not negative.
            Assert.True(db.ExecuteNonQuery(";") >= 0);
        }

        [Fact]
        public void ScanRowsAreSavedThenFixedRowsAreLogged()
        {
            db.ExecuteNonQuery("delete from Error_Details;delete from Error_Details_logs;delete from Virus_delete_logs");
            scanning.loadtemptable();
            // The full path goes in the third column, which savedata stores as Root. The last
            // column is the category, under which a log row is also written.
            scanning.temptable_cleansystem.Rows.Add("", "a.tmp", @"C:\Temp\a.tmp", "", @"C:\Temp", "", "1", "2026-01-01 00:00:00", "Clean System Clutter");
            db.savedata(scanning.temptable_cleansystem);

            DataTable saved = Rows("select * from Error_Details");
            Assert.Equal(1, saved.Rows.Count);
            Assert.Equal(@"C:\Temp\a.tmp", saved.Rows[0]["Root"]);
            Assert.Equal(1, Rows("select * from Error_Details_logs where errortype='Clean System Clutter'").Rows.Count);

            cleaning.load_cleaning();
            cleaning.dt_cleanallfile.Rows.Clear();
            // The last column carries the Error_Details id, so deletedata knows which row to
            // remove before it logs the fix.
            cleaning.dt_cleanallfile.Rows.Add("a.tmp", @"C:\Temp\a.tmp", "2026-01-02 00:00:00", "Clean System Clutter", saved.Rows[0]["id"].ToString());
            db.deletedata(cleaning.dt_cleanallfile);

            Assert.Equal(0, Rows("select * from Error_Details").Rows.Count);
            DataTable log = Rows("select * from Virus_delete_logs");
            Assert.Equal(1, log.Rows.Count);
            Assert.Equal("a.tmp", log.Rows[0]["File_Name"]);
            Assert.Equal("Clean System Clutter", log.Rows[0]["Scan_type"]);
        }

        [Fact]
        public void DownloadedSignaturesAreStoredOnceEach()
        {
            db.ExecuteNonQuery("delete from signatures");
            // The backslashes are escaped once for C# and once for JSON, so the stored value is
            // C:\a.exe.
            DataSet ds = Newtonsoft.Json.JsonConvert.DeserializeObject<DataSet>("{'Table1':[{'id':1,'Name':'Trojan.A','key':'File','value':'C:\\\\a.exe'},{'id':2,'Name':'Adware.B','key':'Service','value':'badsvc'}]}");
            db.updateDb(ds);
            // A second run with the same ids adds nothing, so two rows remain.
            db.updateDb(ds);
            DataTable sigs = Rows("select * from signatures order by id");
            Assert.Equal(2, sigs.Rows.Count);
            Assert.Equal("badsvc", sigs.Rows[1]["value"]);
        }

        [Fact]
        public void LogRowIsWhatHomeReads()
        {
            Scan.Type_scan = "Full Scan";
            Scan.virus_scan = "7";
            Scan.registrycleaner = "2";
            Scan.malwarecleaner = "5";
            Scan.Date_scan = "2026-03-01 10:00:00.123123";
            Scan.insertlogdetails("Scan Completed");
            DataTable dt = Rows("SELECT * FROM LogDetails  where LogEntry<>'Scan Start' order by id desc limit 1");
            // virus is compared as a number and malware as text, which is how each stored value
            // comes back.
            Assert.Equal(7, Convert.ToInt32(dt.Rows[0]["virus"]));
            Assert.Equal("5", dt.Rows[0]["malware"]);
            Assert.Equal("Scan Completed", dt.Rows[0]["LogEntry"]);
        }
    }
}
