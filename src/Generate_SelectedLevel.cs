/*
 * Lays out a level's bubbles on the pre-built grid from text rows held in TheIndestructible.
 * CreateBubbles resets the shared level flags, colour lists and bubble count, then GetFile picks
 * the row array and rows-per-level for the current mode and world. LevelGenerate finds the level's
 * block of rows and hands each row to GenBubbles. GenBubbles maps each cell character to a pooled
 * grid bubble and gives it a colour code and an animation child through BubbleProperties or
 * SpecialsProperties, adding trigger or behaviour components for some specials.
 */
using UnityEngine;
using System;

public class Generate_SelectedLevel : MonoBehaviour {
	public AudioClip alien_coin;
	string fileread;
	string nivel;
	public int level_lines;
	int index;
	string[] lines=new string[1500];//for not crashing you must put a number bigger than how many lines in a file
	int i, j, k, nr;
	Vector3 SpawnLoc;
	public Material m9;
	public Material m10;
	GameObject culoare;

	public GameObject bilasus, toate_bile, anim1_00, anim2_00, anim3_00, anim4_00, anim5_00, anim6_00, anim7_00, anim8_00, animL_00, animB_00, animC_00,  animI_00,  animR_00,  animF_00;
	GameObject bubble, bule, obiect_animatie, animatie;
	Transform spriteul;
	
	// Use this for initialization
	void Start () {
		// Cached once; LevelGenerate reparents it under toate_bile after the rows are built.
		bule=GameObject.Find("7.bule");
	}

	public void CreateBubbles( ){
		TheIndestructible.LevelContainsIce=false;
		TheIndestructible.LevelContainsRainbow=false;
		TheIndestructible.LevelContainsLightning=false;
		// Cleared for each level; BubbleProperties adds each distinct plain-bubble colour with its
		// code, so the lists hold only colours present in this level.
		TheIndestructible.materia=new System.Collections.Generic.List<Color>();
		TheIndestructible.texturesL=new System.Collections.Generic.List<int>();
		nivel=TheIndestructible.currentLevel;
		TheIndestructible.bubblesPerLevel=0;
		// GetFile must run first because it sets lines and level_lines, which LevelGenerate reads.
		GetFile();
		LevelGenerate();
	}
	public void LevelGenerate()
	{
		// Scans numbers from 100 down and takes the first one contained in the level name, so
		// longer numbers win: for "12" the loop reaches 12 before 2 or 1. The matched number plus
		// one is stored as index_cu_nivel, the next level number.
		index=100;
		while(index>=1){
			if(nivel.Contains (index.ToString()))
			{
				TheIndestructible.index_cu_nivel=index+1;
				for(i=0; i<level_lines-1; i++)
				{
					// Each level occupies level_lines rows, and only the first level_lines-1 are
					// read: in puzzle mode level 3 starts at row 2*15 = 30 and reads rows 30 to
					// 43.
					j=(index-1)*level_lines;
					GenBubbles(lines[i+j], lines[i+j].Length,i);
					TheIndestructible.linie[i]=lines[i+j];
				}			
				index=0;//stop the loop
			}
			index--;
		}
		// Takes one off the count for each row read.
		TheIndestructible.bubblesPerLevel=TheIndestructible.bubblesPerLevel-(level_lines-1);
		if(bule && toate_bile)
		bule.transform.parent=toate_bile.transform;
		stats.ChangeStuff();
		
	}
	/// <summary>
	/// Walks one row string. Brackets, commas, spaces, newlines and NUL are skipped, and every
	/// other character is one grid slot counted by nr. The slot index is 12*i+nr, matching the 12
	/// bubbles per row created at start-up: for row 2 reading "[0,3", the '0' moves nr to 1 and the
	/// '3' takes Container[25].
	/// </summary>
	void GenBubbles(string s , int length, int i){
		nr=0;
		for(k=0; k<length; k++){		
			if(s[k]=='[' || s[k]==',' || s[k]==']' || s[k]=='\n' || s[k]==' ' || s[k]=='\0')continue;
			if(s[k]=='0'){nr++;continue;}					
			bubble= BubbleListContainer.Container[12*i+nr];
			nr++;	
			switch (s[k]){
				// Digits 1 to 8 are plain colours and pass the digit as the colour code. Letters
				// are specials that get a white material and a code from Static_values, or 12 for
				// 'l'.
				case '1':	BubbleProperties(bubble, nr, Color.yellow, 1  , ObjectPool.instance.GetObjectForType(anim1_00.name , false) , anim1_00);	break;
				case '2':	BubbleProperties(bubble, nr, Color.red, 2     , ObjectPool.instance.GetObjectForType(anim2_00.name , false) , anim2_00);	break;
				case '3':	BubbleProperties(bubble, nr, Color.green,3	  , ObjectPool.instance.GetObjectForType(anim3_00.name , false) , anim3_00);	break;
				case '4':	BubbleProperties(bubble, nr, Color.blue,4     , ObjectPool.instance.GetObjectForType(anim4_00.name , false) , anim4_00);	break;
				case '5':	BubbleProperties(bubble, nr, Color.magenta,5  , ObjectPool.instance.GetObjectForType(anim5_00.name , false) , anim5_00);	break;
				case '6':	BubbleProperties(bubble, nr, Color.gray,6     , ObjectPool.instance.GetObjectForType(anim6_00.name , false) , anim6_00);	break;
				case '7':	BubbleProperties(bubble, nr, Color.cyan,7     , ObjectPool.instance.GetObjectForType(anim7_00.name , false) , anim7_00);	break;
				case '8':	BubbleProperties(bubble, nr, Color.black,8    , ObjectPool.instance.GetObjectForType(anim8_00.name , false) , anim8_00);	break;
				case 'c':	SpecialsProperties(bubble, nr, Color.white, Static_values.ColorCoin, ObjectPool.instance.GetObjectForType(animC_00.name , false) , animC_00);
							// Coin and trigger specials go on layer 2 as triggers with a
							// collider 1.5 times larger; the menu and retry buttons divide the
							// radius by 1.5 again for codes 10 and 12 when they reset.
							bubble.layer=2;
							bubble.collider.isTrigger=true;
							bubble.GetComponent<SphereCollider>().radius=bubble.GetComponent<SphereCollider>().radius*1.5f;
							if(!bubble.GetComponent<TriggeredBubble>()) bubble.AddComponent<TriggeredBubble>();
	 						bubble.GetComponent<TriggeredBubble>().alien_coin=alien_coin;
							bubble.AddComponent<Specials_methods>();
							break;
				case 'b':	SpecialsProperties(bubble, nr, Color.white, Static_values.ColorRock, ObjectPool.instance.GetObjectForType(animB_00.name , false) , animB_00);break;
				case 'l':	SpecialsProperties(bubble, nr, Color.white, 12, ObjectPool.instance.GetObjectForType(animL_00.name , false) , animL_00);
							bubble.layer=2;
							bubble.collider.isTrigger=true;
							bubble.GetComponent<SphereCollider>().radius=bubble.GetComponent<SphereCollider>().radius*1.5f;
							if(!bubble.GetComponent<TriggeredBubble>())	bubble.AddComponent<TriggeredBubble>();
	 						bubble.AddComponent<Specials_methods>();
							break;				
				case 'i':	SpecialsProperties(bubble, nr, Color.white, Static_values.ColorIce, ObjectPool.instance.GetObjectForType(animI_00.name , false) , animI_00);
							TheIndestructible.LevelContainsIce=true;
							break;
				case 'r':	SpecialsProperties(bubble, nr, Color.white, Static_values.ColorRainbow, ObjectPool.instance.GetObjectForType(animR_00.name , false) , animR_00);
							TheIndestructible.LevelContainsRainbow=true;
		 					bubble.AddComponent<RainbowBubble>();
							break;
				case 'f':	SpecialsProperties(bubble, nr, Color.white, Static_values.ColorLightning, ObjectPool.instance.GetObjectForType(animF_00.name , false) , animF_00);
							TheIndestructible.LevelContainsLightning=true;
							if(!bubble.GetComponent<LightningBubble>()) bubble.AddComponent<LightningBubble>();
	 						bubble.AddComponent<Specials_methods>();
							break;

			}// end switch
			// A slot that received an animation child has it marked as done and its speed set
			// through AnimationSpeedChanger.
			if(bubble && bubble.transform.childCount>=1)
				{
				bubble.GetComponent<AnimationManager>().done_transforming=true;	
				bubble.GetComponent<AnimationSpeedChanger>().ChangeSpeed(bubble.transform.GetChild(0).gameObject);
				}
			
			TheIndestructible.bubblesPerLevel = TheIndestructible.bubblesPerLevel+1;
		}
	}
	
	/// <summary>
	/// Activates a grid bubble as a plain bubble: hidden renderer, "bila" tag, solid collider,
	/// colour code on its AnimationManager, and the pooled animation placed at the bubble and
	/// parented to it. If the pool gave no animation, it asks again by the backup prefab's name and
	/// recurses with the result.
	/// </summary>
	void BubbleProperties (GameObject bubble, int nr, Color color, int culoarea, GameObject anim, GameObject backup ){
		if (bubble)
		{
			if(anim)
			{
				bubble.GetComponent<AnimationManager>().StopCoroutine("Waitforit");
			bubble.SetActive(true);
		 	bubble.renderer.material.color = color;
			bubble.tag = "bila";
		 	bubble.renderer.enabled = false;
			// Clears trigger mode, which the coin and 'l' cases set on a slot, so a plain bubble
			// collides normally.
			if(bubble.collider.isTrigger)bubble.collider.isTrigger=false;
			anim.transform.position = bubble.transform.position;
			anim.transform.parent = bubble.transform;
			bubble.GetComponent<AnimationManager>().culoarea = culoarea;
			bubble.GetComponent<AnimationManager>().CreateIdleAnimations();
			// Records each colour once, with its code at the same position in texturesL.
			if(!TheIndestructible.materia.Contains(bubble.renderer.material.color)){TheIndestructible.materia.Add(bubble.renderer.material.color);TheIndestructible.texturesL.Add(culoarea);}
			} else {
			animatie = ObjectPool.instance.GetObjectForType(backup.name , false) ;
			BubbleProperties(bubble, nr, color, culoarea, animatie, backup );}
			}
	}
	
	/// <summary>
	/// Does the same setup as BubbleProperties for specials, without the colour list. The pooled
	/// animation is positioned and parented from the bubble field that GenBubbles set just before
	/// the call.
	/// </summary>
	void SpecialsProperties (GameObject bubblez, int nr, Color color, int culoarea, GameObject anim, GameObject backup ){
		if (bubblez)
		{
			if(anim)
			{	
			bubblez.GetComponent<AnimationManager>().StopCoroutine("Waitforit");
			bubblez.SetActive(true);
		 	bubblez.renderer.material.color = color;
			bubblez.tag = "bila";
			if(bubblez.collider.isTrigger)bubblez.collider.isTrigger=false;
			bubblez.renderer.enabled = false;


			anim.transform.position = bubble.transform.position;
			anim.transform.parent = bubble.transform;
			
			bubblez.GetComponent<AnimationManager>().culoarea = culoarea;
			bubblez.GetComponent<AnimationManager>().CreateIdleAnimations();
			} else {
				
			animatie = ObjectPool.instance.GetObjectForType(backup.name , false) ;
			SpecialsProperties(bubble, nr, color, culoarea, animatie, backup);
			}
		}
	}
	
	/// <summary>
	/// Puzzle mode uses 15 lines per level, any other mode uses 29. An unknown world leaves the previous
	/// lines array in place.
	/// </summary>
	void GetFile () {
		if(TheIndestructible.joc==Static_values.puzzle){
		if(TheIndestructible.world=="w1") lines	=TheIndestructible.lines1;
		else if(TheIndestructible.world=="w2") lines = TheIndestructible.lines2;
		else if(TheIndestructible.world=="w3") lines = TheIndestructible.lines3;
		// level_lines is also the stride between levels in the array, which LevelGenerate relies
		// on.
		level_lines=15;
		} else {
		if(TheIndestructible.world=="w1") lines	=TheIndestructible.linez1;
		else if(TheIndestructible.world=="w2") lines =TheIndestructible.linez2;
		else if(TheIndestructible.world=="w3") lines =	TheIndestructible.linez3;
		level_lines=29;		
		}
	}
}
