// Stand-in for the game's server (the real one is not here): answers CSSocketClient's
// "<method> <json>\n" lines on a TCP port from one record per uid (kept in <data>/records.json),
// and serves the remote catalogue /CSGameServer/css/<name>.csv over HTTP. Friends are the other uids it knows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
	public static class Server
	{
		public static int Port, HttpPort;
		public static int Version = 1;              // "ver" in the login reply; the client shows its update message when it is not 1
		public static DateTime? Date;               // "date" in the login reply (the catalogue's dates are compared with it); null: today
		static TcpListener s_Game, s_Http;
		static string s_DataFile, s_CssFolder;
		static JsonObject s_Records;
		static readonly List<TcpClient> s_Clients = new List<TcpClient>();
		// weekly mission reward types (CSMissionScript.GetWeeklyMissionInfo): 0 wing, 1 coins, 2 bubble, 3 magnet, 4 childhood coins
		static readonly string[] s_RewardKey = { "rk", "gc", "bu", "ma", "cc" };
		static readonly int[] s_RewardCount = { 3, 500, 3, 3, 5 };

		static void Main(string[] args)
		{
			int port = 5000, http = 8080; string data = "GameServerData";
			for (int i = 0; i + 1 < args.Length; i += 2)
				switch (args[i])
				{
					case "--port": port = int.Parse(args[i + 1]); break;
					case "--http": http = int.Parse(args[i + 1]); break;
					case "--data": data = args[i + 1]; break;
					case "--ver": Version = int.Parse(args[i + 1]); break;
					case "--date": Date = DateTime.Parse(args[i + 1]); break;
				}
			Start(port, http, data);
			Console.WriteLine($"GameServer on 127.0.0.1:{Port}, http {HttpPort}, data {Path.GetFullPath(data)}");
			Thread.Sleep(Timeout.Infinite);
		}

		// Ports may be 0 (a free port is picked; read Port / HttpPort afterwards). cssFolder defaults to css/ beside the assembly.
		public static void Start(int port, int httpPort, string dataFolder, string cssFolder = null)
		{
			Directory.CreateDirectory(dataFolder);
			s_DataFile = Path.Combine(dataFolder, "records.json");
			s_CssFolder = cssFolder ?? Path.Combine(AppContext.BaseDirectory, "css");
			s_Records = File.Exists(s_DataFile) ? (JsonObject)JsonNode.Parse(File.ReadAllText(s_DataFile)) : new JsonObject();
			s_Game = new TcpListener(IPAddress.Loopback, port); s_Game.Start(); Port = ((IPEndPoint)s_Game.LocalEndpoint).Port;
			s_Http = new TcpListener(IPAddress.Loopback, httpPort); s_Http.Start(); HttpPort = ((IPEndPoint)s_Http.LocalEndpoint).Port;
			Accept(s_Game, Serve);
			Accept(s_Http, ServeHttp);
		}

		// Stops listening and drops every connection (the client sees a broken socket); back to version 1 and today's date.
		public static void Stop()
		{
			s_Game?.Stop(); s_Http?.Stop();
			Version = 1; Date = null;
			lock (s_Clients) { foreach (TcpClient c in s_Clients) c.Close(); s_Clients.Clear(); }
		}

		static void Accept(TcpListener listener, Action<TcpClient> serve)
		{
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						TcpClient c = listener.AcceptTcpClient();
						lock (s_Clients) s_Clients.Add(c);
						new Thread(() => { try { serve(c); } catch (Exception) { } finally { lock (s_Clients) s_Clients.Remove(c); c.Close(); } }) { IsBackground = true }.Start();
					}
				}
				catch (SocketException) { } catch (ObjectDisposedException) { } catch (InvalidOperationException) { }   // stopped between two accepts
			}) { IsBackground = true }.Start();
		}

		static void Serve(TcpClient client)
		{
			NetworkStream stream = client.GetStream();
			StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
			string uid = null, line;
			while ((line = reader.ReadLine()) != null)
			{
				int space = line.IndexOf(' ');
				string method = space < 0 ? line : line.Substring(0, space);
				JsonObject req = (space < 0 ? null : JsonNode.Parse(line.Substring(space + 1)) as JsonObject) ?? new JsonObject();
				JsonObject reply;
				lock (s_Records) reply = Handle(method, req, ref uid);
				byte[] bytes = Encoding.UTF8.GetBytes(method + " " + reply.ToJsonString() + "\n");
				stream.Write(bytes, 0, bytes.Length);
			}
		}

		static JsonObject Handle(string method, JsonObject req, ref string uid)
		{
			if (method == "login" && req["uid"] != null)
			{
				uid = req["uid"].ToString();
				if (s_Records[uid] == null) { s_Records[uid] = new JsonObject(); Save(); }
			}
			string me = uid;
			JsonObject rec = uid != null ? (JsonObject)s_Records[uid] : null;
			if (rec == null) return new JsonObject { ["ret"] = 0 };
			// the player's Facebook id (getFS, getRank, getTKRank) joins the record when its token is that user's
			string fid = req["fid"]?.ToString();
			if (fid != null && req["actk"]?.ToString() == "token-" + fid && rec["fid"]?.ToString() != fid) { rec["fid"] = fid; Save(); }
			int week = (DateTime.Today - new DateTime(2001, 1, 1)).Days / 7, pre = (week - 1) % 5;
			bool preOpen = Num(rec, "wk") != week - 1;   // last week's reward not granted yet
			// friends: the other players linked to Facebook (not this Facebook user on another device)
			var others = s_Records.Where(p => p.Key != me && p.Value["fid"] != null && p.Value["fid"].ToString() != rec["fid"]?.ToString()).Select(p => (JsonObject)p.Value).ToList();
			switch (method)
			{
				case "login":
					JsonObject r = (JsonObject)rec.DeepClone();
					r.Remove("wk");
					r["ver"] = Version;
					r["date"] = (Date ?? DateTime.Today).ToString("yyyy-MM-dd");
					r["cul"] = $"http://127.0.0.1:{HttpPort}/CSGameServer/coupon?uid=";
					if (r["msn"] == null) r["msn"] = "";
					return r;
				case "update":
					foreach (var p in req.ToList()) if (p.Key != "uid" && p.Key != "wk") rec[p.Key] = p.Value?.DeepClone();
					Save();
					return new JsonObject();
				case "getWeekMission":
					return new JsonObject { ["rwdtype"] = week % 5, ["rwdcount"] = s_RewardCount[week % 5],
						["pre_rwdtype"] = preOpen ? pre : -1, ["pre_rwdcount"] = preOpen ? s_RewardCount[pre] : 0, ["rwdobtain"] = preOpen ? 0 : -1 };
				case "acceptReward":
					if (preOpen) { rec[s_RewardKey[pre]] = Num(rec, s_RewardKey[pre]) + s_RewardCount[pre]; rec["wk"] = week - 1; Save(); }
					JsonObject a = new JsonObject { ["ret"] = preOpen ? 1 : 0 };
					foreach (string k in new[] { "cc", "gc", "rk", "bu", "ma" }) a[k] = Num(rec, k);
					return a;
				case "getAN":
					return new JsonObject { ["cnt"] = 1, ["url"] = $"http://127.0.0.1:{HttpPort}/CSGameServer/announce?gid=" };
				case "getRank":
					JsonObject rank = new JsonObject();
					for (int t = 0; t < 16; t++) rank[$"rnk{t + 1:00}"] = Rank(rec, others, t);
					return rank;
				case "getTKRank":
					int tk = (int)Num(req, "tk");
					return new JsonObject { ["tk"] = tk, ["rnk"] = Rank(rec, others, tk), ["sc"] = Top(others, tk) };
				case "getFS":
					JsonArray fs = new JsonArray();
					for (int t = 0; t < 16; t++) fs.Add(Top(others, t));
					return new JsonObject { ["sc"] = fs };
				case "iapVerify":
					return new JsonObject { ["iapvalid"] = 0, ["cc"] = Num(rec, "cc"), ["gc"] = Num(rec, "gc") };
				case "getCoin":
					return new JsonObject { ["cc"] = Num(rec, "cc"), ["gc"] = Num(rec, "gc") };
			}
			return new JsonObject { ["ret"] = 0 };
		}

		// a missing count is the client's own start value (CSSaveDataScript.LoadCoins: 10 childhood coins, 500 coins), else 0; wk: none
		static long Num(JsonObject o, string key)
		{
			long v;
			return o[key] != null && long.TryParse(o[key].ToString(), out v) ? v : key == "cc" ? 10 : key == "gc" ? 500 : key == "wk" ? -1 : 0;
		}

		static int Rank(JsonObject rec, List<JsonObject> others, int track)
		{
			string k = $"sc{track + 1:00}";
			return 1 + others.Count(o => Num(o, k) > Num(rec, k));
		}

		// up to five friends with a score on the track, best first
		static JsonArray Top(List<JsonObject> others, int track)
		{
			string k = $"sc{track + 1:00}";
			return new JsonArray(others.Where(o => Num(o, k) > 0).OrderByDescending(o => Num(o, k)).Take(5)
				.Select(o => (JsonNode)new JsonObject { ["fid"] = o["fid"]?.ToString(), ["sc"] = Num(o, k) }).ToArray());
		}

		static void Save()
		{
			File.WriteAllText(s_DataFile, s_Records.ToJsonString());
		}

		static void ServeHttp(TcpClient client)
		{
			NetworkStream stream = client.GetStream();
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			string path = request.Length > 1 ? request[1].Split('?')[0] : "";
			string file = Path.Combine(s_CssFolder, Path.GetFileName(path));
			bool found = path.StartsWith("/CSGameServer/css/") && path.EndsWith(".csv") && File.Exists(file);
			byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("not found");
			byte[] head = Encoding.ASCII.GetBytes($"HTTP/1.1 {(found ? "200 OK" : "404 Not Found")}\r\nContent-Type: text/plain\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(body, 0, body.Length);
		}
	}
}
