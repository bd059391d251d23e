/*
 * Starts loading the scene named by level_name asynchronously and, each frame until it finishes,
 * shows the load progress on a UISlider.
 */
using UnityEngine;

public class loading : MonoBehaviour {
	
	public GameObject progressbar;
	public string level_name ;
	AsyncOperation async;
	
	// Use this for initialization
	void Start () {
		progressbar.GetComponent<UISlider>().value = 0;
		
		async = Application.LoadLevelAsync(level_name);
	}
	
	// Update is called once per frame
	void Update () {
		if(!async.isDone){
		progressbar.GetComponent<UISlider>().value = async.progress;
		}
	}
	
	/// <summary>
	/// Restarts the same load and resets the slider to zero.
	/// </summary>
	public void LoadLevels(){
		
		progressbar.GetComponent<UISlider>().value = 0;
		
		async = Application.LoadLevelAsync(level_name);
		
	}
}
