using UnityEngine;




/// <summary>
/// Pause button, which reacts to the first touch only when the pause menu isn't already up.
/// </summary>
public class ButonulDePauza : MonoBehaviour {
	Ray ray;
	RaycastHit hit;
	/// <summary>
	/// Bitmask for layer 12, the pause button's layer, passed to Raycast as its layer mask.
	/// </summary>
	int layer=1<<12;


	public AudioClip sound;
	public AudioSource x;
	public GameObject MeniuPauza, Lose, Win, parent;
	Touch touch;
	ButonulDePauza cachedPermission;
	
	void Update()
	{
		if(Input.touchCount>0 && TheIndestructible.meniu_pauza==false){
			touch=Input.touches[0];
			if(touch.phase == TouchPhase.Began)
			{
				ray = Camera.main.ScreenPointToRay(touch.position);
				
					if (Physics.Raycast(ray, out hit, Mathf.Infinity, layer)) 
					{ 
						cachedPermission = hit.transform.gameObject.GetComponent<ButonulDePauza>();
			 			if(cachedPermission) cachedPermission.Selected();
					}
		
			}
		}
	}
	
	/// <summary>
	/// Stops throwing and lets the screen sleep, then opens the pause modal only when neither the
	/// win nor the lose panel is showing.
	/// </summary>
	public void Selected(){
		{
			x.clip=sound;x.Play();
			TheIndestructible.meniu_pauza=true;
			Screen.sleepTimeout=SleepTimeout.SystemSetting;
			ThrowingBubblePermission.permisiune=false;
             if(!Lose.activeInHierarchy && !Win.activeInHierarchy)//daca nici meniul de lose, nici win nu e activ, atunci
			{	
			//apelam meniul de pauza
			NGUITools.SetActive(MeniuPauza, true);
			//apelam animatia pentru el
			parent=MeniuPauza.transform.parent.gameObject;
			parent.GetComponent<moving_modals>().parentObject=MeniuPauza;
			parent.GetComponent<moving_modals>().activated=true;
			parent.GetComponent<moving_modals>().greaterAlpha=true;
			parent.GetComponent<moving_modals>().tinierAlpha=false;
			parent.GetComponent<moving_modals>().ACTIONS=7;
			parent.GetComponent<moving_modals>().StartCoroutine("Move_Modal");
			}
		}
	}
}
