// Stand-in for the Facebook SDK's Facebook.HttpMethod: the graph request method.
namespace Facebook
{
	public enum HttpMethod
	{
		GET
	}
}
