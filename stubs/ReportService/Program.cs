// Stand-in for the vendor's report web service. The report program (WR10_Report) reaches it through
// http_proxy=http://127.0.0.1:<port>, so requests arrive in proxy form ("GET http://host/path HTTP/1.1").
// It answers the connection check page (www.vendor.example/fa/index) and the record upload
// (ws.reports.example/RestService/RestServiceImpl.svc/insert_WR10_Report/new), keeping the uploaded
// records in <data dir>/reports.json. A record already stored (same device, sn, test_number, date, time)
// is counted as duplicated and not stored again.
// Start: mono ReportService.exe [port (default 8089)] [data dir (default ./wr10-service)]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ReportService
{
    static class Program
    {
        const string CheckPath = "/fa/index";
        const string InsertPath = "/RestService/RestServiceImpl.svc/insert_WR10_Report/new";

        static readonly object storeLock = new object();
        static string storeFile;

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8089;
            string dir = args.Length > 1 ? args[1] : "wr10-service";
            Directory.CreateDirectory(dir);
            storeFile = Path.Combine(dir, "reports.json");

            // HttpListener under Mono refuses absolute-URI (proxy) requests unless bound to every
            // interface, so a TcpListener on loopback with a minimal HTTP/1.1 parser is used.
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            Console.WriteLine("ReportService listening on 127.0.0.1:" + port + ", data in " + storeFile);
            Console.Out.Flush();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Task.Run(() => Serve(client));
            }
        }

        static void Serve(TcpClient client)
        {
            try
            {
                using (client)
                using (Stream stream = new BufferedStream(client.GetStream()))
                {
                    string[] head = ReadHead(stream).Split(new[] { "\r\n" }, StringSplitOptions.None);
                    string[] line = head[0].Split(' ');
                    if (line.Length < 3)
                        return;
                    Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 1; i < head.Length; i++)
                    {
                        int c = head[i].IndexOf(':');
                        if (c > 0)
                            headers[head[i].Substring(0, c).Trim()] = head[i].Substring(c + 1).Trim();
                    }

                    string target = line[1];
                    string path = target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) ? new Uri(target).AbsolutePath : target.Split('?')[0];

                    byte[] body = new byte[0];
                    string value;
                    if (headers.TryGetValue("Content-Length", out value) && int.TryParse(value, out int length) && length > 0)
                    {
                        body = new byte[length];
                        int got = 0, n;
                        while (got < length && (n = stream.Read(body, got, length - got)) > 0)
                            got += n;
                    }

                    if (path == CheckPath && line[0] == "GET")
                    {
                        Console.WriteLine(line[0] + " " + target);
                        Answer(stream, "200 OK", "text/html; charset=utf-8", "<html><body>WR10 report service stand-in</body></html>");
                    }
                    else if (path == InsertPath && line[0] == "POST")
                    {
                        string answer = Insert(Encoding.UTF8.GetString(body));
                        Console.WriteLine("POST " + target + " -> " + answer);
                        Answer(stream, "200 OK", "application/json; charset=utf-8", answer);
                    }
                    else
                    {
                        Console.WriteLine(line[0] + " " + target + " -> 404");
                        Answer(stream, "404 Not Found", "text/plain; charset=utf-8", "not found");
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("connection error: " + e.Message);
            }
        }

        static string Insert(string json)
        {
            JArray records;
            try
            {
                records = JArray.Parse(json);
            }
            catch (Exception e)
            {
                return JsonConvert.SerializeObject(new { ResultAct = false, Error = "invalid WR10_Report array: " + e.Message });
            }

            int added = 0, duplicated = 0;
            lock (storeLock)
            {
                JArray stored = File.Exists(storeFile) ? JArray.Parse(File.ReadAllText(storeFile)) : new JArray();
                HashSet<string> keys = new HashSet<string>();
                foreach (JToken t in stored)
                    keys.Add(Key(t));
                foreach (JToken t in records)
                {
                    if (keys.Add(Key(t)))
                    {
                        stored.Add(t);
                        added++;
                    }
                    else
                    {
                        duplicated++;
                    }
                }
                File.WriteAllText(storeFile, stored.ToString(Formatting.Indented));
            }
            return JsonConvert.SerializeObject(new { ResultAct = true, New_Records = added.ToString(), duplicated_Records = duplicated.ToString() });
        }

        static string Key(JToken r)
        {
            return (string)r["device"] + "\n" + (string)r["sn"] + "\n" + (string)r["test_number"] + "\n" + (string)r["date"] + "\n" + (string)r["time"];
        }

        static string ReadHead(Stream stream)
        {
            MemoryStream head = new MemoryStream();
            int b, match = 0;
            while (match < 4 && (b = stream.ReadByte()) >= 0)
            {
                head.WriteByte((byte)b);
                match = (b == (match % 2 == 0 ? '\r' : '\n')) ? match + 1 : (b == '\r' ? 1 : 0);
            }
            return Encoding.ASCII.GetString(head.ToArray()).TrimEnd('\r', '\n');
        }

        static void Answer(Stream stream, string status, string type, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(data, 0, data.Length);
            stream.Flush();
        }
    }
}
