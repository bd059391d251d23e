/*
 * Toggles music mute from a button, keeping the shared MusicMuted flag, the AudioSource's mute and
 * the button sprite in step. The current sprite name decides which way to switch. OnEnable then
 * redraws the sprite and the optional label from MusicMuted, so reopening the menu shows the
 * stored state.
 */
using UnityEngine;

public class Music_off : MonoBehaviour
{ 
	public string off_btn_name;
	public string on_btn_name;

 public UISprite button_background;
 public AudioSource x;

	public UILabel label;

	void OnClick()
	{
		SwitchMusicOn_Off();
	}

	public void SwitchMusicOn_Off()
	{
		if(button_background.spriteName == off_btn_name)
	    {
		 TheIndestructible.MusicMuted = false;
			button_background.spriteName = on_btn_name;
		 x.mute =false;

	    }
	    else
	    {
		 TheIndestructible.MusicMuted = true;
			button_background.spriteName = off_btn_name;
		 x.mute = true;
	    }  
	   OnEnable();
	}
	
	void OnEnable()
    {
		if(TheIndestructible.MusicMuted)
		{
			button_background.spriteName = off_btn_name;
			if(label)
				label.text = "Music OFF";
		}
        else
		{
			button_background.spriteName = on_btn_name;
			if(label)
				label.text = "Music ON";
		}
    }
}
