/*
 * Fills and closes end-of-level and pause panels. Action7 shows the level label and stored score;
 * on the Win panel it also computes stars, saves the better score and reports it to ScoreBoard.
 * Action6 hides the panel, starts its parent's action 7 and clears the pause flag.
 */
using UnityEngine;

public class modale : MonoBehaviour {
	
	public const string starCountKey = "starsAquired";
	//script care trebuie sa stea in toate modale si submodale

	string nivelul;
	public GameObject background, modal, parent, bubblText;
	public UILabel Level, OldScore, NewScore;
	public UISprite star1, star2, star3;
	public bool  goback;
	
	public void Action6()
	{
	parent=gameObject.transform.parent.gameObject;
	parent.GetComponent<moving_modals>().parentObject=gameObject;
	parent.GetComponent<moving_modals>().goback=false;
	parent.GetComponent<moving_modals>().activated=true;
	parent.GetComponent<moving_modals>().ACTIONS=7;
	parent.GetComponent<moving_modals>().StartCoroutine("Move_Modal");
		goback=false;
			TheIndestructible.meniu_pauza=false;
	NGUITools.SetActive(gameObject, false);
	}

	public void Action7()
	{
		// For world "w2" and level "5", the label reads "LVL 2-5" and the score key is "lvl 5w2"
		// followed by the mode.
		Level.text="LVL "+TheIndestructible.world.Substring(1)+"-"+TheIndestructible.currentLevel;
		nivelul="lvl "+TheIndestructible.currentLevel+TheIndestructible.world+TheIndestructible.joc;
		int scoremio=PlayerPrefs.GetInt(nivelul, 0);
		OldScore.text=scoremio.ToString();
		if(gameObject.name=="7.Win")
		{
			int stelute=0;
			//HIGHSCORE PART
			if(stats.scorul>PlayerPrefs.GetInt(nivelul, 0))
			stelute=YouWonStars(stats.scorul, scoremio);
			else
			stelute=YouWonStars(PlayerPrefs.GetInt(nivelul, 0), scoremio);
			
			// BEGIN OF CODE SYNCHRONIZATION PART
			PlayerPrefs.SetInt("lvl "+ScoreBoard.level+ScoreBoard.world+TheIndestructible.joc, Mathf.Max(scoremio, stats.scorul));
			ScoreBoard.SaveScore(Mathf.Max(scoremio, stats.scorul), stelute);
			OldScore.text=Mathf.Max(scoremio, stats.scorul).ToString();	
			// END
			
			TheIndestructible.ShowAd();
		} else
		{YouWonStars(PlayerPrefs.GetInt(nivelul, 0), scoremio);
		TheIndestructible.ShowAd();
		}
		TheIndestructible.meniu_pauza=true;
		Screen.sleepTimeout=SleepTimeout.SystemSetting;
		}

	/// <summary>
	/// Stars need a score strictly above 100, 200 or 300 per bubble: with 40 bubbles, 9000 earns 2.
	/// Full sprites are only ever set, and are cleared only at score 0. The running star total
	/// gains new minus old stars, and the larger of the two counts is returned.
	/// </summary>
	int YouWonStars(int scor, int old){
		int nr=0, oldnr=0;
		if(scor>TheIndestructible.bubblesPerLevel*100){ star1.spriteName="bigStar_full"; nr=1;}
		if(scor>TheIndestructible.bubblesPerLevel*200){ star2.spriteName="bigStar_full"; nr=2;}
		if(scor>TheIndestructible.bubblesPerLevel*300){ star3.spriteName="bigStar_full"; nr=3;}
		if(old>TheIndestructible.bubblesPerLevel*100){ oldnr=1;}
		if(old>TheIndestructible.bubblesPerLevel*200){ oldnr=2;}
		if(old>TheIndestructible.bubblesPerLevel*300){ oldnr=3;}
		if(scor==0){
			star1.spriteName="bigStar_empty";
			star2.spriteName="bigStar_empty";
			star3.spriteName="bigStar_empty";
		}
		PlayerPrefs.SetInt(starCountKey, PlayerPrefs.GetInt(starCountKey,0)-oldnr+nr);
		return Mathf.Max(oldnr, nr);
	}
}
