using UnityEngine;

public class initiere_fb : MonoBehaviour {
	
	/// <summary>
	/// Static state read by buton_login; status is the string StatusChecker checks.
	/// </summary>
	public static string status = string.Empty;
	public static bool isInit;
	public static bool isLoggedIn;
	public static string userul_logat = string.Empty;
	public static Texture picture;
	
	void Start()
	{
		CallFBInit();
	}
	
	void CallFBInit()
	{
		FB.Init(OnInitComplete, OnHideUnity);
	}
	
	void OnInitComplete()
	{
		// buton_login.StatusChecker does nothing until this is true.
		isInit = true;
	}
	
	void OnHideUnity(bool isGameShown)
    {
        // Setting timeScale to 1 also overrides any other time scale in effect.
        if (!isGameShown)
        {
            // pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // start the game back up - we're getting focus again
            Time.timeScale = 1;
        }
	}
}
