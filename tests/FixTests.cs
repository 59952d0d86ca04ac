/*
 * Tests the fix step. Each test inserts Malware rows into Error_Details, loads the cleaning
 * tables, and puts into them the items to fix. It then runs the fix and checks three things:
 * whether the file or folder is gone, whether its Error_Details row was deleted, and where the
 * outcome was recorded. That record goes to Virus_delete_logs for removed items and to
 * unhandlefiles for missing ones.
 */
using System;
using System.Data;
using System.IO;
using pridelin.classes;
using SQLiteHelper;
using Xunit;

namespace pridelin.Tests
{
    public class FixTests
    {
        private readonly SQLiteDatabase db = new SQLiteDatabase();

        /// <summary>
        /// The id is read back with max(id), which relies on the insert just made holding the
        /// highest id.
        /// </summary>
        private string ErrorRow(string name, string path, string kind)
        {
            db.ExecuteNonQuery("insert into Error_Details(Name,Root,key,errortype) values(@0,@1,@2,'Malware')", name, path, kind);
            return db.GetDataTable("select max(id) as id from Error_Details").Rows[0]["id"].ToString();
        }

        [Fact]
        public void MalwareFileIsDeletedAndLogged()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".exe");
            File.WriteAllText(file, "x");
            string id = ErrorRow(Path.GetFileName(file), file, "File");
            cleaning.load_cleaning();
            // Every cleaning table is emptied so that CleanallFunction works on this one file
            // alone.
            foreach (DataTable t in cleaning.myds_cleaning.Tables)
            {
                t.Rows.Clear();
            }
            cleaning.dt_cleaning_files.Rows.Add(Path.GetFileName(file), file, id);
            // The test then expects "Completed", which CleanallFunction sets once the whole fix
            // has run.
            pridelin.Implementation.Scan.mal_process = "running";

            // The whole fix, as the view-details screen starts it; the system tasks folder is
            // unreadable here, and the fix goes on.
            cleaning.CleanallFunction();

            Assert.Equal("Completed", pridelin.Implementation.Scan.mal_process);
            Assert.False(File.Exists(file));
            Assert.Equal(0, db.GetDataTable("select * from Error_Details where id=" + id).Rows.Count);
            DataTable log = db.GetDataTable("select * from Virus_delete_logs where File_Location='" + file + "'");
            // The log's scan type joins the errortype with the key in brackets.
            Assert.Equal("Malware(File)", log.Rows[0]["Scan_type"]);
        }

        [Fact]
        public void MissingFolderLandsInUnhandledFiles()
        {
            // This path is never created, so its fix must find nothing there.
            string gone = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string there = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(there, "sub"));
            string idGone = ErrorRow("gone", gone, "Folder");
            string idThere = ErrorRow("there", there, "Folder");
            cleaning.load_cleaning();
            cleaning.dt_cleaning_folders.Rows.Clear();
            cleaning.dt_cleaning_folders.Rows.Add("gone", gone, "", idGone);
            cleaning.dt_cleaning_folders.Rows.Add("there", there, "", idThere);

            cleaning.cleaning_folders();

            // The folder that exists is removed with its subfolder. The missing one is recorded in
            // unhandlefiles instead. Both Error_Details rows are deleted either way.
            Assert.False(Directory.Exists(there));
            Assert.Equal(1, db.GetDataTable("select * from unhandlefiles where path='" + gone + "'").Rows.Count);
            Assert.Equal(0, db.GetDataTable("select * from unhandlefiles where path='" + there + "'").Rows.Count);
            Assert.Equal(0, db.GetDataTable("select * from Error_Details where id in (" + idGone + "," + idThere + ")").Rows.Count);
        }
    }
}
