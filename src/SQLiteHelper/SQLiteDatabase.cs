namespace SQLiteHelper
{
    using System;
    using System.Data;
    using System.Data.SQLite;
    using System.IO;

    /// <summary>
    /// The program's database: one file beside the exe, made from the shipped schema on first use.
    /// Every call opens its own connection under one lock, so the worker threads that share an
    /// instance never use a connection at the same time.
    /// </summary>
    public class SQLiteDatabase
    {
        private static readonly object Sync = new object();
        private static readonly string DbFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pridelin.db");

        private static SQLiteConnection Open()
        {
            bool created = !File.Exists(DbFile);
            SQLiteConnection con = new SQLiteConnection("Data Source=" + DbFile + ";Pooling=False");
            con.Open();
            if (created)
            {
                using (Stream s = typeof(SQLiteDatabase).Assembly.GetManifestResourceStream("SQLiteHelper.schema.sql"))
                using (SQLiteCommand cmd = new SQLiteCommand(new StreamReader(s).ReadToEnd(), con))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            return con;
        }

        /// <summary>
        /// Binds the values to @0, @1 and so on.
        /// </summary>
        private static void Bind(SQLiteCommand cmd, object[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                cmd.Parameters.AddWithValue("@" + i, values[i]);
            }
        }

        /// <summary>
        /// Runs one or more ';'-separated statements, with the values bound to @0, @1 and so on.
        /// Returns the rows affected, or -1 on error.
        /// </summary>
        public int ExecuteNonQuery(string sql, params object[] values)
        {
            if (sql.Replace(";", "").Trim() == string.Empty)
            {
                return 0;
            }
            lock (Sync)
            {
                try
                {
                    using (SQLiteConnection con = Open())
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
                    {
                        Bind(cmd, values);
                        return cmd.ExecuteNonQuery();
                    }
                }
                catch
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// The rows of a query, with the values bound to @0, @1 and so on; an empty table on
        /// error, never null.
        /// </summary>
        public DataTable GetDataTable(string sql, params object[] values)
        {
            DataTable dt = new DataTable("Table1");
            lock (Sync)
            {
                try
                {
                    using (SQLiteConnection con = Open())
                    using (SQLiteDataAdapter da = new SQLiteDataAdapter(sql, con))
                    {
                        Bind(da.SelectCommand, values);
                        da.Fill(dt);
                    }
                }
                catch
                {
                }
            }
            return dt;
        }

        /// <summary>
        /// Inserts each row of a table into the named table, column by column name, in one
        /// transaction with the values as parameters. Columns the target lacks are skipped.
        /// </summary>
        private void InsertRows(DataTable rows, string table, string verb)
        {
            lock (Sync)
            {
                using (SQLiteConnection con = Open())
                using (SQLiteTransaction tr = con.BeginTransaction())
                {
                    DataTable target = new DataTable();
                    using (SQLiteDataAdapter da = new SQLiteDataAdapter("select * from " + table + " limit 0", con))
                    {
                        da.Fill(target);
                    }
                    foreach (DataRow row in rows.Rows)
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(con))
                        {
                            string names = "", values = "";
                            foreach (DataColumn col in rows.Columns)
                            {
                                if (!target.Columns.Contains(col.ColumnName) || col.ColumnName.Equals("id", StringComparison.OrdinalIgnoreCase) && verb == "insert")
                                {
                                    continue;
                                }
                                names += (names == "" ? "" : ",") + "[" + col.ColumnName + "]";
                                values += (values == "" ? "" : ",") + "@p" + cmd.Parameters.Count;
                                cmd.Parameters.AddWithValue("@p" + cmd.Parameters.Count, row[col] == DBNull.Value ? (object)DBNull.Value : row[col].ToString());
                            }
                            cmd.CommandText = verb + " into " + table + "(" + names + ") values(" + values + ")";
                            cmd.ExecuteNonQuery();
                        }
                    }
                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Saves a scan temp table in Error_Details and in Error_Details_logs.
        /// </summary>
        public void savedata(DataTable dt)
        {
            InsertRows(dt, "Error_Details", "insert");
            InsertRows(dt, "Error_Details_logs", "insert");
        }

        /// <summary>
        /// Deletes the Error_Details row of each fixed row (Name, Path, Date, errortype, id) and
        /// logs it in Virus_delete_logs.
        /// </summary>
        public void deletedata(DataTable dt)
        {
            DataTable logs = new DataTable();
            logs.Columns.Add("File_Name");
            logs.Columns.Add("File_location");
            logs.Columns.Add("Delete_date");
            logs.Columns.Add("Scan_type");
            lock (Sync)
            {
                using (SQLiteConnection con = Open())
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand("delete from Error_Details where id=@id", con))
                        {
                            cmd.Parameters.AddWithValue("@id", row["id"].ToString());
                            cmd.ExecuteNonQuery();
                        }
                        logs.Rows.Add(row["Name"], row["Path"], row["Date"], row["errortype"]);
                    }
                }
            }
            InsertRows(logs, "Virus_delete_logs", "insert");
        }

        /// <summary>
        /// Stores downloaded signatures (the DataSet's first table) in the signature table; a
        /// signature already there is replaced.
        /// </summary>
        public void updateDb(DataSet ds)
        {
            InsertRows(ds.Tables[0], "signatures", "insert or replace");
        }

        /// <summary>
        /// Stores the service's events in Anti_Events; a DataSet with no table stores nothing.
        /// </summary>
        public void updateDbEvents(DataSet ds)
        {
            if (ds.Tables.Count > 0)
            {
                InsertRows(ds.Tables[0], "Anti_Events", "insert");
            }
        }
    }

    /// <summary>
    /// Read-only queries, over the same database.
    /// </summary>
    public class SQLiteOperations
    {
        private SQLiteDatabase db = new SQLiteDatabase();

        public DataTable operation_Select(string sql)
        {
            return db.GetDataTable(sql);
        }
    }
}
