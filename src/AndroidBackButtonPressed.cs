/*
 * Maps the Android back key (Escape in Unity) and app suspension onto the game's own menu buttons.
 * In scene index 1 it closes menu2 or menu3, whichever is open. In other scenes, unless the win or
 * lose screen shows, it toggles pause by calling the pause or resume button's Selected handler.
 */
using UnityEngine;

public class AndroidBackButtonPressed : MonoBehaviour {

	public GameObject PauseButton;
	public GameObject MenuPause;
	public GameObject resume;
	public GameObject menu1;
	public GameObject menu2;
	public GameObject menu3;
	public GameObject win;
	public GameObject lose;

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(Application.loadedLevel == 1)
			{
				if(menu2.activeInHierarchy)
				{
					Call(menu2);
				}
				else if(menu3.activeInHierarchy)
				{
					Call(menu3);
				}
				else if(menu1.activeInHierarchy)
				{
					// do nothing
				}
			}	
				else if(!lose.activeSelf && !win.activeSelf)
				{
					if(!MenuPause.activeInHierarchy && ! TheIndestructible.meniu_pauza)
					{
						PauseButton.GetComponent<ButonulDePauza>().Selected();
					}
					else
					{
						resume.GetComponent<buton_resume>().Selected();
					}
				}
		}
	}
	
	/// <summary>
	/// Pauses only in scene index 2, and only when pauseStatus is true, meaning the app is going to
	/// the background.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		// leaving the game, pause it
		if(pauseStatus && Application.loadedLevel == 2)
		{
			PauseButton.GetComponent<ButonulDePauza>().Selected();
		}
	}

	void Call(GameObject menu)
	{
		menu.GetComponent<TurnON_OFF>().TurnON();
		menu.GetComponent<TurnON_OFF>().TurnOFF();
	}
}
