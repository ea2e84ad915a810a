// Stand-in for the exchange's trading server and for the update server, so that goldtrade.exe
// and AutoUpdate.exe can run on one machine. It listens on 127.0.0.1 only.
//
// Trading side (TCP): frames of 8 ASCII digits (the body's byte count) and a GBK body of k=v
// pairs. C001 (login), C000 (heartbeat) and C002 (logout) are answered as the client expects;
// every other request gets its own code, its X17 and X39=00000000, with the rows of
// data/<code>.txt: as a list for the client's list codes, else the first row's fields. After a
// login the rows of data/BG01.txt are pushed as quotes every few seconds.
//
// Update side (HTTP): /checkUpdate.htm answers updateFlag Y when clientVersion differs from the
// version served, N when it matches; /downloadClient.htm answers a zip of the client folder.
//
// Usage: dotnet run --project stubs/Server -- [--trade-port 6500] [--update-port 8080]
//        [--version 1.0.0] [--client-dir FOLDER] [--branch-type 01] [--data FOLDER]
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;

Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
var options = new Dictionary<string, string>
{
    ["trade-port"] = "6500", ["update-port"] = "8080", ["version"] = "1.0.0",
    ["client-dir"] = "", ["branch-type"] = "01", ["data"] = Path.Combine(AppContext.BaseDirectory, "data"),
};
for (int i = 0; i + 1 < args.Length; i += 2)
{
    options[args[i].TrimStart('-')] = args[i + 1];
}

var server = new TradeServer(options["data"], options["branch-type"]);
var listener = new TcpListener(IPAddress.Loopback, int.Parse(options["trade-port"]));
listener.Start();
Console.WriteLine($"trading server on 127.0.0.1:{options["trade-port"]}");
_ = Task.Run(async () =>
{
    while (true)
    {
        TcpClient client = await listener.AcceptTcpClientAsync();
        _ = Task.Run(() => server.Serve(client));
    }
});

var http = new HttpListener();
http.Prefixes.Add($"http://127.0.0.1:{options["update-port"]}/");
http.Start();
Console.WriteLine($"update server on http://127.0.0.1:{options["update-port"]}/ serving version {options["version"]}");
while (true)
{
    HttpListenerContext context = await http.GetContextAsync();
    UpdateServer.Answer(context, options["version"], options["client-dir"]);
}

static class UpdateServer
{
    const string Json = "application/json;charset=UTF-8";

    public static void Answer(HttpListenerContext context, string version, string clientDir)
    {
        HttpListenerResponse response = context.Response;
        string path = context.Request.Url!.AbsolutePath;
        byte[] body;
        if (path == "/checkUpdate.htm")
        {
            string asked = context.Request.QueryString["clientVersion"] ?? "";
            string flag = asked == version ? "N" : "Y";
            body = Encoding.UTF8.GetBytes($"{{\"code\":\"0\",\"updateFlag\":\"{flag}\",\"msg\":\"\"}}");
            response.ContentType = Json;
        }
        else if (path == "/downloadClient.htm" && Directory.Exists(clientDir))
        {
            var zip = new MemoryStream();
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            {
                foreach (string file in Directory.GetFiles(clientDir, "*", SearchOption.AllDirectories))
                {
                    archive.CreateEntryFromFile(file, Path.GetRelativePath(clientDir, file).Replace('\\', '/'));
                }
            }
            body = zip.ToArray();
            response.ContentType = "application/zip";
        }
        else
        {
            string msg = path == "/downloadClient.htm" ? "no client package is served" : "unknown request";
            body = Encoding.UTF8.GetBytes($"{{\"code\":\"1\",\"msg\":\"{msg}\"}}");
            response.ContentType = Json;
        }
        Console.WriteLine($"http {path} -> {response.ContentType}, {body.Length} bytes");
        response.ContentLength64 = body.Length;
        response.OutputStream.Write(body);
        response.Close();
    }
}

class TradeServer(string dataDir, string branchType)
{
    static readonly Encoding Gbk = Encoding.GetEncoding("GBK");

    // The client's list replies (AsyncSocket.ansListTypes).
    static readonly HashSet<string> ListCodes = new()
    {
        "G101", "G102", "G401", "G402", "G403", "G405", "G406", "G407", "G408", "G409", "G414", "G415",
        "G416", "G505", "G532", "G533", "G534", "G535", "G546", "G547", "G418", "G421", "G507",
    };

    public void Serve(TcpClient client)
    {
        using NetworkStream stream = client.GetStream();
        var sendLock = new object();
        void Send(string body)
        {
            byte[] bytes = Gbk.GetBytes(body);
            byte[] frame = Encoding.ASCII.GetBytes(bytes.Length.ToString("D8")).Concat(bytes).ToArray();
            lock (sendLock) stream.Write(frame);
        }
        Timer? quotes = null;
        try
        {
            while (true)
            {
                byte[]? head = ReadExactly(stream, 8);
                if (head == null) break;
                byte[]? body = ReadExactly(stream, int.Parse(Encoding.ASCII.GetString(head)));
                if (body == null) break;
                Dictionary<string, string> request = Parse(Gbk.GetString(body));
                string code = request.GetValueOrDefault("X03", "").Replace("Request", "");
                Console.WriteLine($"request {code} X17={request.GetValueOrDefault("X17")}");
                Send(Reply(code, request));
                if (code == "C001")
                {
                    quotes ??= new Timer(_ => PushQuotes(Send), null, 0, 5000);
                }
            }
        }
        catch (Exception ex) when (ex is IOException or SocketException or ObjectDisposedException)
        {
        }
        quotes?.Dispose();
        Console.WriteLine("connection closed");
    }

    string Reply(string code, Dictionary<string, string> request)
    {
        string head = $"X03={code}Response,X17={request.GetValueOrDefault("X17", "")},X18={request.GetValueOrDefault("X18", "")},X39=00000000,X40=";
        if (code == "C001")
        {
            return $"X03=C001Response,X17={request.GetValueOrDefault("X17", "")},X18={request.GetValueOrDefault("userId", "")},"
                + $"X39=00000000,X40=,branchType={branchType},version=3.1,SHGtradeDate={DateTime.Now:yyyyMMdd}";
        }
        List<string> rows = Rows(code);
        if (ListCodes.Contains(code))
        {
            string list = string.Join("},{", rows);
            return $"{head},totVol={rows.Count},totPages=1,list=[{(rows.Count == 0 ? "" : "{" + list + "}")}]";
        }
        return rows.Count == 0 ? head : head + "," + rows[0];
    }

    void PushQuotes(Action<string> send)
    {
        foreach (string row in Rows("BG01"))
        {
            send($"X03=BG01,X39=00000000,{row},QUOTE_DATE={DateTime.Now:yyyyMMdd},QUOTE_TIME={DateTime.Now:HH:mm:ss}");
        }
    }

    List<string> Rows(string code)
    {
        string file = Path.Combine(dataDir, code + ".txt");
        return File.Exists(file)
            ? File.ReadAllLines(file, Encoding.UTF8).Where(l => l.Trim() != "" && !l.StartsWith('#')).ToList()
            : new List<string>();
    }

    static Dictionary<string, string> Parse(string body)
    {
        var fields = new Dictionary<string, string>();
        foreach (string pair in body.Split(','))
        {
            int eq = pair.IndexOf('=');
            if (eq > 0) fields.TryAdd(pair[..eq], pair[(eq + 1)..]);
        }
        return fields;
    }

    static byte[]? ReadExactly(Stream stream, int count)
    {
        var buffer = new byte[count];
        int read = 0;
        while (read < count)
        {
            int n = stream.Read(buffer, read, count - read);
            if (n == 0) return null;
            read += n;
        }
        return buffer;
    }
}
