// Engine stand-in (not Unity): WWW. Really fetches over HTTP and file://. Every HTTP
// request goes to the game server stand-in on this machine, whatever host the script names: the
// setting GAME_SERVER (default http://127.0.0.1:5080) replaces the scheme, host and port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
		byte[] data = new byte[0];
		Texture2D tex;

		public string url { get; private set; }
		public string error { get; private set; }
		public bool isDone { get; private set; }
		/// <summary>
		/// The constructors block until the fetch ends, so isDone is already true and progress
		/// reads 1, unlike Unity, whose download runs in the background with fractional progress.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public float uploadProgress { get { return isDone ? 1f : 0f; } }
		public int bytesDownloaded { get { return data.Length; } }
		public int size { get { return data.Length; } }
		public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();
		public byte[] bytes { get { return data; } }
		public string text { get { return Encoding.UTF8.GetString(data); } }
		public Texture2D texture { get { if (tex == null) { tex = new Texture2D(2, 2); tex.LoadImage(data); tex.name = url; } return tex; } }
		/// <summary>
		/// Gives the same readable texture, unlike Unity, which returns a non-readable one.
		/// </summary>
		public Texture2D textureNonReadable { get { return texture; } }
		/// <summary>
		/// The clip is empty and named by the URL, and the bytes are not decoded, unlike Unity.
		/// </summary>
		public AudioClip GetAudioClip(bool threeD) { return new AudioClip { name = url }; }

		/// <summary>Where every HTTP request goes: the game server stand-in on this machine.</summary>
		public static string ServerBase { get { return (Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:5080").TrimEnd('/'); } }
		/// <summary>Every URL fetched since the start, after redirection.</summary>
		public static readonly List<string> Requested = new List<string>();

		public WWW(string url) { Fetch(url, null, null); }
		public WWW(string url, byte[] postData) { Fetch(url, postData, null); }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) { Fetch(url, postData, headers); }
		public WWW(string url, byte[] postData, System.Collections.Hashtable headers) { Fetch(url, postData, headers?.Cast<System.Collections.DictionaryEntry>().ToDictionary(e => e.Key.ToString(), e => e.Value.ToString())); }

		/// <summary>
		/// Version and crc are ignored and nothing is cached, so each call fetches anew, unlike
		/// Unity.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }

		/// <summary>The URL as sent: an http(s) URL keeps its path and query on the server stand-in.</summary>
		public static string Redirect(string url)
		{
			url = url.Trim();
			if (!url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) return url;
			var rest = url.Substring(url.IndexOf("//", StringComparison.Ordinal) + 2);
			var slash = rest.IndexOf('/');
			return ServerBase + (slash < 0 ? "/" : rest.Substring(slash));
		}

		void Fetch(string address, byte[] postData, Dictionary<string, string> headers)
		{
			url = address;
			try
			{
				if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					var path = Uri.UnescapeDataString(address.Substring(7));
					if (File.Exists(path)) data = File.ReadAllBytes(path); else error = "Couldn't open file " + path;
					return;
				}
				var target = Redirect(address);
				lock (Requested) Requested.Add(target);
				var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
				if (postData != null)
				{
					req.Content = new ByteArrayContent(postData);
					req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null)
					foreach (var h in headers)
						if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
						{
							req.Content.Headers.Remove(h.Key);
							req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
				var resp = client.SendAsync(req).GetAwaiter().GetResult();
				data = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				foreach (var h in resp.Headers.Concat(resp.Content.Headers)) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
				if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
			}
			catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
			finally { isDone = true; }
		}

		public void Dispose() { }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
		/// <summary>
		/// The encoding argument is ignored in this stub.
		/// </summary>
		public static string EscapeURL(string s, Encoding e) { return EscapeURL(s); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s ?? ""); }
	}
}
