// Stand-in for the game's server: the HTTP side, on System.Net.HttpListener at
// http://127.0.0.1:80/ (the `local` environment's URLs). /app/api/<path> is answered by Api;
// /app/static/<file> serves the master DB (AppConfig.DbApiFileName), the asset bundles of
// m_asset_bundle (by their path) and placeholder html pages. Tests start it in-process:
//     using var server = GameServerHost.Start();   ... server.World (state and hooks) ...
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Product.DM;

namespace GameServer
{
    public static class GameServerHost
    {
        public const string DefaultPrefix = "http://127.0.0.1:80/";

        /// <summary>The server started last and not yet stopped.</summary>
        public static Server Current { get; internal set; }

        /// <summary>Where the server's lines go (stderr by default; null: nowhere).</summary>
        public static Action<string> Log = line => Console.Error.WriteLine("[server] " + line);

        static readonly Dictionary<string, MasterData> built = new Dictionary<string, MasterData>();

        /// <summary>Builds the master DB from <paramref name="masterSqlPath"/> (default: the repository's
        /// data/master.sql; built once per file and process) and starts listening. Dispose to stop.</summary>
        public static Server Start(string masterSqlPath = null, string prefix = DefaultPrefix)
        {
            var path = Path.GetFullPath(masterSqlPath ?? FindMasterSql());
            MasterData master;
            lock (built)
            {
                var stamp = path + "|" + File.GetLastWriteTimeUtc(path).Ticks;
                if (!built.TryGetValue(stamp, out master))
                {
                    master = MasterData.Load(path, AppConst.SqlcipherKey);
                    built[stamp] = master;
                    foreach (var name in master.BundlesWithWrongHash())
                    {
                        Log?.Invoke("warning: bundle '" + name + "': hash is not the SHA-1 of its placeholder file; the client will reject it");
                    }
                }
            }
            var server = new Server(master, prefix);
            Current = server;
            return server;
        }

        /// <summary>data/master.sql, looked for upward from the working folder and from this assembly's folder.</summary>
        public static string FindMasterSql()
        {
            foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    var candidate = Path.Combine(dir.FullName, "data", "master.sql");
                    if (File.Exists(candidate)) { return candidate; }
                }
            }
            throw new FileNotFoundException("data/master.sql not found above " + Directory.GetCurrentDirectory());
        }
    }

    public sealed class Server : IDisposable
    {
        public World World { get; }
        public MasterData Master { get; }
        public Api Api { get; }
        public string Prefix { get; }

        readonly HttpListener listener = new HttpListener();
        readonly Task loop;
        static readonly Regex ApiPath = new Regex("^/(?:app|review)/api/(.+)$");
        static readonly Regex StaticPath = new Regex("^/(?:app|review)/static/(.+)$");

        internal Server(MasterData master, string prefix)
        {
            Master = master;
            World = new World(master);
            Api = new Api(World);
            Prefix = prefix;
            listener.Prefixes.Add(prefix);
            listener.Start();
            loop = Task.Run(Loop);
        }

        async Task Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { break; }
                _ = Task.Run(() => Serve(context));
            }
        }

        void Serve(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                var path = Uri.UnescapeDataString(request.Url.AbsolutePath);
                var api = ApiPath.Match(path);
                var file = StaticPath.Match(path);
                if (api.Success && Api.Handles(api.Groups[1].Value) && request.HttpMethod == "POST")
                {
                    string body;
                    using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) { body = reader.ReadToEnd(); }
                    var json = Api.Handle(api.Groups[1].Value, ParseForm(body), request.Headers["x-uid"]);
                    Send(response, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(json));
                }
                else if (file.Success && (request.HttpMethod == "GET" || request.HttpMethod == "HEAD") && StaticFile(file.Groups[1].Value) is byte[] bytes)
                {
                    var type = file.Groups[1].Value.EndsWith(".html") ? "text/html; charset=utf-8" : "application/octet-stream";
                    Send(response, 200, type, request.HttpMethod == "HEAD" ? null : bytes);
                }
                else
                {
                    GameServerHost.Log?.Invoke("404 " + request.HttpMethod + " " + path + (api.Success ? " (no handler for this API)" : ""));
                    Send(response, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
                }
            }
            catch (Exception e)
            {
                GameServerHost.Log?.Invoke("500 " + request.Url + ": " + e);
                try { Send(response, 500, "text/plain", Encoding.UTF8.GetBytes("")); } catch (Exception) { }
            }
            finally
            {
                try { response.Close(); } catch (Exception) { }
            }
        }

        /// <summary>The bytes of a static file, or null.</summary>
        byte[] StaticFile(string file)
        {
            if (file == AppConfig.DbApiFileName) { return Master.DbBytes; }
            var bundle = Master.BundleByPath(file);
            if (bundle != null) { return Master.BundleBytes(bundle); }
            if (file.StartsWith("html/") && file.EndsWith(".html"))
            {
                var title = WebUtility.HtmlEncode(Path.GetFileNameWithoutExtension(file).Replace('_', ' '));
                return Encoding.UTF8.GetBytes("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + title + "</title></head><body><h1>" + title + "</h1></body></html>");
            }
            return null;
        }

        static Dictionary<string, string> ParseForm(string body)
        {
            var form = new Dictionary<string, string>();
            foreach (var pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var eq = pair.IndexOf('=');
                var key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                form[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return form;
        }

        static void Send(HttpListenerResponse response, int status, string type, byte[] body)
        {
            response.StatusCode = status;
            response.ContentType = type;
            if (body != null)
            {
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            }
        }

        /// <summary>Stops listening (the port is free again once this returns).</summary>
        public void Dispose()
        {
            if (!listener.IsListening) { return; }
            listener.Stop();
            listener.Close();
            try { loop.Wait(TimeSpan.FromSeconds(5)); } catch (Exception) { }
            if (GameServerHost.Current == this) { GameServerHost.Current = null; }
        }
    }
}
