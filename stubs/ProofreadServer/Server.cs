// Stand-in for the online proofreading service and its update server: answers api/login.php,
// api/check.php and api/update.php on 127.0.0.1 from the plain files beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;

namespace ProofreadServer
{
    public class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly HashSet<string> tokens = new HashSet<string>();
        readonly Dictionary<string, string> accounts;
        readonly List<string[]> words;
        readonly string update;

        /// <summary>
        /// accounts.txt holds "user TAB password", words.txt "wrong TAB suggested TAB errorType",
        /// update.json the update answer; lines starting with # are comments.
        /// </summary>
        public Server(int port)
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            accounts = Lines(Path.Combine(dir, "accounts.txt")).ToDictionary(f => f[0], f => f[1]);
            words = Lines(Path.Combine(dir, "words.txt")).ToList();
            update = File.ReadAllText(Path.Combine(dir, "update.json"));
            UrlBase = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(UrlBase);
        }

        public string UrlBase { get; }

        static IEnumerable<string[]> Lines(string path)
        {
            return File.ReadAllLines(path).Where(l => l.Length > 0 && !l.StartsWith("#")).Select(l => l.Split('\t'));
        }

        public void Start()
        {
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            var status = 200;
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                var form = HttpUtility.ParseQueryString(reader.ReadToEnd());
                var path = context.Request.Url.AbsolutePath;
                switch (path)
                {
                    case "/api/login.php": body = Login(form["user"], form["pass"]); break;
                    case "/api/check.php": body = Check(form["token"], form["content"] ?? ""); break;
                    case "/api/update.php": body = update; break;
                    default: status = 404; body = "not found: " + path; break;
                }
            }
            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        string Login(string user, string pass)
        {
            string known;
            if (user == null || !accounts.TryGetValue(user, out known) || known != pass)
                return JsonConvert.SerializeObject(new { code = -1, msg = "账号或密码错误" });
            var token = Guid.NewGuid().ToString("N");
            lock (tokens) tokens.Add(token);
            return JsonConvert.SerializeObject(new { code = 1, token, msg = "" });
        }

        /// <summary>
        /// Each finding is [wrong, suggested, start, end, errorType], offsets into content with end
        /// exclusive, in the order they stand in content.
        /// </summary>
        string Check(string token, string content)
        {
            bool known;
            lock (tokens) known = token != null && tokens.Contains(token);
            if (!known)
                return JsonConvert.SerializeObject(new { code = -1, msg = "验证失败", data = "[]" });
            var found = new List<object[]>();
            foreach (var word in words)
                for (int start = content.IndexOf(word[0], StringComparison.Ordinal); start >= 0; start = content.IndexOf(word[0], start + 1, StringComparison.Ordinal))
                    found.Add(new object[] { word[0], word[1], start, start + word[0].Length, int.Parse(word[2]) });
            found.Sort((a, b) => ((int)a[2]).CompareTo((int)b[2]));
            return JsonConvert.SerializeObject(new { code = 1, msg = "", data = JsonConvert.SerializeObject(found) });
        }
    }
}
