// Stand-in for the games' scores servers. It answers the three calls the leaderboards make, keeps the scores in
// memory, and keeps each host name's boards apart (the games use different hosts; the http_proxy setting sends
// their requests here). It listens on 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

/// <summary>
/// Start accepts connections in a background loop and serves each on its own task, one request per
/// connection. Serve reads the request line and headers and takes the host from an absolute target
/// or the Host header, dropping any port. A GET goes to Handle, which picks the call by the path's
/// segment count and keeps boards per host and game under one lock. Any other method, or any path
/// that matches no call, gets a 404.
/// </summary>
public class ScoresServer
{
	readonly TcpListener listener;
	readonly Dictionary<string, string> names;
	// host + "/" + game -> user id -> best score
	readonly Dictionary<string, Dictionary<string, int>> boards = new Dictionary<string, Dictionary<string, int>>();

	public ScoresServer(int port, IDictionary<string, string> names)
	{
		this.names = new Dictionary<string, string>(names);
		listener = new TcpListener(IPAddress.Loopback, port);
	}

	public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	public void Start()
	{
		listener.Start();
		Task.Run(async () =>
		{
			while (true)
			{
				TcpClient client;
				try { client = await listener.AcceptTcpClientAsync(); }
				catch (Exception) { return; }
				_ = Task.Run(() => Serve(client));
			}
		});
	}

	public void Stop() { listener.Stop(); }

	void Serve(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			var reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			string host = "", line;
			while (!string.IsNullOrEmpty(line = reader.ReadLine()))
				if (line.StartsWith("Host:", StringComparison.OrdinalIgnoreCase)) host = line.Substring(5).Trim();
			string target = request.Length > 1 ? request[1] : "/";
			if (Uri.TryCreate(target, UriKind.Absolute, out Uri uri)) { host = uri.Host; target = uri.AbsolutePath; }
			string body = request[0] == "GET" ? Handle(host.Split(':')[0], target) : null;
			string status = body == null ? "404 Not Found" : "200 OK";
			byte[] bytes = Encoding.UTF8.GetBytes(body ?? "not found");
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: application/json\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(bytes, 0, bytes.Length);
		}
	}

	/// <summary>The answer to GET path on that host, or null when there is no such call.</summary>
	public string Handle(string host, string path)
	{
		string[] p = path.Trim('/').Split('/');
		lock (boards)
		{
			if (p.Length == 4 && p[0] == "api" && p[1] == "games")
			{
				Dictionary<string, int> board = Board(host, p[2]);
				return board.TryGetValue(p[3], out int best) ? Json(new[] { new { score = best.ToString() } }) : "[]";
			}
			if (p.Length == 3 && p[0] == "api" && p[1] == "games")
				return Json(Board(host, p[2]).OrderByDescending(e => e.Value)
					.Select(e => new { pname = names.TryGetValue(e.Key, out string n) ? n : e.Key, score = e.Value.ToString() }));
			if (p.Length == 6 && p[0] == "api" && p[1] == "leaderboard" && p[2] == "push" && int.TryParse(p[5], out int score))
			{
				Dictionary<string, int> board = Board(host, p[3]);
				bool kept = !board.TryGetValue(p[4], out int old) || score > old;
				if (kept) board[p[4]] = score;
				return Json(new { kept });
			}
		}
		return null;
	}

	Dictionary<string, int> Board(string host, string game)
	{
		string key = host + "/" + game;
		if (!boards.TryGetValue(key, out Dictionary<string, int> board)) boards[key] = board = new Dictionary<string, int>();
		return board;
	}

	static string Json(object value) { return JsonSerializer.Serialize(value); }

	public static void Main(string[] args)
	{
		if (args.Length < 1 || !int.TryParse(args[0], out int port))
		{
			Console.WriteLine("usage: LeaderboardServer <port> [id=name ...]");
			return;
		}
		var names = args.Skip(1).Select(a => a.Split('=', 2)).Where(a => a.Length == 2).ToDictionary(a => a[0], a => a[1]);
		var server = new ScoresServer(port, names);
		server.Start();
		Console.WriteLine("scores server stand-in on http://127.0.0.1:" + server.Port + "/ (Ctrl+C to stop)");
		System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
	}
}
