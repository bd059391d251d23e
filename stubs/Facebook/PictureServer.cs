// Stand-in for the Facebook graph's picture address (graph.facebook.com/<id>/picture): a small
// HTTP server on 127.0.0.1 answering with the pictures of the account set on FB.Account, started
// by tests and the example.
using System.Net;

public class PictureServer : LocalServer
{
	// /<id>/picture, whatever the query: the picture the account holds for that id, or 404.
	protected override void Handle(HttpListenerContext context)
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
