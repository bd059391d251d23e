/*
 * Styles a level button from saved progress and, on click, copies the chosen level into shared
 * static state. SpriteChangeLevel must run before OnClick, since it sets world and levelLocked,
 * which OnClick reads. A level with saved progress gets the small played sprite. The level named
 * lvl in world w becomes the enlarged, bouncing current level and moves the background through
 * Position. Every other level is locked.
 */
using UnityEngine;

public class start_level : MonoBehaviour {

	 private bool found;
	private Transform child;
	Vector3 diferenta;
	string nivelul;
	string nivel;
	int current_size=265;
	int another_size=175;
	GameObject world;
	GameObject background;
	GameObject fixed_point;
	GameObject current;
	public GameObject planeta;
	UISprite spriteul;
	UIButton parent_btn;
	bool levelLocked=true;

	
	public void SpriteChangeLevel(string w,string lvl){
		// When joc is 0 nothing is set, so world stays null and levelLocked stays true, and
		// OnClick then returns early.
		if(TheIndestructible.joc==0)return;
		world=gameObject.transform.parent.parent.parent.gameObject;
		// The progress key joins the button name, the world name and the game mode, so button 3 in
		// world w1 with joc 2 gives "lvl 3w12".
		nivelul="lvl "+name+world.name+TheIndestructible.joc;
		spriteul=gameObject.transform.GetChild(0).GetComponent<UISprite>();
		parent_btn=gameObject.GetComponent<UIButton>();
		
		
		if(PlayerPrefs.GetInt(nivelul,0)>0){
			levelLocked=false;
			parent_btn.normalSprite="level_played";
			spriteul.width=another_size;
			spriteul.height=another_size;
			// A played level loses any bounce components it got while it was the current level.
			if(gameObject.GetComponent<Bounciness>()){
				Destroy(gameObject.GetComponent<Bounciness>());
				Destroy(gameObject.GetComponent<Bounciness_manager>());
			}
		}else if(name==lvl && world.name==w){

			current=gameObject;
			spriteul=current.transform.GetChild(0).GetComponent<UISprite>();
			parent_btn.normalSprite="level_unplayed_unlocked";
			levelLocked=false;

			spriteul.width=current_size;
			spriteul.height=current_size;
			Position();
			if(!current.GetComponent<Bounciness>()){
				current.AddComponent("Bounciness");
				current.AddComponent("Bounciness_manager");
				current.GetComponent<Bounciness_manager>().gameObjects=new GameObject[1];
				current.GetComponent<Bounciness_manager>().gameObjects[0]=current;
			}
		}else{
			
			parent_btn.normalSprite="level_unplayed_locked";
			levelLocked=true;
			spriteul.width=another_size;
			spriteul.height=another_size;
		}
		
	}
	
	public void Position(){
		background=world.transform.parent.gameObject;
		// The anchor is the last child of the background's grandparent.
		fixed_point=background.transform.parent.parent.GetChild(background.transform.parent.parent.childCount-1).gameObject;
		
		// Since current sits under background, the background shifts by the anchor minus current
		// in x and y, which puts current on the anchor in x and y.
		diferenta=new Vector3(background.transform.position.x-current.transform.position.x,background.transform.position.y-current.transform.position.y,background.transform.position.z);
		background.transform.position=diferenta+fixed_point.transform.position;
	}
	
	void OnClick(){

		// Locked levels ignore clicks and leave the shared state unchanged.
		if(levelLocked)return;
		ScoreBoard.level=name;
		ScoreBoard.world=world.name;
		ScoreBoard.RefreshData();
		TheIndestructible.currentLevel=name;
		TheIndestructible.theme_color=gameObject.transform.parent.GetComponent<UISprite>().color;
		TheIndestructible.world=world.name;
		modal_update.activated=true;
	}
}
