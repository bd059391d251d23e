/*
 * Turns taps on the two special-ability buttons into one of six powers applied to the bubble
 * loaded in the cannon, which is found by the name "sta". OnMouseDown plays a sound, checks
 * abItem.isUnlocked and picks slot 1 or 2 by this object's name. The slot method then branches on
 * TheIndestructible.selected_hero, spends one charge from the matching counter and refreshes that
 * slot's label. Rainbow and bomb convert the bubble in place and finish at once. Laser, rocket,
 * gas and trumpet hide the bubble and the cannon, switch on a folder object, configure its script
 * and start its coroutine, and Deactivating_Specials later undoes this using target_bubble and
 * selected_special_folder.
 */
using UnityEngine;
using System.Collections;

public class specials : MonoBehaviour {

	//transformate
	public AudioClip   sound;
	/// <summary>
	/// The sound plays on every unpaused tap, before the unlock check, so a locked or empty slot
	/// still plays it.
	/// </summary>
	public AudioSource x;
	private GameObject[] explosions;
	
	public static bool bombed = false;
	public static bool rocketz_active;
	public static bool laser_active;
	
	/// <summary>
	/// Kept from the last activation so that Deactivating_Specials can restore the same bubble.
	/// </summary>
	private GameObject target_bubble, new_Animation;
	/// <summary>
	/// Holds whichever of rocketz, laserz, gasz or trumpetz the last activation enabled;
	/// Deactivating_Specials switches it off, so it must have been set before that call.
	/// </summary>
	private GameObject selected_special_folder;
	
	public GameObject peretesus,peretejos, tun,
	rocketz,laserz,gasz,trumpetz;
	
	//label-uri si spritez de la speciale
	public UILabel special1_no, special2_no;
	public UISprite special1, special2;
	
	//speciale scripts
	public GameObject rainbow1,rainbow2,bomb1,bomb2,
	explode_bomb1, explode_bomb2, explode_rocket1, explode_rocket2,
	wind_trumpet1,wind_trumpet2;
	
	public AbilityItem abItem;
	
	void Start () {
		Update_Special1_no();
		Update_Special2_no();
		// Both slot methods refuse to run while this shared flag is set, so it is cleared when the
		// scene starts.
		TheIndestructible.special_activated = false;
	}

	void OnMouseDown()
	{
		if (!TheIndestructible.meniu_pauza)
		{
			x.clip = sound;
			x.Play();
			
			// Any object not named "special1" is treated as slot 2.
			if(this.gameObject.name == "special1")
			{
				if(abItem.isUnlocked)
				{
					ActivateSpecial1();
				}
			}
			else
			{
				if(abItem.isUnlocked)
				{
					ActivateSpecial2();
				}
			}
		}
	}

	//speciale slot urile 1 si 2

	void ActivateSpecial1()
	{
		//verificam daca avem vre-u power in inventar sa il activam acionand butonu
		if(!TheIndestructible.special_activated)
		{
			// The bubble is looked up by name on every tap; when no bubble is loaded, the tap ends
			// here after the sound.
			target_bubble = GameObject.Find("sta");
			
			if(target_bubble == null)
			{
				return;
			}
			// Bubbles whose culoarea is 9 or more take no special.
			if (target_bubble.GetComponent<AnimationManager>().culoarea < 9)
			{
			// Set only with a charge in stock (heroSpells holds the same keys); rainbow and bomb
			// clear it themselves, the others rely on Deactivating_Specials.
			TheIndestructible.special_activated = PlayerPrefs.GetInt(AbilityItem.heroSpells[Mathf.Max(TheIndestructible.selected_hero, 1) - 1, 0], 20) > 0;

			// Heroes 0 and 1 share the rainbow powers, and the row index above maps both to row 0
			// (Mathf.Max(0,1) - 1 = 0), while hero 4 reads row 3. A counter at zero skips both the
			// power and its decrement.
			switch (TheIndestructible.selected_hero)
			{
				case 0: case 1://SpecialPower
					if(TheIndestructible.rainbow1 > 0)
					{
						// Slot 1 uses radius 0.5, against 1.1 in slot 2. tunul is the cannon's
						// first child, the object that holds Cannon_Actions.
						target_bubble.AddComponent("Rainbow_Special");
						target_bubble.GetComponent <Rainbow_Special> ().radius = 0.5f;
						target_bubble.GetComponent<Rainbow_Special>().tunul = tun.transform.GetChild(0).gameObject;
						// Activating_Rainbow_Bomb clears special_activated itself, so either slot
						// can be used again right away.
						Activating_Rainbow_Bomb(target_bubble, rainbow1, Static_values.ColorRainbowSpecial);
						TheIndestructible.rainbow1 --;
					}
					break;
				case 2: //FireBomb
					if(TheIndestructible.bomb1 > 0)
					{
						target_bubble.AddComponent("Bomb_Special");
						target_bubble.GetComponent <Bomb_Special> ().radius = 0.5f;
						target_bubble.GetComponent<Bomb_Special>().explosion = explode_bomb1;
						target_bubble.GetComponent<Bomb_Special>().tunul = tun.transform.GetChild(0).gameObject;
						Activating_Rainbow_Bomb(target_bubble, bomb1, Static_values.ColorBomb);
						TheIndestructible.bomb1 --;
					}
					break;
				case 3: //LaserPower
					if(TheIndestructible.laser1 > 0)
					{
						// The slot index picks which child of the power's folder is shown, 0 for
						// slot 1 and 1 for slot 2.
						Activating_Laser(target_bubble, 0);
						TheIndestructible.laser1 --;
					}
					break;
				case 4: //RocketPower
					if(TheIndestructible.rocket1 > 0)
					{
						// The rocket gets explode_bomb1 as its explosion object, along with the
						// slot's radius.
						Activating_Rocket(target_bubble, 0, explode_bomb1, 0.5f);
						TheIndestructible.rocket1 --;
					}
					break;
				case 5://GasPower
					if(TheIndestructible.gas1 > 0)
					{
						Activating_Gas(target_bubble, 0, 0.5f);
						TheIndestructible.gas1 --;
					}
					break;
				case 6://TrumpetPower
					if(TheIndestructible.trumpet1 > 0)
					{
						Activating_Trumpet(target_bubble, 0, 0.5f);
						TheIndestructible.trumpet1 --;
					}
					break;
			}
			Update_Special1_no();
			}
		}
	}
	void ActivateSpecial2()
	{
		//verificam daca avem vre-u power in inventar sa il activam acionand butonu
		if(!TheIndestructible.special_activated)
		{
			target_bubble = GameObject.Find("sta");
			
			if(target_bubble == null)
			{
				return;
			}
			if (target_bubble.GetComponent<AnimationManager>().culoarea < 9)
			{
			TheIndestructible.special_activated = PlayerPrefs.GetInt(AbilityItem.heroSpells[Mathf.Max(TheIndestructible.selected_hero, 1) - 1, 1], 20) > 0;
			
			switch (TheIndestructible.selected_hero)
			{
				case 0: case 1:
					if(TheIndestructible.rainbow2 > 0)
					{
						target_bubble.AddComponent("Rainbow_Special");
						target_bubble.GetComponent <Rainbow_Special> ().radius = 1.1f;
						// Only the slot-2 rainbow turns on radius_check.
						target_bubble.GetComponent <Rainbow_Special> ().radius_check = true;
						target_bubble.GetComponent<Rainbow_Special>().tunul = tun.transform.GetChild(0).gameObject;
						Activating_Rainbow_Bomb(target_bubble, rainbow2, Static_values.ColorRainbowSpecial);
						TheIndestructible.rainbow2 --;
					}
					break;
				case 2:
					if(TheIndestructible.bomb2 > 0)
					{
						target_bubble.AddComponent("Bomb_Special");
						target_bubble.GetComponent <Bomb_Special> ().radius = 1.1f;
						target_bubble.GetComponent<Bomb_Special>().explosion = explode_bomb2;
						target_bubble.GetComponent<Bomb_Special>().tunul = tun.transform.GetChild(0).gameObject;
						Activating_Rainbow_Bomb(target_bubble, bomb2, Static_values.ColorBomb);
						TheIndestructible.bomb2 --;
					}
					break;
				case 3:
					if(TheIndestructible.laser2 > 0)
					{
						Activating_Laser(target_bubble, 1);
						TheIndestructible.laser2 --;
					}
					break;
				case 4:
					if(TheIndestructible.rocket2 > 0)
					{
						Activating_Rocket(target_bubble, 1, explode_bomb2, 1.1f);
						TheIndestructible.rocket2 --;
					}
					break;
				case 5:
					if(TheIndestructible.gas2 > 0)
					{
						Activating_Gas(target_bubble, 1, 1.1f);
						TheIndestructible.gas2 --;
					}
					break;
				case 6:
					if(TheIndestructible.trumpet2 > 0)
					{
						Activating_Trumpet(target_bubble, 1, 1.1f);
						TheIndestructible.trumpet2 --;
					}
					break;
			}
			Update_Special2_no();
			}
		}
	}
	
	void Update_Special1_no()
	{
		// A hero outside 0 to 6 matches no case and leaves the label text as it was.
		switch (TheIndestructible.selected_hero)
		{
			case 0: case 1:
				special1_no.text = TheIndestructible.rainbow1.ToString();
				break;
			case 2:
				special1_no.text = TheIndestructible.bomb1.ToString();
				break;
			case 3:
				special1_no.text = TheIndestructible.laser1.ToString();
				break;
			case 4:
				special1_no.text = TheIndestructible.rocket1.ToString();
				break;
			case 5:
				special1_no.text = TheIndestructible.gas1.ToString();
				break;
			case 6:
				special1_no.text = TheIndestructible.trumpet1.ToString();
				break;
		}
	}//end of update special1_no
	
	void Update_Special2_no()
	{
		switch (TheIndestructible.selected_hero)
		{
			case 0: case 1:
				special2_no.text = TheIndestructible.rainbow2.ToString();
				break;
			case 2:
				special2_no.text = TheIndestructible.bomb2.ToString();
				break;
			case 3:
				special2_no.text = TheIndestructible.laser2.ToString();
				break;
			case 4:
				special2_no.text = TheIndestructible.rocket2.ToString();
				break;
			case 5:
				special2_no.text = TheIndestructible.gas2.ToString();
				break;
			case 6:
				special2_no.text = TheIndestructible.trumpet2.ToString();
				break;
		}
	}//end of update special2_no
	
	/// <summary>
	/// The bubble keeps its GameObject but loses its child 0 and its ThrownBubble script. A pooled
	/// copy named after animatia, with "0. " in front, is placed on the bubble and parented to it.
	/// The material is then reset to white, and culoarea takes the special's color code.
	/// </summary>
	void Activating_Rainbow_Bomb(GameObject target_bbl, GameObject animatia,int culoare)
	{
		Destroy(target_bbl.transform.GetChild(0).gameObject);
		Destroy(target_bbl.GetComponent<ThrownBubble>());
		new_Animation = ObjectPool.instance.GetObjectForType(animatia.name, false);
		new_Animation.transform.position = target_bbl.transform.position;
		new_Animation.name = "0. " + new_Animation.name;
		new_Animation.transform.parent = target_bbl.transform;
		target_bbl.renderer.material.color = Color.white;
		target_bbl.GetComponent <AnimationManager>().culoarea = culoare;
		TheIndestructible.special_activated = false;
	}
	void Activating_Rocket(GameObject target_bbl, int child_nr,GameObject Xplode, float radius)
	{
		// Hides the bubble and the cannon while the rocket runs; Deactivating_Specials shows both
		// again.
		TargetBubbleSetActive(target_bbl,false);
		tun.SetActive(false);
		LabelsAndCombos.rocket_Activated = true;
		selected_special_folder = rocketz;
		rocketz.SetActive(true);
		rocketz.transform.GetChild(child_nr).gameObject.SetActive(true);
		rocketz.GetComponent <Rocket_Special> ().child_nr = child_nr;
		rocketz.GetComponent <Rocket_Special> ().special_button = gameObject;
		rocketz.GetComponent <Rocket_Special> ().radius = radius;
		rocketz.GetComponent <Rocket_Special> ().explosion = Xplode;
		rocketz.GetComponent <Rocket_Special> ().rocket_activated = true;
		// The coroutine is started by name on the Rocket_Special component only after all its
		// fields are set, because a coroutine runs up to its first yield immediately.
		rocketz.GetComponent <Rocket_Special> ().StartCoroutine("Rocket_Science");
	}
	void Activating_Laser(GameObject target_bbl, int child_nr)
	{
		TargetBubbleSetActive(target_bbl, false);
		tun.SetActive(false);
		selected_special_folder = laserz;
		laserz.SetActive(true);
		laserz.transform.GetChild(child_nr).gameObject.SetActive(true);
		laserz.GetComponent <Laser_Special> ().child_nr = child_nr;
		laserz.GetComponent <Laser_Special> ().special_button = gameObject;
		laserz.GetComponent <Laser_Special> ().laser_activated = true;
		laserz.GetComponent <Laser_Special> ().StartCoroutine("Laser_Science");
	}//end of Activating_Laser
	void Activating_Gas(GameObject target_bbl, int child_nr,float radius)
	{
		TargetBubbleSetActive(target_bbl, false);
		tun.SetActive(false);
		// Unlike the other folder powers, gas enables only its folder and no numbered child.
		gasz.SetActive(true);
		selected_special_folder = gasz;
		gasz.GetComponent <Gas_Special>().child_nr = child_nr;
		gasz.GetComponent <Gas_Special>().special_button = gameObject;
		gasz.GetComponent <Gas_Special>().radius = radius;
		gasz.GetComponent <Gas_Special>().gas_activated = true;
		gasz.GetComponent <Gas_Special> ().StartCoroutine("Gas_Science");
	}
	void Activating_Trumpet(GameObject target_bbl, int child_nr,float radius)
	{
		TargetBubbleSetActive(target_bbl, false);
		tun.SetActive(false);
		selected_special_folder = trumpetz;
		trumpetz.SetActive(true);
		trumpetz.transform.GetChild(child_nr).gameObject.SetActive(true);
		trumpetz.GetComponent <Thrumpet_Special>().child_nr = child_nr;
		trumpetz.GetComponent <Thrumpet_Special>().special_button = gameObject;
		trumpetz.GetComponent <Thrumpet_Special>().radius = radius;
		trumpetz.GetComponent <Thrumpet_Special>().trumpet_activated = true;
		trumpetz.GetComponent <Thrumpet_Special>().StartCoroutine("Trumpet_Science");
	}

	/// <summary>
	/// Switches off the child's renderer, the ThrownBubble script and the SphereCollider but leaves
	/// the GameObject active. The bubble therefore stays in the scene while it can't be seen, moved
	/// by that script or hit.
	/// </summary>
	void TargetBubbleSetActive(GameObject target_bubbl,bool active)
	{
		target_bubbl.transform.GetChild(0).renderer.enabled = active;
		target_bubbl.GetComponent<ThrownBubble>().enabled = active;
		target_bubbl.GetComponent<SphereCollider>().enabled = active;
	}
	
	//specials deacivaters
	public void Deactivating_Specials()
	{
		// First the bubble and the cannon are restored, and PtCulori refreshes the cannon. Then
		// the folder is hidden and the win check runs before the loss check. Only after that are
		// the shared flags cleared.
		TargetBubbleSetActive(target_bubble, true);
		tun.SetActive(true);
		tun.transform.GetChild(0).GetComponent<Cannon_Actions>().PtCulori();
		selected_special_folder.SetActive(false);
		peretesus.GetComponent<Winning_Script>().CheckIfWin();
		peretejos.GetComponent<Losing_Script>().CheckIfLosing();
		TheIndestructible.special_activated = false;
		LabelsAndCombos.rocket_Activated = false;
		Cannon_Actions.bubbleStopped = true;
	}
	
	public IEnumerator DestroyExplosions()
	{
		// After one second, every object then tagged "explosion" is destroyed, whichever component
		// created it; callers must start this with StartCoroutine.
		yield return new WaitForSeconds(1);
		explosions = GameObject.FindGameObjectsWithTag("explosion");
		
		foreach (GameObject explosion in explosions)
		{   
				Destroy(explosion);
		}
	}

}
