/*
 * Looks up Parse "GameStats" rows whose username equals the given mail. Once the query completes,
 * it either creates a row for that username or sets coins to 10 on each matching row.
 */
using UnityEngine;
using System.Collections;

using Parse;
using System.Collections.Generic;

using MDictionary = System.Collections.Generic.Dictionary<string, object>;
using MList = System.Collections.Generic.List<object>;


public class test_parse : MonoBehaviour {


	string tudorsBullshit;

	// Use this for initialization
	void Start () {
	
	}

	private void ParseCheckUser(string mail) {
		ParseQuery<ParseObject> query = ParseObject.GetQuery("GameStats")
			.WhereEqualTo("username", mail);


		Debug.Log("here "+mail);

		string nof=string.Empty;
		
		query.FindAsync().ContinueWith(t => {
			if (t.IsFaulted)
			{
				// On failure, only the inner exception's message is logged and nothing is saved.
				Debug.Log("error: " + t.Exception.InnerException.Message);
				return;
			}
			int nob=0;
			IEnumerable<ParseObject> results = t.Result;
			
			foreach (ParseObject getstats in results) {
					nob++;
				}
				
				// An empty result creates a new GameStats row for this username; otherwise each
				// matching row is updated to hold coins=10.
				if(nob>0)
				{
				foreach (ParseObject getstats in results) {
					
					nof = getstats["username"].ToString();
					Debug.Log(mail+" dasa");
					Debug.Log(nof+" nou");
					if(nof==mail)
					{
						getstats ["coins"] = 10;
						// SaveAsync is started without waiting for or checking its result.
						getstats.SaveAsync();
					}
				}
				}
				else
				{
					ParseObject mygamestats=new ParseObject("GameStats");
					mygamestats ["username"] = mail;
					mygamestats.SaveAsync();
				}
			
		});
	}
}
