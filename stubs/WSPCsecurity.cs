// Stand-in for the vendor's web service (web_reference.WSPCsecurity.activate), which can't be had.
// It answers from the files in one folder, named by the environment variable PRIDELIN_SERVICE
// (default: the folder "service" beside the exe, copied there from stubs/service):
//   version.json      one object: latestversion, path, path_french, filename, IsActive,
//                     Software_Name, Email, Toll_free_no, Domain_Name; path and path_french name
//                     a setup file in the folder, handed out as a file:// url
//   signatures/*.txt  JSON arrays of signature rows (id, Name, key, value)
//   events.json       JSON array of events (Event_title, Event_Desc, Category, Event_date, Id)
//   notifications.json  JSON array of notifications (Event_title, Event_Desc, Category, Event_Date)
//   records.txt       written here: one line per sign-up record
// A missing folder or file throws, as an unreachable service does. The licence method always
// refuses: it returns a table with no row.
namespace web_reference.WSPCsecurity
{
    using System;
    using System.Data;
    using System.IO;
    using System.Linq;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public class activate
    {
        private static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("PRIDELIN_SERVICE");
                return string.IsNullOrEmpty(folder) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "service") : folder;
            }
        }

        private static DataSet ToDataSet(JArray rows)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(rows.ToObject<DataTable>());
            return ds;
        }

        private static JArray Signatures()
        {
            JArray all = new JArray();
            foreach (string file in Directory.GetFiles(Path.Combine(Folder, "signatures"), "*.txt"))
            {
                foreach (JToken row in JArray.Parse(File.ReadAllText(file)))
                {
                    all.Add(row);
                }
            }
            return all;
        }

        private static JArray Read(string file)
        {
            return JArray.Parse(File.ReadAllText(Path.Combine(Folder, file)));
        }

        /// <summary>
        /// The licence server: refuses every key (a table with no row).
        /// </summary>
        public DataSet Eltavio_registration(string key, string type)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add("Table").Columns.AddRange(new[] { new DataColumn("Keys"), new DataColumn("Status"), new DataColumn("Validity") });
            return ds;
        }

        public object Eltavio_InsertNewsRecord(string serialno, string installationdate, string pcname, string a, string b, string c, string email, string contact, string d, string orderid, string name, string activationKey, string macAddress)
        {
            File.AppendAllText(Path.Combine(Folder, "records.txt"), string.Join("\t", new[] { serialno, installationdate, pcname, email, contact, orderid, name, activationKey, macAddress }) + Environment.NewLine);
            return 1;
        }

        /// <summary>
        /// The version row, with virus_sign_version the highest signature id there is.
        /// </summary>
        public DataSet Eltavio_CheckVersion_RestExe(string type)
        {
            JObject version = JObject.Parse(File.ReadAllText(Path.Combine(Folder, "version.json")));
            foreach (string url in new[] { "path", "path_french" })
            {
                version[url] = new Uri(Path.Combine(Folder, (string)version[url])).AbsoluteUri;
            }
            version["virus_sign_version"] = Signatures().Select(s => (int)s["id"]).DefaultIfEmpty(0).Max();
            return ToDataSet(new JArray(version));
        }

        public DataSet malware_GetVirusFileList()
        {
            JArray list = new JArray();
            string dir = Path.Combine(Folder, "signatures");
            foreach (string file in Directory.GetFiles(dir, "*.txt"))
            {
                list.Add(new JObject(
                    new JProperty("filenm", Path.GetFileNameWithoutExtension(file)),
                    new JProperty("records", JArray.Parse(File.ReadAllText(file)).Count),
                    new JProperty("url", new Uri(dir + Path.DirectorySeparatorChar).AbsoluteUri)));
            }
            return ToDataSet(list);
        }

        public string malware_getSignature(int from, int to)
        {
            return JsonConvert.SerializeObject(new JArray(Signatures().Where(s => (int)s["id"] >= from && (int)s["id"] <= to)));
        }

        public DataSet malware_getEventsID(string lastId)
        {
            int last;
            int.TryParse(lastId, out last);
            return ToDataSet(new JArray(Read("events.json").Where(e => (int)e["Id"] > last)));
        }

        public DataSet Eltavio_GetNotification()
        {
            return ToDataSet(Read("notifications.json"));
        }
    }
}
