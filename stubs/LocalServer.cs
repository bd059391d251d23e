// What the HTTP stand-ins (ScoreServer, PictureServer) share: a listener on 127.0.0.1 on a free
// port, serving one request at a time; WWW_HOSTS sends a host name to its Address.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

public abstract class LocalServer
{
	private HttpListener listener;

	public int Port { get; private set; }

	// "127.0.0.1:<port>", plain HTTP.
	public string Address
	{
		get { return "127.0.0.1:" + Port; }
	}

	public void Start()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
		listener.Start();
		Task.Run(Serve);
	}

	public void Stop()
	{
		listener.Close();
	}

	protected abstract void Handle(HttpListenerContext context);

	private async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = await listener.GetContextAsync();
			}
			catch (Exception)
			{
				return;
			}
			try
			{
				Handle(context);
			}
			catch (Exception e) when (e is HttpListenerException || e is IOException)
			{
				// The client went away; serve the next one.
			}
		}
	}
}
