// Stand-in of the game's web servers (sync, weather, bug reports) and of the city service: an HTTP
// proxy target on 127.0.0.1 that answers the paths the scripts call for any host name, keeping its
// data in memory. Usage: dotnet run --project stubs/Server -- PORT [CITY]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class Server
{
	class Account { public string pass; public int num; public string[] saves = { "", "", "" }; }
	class Report { public string log, save, lang; public List<string> comments = new List<string>(); }

	readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
	readonly List<Report> reports = new List<Report>();
	readonly string city;
	readonly TcpListener listener;
	readonly System.Random random = new System.Random();

	public static void Main(string[] args)
	{
		var s = new Server(int.Parse(args[0]), args.Length > 1 ? args[1] : "Moscow");
		Console.WriteLine("Server stand-in on 127.0.0.1:" + s.Port);
		s.Run();
	}

	public Server(int port, string city)
	{
		this.city = city;
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
	}

	public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

	public void Run()
	{
		while (true)
		{
			TcpClient client;
			try { client = listener.AcceptTcpClient(); }
			catch (SocketException) { return; }
			using (client)
			using (var stream = client.GetStream())
			{
				var reader = new StreamReader(stream, Encoding.ASCII);
				string[] request = (reader.ReadLine() ?? "").Split(' ');
				while (!string.IsNullOrEmpty(reader.ReadLine())) { }
				string body = request.Length > 1 ? Answer(new Uri(new Uri("http://localhost"), request[1])) : "";
				Console.WriteLine(request.ElementAtOrDefault(1)?.Split('?')[0] + " -> " + (body.Length > 60 ? body.Substring(0, 60) + "…" : body));
				byte[] b = Encoding.UTF8.GetBytes(body);
				byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + b.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(head, 0, head.Length);
				stream.Write(b, 0, b.Length);
			}
		}
	}

	public void Stop() { listener.Stop(); }

	static Dictionary<string, string> Query(Uri u) =>
		u.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
			.GroupBy(p => p[0]).ToDictionary(g => g.Key, g => Uri.UnescapeDataString(g.First().ElementAtOrDefault(1) ?? ""));

	static string[] Table(string file) => File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, file)).Where(l => l.Contains(';') && !l.StartsWith("#")).ToArray();

	string Answer(Uri u)
	{
		var q = Query(u);
		string Get(string k) => q.TryGetValue(k, out var v) ? v : "";
		string page = u.AbsolutePath.Split('/').Last();
		lock (accounts)
		{
			if (u.AbsolutePath.EndsWith("/json")) return "{\"city\":\"" + city + "\"}";
			if (u.AbsolutePath.Contains("/weather/"))
			{
				string c = Get("city").Trim('\'');
				return Table("weather.txt").Select(l => l.Split(';')).FirstOrDefault(r => r[0].Equals(c, StringComparison.OrdinalIgnoreCase))?[1] ?? "Clear";
			}
			if (u.AbsolutePath.Contains("/sync/"))
			{
				accounts.TryGetValue(Get("log"), out var a);
				if (page == "reg.php")
				{
					if (a != null) return "userexists";
					a = accounts[Get("log")] = new Account { pass = random.Next(100000, 999999).ToString() };
					return a.pass;
				}
				if (a == null || a.pass != Get("pass")) return "logerror";
				switch (page)
				{
					case "getNum.php": return a.num.ToString();
					case "set.php":
						a.saves = new[] { Get("s1"), Get("s2"), Get("s3") };
						return (++a.num).ToString();
					case "chpass.php": return a.pass = Get("npass");
					case "get1.php": return a.saves[0];
					case "get2.php": return a.saves[1];
					case "get3.php": return a.saves[2];
				}
			}
			if (u.AbsolutePath.Contains("/report/"))
			{
				int.TryParse(Get("id"), out int id);
				switch (page)
				{
					case "reg.php":
						reports.Add(new Report { log = Get("log"), save = Get("save"), lang = Get("l") });
						var known = Table("reports.txt").Select(l => l.Split(';')).FirstOrDefault(r => Get("log").Contains(r[0]));
						return reports.Count + ";" + (known?[1] ?? "") + ";" + (known?[2] ?? "");
					case "addComments.php":
						if (id < 1 || id > reports.Count) return "commentserror";
						reports[id - 1].comments.Add(Get("comments"));
						return "ok";
					case "getComments.php":
						return id < 1 || id > reports.Count ? "" : string.Join("\n", reports[id - 1].comments);
				}
			}
		}
		return "";
	}
}
