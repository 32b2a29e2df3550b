// Stands in for the NWIS web service: answers /nwis/gwsi and /nwis/gwlevels on 127.0.0.1 from its own data file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using Query = System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>;
using Row = System.Collections.Generic.Dictionary<string, string>;

namespace NWISWeb
{
    /// <summary>
    /// HTTP server on loopback, run as the client's proxy (GET http://host/nwis/gwsi?... HTTP/1.1);
    /// plain paths are answered too, whatever the host. The data file is read for every request.
    /// </summary>
    public class NWISWebServer : IDisposable
    {
        public const int DefaultPort = 8085;
        private static readonly string[] LevelColumns = { "agency_cd", "site_no", "lev_dt", "lev_tm", "lev_va", "sl_lev_va", "lev_status_cd" };
        private static readonly UTF8Encoding Utf8 = new UTF8Encoding(false);
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private readonly int port;
        private readonly List<string> requests = new List<string>();
        private TcpListener listener;

        /// <param name="port">0 picks a free port, given by <see cref="Port"/> after Start.</param>
        public NWISWebServer(string dataFile, int port)
        {
            DataFile = Path.GetFullPath(dataFile);
            this.port = port;
        }

        /// <summary>nwis-data.txt beside this assembly (not beside a shadow copy).</summary>
        public static string DefaultDataFile
        {
            get { return Path.Combine(Path.GetDirectoryName(new Uri(typeof(NWISWebServer).Assembly.CodeBase).LocalPath), "nwis-data.txt"); }
        }

        public string DataFile { get; private set; }
        public int Port { get; private set; }
        /// <summary>When set, each request line is written here with its answer's status.</summary>
        public TextWriter Log { get; set; }

        /// <summary>The request targets received so far, oldest first.</summary>
        public string[] Requests
        {
            get { lock (requests) return requests.ToArray(); }
        }

        public void Start()
        {
            Load(DataFile);
            // The listener binds only to loopback, so only clients on this machine can reach it,
            // unlike the public NWIS service on its own internet host.
            TcpListener l = new TcpListener(IPAddress.Loopback, port);
            l.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            l.Start();
            Port = ((IPEndPoint)l.LocalEndpoint).Port;
            listener = l;
            Thread t = new Thread(() =>  // accepts until Stop
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = l.AcceptTcpClient();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    ThreadPool.QueueUserWorkItem(_ => Serve(client));
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        public void Stop()
        {
            TcpListener l = listener;
            listener = null;
            if (l != null)
                l.Stop();
        }

        public void Dispose()
        {
            Stop();
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    client.ReceiveTimeout = 10000;
                    NetworkStream stream = client.GetStream();
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string requestLine = reader.ReadLine();
                    if (requestLine == null)
                        return;
                    while (!string.IsNullOrEmpty(reader.ReadLine()))
                    {
                    }
                    string[] parts = requestLine.Split(' ');
                    string target = parts.Length > 1 ? parts[1] : "";
                    int status = 405;
                    string type = "text/plain";
                    // Any method other than GET gets status 405 with a plain-text note and is
                    // never looked up.
                    byte[] body = parts[0] == "GET" ? Answer(target, ref status, ref type) : Utf8.GetBytes("Only GET is served.\n");
                    lock (requests)
                        requests.Add(target);
                    TextWriter log = Log;
                    if (log != null)
                        lock (log)
                            log.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ", Inv) + requestLine + " -> " + status);
                    // Every answer is HTTP/1.0 with Connection: close, and every status other than
                    // 200 gets the reason phrase Error rather than the standard phrase for that
                    // status, such as Not Found for 404.
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 " + status + (status == 200 ? " OK" : " Error") + "\r\nContent-Type: " + type
                        + "; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                    stream.Flush();
                }
                catch (Exception)
                {
                    // the client went away
                }
            }
        }

        private byte[] Answer(string target, ref int status, ref string type)
        {
            // A proxy request names scheme and host; only the path and query matter here.
            int s = target.IndexOf("://", StringComparison.Ordinal);
            if (s >= 0)
                target = target.IndexOf('/', s + 3) < 0 ? "/" : target.Substring(target.IndexOf('/', s + 3));
            int qm = target.IndexOf('?');
            string path = (qm < 0 ? target : target.Substring(0, qm)).TrimEnd('/');
            Query q = new Query();
            foreach (string pair in (qm < 0 ? "" : target.Substring(qm + 1)).Split('&'))
            {
                string[] kv = pair.Replace('+', ' ').Split(new[] { '=' }, 2);
                string key = Uri.UnescapeDataString(kv[0]);
                if (!q.ContainsKey(key))
                    q[key] = new List<string>();
                q[key].Add(kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : "");
            }
            status = 200;
            try
            {
                // Paths are matched only by their ending, so any prefix or host reaches the same
                // two services, and every other NWIS service gets 404 here.
                if (path.EndsWith("/nwis/gwsi", StringComparison.Ordinal))
                {
                    type = "text/xml";
                    return SitesXml(Load(DataFile), q);
                }
                if (path.EndsWith("/nwis/gwlevels", StringComparison.Ordinal))
                    return Utf8.GetBytes(LevelsRdb(Load(DataFile), q));
                status = 404;
                return Utf8.GetBytes("No such service: " + path + "\n");
            }
            catch (Exception e)
            {
                status = e is ArgumentException ? 400 : 500;
                type = "text/plain";
                return Utf8.GetBytes(e.Message + "\n");
            }
        }

        private static double Number(Query q, string key)
        {
            double v;
            if (!q.ContainsKey(key) || !double.TryParse(q[key][0], NumberStyles.Float, Inv, out v))
                throw new ArgumentException("Parameter " + key + " is missing or not a number.");
            return v;
        }

        /// <summary>The sites whose decimal coordinates lie in the box (longitudes as positive degrees west).</summary>
        private static byte[] SitesXml(Data data, Query q)
        {
            double north = Number(q, "nw_latitude_va"), south = Number(q, "se_latitude_va");
            double west = Number(q, "nw_longitude_va"), east = Number(q, "se_longitude_va");
            List<string> columns = q.ContainsKey("column_name") ? q["column_name"] : data.SiteColumns;
            MemoryStream ms = new MemoryStream();
            using (XmlWriter w = XmlWriter.Create(ms, new XmlWriterSettings { Indent = true, Encoding = Utf8 }))
            {
                w.WriteStartElement("sitefile_output");
                int found = 0;
                foreach (Row site in data.Sites)
                {
                    double lat = double.Parse(site["dec_lat_va"], Inv), longitude = double.Parse(site["dec_long_va"], Inv);
                    if (lat < south || lat > north || -longitude < east || -longitude > west)
                        continue;
                    found++;
                    w.WriteStartElement("site");
                    foreach (string c in columns)
                        w.WriteElementString(c, SiteValue(data, site, c));
                    w.WriteEndElement();
                }
                if (found == 0)
                    w.WriteElementString("error", string.Format(Inv, "No sites were found in the box {0} to {1} N, {2} to {3} W.", south, north, east, west));
                w.WriteEndElement();
            }
            return ms.ToArray();
        }

        /// <summary>The file's value; a blank gw_count_nu, gw_begin_date or gw_end_date comes from the levels.</summary>
        private static string SiteValue(Data data, Row site, string column)
        {
            string v;
            site.TryGetValue(column, out v);
            if (!string.IsNullOrEmpty(v) || !column.StartsWith("gw_", StringComparison.Ordinal))
                return v ?? "";
            List<Row> levels = data.LevelsOf(site["site_no"]);
            if (column == "gw_count_nu")
                return levels.Count.ToString(Inv);
            string date = null;
            foreach (Row l in levels)
                if (date == null || string.CompareOrdinal(l["lev_dt"], date) * (column == "gw_end_date" ? 1 : -1) > 0)
                    date = l["lev_dt"];
            // A partial date gets a zero month and day: YYYY-MM-00 or YYYY-00-00.
            return date == null || (column != "gw_begin_date" && column != "gw_end_date") ? "" : (date + "-00-00").Substring(0, Math.Max(10, date.Length));
        }

        /// <summary>The asked sites' levels, tab-separated, after comment lines and the two header lines.</summary>
        private static string LevelsRdb(Data data, Query q)
        {
            if (!q.ContainsKey("site_no"))
                throw new ArgumentException("Parameter site_no is missing.");
            StringBuilder sb = new StringBuilder("# Groundwater levels from the stand-in of the NWIS web service (NWISWeb)\n");
            sb.Append("# lev_va: depth below land surface, sl_lev_va: water-surface altitude (feet)\n#\n");
            StringBuilder lines = new StringBuilder();
            foreach (string list in q["site_no"])
                foreach (string siteNo in list.Split(','))
                {
                    Row site = data.Sites.Find(x => x["site_no"] == siteNo.Trim());
                    sb.Append("# " + siteNo + (site == null ? ": no such site" : " " + SiteValue(data, site, "station_nm")) + "\n");
                    foreach (Row l in site == null ? new List<Row>() : data.LevelsOf(siteNo.Trim()))
                    {
                        lines.Append(site["agency_cd"]);
                        for (int i = 1; i < LevelColumns.Length; i++)
                            lines.Append("\t" + (l.ContainsKey(LevelColumns[i]) ? l[LevelColumns[i]] : ""));
                        lines.Append("\n");
                    }
                }
            // Only these seven level columns are written, fewer than the public service's level
            // tables, which also carry codes such as the time zone lev_tz_cd.
            sb.Append("#\n" + string.Join("\t", LevelColumns) + "\n5s\t15s\t10d\t4s\t12s\t12s\t1s\n");
            return sb.Append(lines).ToString();
        }

        /// <summary>Reads the [sites] and [levels] sections, each a header line and tab-separated rows.</summary>
        private static Data Load(string file)
        {
            Data data = new Data();
            string section = null;
            List<string> columns = null;
            int n = 0;
            // All answers come from this local file, read again on each call, rather than from the
            // NWIS database, so edits to the file show up on the next request without a restart.
            foreach (string raw in File.ReadAllLines(file))
            {
                n++;
                string line = raw.TrimEnd('\r');
                if (line.Trim().Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                    continue;
                if (line.StartsWith("[", StringComparison.Ordinal))
                {
                    section = line.Trim().Trim('[', ']').ToLowerInvariant();
                    columns = null;
                    continue;
                }
                string[] fields = line.Split('\t');
                if (columns == null)
                {
                    columns = new List<string>(Array.ConvertAll(fields, f => f.Trim()));
                    string need = section == "sites" ? "agency_cd site_no dec_lat_va dec_long_va" : section == "levels" ? "site_no lev_dt" : null;
                    if (need == null || !Array.TrueForAll(need.Split(' '), columns.Contains))
                        throw new InvalidDataException(file + " line " + n + (need == null ? ": not under [sites] or [levels]." : ": the header needs " + need + "."));
                    if (section == "sites")
                        data.SiteColumns = columns;
                    continue;
                }
                Row row = new Row();
                for (int i = 0; i < columns.Count; i++)
                    row[columns[i]] = i < fields.Length ? fields[i].Trim() : "";
                (section == "sites" ? data.Sites : data.Levels).Add(row);
            }
            return data;
        }

        private class Data
        {
            public List<string> SiteColumns = new List<string>();
            public List<Row> Sites = new List<Row>();
            public List<Row> Levels = new List<Row>();

            public List<Row> LevelsOf(string siteNo)
            {
                return Levels.FindAll(l => l["site_no"] == siteNo);
            }
        }
    }
}
