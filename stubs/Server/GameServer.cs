// Stand-in for the game's auth and lobby servers: serves ServerInfo, placeholder bundles and answers every request from seed.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using SpringCat.NET.Wave;

namespace Server
{
    /// <summary>
    /// GET /api/v1/ServerInfo: seed "ServerInfo". GET /assets/NAME: a blank bundle for each bundle_list entry.
    /// POST to any path: body = 4-byte little-endian TypeInfo id + request; answer = 4-byte id + the "_ans" of
    /// the same name, filled from the seed, result 1, money info copied from the request. No state is kept.
    /// </summary>
    public class GameServer : IDisposable
    {
        HttpListener listener;
        Seed seed;
        Dictionary<uint, Type> typesById;

        /// <summary>The result a test sets for an answer class by name; unset, 1.</summary>
        public readonly Dictionary<string, int> Results = new Dictionary<string, int>();
        /// <summary>When a test sets it, answers go out packed in a gc_compressed_ans (4-byte size, then BZip2).</summary>
        public bool Compress;
        /// <summary>The requests read so far, for a test to look at.</summary>
        public readonly List<IObjectBase> Requests = new List<IObjectBase>();

        public string BaseUrl { get; private set; }

        public void Start(int port)
        {
            string host = IPAddress.Loopback.ToString();
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            BaseUrl = "http://" + host + ":" + port + "/";
            seed = new Seed(Path.Combine(AppContext.BaseDirectory, "seed.json"), host, port);
            typesById = ProtocolTypes();

            listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            Task.Run(Loop);
        }

        public void Stop()
        {
            if (listener == null)
                return;
            listener.Close();
            listener = null;
        }

        public void Dispose()
        {
            Stop();
        }

        static Dictionary<uint, Type> ProtocolTypes()
        {
            Dictionary<uint, Type> map = new Dictionary<uint, Type>();
            foreach (Type type in typeof(tellalix.protocol.gc_compressed_ans).Assembly.GetTypes())
            {
                MethodInfo info = type.GetMethod("StaticTypeInfo", BindingFlags.Public | BindingFlags.Static, Type.EmptyTypes);
                if (type.IsAbstract || info == null || !typeof(IObjectBase).IsAssignableFrom(type))
                    continue;
                map.TryAdd(((SpringCat.NET.Wave.TypeInfo)info.Invoke(null, null)).Id, type);
            }
            return map;
        }

        async Task Loop()
        {
            HttpListener current = listener;
            while (current.IsListening)
            {
                HttpListenerContext context;
                try { context = await current.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            int status = 200;
            byte[] body;
            string path = request.Url.AbsolutePath;
            try
            {
                if (request.HttpMethod == "POST")
                    body = Answer(ReadAll(request.InputStream), out status);
                else if (path == "/api/v1/ServerInfo")
                    body = Encoding.UTF8.GetBytes(seed.ServerInfo.ToString());
                else if (path.StartsWith("/assets/") && BundleListed(path.Substring("/assets/".Length)))
                    body = Encoding.UTF8.GetBytes("placeholder bundle " + path.Substring("/assets/".Length));
                else
                {
                    status = 404;
                    body = Encoding.UTF8.GetBytes("not found: " + path);
                }
            }
            catch (Exception e)
            {
                status = 500;
                body = Encoding.UTF8.GetBytes(e.ToString());
            }
            if (status != 200)
                Console.WriteLine("server: " + request.HttpMethod + " " + path + " -> " + status + " " + Encoding.UTF8.GetString(body));
            context.Response.StatusCode = status;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        bool BundleListed(string name)
        {
            JObject list = seed.ServerInfo["bundle_list"] as JObject;
            return list != null && list[Uri.UnescapeDataString(name)] != null;
        }

        byte[] Answer(byte[] message, out int status)
        {
            status = 400;
            if (message.Length < 4)
                return Encoding.UTF8.GetBytes("message shorter than its id");
            uint id = BitConverter.ToUInt32(message, 0);
            Type reqType;
            if (!typesById.TryGetValue(id, out reqType))
            {
                status = 404;
                return Encoding.UTF8.GetBytes("no protocol class has id " + id);
            }
            IObjectBase req = (IObjectBase)Activator.CreateInstance(reqType);
            if (!req.Deserialize(new MemoryStream(message, 4, message.Length - 4)))
                return Encoding.UTF8.GetBytes("cannot read " + reqType.Name);
            Type ansType = reqType.Name.EndsWith("_req") ? reqType.Assembly.GetType(reqType.FullName.Substring(0, reqType.FullName.Length - 4) + "_ans") : null;
            if (ansType == null)
            {
                status = 404;
                return Encoding.UTF8.GetBytes("no answer class for " + reqType.Name);
            }

            IObjectBase ans = (IObjectBase)Activator.CreateInstance(ansType);
            seed.Fill(ans, null);
            // No store purchase is checked here: a request that carries a store receipt is refused (0, the receipt
            // not taken) unless a test sets its answer's result.
            MethodInfo getText = reqType.GetMethod("GetTextTable", Type.EmptyTypes);
            System.Collections.IDictionary texts = getText == null ? null : getText.Invoke(req, null) as System.Collections.IDictionary;
            int result;
            lock (Requests)
            {
                Requests.Add(req);
                if (!Results.TryGetValue(ansType.Name, out result))
                    result = texts != null && texts.Contains(tellalix.prop.receipt) ? 0 : 1;
            }
            MethodInfo setResult = ansType.GetMethod("SetResult");
            if (setResult != null)
                setResult.Invoke(ans, new object[] { Seed.ConvertNumber(result, setResult.GetParameters()[0].ParameterType) });
            MethodInfo getMoney = reqType.GetMethod("GetMoneyInfo", Type.EmptyTypes);
            MethodInfo setMoney = getMoney == null ? null : ansType.GetMethod("SetMoneyInfo", new Type[] { getMoney.ReturnType });
            if (setMoney != null)
                setMoney.Invoke(ans, new object[] { getMoney.Invoke(req, null) });

            MemoryStream output = new MemoryStream();
            output.Write(BitConverter.GetBytes(ans.RuntimeTypeInfo().Id), 0, 4);
            ans.Serialize(output);
            status = 200;
            return Compress ? Packed(output.ToArray()) : output.ToArray();
        }

        static byte[] Packed(byte[] answer)
        {
            MemoryStream data = new MemoryStream();
            data.Write(BitConverter.GetBytes(answer.Length), 0, 4);
            using (var bzip = new ICSharpCode.SharpZipLib.BZip2.BZip2OutputStream(data) { IsStreamOwner = false })
                bzip.Write(answer, 0, answer.Length);
            var packed = new tellalix.protocol.gc_compressed_ans();
            packed.SetData(data.ToArray());
            MemoryStream output = new MemoryStream();
            output.Write(BitConverter.GetBytes(packed.RuntimeTypeInfo().Id), 0, 4);
            packed.Serialize(output);
            return output.ToArray();
        }

        static byte[] ReadAll(Stream stream)
        {
            MemoryStream memory = new MemoryStream();
            stream.CopyTo(memory);
            return memory.ToArray();
        }
    }
}
