/*
 * A UI button that mutes or unmutes sound through the shared TheIndestructible.SoundMuted flag,
 * swapping its sprite and muting x when x is set. OnEnable redraws the sprite and label from that
 * flag, so the screen shows the stored state whenever it opens.
 */
using UnityEngine;

public class Sound_off : MonoBehaviour 
{
	public string off_btn_name;
	public string on_btn_name;
	public UISprite button_background;
	public AudioSource x;
	public UILabel label;

	void OnClick()
	{
		SwitchSoundOn_Off ();
	}

	public void SwitchSoundOn_Off()
	{
		// The direction comes from the current sprite, not from the flag: any sprite other than
		// the off name counts as on and gets switched off.
		if (button_background.spriteName == off_btn_name) 
		{
			TheIndestructible.SoundMuted = false;
			button_background.spriteName = on_btn_name;
			if(x)
				x.mute = false;
		} 
		else 
		{
			TheIndestructible.SoundMuted = true;
			button_background.spriteName = off_btn_name;
			if(x)
				x.mute = true;
		}
		
		OnEnable();
	}
	
	void OnEnable() 
	{
		if (TheIndestructible.SoundMuted)
		{
			button_background.spriteName = off_btn_name;
			if(label)
				label.text = "Sounds OFF";
		}
		else
		{
			button_background.spriteName = on_btn_name;
			if(label)
				label.text = "Sounds ON";
		}
	}
}
