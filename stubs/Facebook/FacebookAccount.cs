// Stand-in for a Facebook user: the account the host or a test sets on FB.Account.
using System.Collections.Generic;

public class FacebookAccount
{
	public string Id;
	public string Name;
	// Friend ids to names, in the order they were added.
	public Dictionary<string, string> Friends = new Dictionary<string, string>();
	public List<string> LikedPages = new List<string>();
	// The user's and friends' pictures by id, as the picture server answers them.
	public Dictionary<string, byte[]> Pictures = new Dictionary<string, byte[]>();

	public FacebookAccount(string id, string name)
	{
		Id = id;
		Name = name;
	}
}
