// Stand-in for the maker's app-control web server (appcontrol.example: latestversion, datecheck) and the
// content host's upsell.txt. The game reaches it as an HTTP proxy (the http_proxy setting), so requests arrive
// as "GET http://appcontrol.example/latestversion HTTP/1.1"; it answers by path from its own settings and the clock.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class AppControlServer
{
	// the version reported at /latestversion
	public string LatestVersion;

	// days added to the clock at /datecheck, so that a later run can be "a day later"
	public double DaysAhead;

	int m_Port;
	TcpListener m_Listener;

	public AppControlServer(int port, string latestVersion, double daysAhead)
	{
		m_Port = port;
		LatestVersion = latestVersion;
		DaysAhead = daysAhead;
	}

	// the port it listens on (the one chosen by the system when 0 was asked)
	public int Port
	{
		get { return m_Listener != null ? ((IPEndPoint)m_Listener.LocalEndpoint).Port : m_Port; }
	}

	public void Start()
	{
		m_Listener = new TcpListener(IPAddress.Loopback, m_Port);
		m_Listener.Start();
		TcpListener listener = m_Listener;
		Task.Run(() => AcceptLoop(listener));
	}

	public void Stop()
	{
		if (m_Listener != null)
		{
			m_Listener.Stop();
			m_Listener = null;
		}
	}

	void AcceptLoop(TcpListener listener)
	{
		while (true)
		{
			TcpClient client;
			try
			{
				client = listener.AcceptTcpClient();
			}
			catch (Exception)
			{
				return; // stopped
			}
			Task.Run(() => Serve(client));
		}
	}

	void Serve(TcpClient client)
	{
		using (client)
		{
			try
			{
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream, Encoding.ASCII);
				string requestLine = reader.ReadLine();
				string line;
				while ((line = reader.ReadLine()) != null && line.Length > 0)
				{
				}
				if (requestLine == null)
					return;

				int status;
				string body = Answer(requestLine, out status);
				Console.WriteLine("AppControlServer: " + requestLine + " -> " + status);

				byte[] content = Encoding.UTF8.GetBytes(body);
				string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\n" +
					"Content-Type: text/plain\r\n" +
					"Content-Length: " + content.Length + "\r\n" +
					"Connection: close\r\n\r\n";
				byte[] headBytes = Encoding.ASCII.GetBytes(head);
				stream.Write(headBytes, 0, headBytes.Length);
				stream.Write(content, 0, content.Length);
			}
			catch (IOException)
			{
			}
		}
	}

	// the body for a request line "METHOD TARGET VERSION", where TARGET is a full URL (proxy form) or a path
	string Answer(string requestLine, out int status)
	{
		string[] parts = requestLine.Split(' ');
		string path = parts.Length > 1 ? parts[1] : string.Empty;
		Uri uri;
		if (Uri.TryCreate(path, UriKind.Absolute, out uri))
			path = uri.AbsolutePath;

		status = 200;
		switch (path)
		{
			case "/latestversion":
				return LatestVersion;
			case "/datecheck":
				return DateTime.Now.AddDays(DaysAhead).ToString("yyyy-M-d-H-m", CultureInfo.InvariantCulture);
			case "/upsell.txt":
				return "Get the full version!";
		}
		status = 404;
		return "Not found";
	}

	// dotnet run --project stubs/AppControlServer -- --port 8642 --latest 4.0 --days-ahead 0
	public static int Main(string[] args)
	{
		int port = 8642;
		string latest = "4.0";
		double daysAhead = 0;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
				case "--port": port = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
				case "--latest": latest = args[i + 1]; break;
				case "--days-ahead": daysAhead = double.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
				default:
					Console.Error.WriteLine("usage: AppControlServer [--port N] [--latest VERSION] [--days-ahead DAYS]");
					return 1;
			}
		}

		AppControlServer server = new AppControlServer(port, latest, daysAhead);
		server.Start();
		Console.WriteLine("AppControlServer on 127.0.0.1:" + server.Port + " (latestversion " + latest + ", days ahead " + daysAhead +
			"); run the player with http_proxy=http://127.0.0.1:" + server.Port + ". Ctrl+C stops it.");

		ManualResetEvent stop = new ManualResetEvent(false);
		Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
		stop.WaitOne();
		server.Stop();
		return 0;
	}
}
