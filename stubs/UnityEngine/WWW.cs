// Stand-in for Unity's WWW and WWWForm: real HTTP through HttpClient. The environment variable
// WWW_HOSTS ("name=address:port;...") sends a host name to an address on this machine, over
// plain HTTP, so a local stand-in server answers the scripts' URLs.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW
	{
		/// <summary>
		/// Requests in this stub give up after ten seconds and report that as an error. Unity's WWW
		/// sets no time limit.
		/// </summary>
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		static int running;
		readonly Task<byte[]> request;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			if (Engine.Reachability == NetworkReachability.NotReachable)
			{
				request = Task.FromException<byte[]>(new HttpRequestException("no network"));
				return;
			}
			System.Threading.Interlocked.Increment(ref running);
			request = Send(Map(url), form);
		}

		static async Task<byte[]> Send(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				response.EnsureSuccessStatusCode();
				return await response.Content.ReadAsByteArrayAsync();
			}
			finally
			{
				System.Threading.Interlocked.Decrement(ref running);
			}
		}

		static string Map(string url)
		{
			Uri uri = new Uri(url);
			foreach (string entry in (Environment.GetEnvironmentVariable("WWW_HOSTS") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] pair = entry.Split('=');
				if (pair.Length == 2 && pair[0].Trim() == uri.Host)
					return "http://" + pair[1].Trim() + uri.PathAndQuery;
			}
			return url;
		}

		internal static bool Pending() { return running > 0; }

		public bool isDone { get { return request.IsCompleted; } }
		public string error { get { return request.IsCompleted && !request.IsCompletedSuccessfully ? request.Exception.InnerException.Message : null; } }
		public string text { get { return request.IsCompletedSuccessfully ? System.Text.Encoding.UTF8.GetString(request.Result) : ""; } }
		public Texture2D texture { get { return request.IsCompletedSuccessfully ? new Texture2D { data = request.Result } : null; } }
	}
}
