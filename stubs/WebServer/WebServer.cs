// Stand-in for the game's web servers: the account (web sign-in) server and the host of the version list, announcement and
// soft-update files. An HTTP listener on a free port of this machine: a GET is answered with the file at its path under a
// folder; a POST to /store/<action> signs an account in. The accounts are kept in memory, and in a file when one is named.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public class WebServer : IDisposable
{
    public class Account
    {
        public string Password { get; set; }
        public string Sid { get; set; }
        public bool Try { get; set; }
    }

    readonly HttpListener listener = new HttpListener();
    readonly string root;
    readonly string accountsFile;
    readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();

    WebServer(string root, string accountsFile)
    {
        this.root = root;
        this.accountsFile = accountsFile;
        if (accountsFile != null && File.Exists(accountsFile))
        {
            accounts = JsonSerializer.Deserialize<Dictionary<string, Account>>(File.ReadAllText(accountsFile));
        }
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        listener.Prefixes.Add(Address + "/");
        listener.Start();
        Task.Run(Listen);
    }

    // The scheme, host and port the server answers on.
    public string Address { get; private set; }

    public static WebServer Start(string root, string accountsFile)
    {
        return new WebServer(root, accountsFile);
    }

    public void Dispose()
    {
        listener.Close();
    }

    async Task Listen()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            HttpListenerResponse response = context.Response;
            byte[] body;
            string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
            if (context.Request.HttpMethod == "POST" && path.StartsWith("store/"))
            {
                string form = new StreamReader(context.Request.InputStream).ReadToEnd();
                Dictionary<string, string> fields = new Dictionary<string, string>();
                foreach (string pair in form.Split('&', StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] parts = pair.Split('=', 2);
                    fields[WebUtility.UrlDecode(parts[0])] = parts.Length > 1 ? WebUtility.UrlDecode(parts[1]) : string.Empty;
                }
                body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(Answer(path.Substring("store/".Length), fields)));
            }
            else if (File.Exists(Path.Combine(root, path)))
            {
                body = File.ReadAllBytes(Path.Combine(root, path));
            }
            else
            {
                response.StatusCode = 404;
                body = new byte[0];
            }
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }

    // The answer to a sign-in action: "result" is "success", or why it failed; a session id and a new token come with a login.
    Dictionary<string, string> Answer(string action, Dictionary<string, string> fields)
    {
        lock (accounts)
        {
            string name, password;
            fields.TryGetValue("account", out name);
            fields.TryGetValue("password", out password);
            Account account;
            accounts.TryGetValue(name ?? string.Empty, out account);
            switch (action)
            {
                case "add_try_account":
                    name = "try" + Guid.NewGuid().ToString("N").Substring(0, 12);
                    return Add(name, new Account() { Try = true });
                case "add_account":
                    if (account != null || string.IsNullOrEmpty(name) || string.IsNullOrEmpty(password))
                        return Result(account != null ? "failed_already" : "failed");
                    return Add(name, new Account() { Password = password });
                case "try_login":
                    return account != null && account.Try ? LogIn(account) : Result("failed");
                case "login":
                    return account != null && !account.Try && account.Password == password ? LogIn(account) : Result("failed");
                default:
                    return Result("failed");
            }
        }
    }

    Dictionary<string, string> Add(string name, Account account)
    {
        account.Sid = Guid.NewGuid().ToString("N");
        accounts[name] = account;
        if (accountsFile != null)
        {
            File.WriteAllText(accountsFile, JsonSerializer.Serialize(accounts));
        }
        Dictionary<string, string> answer = Result("success");
        answer["sid"] = account.Sid;
        answer["account"] = name;
        return answer;
    }

    static Dictionary<string, string> LogIn(Account account)
    {
        Dictionary<string, string> answer = Result("success");
        answer["sid"] = account.Sid;
        answer["token"] = Guid.NewGuid().ToString("N");
        answer["check"] = "true";
        return answer;
    }

    static Dictionary<string, string> Result(string result)
    {
        return new Dictionary<string, string>() { { "result", result } };
    }
}
