/*
 * Picks a background clip and plays it at quarter volume on this object's AudioSource. In the
 * level named "3.level" one of the five clips is drawn at random; elsewhere sound_file plays.
 */
using UnityEngine;

public class BackgroundMusic : MonoBehaviour {

	public AudioClip sound_file, sound_file1, sound_file2, sound_file3, sound_file4;
	AudioClip sound;
	AudioSource x;
	int random_int;

	void Start () {
		sound=sound_file;
		if(Application.loadedLevelName=="3.level")
		{
			// Integer Range(0,5) yields 0 to 4, and 0 falls through the switch to keep sound_file.
			random_int=Random.Range(0,5);
			switch(random_int)
			{
			case 1:sound=sound_file1;break;
			case 2:sound=sound_file2;break;
			case 3:sound=sound_file3;break;
			case 4:sound=sound_file4;break;
			}
		}
		x=gameObject.GetComponent<AudioSource>();
		x.clip=sound;
		x.Play ();
		x.volume=0.25f;
	}
}
