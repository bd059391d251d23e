/*
 * On Start, applies the music mute setting, resets the game mode to 0, and places three pooled
 * world objects at the markers w1 to w3, numbered 1 to 3.
 */
using UnityEngine;

public class map_creator : MonoBehaviour {
	public GameObject world, root, parent, w1, w2, w3;
	private GameObject inst_world;


	public AudioSource music;
	// Use this for initialization
	void Start () {
		music.mute = TheIndestructible.MusicMuted;
		TheIndestructible.joc = 0;
		Inst_worlds(w1,1);
		Inst_worlds(w2,2);
		Inst_worlds(w3,3);
	}
	
	private void Inst_worlds(GameObject marker, int n){
		
		inst_world = ObjectPool.instance.GetObjectForType(world.name , true);
		inst_world.transform.position = marker.transform.position;
		inst_world.transform.localScale = root.transform.localScale;
		inst_world.transform.eulerAngles = new Vector3(0,0,marker.transform.eulerAngles.z);
		
		// The marker's Euler angles serve as data: y plus z turns children 0 and 1, and x plus z
		// turns the label.
		inst_world.transform.GetChild(0).transform.eulerAngles = new Vector3(0,0,marker.transform.eulerAngles.y + marker.transform.eulerAngles.z);
		
		// The marker's local scale is used as the offset of child 1, not as a scale.
		inst_world.transform.GetChild(1).transform.localPosition = marker.transform.localScale;
		inst_world.transform.GetChild(1).transform.eulerAngles = new Vector3(0,0,marker.transform.eulerAngles.y + marker.transform.eulerAngles.z);
		
		inst_world.transform.GetChild(2).gameObject.GetComponent<UILabel>().text = n.ToString();
		inst_world.transform.GetChild(2).transform.eulerAngles = new Vector3(0,0,marker.transform.eulerAngles.x + marker.transform.eulerAngles.z);
		// For n = 2 this yields "worldSeparator_world02_message".
		inst_world.transform.GetChild(3).GetComponent<UISprite>().spriteName = "worldSeparator_world0"+ n.ToString() + "_message";
		
		inst_world.transform.parent = parent.transform;
		inst_world.transform.localScale = Vector3.one;
		// The names "w1" to "w3" let start_arcade find these worlds by their "w" prefix.
		inst_world.name = ("w" + n.ToString());
		
	}/////Inst_worlds
}
