// Stand-in for the Facebook graph's picture address (graph.facebook.com/<id>/picture): a small
// HTTP server on 127.0.0.1 answering with the pictures of the account set on FB.Account, started
// by tests and the example.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

public class PictureServer
{
	private HttpListener listener;

	public int Port { get; private set; }

	// Where the WWW host setting sends graph.facebook.com: "127.0.0.1:<port>", plain HTTP.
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

	// /<id>/picture, whatever the query: the picture the account holds for that id, or 404.
	private void Handle(HttpListenerContext context)
	{
		string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
		FacebookAccount account = FB.Account;
		byte[] picture = null;
		if (account != null && path.Length == 2 && path[1] == "picture")
		{
			account.Pictures.TryGetValue(path[0], out picture);
		}
		context.Response.StatusCode = picture == null ? 404 : 200;
		if (picture != null)
		{
			context.Response.OutputStream.Write(picture, 0, picture.Length);
		}
		context.Response.Close();
	}
}
