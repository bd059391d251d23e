// Stand-in for the game's score web service (score.php and nextscores.php): a small
// HTTP server on 127.0.0.1 keeping each user's best score a level, started by tests and the example.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;

public class ScoreServer : LocalServer
{
	private class Score
	{
		public string userId;
		public int points;
		public int stars;
	}

	// Level key to the users' best scores there.
	private readonly Dictionary<string, List<Score>> levels = new Dictionary<string, List<Score>>();

	// Keeps the user's score for the level when it beats the one kept; answers the best kept.
	public string SetScore(string level, string userId, int points, int stars)
	{
		lock (levels)
		{
			List<Score> scores;
			if (!levels.TryGetValue(level, out scores))
			{
				scores = new List<Score>();
				levels[level] = scores;
			}
			Score best = scores.Find(s => s.userId == userId);
			if (best == null)
			{
				best = new Score { userId = userId, points = points, stars = stars };
				scores.Add(best);
			}
			else if (points > best.points)
			{
				best.points = points;
				best.stars = stars;
			}
			return Json("scores", new List<object> { Entry(best, "user_id", "points") });
		}
	}

	protected override void Handle(HttpListenerContext context)
	{
		int status = 200;
		string reply;
		try
		{
			string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
			Dictionary<string, string> form = Form(body);
			string path = context.Request.Url.AbsolutePath;
			string page = path.Substring(path.LastIndexOf('/') + 1);
			if (page == "score.php" && form.ContainsKey("set_score"))
			{
				using (JsonDocument doc = JsonDocument.Parse(form["set_score"]))
				{
					JsonElement r = doc.RootElement;
					reply = SetScore(Text(r.GetProperty("level")), Text(r.GetProperty("user_id")), int.Parse(Text(r.GetProperty("points"))), int.Parse(Text(r.GetProperty("stars"))));
				}
			}
			else if (page == "score.php" && form.ContainsKey("get_scores"))
			{
				using (JsonDocument doc = JsonDocument.Parse(form["get_scores"]))
				{
					List<string> ids = new List<string>();
					foreach (JsonProperty friend in doc.RootElement.GetProperty("id_friends").EnumerateObject())
					{
						ids.Add(Text(friend.Value.GetProperty("user_id")));
					}
					reply = FriendScores(Text(doc.RootElement.GetProperty("level")), ids);
				}
			}
			else if (page == "nextscores.php" && form.ContainsKey("get_scores"))
			{
				using (JsonDocument doc = JsonDocument.Parse(form["get_scores"]))
				{
					reply = BestThree(Text(doc.RootElement.GetProperty("level")));
				}
			}
			else
			{
				status = 404;
				reply = "No such request";
			}
		}
		catch (Exception e) when (e is JsonException || e is KeyNotFoundException || e is InvalidOperationException || e is FormatException || e is OverflowException)
		{
			status = 400;
			reply = e.Message;
		}
		byte[] bytes = Encoding.UTF8.GetBytes(reply);
		context.Response.StatusCode = status;
		context.Response.ContentType = status == 200 ? "application/json" : "text/plain";
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}

	private string FriendScores(string level, List<string> ids)
	{
		lock (levels)
		{
			List<object> found = new List<object>();
			List<Score> scores;
			if (levels.TryGetValue(level, out scores))
			{
				foreach (string id in ids)
				{
					Score score = scores.Find(s => s.userId == id);
					if (score != null)
					{
						found.Add(Entry(score, "user_id", "points"));
					}
				}
			}
			return Json("scores", found);
		}
	}

	private string BestThree(string level)
	{
		lock (levels)
		{
			List<Score> kept;
			List<Score> scores = levels.TryGetValue(level, out kept) ? new List<Score>(kept) : new List<Score>();
			scores.Sort((a, b) => b.points.CompareTo(a.points));
			List<object> best = new List<object>();
			for (int i = 0; i < scores.Count && i < 3; i++)
			{
				best.Add(Entry(scores[i], "id", "score"));
			}
			return Json("scores", best);
		}
	}

	private static Dictionary<string, string> Entry(Score score, string idName, string pointsName)
	{
		return new Dictionary<string, string> { { idName, score.userId }, { pointsName, score.points.ToString() }, { "stars", score.stars.ToString() } };
	}

	private static string Json(string name, List<object> list)
	{
		return JsonSerializer.Serialize(new Dictionary<string, object> { { name, list } });
	}

	// A JSON string's text, or a number's digits as written.
	private static string Text(JsonElement e)
	{
		return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
	}

	// An application/x-www-form-urlencoded body.
	private static Dictionary<string, string> Form(string body)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		foreach (string pair in body.Split('&'))
		{
			int eq = pair.IndexOf('=');
			if (eq > 0)
			{
				form[WebUtility.UrlDecode(pair.Substring(0, eq))] = WebUtility.UrlDecode(pair.Substring(eq + 1));
			}
		}
		return form;
	}
}
