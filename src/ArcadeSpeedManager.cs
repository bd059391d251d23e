/*
 * Drives the arcade-mode descent of the bubble field through a three-state speed machine held in
 * the static viteza, which every instance and scene shares. Each FixedUpdate, unless the game is
 * paused or a lerp is running, two things happen. First, while maincamera.depth is 2, toate_bilele
 * moves by valoare_coborare times a factor for the current state: 0.65, 0.35 or 0.1 per second.
 * Then the next state is picked from the vertical gap between the objects tagged "bila" and this
 * object. States 2 and 3 also lower Cannon_Actions.Standard_Wall_Y_arc at their own rate, and
 * state 3 asks the bottom wall's Losing_Script to check for a loss on every step.
 */
using UnityEngine;

public class ArcadeSpeedManager : MonoBehaviour {

	public static int viteza = 1; //1 - slow speed 2 - medium speed 3 - fast speed
	
	private GameObject[] lista;
	private GameObject[] oaltalista;
	public GameObject toate_bilele;
	public GameObject perete_jos;
	
	public float valoare_coborare;
	/// <summary>
	/// Holds the lowest y among the tagged bubbles and is recomputed in states 2 and 3; with no
	/// bubbles it keeps whatever value it last held.
	/// </summary>
	public float minimul;
	
	public Camera maincamera;

	/// <summary>
	/// TheIndestructible.difficulty picks the threshold set, with 1 to 3 choosing the _v1 to _v3
	/// field. dif1 governs moves between states 1 and 2, and dif2 governs moves between states 2
	/// and 3. Any other difficulty value matches no case and leaves the state unchanged.
	/// </summary>
	public float dif1_v1,dif1_v2,dif1_v3;
	public float dif2_v1,dif2_v2,dif2_v3;
	public float dif3_v1,dif3_v2,dif3_v3;
	
	void FixedUpdate()
	{
		// Runs only in arcade mode, unpaused, and while no lerp is in progress.
		if(TheIndestructible.joc == Static_values.arcade && !TheIndestructible.meniu_pauza)
		{
			if(Lerping.lerpIsActive)
			{
				return;
			}
			
			if(viteza == 1)
			{
				if(maincamera.depth == 2)
				{
					// Inside FixedUpdate, Time.deltaTime is the fixed step, so with
					// valoare_coborare 2 and a 0.02 step this moves 2 × 0.65 × 0.02 = 0.026 units
					// per step.
					toate_bilele.transform.Translate(0,valoare_coborare * (0.65f * Time.deltaTime),0);
				}
				
				lista = GameObject.FindGameObjectsWithTag ("bila"); 
				// One bubble within the threshold is enough to switch to state 2, and the new
				// speed applies from the next step.
				for(int i =0; i < lista.Length; i ++)
				{
					switch(TheIndestructible.difficulty)
					{
					case 1:
						if(Mathf.Abs(lista[i].transform.position.y - gameObject.transform.position.y) <= dif1_v1 )
						{
							viteza = 2;
							
						}
						break;
					case 2:
						if(Mathf.Abs(lista[i].transform.position.y - gameObject.transform.position.y) <= dif1_v2 )
						{
							viteza = 2;
							
						}
						break;
					case 3:
						if(Mathf.Abs(lista[i].transform.position.y - gameObject.transform.position.y) <= dif1_v3 )
						{
							viteza = 2;
							
						}
						break;
					}
				}
			}//end viteza 1
			else if(viteza == 2)
			{
				if(maincamera.depth == 2)
				{
					toate_bilele.transform.Translate(0,valoare_coborare * (0.35f * Time.deltaTime),0);
					Cannon_Actions.Standard_Wall_Y_arc -= 0.35f * Time.deltaTime;
				}
				
				lista = GameObject.FindGameObjectsWithTag ("bila"); 
				for(int i =0; i < lista.Length; i ++)
				{
					switch(TheIndestructible.difficulty)
					{
					case 1:
						if(Mathf.Abs(lista[i].transform.position.y - gameObject.transform.position.y) <= dif2_v1 )
						{
							viteza = 3;
							
						}
						break;
					case 2:
						if(Mathf.Abs(lista[i].transform.position.y - gameObject.transform.position.y) <= dif2_v2 )
						{
							viteza = 3;
							
						}
						break;
					case 3:
						if(Mathf.Abs(lista[i].transform.position.y - gameObject.transform.position.y) <= dif2_v3 )
						{
							viteza = 3;
							
						}
						break;
					}
				}
				
				oaltalista = GameObject.FindGameObjectsWithTag("bila");
				if(oaltalista.Length >= 1)
				{
					minimul = oaltalista[0].transform.position.y;
				}
				for(int i = 1 ; i < oaltalista.Length; i ++)
				{
					if(minimul > oaltalista[i].transform.position.y)
					{
						minimul = oaltalista[i].transform.position.y;
					}
				}
				
				switch(TheIndestructible.difficulty)
				{
				case 1:
					// This runs after the promotion loop, so if both tests pass in one step the
					// assignment to 1 wins; dif1 serves as both the entry and the exit distance
					// for state 2.
					if(Mathf.Abs(minimul - gameObject.transform.position.y) >= dif1_v1 )
					{
						viteza = 1;
						
					}
					break;
				case 2:
					if(Mathf.Abs(minimul - gameObject.transform.position.y) >= dif1_v2 )
					{
						viteza = 1;
						
					}
					break;
				case 3:
					if(Mathf.Abs(minimul - gameObject.transform.position.y) >= dif1_v3 )
					{
						viteza = 1;
						
					}
					break;
				}
			}//end viteza 2
			
			else if(viteza == 3)
			{
				perete_jos.GetComponent<Losing_Script>().CheckIfLosing();
				if(maincamera.depth == 2)
				{
					toate_bilele.transform.Translate(0,valoare_coborare * (0.1f * Time.deltaTime),0);
					Cannon_Actions.Standard_Wall_Y_arc -= 0.1f * Time.deltaTime;
				}
				
				oaltalista = GameObject.FindGameObjectsWithTag("bila");
				if(oaltalista.Length >= 1)
				{
					minimul = oaltalista[0].transform.position.y;
				}
				for(int i = 1 ; i < oaltalista.Length; i ++)
				{
					if(minimul > oaltalista[i].transform.position.y)
					{
						minimul = oaltalista[i].transform.position.y;
					}
				}
				
				switch(TheIndestructible.difficulty)
				{
				case 1:
					// This subtracts magnitudes rather than taking the magnitude of the
					// difference, so the signs matter: minimul -5 and y -3.2 give 5 - 3.2 = 1.8,
					// which with dif2_v1 = 1 meets 1.5 and returns to state 2. The state-1 test is
					// tried only when this one fails.
					if(Mathf.Abs(minimul) - Mathf.Abs(gameObject.transform.position.y) >= dif2_v1 + 0.5f)
					{
						viteza = 2;
						
					}
					else if(Mathf.Abs(minimul) - Mathf.Abs(gameObject.transform.position.y) >= dif1_v1 + 1)
					{
						viteza = 1;
					}
					break;
				case 2:
					if(Mathf.Abs(minimul) - Mathf.Abs(gameObject.transform.position.y) >= dif2_v2 + 0.5f)
					{
						viteza = 2;
						
					}
					else if(Mathf.Abs(minimul) - Mathf.Abs(gameObject.transform.position.y) >= dif1_v2 + 1)
					{
						viteza = 1;
					}
					break;
				case 3:
					if(Mathf.Abs(minimul) - Mathf.Abs(gameObject.transform.position.y) >= dif2_v3 + 0.5f)
					{
						viteza = 2;
						
					}
					else if(Mathf.Abs(minimul) - Mathf.Abs(gameObject.transform.position.y) >= dif1_v3 + 1)
					{
						viteza = 1;
					}
					break;
				}
			}
		}//end if starting
	}//end update
}//end class
