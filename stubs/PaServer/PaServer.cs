// Stand-in for the telephony web service: the five calls that PANetworkClient makes, served on
// loopback from the accounts, users and contacts in paserver.json, and POST /stub/incoming to
// make a call ring.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PaServer
{
    public class PaServer : IDisposable
    {
        private const string Api = "/api/pcClient/v1/";

        private readonly string dataDirectory;
        private readonly JObject data;
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, (string accountId, DateTime issuedAt)> apiKeys = new Dictionary<string, (string, DateTime)>();
        private readonly Dictionary<string, List<JObject>> rungCalls = new Dictionary<string, List<JObject>>();
        private readonly Dictionary<string, int> presences = new Dictionary<string, int>();

        public PaServer(string dataFile)
        {
            dataDirectory = Path.GetDirectoryName(Path.GetFullPath(dataFile));
            data = JObject.Parse(File.ReadAllText(dataFile, Encoding.UTF8));
        }

        public void Start(int port)
        {
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Task.Run(ServeAsync);
        }

        public void Dispose()
        {
            listener.Close();
        }

        private async Task ServeAsync()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                // One request at a time, so the keys and calls need no lock.
                Handle(context);
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            var path = request.Url.AbsolutePath;
            try
            {
                if (request.HttpMethod == "POST" && path == Api + "login")
                    WriteJson(response, Login(ReadJson(request)));
                else if (request.HttpMethod == "POST" && path == "/stub/incoming")
                    WriteJson(response, Ring(ReadJson(request)));
                else if (path.StartsWith(Api))
                    HandleWithKey(request, response, path.Substring(Api.Length));
                else
                    response.StatusCode = 404;
            }
            catch (JsonException)
            {
                WriteJson(response, Failure("PARAMETER_ERROR"));
            }
            Console.WriteLine($"{DateTime.Now:HH:mm:ss} {request.HttpMethod} {path} {response.StatusCode}");
            response.Close();
        }

        private void HandleWithKey(HttpListenerRequest request, HttpListenerResponse response, string call)
        {
            var key = request.Headers["x-pa-api-key"] ?? string.Empty;
            var lifetime = TimeSpan.FromSeconds((int)data["settings"]["apikeyLifetimeSeconds"]);
            if (!apiKeys.TryGetValue(key, out var issued) || DateTime.UtcNow - issued.issuedAt > lifetime)
            {
                WriteJson(response, Failure("APIKEY_EXPIRED"));
                return;
            }

            if (request.HttpMethod == "GET" && call == "latestIncomingCall")
            {
                var calls = TakeCalls(issued.accountId);
                calls.Reverse();
                WriteJson(response, new JObject { ["result"] = true, ["message"] = null, ["data"] = new JArray(calls) });
            }
            else if (request.HttpMethod == "POST" && call == "pcStatusChange")
            {
                var presenceId = ReadJson(request)["presenceId"];
                if (presenceId == null) { WriteJson(response, Failure("PARAMETER_ERROR")); return; }
                presences[issued.accountId] = (int)presenceId;
                WriteJson(response, new JObject { ["result"] = true, ["message"] = null });
            }
            else if (request.HttpMethod == "GET" && call.StartsWith("faceImage/"))
                WriteImage(response, Find("users", "userId", call.Substring("faceImage/".Length)));
            else if (request.HttpMethod == "GET" && call.StartsWith("bizcardImage/"))
                WriteImage(response, Find("contacts", "contactId", call.Substring("bizcardImage/".Length)));
            else
                response.StatusCode = 404;
        }

        private JObject Login(JObject body)
        {
            var accountId = (string)body["accountId"];
            var password = (string)body["password"];
            if (accountId == null || password == null) { return Failure("PARAMETER_ERROR"); }
            if (FindAccount(accountId)?["password"]?.ToString() != password) { return Failure("AUTHENTICATION_ERROR"); }

            var apikey = Guid.NewGuid().ToString("N");
            apiKeys[apikey] = (accountId, DateTime.UtcNow);
            var settings = data["settings"];
            return new JObject
            {
                ["result"] = true,
                ["message"] = null,
                ["apikey"] = apikey,
                ["isManualInterval"] = settings["isManualInterval"],
                ["pollingInterval"] = settings["pollingInterval"],
                ["autoOfflineInterval"] = settings["autoOfflineInterval"],
            };
        }

        /// <summary>Resolves the caller's number in the directory and keeps the call for the account's next poll.</summary>
        private JObject Ring(JObject body)
        {
            var accountId = (string)body["accountId"];
            var fromNum = (string)body["fromNum"] ?? string.Empty;
            if (FindAccount(accountId) == null) { return Failure("PARAMETER_ERROR"); }

            var call = new JObject
            {
                ["calledAt"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                ["fromNum"] = fromNum,
                ["contactId"] = null,
                ["contactType"] = null,
                ["userId"] = null,
                ["divisionNames"] = new JArray(),
            };
            var user = fromNum.Length == 0 ? null : Find("users", "extension", fromNum);
            var contact = fromNum.Length == 0 ? null : Find("contacts", "phoneNumber", fromNum);
            if (user != null)
            {
                call["contactType"] = "INTERNAL";
                foreach (var name in new[] { "userId", "fullname", "fullnameKana", "fullnameAlphabet", "position", "divisionNames" })
                    call[name] = user[name];
            }
            else if (contact != null)
            {
                call["contactType"] = "EXTERNAL";
                foreach (var name in new[] { "contactId", "fullname", "companyName", "divisionNames", "registeredUserFullname", "registeredAt" })
                    call[name] = contact[name];
            }

            if (!rungCalls.ContainsKey(accountId)) { rungCalls[accountId] = new List<JObject>(); }
            rungCalls[accountId].Add(call);
            return new JObject { ["result"] = true, ["message"] = null };
        }

        private List<JObject> TakeCalls(string accountId)
        {
            if (!rungCalls.TryGetValue(accountId, out var calls)) { return new List<JObject>(); }
            rungCalls.Remove(accountId);
            return calls;
        }

        private JToken FindAccount(string accountId) => Find("accounts", "accountId", accountId);

        private JToken Find(string list, string field, string value) =>
            data[list].FirstOrDefault(entry => entry[field]?.ToString() == value);

        private void WriteImage(HttpListenerResponse response, JToken entry)
        {
            if (entry == null) { response.StatusCode = 404; return; }
            var bytes = File.ReadAllBytes(Path.Combine(dataDirectory, (string)entry["image"]));
            response.ContentType = "image/png";
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private static JObject Failure(string message) => new JObject { ["result"] = false, ["message"] = message };

        private static JObject ReadJson(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                return JObject.Parse(reader.ReadToEnd());
        }

        private static void WriteJson(HttpListenerResponse response, JObject body)
        {
            var bytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
            response.ContentType = "application/json; charset=utf-8";
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
