// Stand-in for the game's server: the API router. Each area file (AccountApi.cs, HomeApi.cs, ...)
// has a static Register(Api) that adds handlers by request class: the path and whether a token is
// required are read from the client's own request class, the form's p is parsed into it with
// JsonUtility, and the handler's response object is written with JsonUtility, with the envelope
// fields (connect_error, application_error, error_options, t) ApiResponseData reads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Product.DM;
using Product.DM.Private;
using UnityEngine;

namespace GameServer
{
    /// <summary>What a handler sees besides its request.</summary>
    public sealed class Session
    {
        public World World;
        public MasterData Master => World.Master;
        /// <summary>The caller: by token for requests that require one; else by the x-uid header, when known.</summary>
        public Account Account;
        /// <summary>The server time of this request (unix seconds).</summary>
        public long Now;
        public IReadOnlyDictionary<string, string> Form;
    }

    /// <summary>Thrown by a handler to answer an error instead of its response.</summary>
    public sealed class ApiException : Exception
    {
        public readonly ConnectError ConnectError;
        public readonly ApplicationError ApplicationError;
        public readonly string Options;

        public ApiException(ApplicationError error, string options = null) : base(error.ToString()) { ApplicationError = error; Options = options; }
        /// <summary>An application error whose detail the client reads as the response's ErrorOptionObj (error_option_obj).</summary>
        public ApiException(ApplicationError error, object optionObj) : base(error.ToString()) { ApplicationError = error; OptionObj = optionObj; }
        public readonly object OptionObj;
        public ApiException(ConnectError error, string options = null) : base(error.ToString()) { ConnectError = error; Options = options; }
    }

    /// <summary>The body of an error answer: only the envelope of ApiResponseData.</summary>
    [Serializable]
    sealed class ErrorAnswer : ApiResponseData { }

    public sealed class Api
    {
        sealed class Route
        {
            public Type RequestType;
            public bool RequireAuth;
            public bool CheckMasterVersion;
            public Func<ApiRequestData, Session, ApiResponseData> Handler;
        }

        readonly Dictionary<string, Route> routes = new Dictionary<string, Route>();
        readonly World world;
        // Answers by request id: a retried request (same rid) gets the first answer again instead of
        // running twice (connection-level errors such as maintenance are not kept).
        readonly Dictionary<string, string> answered = new Dictionary<string, string>();
        readonly Queue<string> answeredOrder = new Queue<string>();

        static readonly FieldInfo ConnectErrorField = Envelope("connect_error");
        static readonly FieldInfo ApplicationErrorField = Envelope("application_error");
        static readonly FieldInfo ErrorOptionsField = Envelope("error_options");
        static readonly FieldInfo ErrorOptionObjField = Envelope("error_option_obj");
        static readonly FieldInfo TimeField = Envelope("t");

        public Api(World world)
        {
            this.world = world;
            // Every area: a static class of this assembly with a static Register(Api).
            foreach (var type in typeof(Api).Assembly.GetTypes().Where(t => t.IsAbstract && t.IsSealed && t.Name.EndsWith("Api")).OrderBy(t => t.Name))
            {
                type.GetMethod("Register", BindingFlags.Public | BindingFlags.Static, new[] { typeof(Api) })?.Invoke(null, new object[] { this });
            }
        }

        public IEnumerable<string> Paths => routes.Keys.OrderBy(p => p);

        /// <summary>Adds the handler of a request class, under that class's Path.</summary>
        public void Add<TReq>(Func<TReq, Session, ApiResponseData> handler) where TReq : ApiRequestData
        {
            var sample = (TReq)RuntimeHelpers.GetUninitializedObject(typeof(TReq));
            routes[sample.Path] = new Route
            {
                RequestType = typeof(TReq),
                RequireAuth = sample.IsRequireAuth,
                CheckMasterVersion = !(sample is MasterVersionRequest),
                Handler = (req, session) => handler((TReq)req, session),
            };
        }

        public bool Handles(string path) => routes.ContainsKey(path);

        /// <summary>Answers one call: the JSON body.</summary>
        public string Handle(string path, IReadOnlyDictionary<string, string> form, string uidHeader)
        {
            var route = routes[path];
            lock (world.Lock)
            {
                world.RequestLog.Enqueue(path);
                form.TryGetValue("rid", out var rid);
                if (!string.IsNullOrEmpty(rid) && answered.TryGetValue(rid, out var again)) { return again; }

                var now = world.Now;
                var session = new Session { World = world, Now = now, Form = form };
                var keep = true;
                ApiResponseData res;
                try
                {
                    Check(route, session, form, uidHeader);
                    form.TryGetValue("p", out var p);
                    var req = (ApiRequestData)JsonUtility.FromJson(string.IsNullOrEmpty(p) ? "{}" : p, route.RequestType);
                    res = route.Handler(req, session);
                }
                catch (ApiException e)
                {
                    GameServerHost.Log?.Invoke(path + " (x-uid " + uidHeader + "): " + (e.ConnectError != ConnectError.None ? "ConnectError." + e.ConnectError : "ApplicationError." + e.ApplicationError));
                    keep = e.ConnectError == ConnectError.None;
                    res = new ErrorAnswer();
                    ConnectErrorField.SetValue(res, (int)e.ConnectError);
                    ApplicationErrorField.SetValue(res, (int)e.ApplicationError);
                    ErrorOptionsField.SetValue(res, e.Options);
                    ErrorOptionObjField.SetValue(res, e.OptionObj == null ? null : JsonUtility.ToJson(e.OptionObj));
                }
                // A handler that moves the clock (backdoor/update_debug_time) moves Now.
                TimeField.SetValue(res, session.Now);
                var json = JsonUtility.ToJson(res);

                if (keep && !string.IsNullOrEmpty(rid))
                {
                    answered[rid] = json;
                    answeredOrder.Enqueue(rid);
                    if (answeredOrder.Count > 1000) { answered.Remove(answeredOrder.Dequeue()); }
                }
                return json;
            }
        }

        /// <summary>Maintenance, app version, master version and token, in that order.</summary>
        void Check(Route route, Session session, IReadOnlyDictionary<string, string> form, string uidHeader)
        {
            if (world.MaintenanceMessage != null)
            {
                throw new ApiException(ConnectError.Maintenance, MaintenanceOptions(world.MaintenanceMessage));
            }
            if (form.TryGetValue("v", out var v) && IsOlder(v, world.AppVersion))
            {
                throw new ApiException(ConnectError.ForceUpdate, ForceUpdateOptions());
            }
            if (route.CheckMasterVersion && form.TryGetValue("m", out var m) && m != world.Master.Version.ToString())
            {
                throw new ApiException(ConnectError.MasterVersion);
            }
            int.TryParse(uidHeader, out var uid);
            var account = world.FindAccount(uid);
            if (route.RequireAuth)
            {
                form.TryGetValue("t", out var token);
                if (account == null || string.IsNullOrEmpty(token) || token != account.AccessToken)
                {
                    throw new ApiException(ConnectError.SessionExpired);
                }
            }
            session.Account = account;
        }

        static bool IsOlder(string version, string required)
        {
            return Version.TryParse(version, out var a) && Version.TryParse(required, out var b) && a < b;
        }

        /// <summary>error_options of Maintenance: Product.View.Model.MaintenanceInfo.</summary>
        static string MaintenanceOptions(string message)
        {
            var text = new Product.View.Model.MaintenanceMessageInfo();
            SetField(text, "ja", message);
            SetField(text, "en", message);
            var info = new Product.View.Model.MaintenanceInfo();
            SetField(info, "message", text);
            return JsonUtility.ToJson(info);
        }

        /// <summary>error_options of ForceUpdate: Product.View.Model.ForceUpdateInfo.</summary>
        string ForceUpdateOptions()
        {
            var info = new Product.View.Model.ForceUpdateInfo();
            SetField(info, "ios_store_url", world.IosStoreUrl);
            SetField(info, "android_store_url", world.AndroidStoreUrl);
            return JsonUtility.ToJson(info);
        }

        static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        static FieldInfo Envelope(string name)
        {
            return typeof(ApiResponseData).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
        }
    }
}
