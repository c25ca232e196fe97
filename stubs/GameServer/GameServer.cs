// Game server stand-in (not the game's server): an HTTP server on 127.0.0.1. A request is one JSON
// object {Key: payload, ...}; the reply holds, for each key, the body stored in DATA/Key.json, where
// a string "$Name" stands for the request payload's own value of Name (the identifiers the client
// reads back). A reply the client reads at the top level (e.g. GetUserInfo's records) is stored as
// DATA/Key.top.json, whose members join the reply itself. It keeps no game rules. /Data/PNG/... is a blank image; other GET paths are files
// under DATA. Every request is logged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

public sealed class GameServer : IDisposable
{
	static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");
	readonly HttpListener listener = new HttpListener();
	readonly string dataDir;
	readonly TextWriter log;
	/// <summary>Every request's keys and payloads, in order: (key, payload JSON).</summary>
	public readonly List<KeyValuePair<string, string>> Requests = new List<KeyValuePair<string, string>>();
	public string Url { get; private set; }

	public GameServer(string dataDir, int port, TextWriter log)
	{
		this.dataDir = dataDir;
		this.log = log;
		if (port == 0)
		{
			var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
			probe.Start(); port = ((IPEndPoint)probe.LocalEndpoint).Port; probe.Stop();
		}
		Url = "http://127.0.0.1:" + port;
		listener.Prefixes.Add(Url + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext ctx;
			try { ctx = listener.GetContext(); } catch { return; }
			try { Answer(ctx); }
			catch (Exception e) { Log("error " + e.Message); ctx.Response.StatusCode = 500; }
			finally { ctx.Response.Close(); }
		}
	}

	void Log(string line) { lock (log) log.WriteLine("[Server] " + line); }

	void Answer(HttpListenerContext ctx)
	{
		var path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath);
		var body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
		var request = Parse(body);
		if (request == null)
		{
			Log(ctx.Request.HttpMethod + " " + path);
			var file = Path.Combine(dataDir, path.TrimStart('/'));
			byte[] bytes = File.Exists(file) ? File.ReadAllBytes(file) : path.StartsWith("/Data/PNG/", StringComparison.OrdinalIgnoreCase) ? BlankPng : null;
			if (bytes == null) { ctx.Response.StatusCode = 404; return; }
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			return;
		}
		var reply = new JsonObject();
		foreach (var pair in request)
		{
			var payload = pair.Value == null ? "" : pair.Value.ToJsonString();
			lock (Requests) Requests.Add(new KeyValuePair<string, string>(pair.Key, payload));
			var file = Path.Combine(dataDir, pair.Key + ".json");
			var top = Path.Combine(dataDir, pair.Key + ".top.json");
			Log(pair.Key + " " + payload + (File.Exists(file) || File.Exists(top) ? "" : " -> no reply stored"));
			if (File.Exists(file)) reply[pair.Key] = Echo(JsonNode.Parse(File.ReadAllText(file)), pair.Value as JsonObject);
			else if (File.Exists(top))
				foreach (var member in (JsonObject)Echo(JsonNode.Parse(File.ReadAllText(top)), pair.Value as JsonObject))
					reply[member.Key] = member.Value?.DeepClone();
		}
		var outBytes = Encoding.UTF8.GetBytes(reply.ToJsonString());
		ctx.Response.ContentType = "application/json; charset=utf-8";
		ctx.Response.OutputStream.Write(outBytes, 0, outBytes.Length);
	}

	/// <summary>The request's JSON object: the whole body, or the first form field that holds one.</summary>
	static JsonObject Parse(string body)
	{
		var candidates = new List<string> { body };
		foreach (var field in body.Split('&'))
		{
			var eq = field.IndexOf('=');
			if (eq > 0) candidates.Add(Uri.UnescapeDataString(field.Substring(eq + 1).Replace('+', ' ')));
		}
		foreach (var c in candidates.Where(c => c.TrimStart().StartsWith("{")))
			try { return JsonNode.Parse(c) as JsonObject; } catch (JsonException) { }
		return null;
	}

	/// <summary>Replaces each string "$Name" in the stored body by the request payload's value of Name.</summary>
	static JsonNode Echo(JsonNode node, JsonObject payload)
	{
		if (node is JsonObject obj)
		{
			foreach (var key in obj.Select(p => p.Key).ToList()) obj[key] = Echo(obj[key], payload);
			return obj;
		}
		if (node is JsonArray arr)
		{
			for (var i = 0; i < arr.Count; i++) arr[i] = Echo(arr[i], payload);
			return arr;
		}
		if (node is JsonValue v && v.TryGetValue(out string s) && s.StartsWith("$") && payload != null && payload.ContainsKey(s.Substring(1)))
			return payload[s.Substring(1)]?.DeepClone();
		return node;
	}

	public void Dispose() { listener.Stop(); listener.Close(); }

	/// <summary>The folder of replies shipped with the stand-in.</summary>
	public static string DefaultData { get { return Path.Combine(AppContext.BaseDirectory, "data"); } }

	public static void Main(string[] args)
	{
		var dir = args.Length > 0 ? args[0] : DefaultData;
		var port = args.Length > 1 ? int.Parse(args[1]) : 5080;
		using (var server = new GameServer(dir, port, Console.Out))
		{
			Console.WriteLine("[Server] " + server.Url + " answering from " + dir);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
