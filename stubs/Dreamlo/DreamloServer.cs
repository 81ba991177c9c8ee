// Small working replacement of the dreamlo leaderboard web service, the two calls the game makes:
//   GET {base}{privateCode}/add/{name}/{score}/{seconds}/{text}  keeps the entry, the higher score per name
//   GET {base}{publicCode}/pipe/                                 name|score|seconds|text|date|index lines, best first
// It listens on loopback only. Written from the game's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Dreamlo
{
	public class DreamloServer : IDisposable
	{
		class Entry
		{
			public string Name, Text, Date;
			public int Score, Seconds;
		}

		readonly string privateCode, publicCode;
		readonly Dictionary<string, Entry> entries = new Dictionary<string, Entry>();
		readonly HttpListener listener = new HttpListener();
		public int Port { get; private set; }
		/// <summary>The base that the game's webURL is set to.</summary>
		public string BaseUrl => $"http://127.0.0.1:{Port}/lb/";

		public DreamloServer(string privateCode, string publicCode)
		{
			this.privateCode = privateCode;
			this.publicCode = publicCode;
		}

		/// <summary>Starts on the port, or on a free loopback port when it is 0.</summary>
		public DreamloServer Start(int port = 0)
		{
			if (port == 0)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Port = port;
			listener.Prefixes.Add($"http://127.0.0.1:{port}/");
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
			return this;
		}

		void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }
				var (status, body) = Answer(context.Request.Url.AbsolutePath);
				var bytes = Encoding.UTF8.GetBytes(body);
				context.Response.StatusCode = status;
				context.Response.ContentType = "text/plain; charset=utf-8";
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		/// <summary>The answer to one request path: an HTTP status and the body.</summary>
		public (int, string) Answer(string path)
		{
			var parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
			if (parts.Length < 3 || parts[0] != "lb") return (404, "Not found");
			string code = parts[1], verb = parts[2];
			lock (entries)
			{
				if (verb == "add" && code == privateCode && parts.Length >= 5)
				{
					if (!int.TryParse(parts[4], out int score)) return (400, "Bad score");
					int seconds = parts.Length > 5 && int.TryParse(parts[5], out int s) ? s : 0;
					if (!entries.TryGetValue(parts[3], out var old) || score > old.Score)
						entries[parts[3]] = new Entry { Name = parts[3], Score = score, Seconds = seconds, Text = parts.Length > 6 ? parts[6] : "", Date = DateTime.Now.ToString("M/d/yyyy h:mm:ss tt") };
					return (200, "OK");
				}
				if (verb == "pipe" && (code == publicCode || code == privateCode))
				{
					var lines = entries.Values.OrderByDescending(e => e.Score).ThenBy(e => e.Seconds)
						.Select((e, i) => $"{e.Name}|{e.Score}|{e.Seconds}|{e.Text}|{e.Date}|{i}\n");
					return (200, string.Concat(lines));
				}
			}
			return (404, "Unknown leaderboard code or request");
		}

		public void Dispose() => listener.Close();
	}
}
