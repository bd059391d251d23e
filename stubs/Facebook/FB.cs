// Stand-in for the Facebook SDK's FB class: init, login of the account the host sets, graph
// queries, app requests and feed posts, answered from that account. Each call takes effect at
// once, but its callback comes on the engine's next frame, as the SDK's answers do, never inside
// the call.
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using Facebook;
using UnityEngine;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);

public static class FB
{
	// Set by the host or a test; with none, Login answers as cancelled.
	public static FacebookAccount Account;
	// Set by a test: the next call answers with this error instead.
	public static string NextError;
	// The posts made through Feed, each its non-empty fields by parameter name.
	public static readonly List<Dictionary<string, string>> Posts = new List<Dictionary<string, string>>();
	public static string AppId = string.Empty;

	private static FacebookAccount user;
	private static int requestCount;
	private static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	public static bool IsLoggedIn
	{
		get { return user != null; }
	}

	public static string UserId
	{
		get { return user == null ? string.Empty : user.Id; }
	}

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
	{
		if (onInitComplete != null)
		{
			Engine.NextFrame(() => onInitComplete());
		}
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		string error = TakeError();
		string text = null;
		if (error == null)
		{
			user = Account;
			text = user == null ? "{\"cancelled\":true}" : ToJson(new Dictionary<string, object> { { "user_id", user.Id } });
		}
		Answer(callback, text, error);
	}

	public static void Logout()
	{
		user = null;
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback)
	{
		string error = TakeError();
		string text = null;
		if (error == null)
		{
			text = Graph(query, out error);
		}
		Answer(callback, text, error);
	}

	public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients, string data, string title, FacebookDelegate callback)
	{
		string error = TakeError() ?? (user == null ? "Not logged in" : null);
		string text = null;
		if (error == null)
		{
			List<string> sentTo = to != null ? new List<string>(to) : new List<string>(user.Friends.Keys);
			requestCount++;
			text = ToJson(new Dictionary<string, object> { { "request", requestCount.ToString() }, { "to", sentTo } });
		}
		Answer(callback, text, error);
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback)
	{
		string error = TakeError() ?? (user == null ? "Not logged in" : null);
		string text = null;
		if (error == null)
		{
			Dictionary<string, string> post = new Dictionary<string, string>();
			string[] names = { "toId", "link", "linkName", "linkCaption", "linkDescription", "picture", "mediaSource", "actionName", "actionLink", "reference" };
			string[] values = { toId, link, linkName, linkCaption, linkDescription, picture, mediaSource, actionName, actionLink, reference };
			for (int i = 0; i < names.Length; i++)
			{
				if (!string.IsNullOrEmpty(values[i]))
				{
					post[names[i]] = values[i];
				}
			}
			Posts.Add(post);
			text = ToJson(new Dictionary<string, object> { { "id", user.Id + "_" + Posts.Count } });
		}
		Answer(callback, text, error);
	}

	// The graph paths the scripts ask: me or a user id with fields=name, me with fields=friends...,
	// and me/likes.
	private static string Graph(string query, out string error)
	{
		error = null;
		if (user == null)
		{
			error = "Not logged in";
			return null;
		}
		int q = query.IndexOf('?');
		string[] path = (q < 0 ? query : query.Substring(0, q)).Trim('/').Split('/');
		string fields = q < 0 ? string.Empty : query.Substring(q + 1);
		bool me = path[0] == "me" || path[0] == user.Id;
		string id = me ? user.Id : path[0];
		if (me && path.Length == 2 && path[1] == "likes")
		{
			List<object> pages = new List<object>();
			foreach (string page in user.LikedPages)
			{
				pages.Add(new Dictionary<string, object> { { "id", page } });
			}
			return ToJson(new Dictionary<string, object> { { "data", pages } });
		}
		if (path.Length == 1 && me && fields.StartsWith("fields=friends"))
		{
			List<object> friends = new List<object>();
			foreach (KeyValuePair<string, string> friend in user.Friends)
			{
				friends.Add(new Dictionary<string, object> { { "name", friend.Value }, { "id", friend.Key } });
			}
			Dictionary<string, object> list = new Dictionary<string, object> { { "data", friends } };
			return ToJson(new Dictionary<string, object> { { "friends", list }, { "id", id } });
		}
		if (path.Length == 1 && fields == "fields=name" && (me || user.Friends.ContainsKey(id)))
		{
			return ToJson(new Dictionary<string, object> { { "name", me ? user.Name : user.Friends[id] }, { "id", id } });
		}
		error = "Unsupported get request: " + query;
		return null;
	}

	private static string TakeError()
	{
		string error = NextError;
		NextError = null;
		return error;
	}

	private static string ToJson(Dictionary<string, object> value)
	{
		return JsonSerializer.Serialize(value, options);
	}

	private static void Answer(FacebookDelegate callback, string text, string error)
	{
		if (callback != null)
		{
			FBResult result = new FBResult(text, error);
			Engine.NextFrame(() => callback(result));
		}
	}
}
