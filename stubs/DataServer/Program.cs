// Stand-in for TheEdge's vendor HTTP server (the real one is not rebuilt here).
// It serves sign-in (/login), the data files of both vendor databases (/data) and the
// update check (/version) from a folder given on the command line. It has no built-in
// account, session or data: accounts, data and version come only from that folder.
using System.Net;
using System.Text;

if (args.Length < 1)
{
    Console.WriteLine("usage: DataServer <folder> [port]");
    return 1;
}

string folder = Path.GetFullPath(args[0]);
int port = args.Length > 1 ? int.Parse(args[1]) : 8080;
string accountsPath = Path.Combine(folder, "accounts.txt");
var sessions = new Dictionary<string, string>();
const string NoData = "error|no data";

var listener = new HttpListener();
listener.Prefixes.Add($"http://localhost:{port}/");
listener.Start();
Console.WriteLine($"DataServer listening on http://localhost:{port}/, folder {folder}");

while (true)
{
    HttpListenerContext context = listener.GetContext();
    var query = context.Request.QueryString;
    string body = null;
    switch (context.Request.Url.AbsolutePath)
    {
        case "/login":
            body = Login(query["user"] ?? "", query["password"] ?? "");
            break;
        case "/data":
            body = Data(query["source"] ?? "", query["timeframe"] ?? "", query["session"] ?? "", query["key"] ?? "");
            break;
        case "/version":
            string versionPath = Path.Combine(folder, "version.txt");
            body = File.Exists(versionPath) ? File.ReadAllText(versionPath).Trim() : NoData;
            break;
    }

    var response = context.Response;
    byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
    response.StatusCode = body == null ? 404 : 200;
    response.ContentType = "text/plain; charset=utf-8";
    response.ContentLength64 = bytes.Length;
    response.OutputStream.Write(bytes, 0, bytes.Length);
    response.Close();
}

string Login(string user, string password)
{
    if (user.Length == 0 || password.Length == 0)
    {
        return (user.Length == 0 ? "Username is empty" : "") + "|" + (password.Length == 0 ? "Password is empty" : "");
    }

    string[] lines = File.Exists(accountsPath) ? File.ReadAllLines(accountsPath) : new string[0];
    foreach (string line in lines)
    {
        if (line.Trim().Length == 0)
        {
            continue;
        }
        string[] fields = line.Split('|');
        if (fields[0] != user)
        {
            continue;
        }
        if (fields.Length < 2 || fields[1] != password)
        {
            return "Wrong username or password";
        }
        string session = Guid.NewGuid().ToString("N");
        string key = Guid.NewGuid().ToString("N");
        sessions[session] = key;
        string status = fields.Length > 2 ? fields[2] : "";
        string labels = fields.Length > 3 ? fields[3] : "";
        return $"success|{status}|{user}|{session}|{key}|{labels}";
    }

    Directory.CreateDirectory(folder);
    string text = File.Exists(accountsPath) ? File.ReadAllText(accountsPath) : "";
    string separator = text.Length > 0 && !text.EndsWith("\n") ? Environment.NewLine : "";
    File.AppendAllText(accountsPath, separator + $"{user}|{password}|pending|" + Environment.NewLine);
    return "Registration Successfull";
}

string Data(string source, string timeframe, string session, string key)
{
    if (!sessions.TryGetValue(session, out string expected) || expected != key)
    {
        return "session ended";
    }
    string name = source + timeframe;
    if (source.Length == 0 || name.Contains('/') || name.Contains('\\') || name.Contains(".."))
    {
        return NoData;
    }
    string path = Path.Combine(folder, name + ".txt");
    return File.Exists(path) ? File.ReadAllText(path) : NoData;
}
