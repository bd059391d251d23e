/*
 * Aims the cannon from the first touch and fires the loaded bubble. It also keeps a second bubble
 * waiting beside the cannon. The loaded bubble is bilaobj, named "sta" with its ThrownBubble
 * enabled; the waiting one is bilasta, named "stabine" with ThrownBubble disabled. A release fires
 * bilaobj and leaves it null until CreateNextBubble moves bilasta into the cannon and makes a new
 * waiting bubble. Colours come from the parallel lists TheIndestructible.materia and texturesL,
 * which PtCulori trims to the colours still on the board. Firing also needs static flags shared
 * with other scripts: ThrowingBubblePermission.permisiune and bubbleStopped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Cannon_Actions : MonoBehaviour {
    /// <summary>
    /// Checked at each throw: a nonzero multiple of 6, such as 6 or 12, sets BubbleThrown.
    /// </summary>
    public static int nr_moves=0;
	public Camera maincam;
	public Vector3 coord,MousePosition,Angle;
	public Vector3 anim_position_cannon,anim_position_aside;
	public GameObject spawnLocation,bila,toate_bilele,secondlocation,target_sprite,racheta,initialPositionRocket,direction_changer,anim_ball1,anim_ball2,anim_ball3,anim_ball4,anim_ball5,anim_ball6,anim_ball7,anim_ball8,anim_laser,bullet,laser_position,peretesus,perete_dr;
	public AudioClip shoot1,shoot2,change;
	public AudioSource x;
	/// <summary>
	/// Set on release as the vector from the spawn point to the touch point, not normalised;
	/// CreateRay casts along it.
	/// </summary>
	public static Vector3 direction=new Vector3();
	public static Vector3 directia_rachetei=new Vector3();
	public static int childul,dir_nr,wallhit_xtimes;
	public static bool callWallDown=false,BubbleThrown=false,interschimba=false,targeted=false,lansare_racheta=false,lansare_bullet=false,wall_hit=false;
	public static float Standard_Wall_Y_arc;
	/// <summary>
	/// A release fires only while this is true; this class only clears it, in MouseClickTriggered.
	/// </summary>
	public static bool bubbleStopped=false;
	/// <summary>
	/// bilaobj is the bubble in the cannon, bilasta the one aside, and intermediar is scratch space
	/// for swapping them.
	/// </summary>
	GameObject bilaobj,bilasta,intermediar;
	Uni2DSprite sprite;
	int randomnr,color,random;
	public static Vector3 dir1,dir2,dir3,dir4;
	Vector3 AngleValue,new_direction_point,betterpoint,centerpoint,expoint;
	Quaternion RotationAngle;
	GameObject culoare,bule,anim_culoare,laser,bubble;
	float a,b,c,unghi,m;
	int i,j,index,lungimeL1;
	GameObject[] lista,lista2;
	Transform spriteul;
	RaycastHit hit_left,hit_right,hit_center;
	Ray ray_left,ray_right,ray_center;
	List<int> culorile;
	Touch touch;


	/// <summary>
	/// The -5.727071 depth places both bubble animations at a fixed z in front of the scene.
	/// </summary>
	void Start () {
        TheIndestructible.bubblesThrown=0;
		anim_position_cannon=new Vector3(spawnLocation.transform.position.x,spawnLocation.transform.position.y,-5.727071f);
		anim_position_aside=new Vector3(secondlocation.transform.position.x,secondlocation.transform.position.y,-5.727071f);
		betterpoint=new Vector3(0.33f,0,0);
		// The "7.bule" object goes under toate_bilele and survives scene loads, so the bubble
		// field carries across levels.
		bule=GameObject.Find("7.bule");
		if(bule)
		{
			bule.transform.parent=toate_bilele.transform;
			DontDestroyOnLoad(bule);
		}
	}

	void Update () {
		// Aiming and firing stop while the pause menu is open or while callWallDown is set.
		if(!TheIndestructible.meniu_pauza && !callWallDown)
			TouchHandler();
	}

	public void StartCannonBubblesCreation () {
		if(TheIndestructible.materia!=null)
		{
			bilaobj=NewCannonBubble("sta",true,anim_position_cannon);
			bilasta=NewCannonBubble("stabine",false,anim_position_aside);
		}
	}

	/// <summary>
	/// Swaps the two bubbles' positions, script state, names and references, so the later "sta"
	/// name checks follow the swap. If the cannon is empty after a shot, it instead prunes the
	/// colour lists and refills the cannon.
	/// </summary>
	public void SwitchBubbles () {
		x.clip=change;
		x.Play();
		if(bilaobj)
		{
			if(bilaobj.name=="sta")
			{
				bilaobj.transform.position=secondlocation.transform.position;
				if(bilaobj.GetComponent<ThrownBubble>())
					bilaobj.GetComponent<ThrownBubble>().enabled=false;
				bilaobj.name="stabine";
				bilasta.transform.position=anim_position_cannon;
				bilaobj.transform.position=anim_position_aside;
				if(bilasta.GetComponent<ThrownBubble>())
					bilasta.GetComponent<ThrownBubble>().enabled=true;
				bilasta.name="sta";
				intermediar=bilaobj;
				bilaobj=bilasta;
				bilasta=intermediar;
			}
		}
		else
		{
			PtCulori ();
			CreateNextBubble ();
		}
	}

	/// <summary>
	/// Promotes the waiting bubble only when the cannon is empty. Clearing bilasta lets
	/// CreateNextBubble make a fresh waiting bubble.
	/// </summary>
	void NextBubble () {
		if(!bilaobj && bilasta && TheIndestructible.materia!=null)
		{
			bilaobj=bilasta;
			bilasta=null;
			if(bilaobj.GetComponent<ThrownBubble>())
				bilaobj.GetComponent<ThrownBubble>().enabled=true;
			bilaobj.transform.position=anim_position_cannon;
			bilaobj.name="sta";
		}
	}
	
	public void CreateNextBubble () {
		NextBubble();
		if(!bilasta)
			bilasta=NewCannonBubble("stabine",false,anim_position_aside);
	}
	
	/// <summary>
	/// One random index picks both the colour from materia and the texture code from texturesL, so
	/// the two lists must stay the same length and order. The renderer is hidden because the pooled
	/// animation attached as a child draws the bubble.
	/// </summary>
	GameObject NewCannonBubble (string bubble_name,bool script_enabled,Vector3 spawnLocation) {
		//bubble_name can be "sta" or "stabine"
		if(spawnLocation!=Vector3.zero)
			bubble=Instantiate(bila,spawnLocation,Quaternion.identity) as GameObject;
		bubble.GetComponent<ThrownBubble>().enabled=script_enabled;
		if(TheIndestructible.materia.Count>0)
		{
			randomnr=Random.Range(0,TheIndestructible.materia.Count);
			bubble.renderer.material.color=TheIndestructible.materia[randomnr];
		
			bubble.renderer.enabled=false;
		
			CannonIdle (randomnr,bubble,spawnLocation);
			
			anim_culoare.transform.parent=bubble.transform;
			bubble.name=bubble_name;
			// The "stabine" tag is what PtCulori searches for when recolouring cannon bubbles
			// after colours vanish from the board.
			bubble.tag="stabine";
		}
		return bubble;
	}


	void MouseClickTriggered () {//evenimentul de click/touch
		// Integer Range(1,3) yields 1 or 2, picking one of the two shot sounds.
		random=Random.Range(1,3);
		switch(random)
		{
			case 1:x.clip=shoot1;break;
			case 2:x.clip=shoot2;break;
		}
		x.Play();
		bilaobj.transform.position=spawnLocation.transform.position;
		bilaobj.GetComponent<Specials_methods>().startOverlap=false;
		// The moving bubble is driven by its own Specials_methods coroutine, started with the
		// value 15.
		bilaobj.GetComponent<Specials_methods>().StartCoroutine("TranslateCoroutine",15f);
		// After a short delay Waiting renames the bubble away from "sta", so aiming rays and fire
		// checks stop treating it as loaded.
		StartCoroutine (Waiting(bilaobj));
		if(nr_moves!=0 && nr_moves%6==0)
			BubbleThrown=true;
		// Another touch on the throwing permission area is needed before the next shot.
		ThrowingBubblePermission.permisiune=false;
		bubbleStopped=false;
		// Leaves the cannon empty until CreateNextBubble or SwitchBubbles refills it.
		bilaobj=null;
        TheIndestructible.bubblesThrown++;
	}

	/// <summary>
	/// Starts a trajectory trace from the spawn point along the current direction; HitTarget
	/// follows it through wall bounces.
	/// </summary>
	void CreateRay () {
		wall_hit=false;
		ray_center=new Ray(spawnLocation.transform.position,direction);
		Debug.DrawRay (spawnLocation.transform.position,direction*15,Color.blue,10);
		wallhit_xtimes=0;
		HitTarget(ray_center);
	}

	/// <summary>
	/// Vector3.Reflect mirrors the incoming direction about the wall's normal. HitTarget then
	/// carries on from the offset point, so each side-wall hit adds one more bounce.
	/// </summary>
	void SideWallHit (RaycastHit center,Ray C) {
		Vector3 adaos;
		// The reflected ray starts slightly away from the wall, shifted sideways by about 0.247
		// towards the field from the wall it hit (the left wall lies at negative x) and down by
		// 0.66, so it does not hit the same wall again.
		if(center.point.x<0)
			adaos=new Vector3(-0.247169f,(betterpoint.x)*2,0);
		else
			adaos=new Vector3(0.247169f,(betterpoint.x)*2,0);
		Ray NewSightOnCenter=new Ray(center.point-adaos,Vector3.Reflect(C.direction,center.normal));
		HitTarget(NewSightOnCenter);
	}

	/// <summary>
	/// Casts up to 200 units. A hit on a "bila" bubble or the top wall ends the trace and stores
	/// the impact point on the loaded bubble, but only while its overlap has not started.
	/// </summary>
	void HitTarget (Ray new_center) {
		if(Physics.Raycast(new_center,out hit_center,200))
		{
			if(hit_center.collider.tag=="bila" || hit_center.collider.gameObject.name==peretesus.name)//s-a lovit orice bila sau peretele de sus
			{
				if(bilaobj!=null && bilaobj.name=="sta" && !bilaobj.GetComponent<Specials_methods>().startOverlap)
					bilaobj.GetComponent<Specials_methods>().hit_point=hit_center.point;
			}
			else if(hit_center.collider.gameObject.name.StartsWith(perete_dr.name.Substring(0,7)))
			{
				// Side walls are recognised by sharing the first seven characters of perete_dr's
				// name, so both side walls must keep that prefix.
				SideWallHit(hit_center,new_center);
			}
		}
	}

	/// <summary>
	/// Only the first touch counts. Every phase re-aims the cannon, and only an Ended phase fires,
	/// and only once bubbleStopped is true.
	/// </summary>
	void TouchHandler () {
		if(Input.touches.Length>0 && ThrowingBubblePermission.permisiune)
		{
			touch=Input.touches[0];

			// Input is ignored until AnimationManager reports total equal to totalLista.
			if(ThrowingBubblePermission.permisiune && AnimationManager.total==AnimationManager.totalLista)
			{
				if(touch.phase==TouchPhase.Began || touch.phase==TouchPhase.Moved || touch.phase==TouchPhase.Stationary || touch.phase==TouchPhase.Ended)
				{
					MousePosition=Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x,touch.position.y,0));
					// coord sits on the cannon's vertical line at the touch height, so
					// CalculateAngle sees a vertical leg and a horizontal offset.
					coord=new Vector3(gameObject.transform.position.x,MousePosition.y,gameObject.transform.position.z);
					Angle=CalculateAngle(MousePosition,coord);
					// The rotation comes from RotationAngle.z, which CalculateAngle has just set,
					// rather than from its return value.
					gameObject.transform.eulerAngles=new Vector3(0,0,-RotationAngle.z);
				}

				if(touch.phase==TouchPhase.Ended && bubbleStopped)
				{
					gameObject.transform.eulerAngles=new Vector3(0,0,-RotationAngle.z);
					// At the clamped ±55° limit, the touch keeps its height and its x moves onto the
					// 55° line through the spawn point, so the shot leaves along the barrel.
					if(Angle.z!=55 && Angle.z!=-55)
					{
						MousePosition=Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x,touch.position.y,0));
					}
					else	//ne alasa neaparat acest unghi coordonatelor wordlului... :(
					{
						MousePosition=Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x,touch.position.y,0));
						MousePosition.x=spawnLocation.transform.position.x-(MousePosition.y-spawnLocation.transform.position.y)*Mathf.Tan(Angle.z*Mathf.Deg2Rad);
					}
					// Releases less than 1 unit above the spawn point do not fire, so shots cannot
					// go sideways or downward.
					if(MousePosition.y-spawnLocation.transform.position.y>1)	//trage doar daca mousepoz e aspra gura tunului, cumva deasupra...
					{							//d e directia...
						direction=new Vector3(MousePosition.x-spawnLocation.transform.position.x,MousePosition.y-spawnLocation.transform.position.y,0);//minus poz tun
						if(bilaobj!=null && bilaobj.name=="sta" && ThrowingBubblePermission.permisiune)
						{
							MouseClickTriggered ();//cannon coord
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Mouse version of TouchHandler with the same aiming, clamping and firing steps.
	/// </summary>
	void MouseHandler () {
		if(ThrowingBubblePermission.permisiune && AnimationManager.total==AnimationManager.totalLista)
		{
			if(Input.GetMouseButton(0))
			{
				MousePosition=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
				coord=new Vector3(gameObject.transform.position.x,MousePosition.y,gameObject.transform.position.z);
				Angle=CalculateAngle(MousePosition,coord);
				gameObject.transform.eulerAngles=new Vector3(0,0,-RotationAngle.z);
			}
			if(Input.GetMouseButtonUp(0) && bubbleStopped)
			{
				gameObject.transform.eulerAngles=new Vector3(0,0,-RotationAngle.z);
				if(Angle.z!=55 && Angle.z!=-55)
				{
					MousePosition=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
				}
				else	//ne alasa neaparat acest unghi coordonatelor wordlului... :(
				{
					MousePosition=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
					MousePosition.x=spawnLocation.transform.position.x-(MousePosition.y-spawnLocation.transform.position.y)*Mathf.Tan(Angle.z*Mathf.Deg2Rad);
				}
				if(MousePosition.y-spawnLocation.transform.position.y>1)	//trage doar daca mousepoz e aspra gura tunului, cumva deasupra...
				{							//d e directia...
					direction=new Vector3(MousePosition.x-spawnLocation.transform.position.x,MousePosition.y-spawnLocation.transform.position.y,0);//minus poz tun
					if(bilaobj!=null && bilaobj.name=="sta")
					{
						MouseClickTriggered ();//cannon coord
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Texture codes 1 to 8 each fetch a pooled animation named after the matching anim_ball prefab
	/// and record that code as the bubble's culoarea.
	/// </summary>
	void CannonIdle (int randomnr,GameObject sta,Vector3 anim_position) {
		//texturisticul
		switch(TheIndestructible.texturesL[randomnr])
		{
			case 1:anim_culoare=ObjectPool.instance.GetObjectForType(anim_ball1.name, false);sta.GetComponent<AnimationManager>().culoarea=1;break;
			case 2:anim_culoare=ObjectPool.instance.GetObjectForType(anim_ball2.name, false);sta.GetComponent<AnimationManager>().culoarea=2;break;
			case 3:anim_culoare=ObjectPool.instance.GetObjectForType(anim_ball3.name, false);sta.GetComponent<AnimationManager>().culoarea=3;break;
			case 4:anim_culoare=ObjectPool.instance.GetObjectForType(anim_ball4.name, false);sta.GetComponent<AnimationManager>().culoarea=4;break;
			case 5:anim_culoare=ObjectPool.instance.GetObjectForType(anim_ball5.name, false);sta.GetComponent<AnimationManager>().culoarea=5;break;
			case 6:anim_culoare=ObjectPool.instance.GetObjectForType(anim_ball6.name, false);sta.GetComponent<AnimationManager>().culoarea=6;break;
			case 7:anim_culoare=ObjectPool.instance.GetObjectForType(anim_ball7.name, false);sta.GetComponent<AnimationManager>().culoarea=7;break;
			case 8:anim_culoare=ObjectPool.instance.GetObjectForType(anim_ball8.name, false);sta.GetComponent<AnimationManager>().culoarea=8;break;
		}

		if(anim_culoare)
		{
			anim_culoare.transform.position=anim_position;
			// The idle colour animation starts from the cannon idle clip.
			anim_culoare.GetComponent<Uni2DSprite>().spriteAnimation.StartClipIndex=Static_values.CannonIdle;
			anim_culoare.GetComponent<Uni2DSprite>().spriteAnimation.Start(anim_culoare.GetComponent<Uni2DSprite>());
		}
	}

	/// <summary>
	/// Returns the angle from vertical of the line from the cannon to the touch, clamped to ±55°.
	/// It sets RotationAngle.z to the same angle with the opposite sign. For example, a touch 3
	/// right and 3 up gives a=4.243, m=0.707 and unghi=45, so the method returns z=-45 and sets
	/// RotationAngle.z=45. A touch 5 right and 1 up gives asin(0.981)=78.7°, which clamps to 55.
	/// </summary>
	public Vector3 CalculateAngle (Vector3 ms,Vector3 cord) {
		b=cord.y-gameObject.transform.position.y;
		c=ms.x-cord.x;
		a=Mathf.Sqrt(b*b+c*c);
		m=c/a;
		unghi=Mathf.Asin(m)*Mathf.Rad2Deg;
		if(unghi<=55 && unghi>=-55)
		{
			AngleValue = new Vector3 (0,0,-unghi);
			RotationAngle.x=0;
			RotationAngle.y=0;
			RotationAngle.z=unghi;
		}
		else if(unghi>0)
		{
			AngleValue = new Vector3 (0,0,-55);
			RotationAngle.x=0;
			RotationAngle.y=0;
			RotationAngle.z=55;
		}
		else
		{
			AngleValue = new Vector3 (0,0,55);
			RotationAngle.x=0;
			RotationAngle.y=0;
			RotationAngle.z=-55;
		}		
		return (AngleValue);
	}
	
	/// <summary>
	/// Collects the distinct culoarea values (up to 8) of the "bila" bubbles on the board. It drops
	/// every colour not among them from both lists, then recolours each "stabine" bubble whose
	/// colour is gone. With no board bubbles, nothing is removed.
	/// </summary>
	public void PtCulori () {
		culorile=new List<int>();
		lista=GameObject.FindGameObjectsWithTag("bila");
		for(i=0;i<lista.Length;i++)
		{
			color=lista[i].GetComponent<AnimationManager>().culoarea;
			if(!culorile.Contains(color))
			{
				if(color<=8)
					culorile.Add(color);
			}
		}

		if(TheIndestructible.materia!=null)
		{
			lungimeL1=TheIndestructible.materia.Count-1;
			if(culorile.Count>0)
			{
				// Walking backwards keeps RemoveAt from shifting entries that have not been
				// checked yet. Removing index 2 moves index 3 down, but index 3 was already
				// visited.
				for(j=lungimeL1;j>=0;j--)
				{
					if(!culorile.Contains(TheIndestructible.texturesL[j]))
					{
						TheIndestructible.materia.RemoveAt(j);
						TheIndestructible.texturesL.RemoveAt(j);
					}
				}
			}
		}
		lista2=GameObject.FindGameObjectsWithTag("stabine");
		for(j=0;j<lista2.Length;j++)
		{
			if(!TheIndestructible.texturesL.Contains(lista2[j].GetComponent<AnimationManager>().culoarea))
			{
				ChangeAttributes(lista2[j],lista2[j].transform.position);
			}
		}
	}

	/// <summary>
	/// Returns the bubble's first child animation to the pool and draws a new colour. The new
	/// animation is attached the same way as in NewCannonBubble. If materia is empty, only the old
	/// animation is removed.
	/// </summary>
	void ChangeAttributes (GameObject obiect,Vector3 spawnLocation) {
		//switchrile, prin schimbarea pozitiei copilului, apare anim cercului conturator
		//eliminat conturul
		ObjectPool.instance.PoolObject(obiect.transform.GetChild(0).gameObject);

		if(TheIndestructible.materia.Count!=0)
		{
			randomnr=Random.Range(0,TheIndestructible.materia.Count);
			obiect.renderer.material.color=TheIndestructible.materia[randomnr];
			
			obiect.renderer.enabled=false;
			
			CannonIdle (randomnr,obiect,spawnLocation);
			
			anim_culoare.transform.parent=obiect.transform;

			//eliminat animatiile non-re-prezentative culorii bilei
			foreach(Transform child in obiect.transform)
			{
				// Children whose name lacks the new code's digits are pooled; with code 3, any
				// child whose name has no "3" is deactivated and pooled.
				string nume=child.name;
				int culoare=TheIndestructible.texturesL[randomnr];
				if(!nume.Contains(culoare.ToString()))
				{
					child.gameObject.SetActive(false);
					ObjectPool.instance.PoolObject(child.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// The 0.05 s delay lets the shot start before the bubble loses the "sta" name and moves under
	/// toate_bilele.
	/// </summary>
	IEnumerator Waiting (GameObject obiectul) {
		yield return new WaitForSeconds(0.05f);
		obiectul.name="altceva";
		obiectul.transform.parent=toate_bilele.transform;
	}
}
