/*
 * Decides whether the player has lost after the bubble field moves down. WallDown waits for any
 * running lerp to finish, plays a sound and lowers the field by Falling_value. It then calls
 * CheckIfLosing, which measures each "bila" bubble's height against this object and also compares
 * throws against a per-world budget.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Losing_Script : MonoBehaviour {

	public AudioClip down;
	public AudioSource x;
	public GameObject red_bar,magenta_bar,heroes;
	public Camera maincam,secondcam;
	public GameObject Lose,parent;
	Uni2DSprite hero;
	Vector3 minim=new Vector3();
	GameObject[] altalista;

	public void CheckIfLosing () {
		altalista=GameObject.FindGameObjectsWithTag("bila");
		// The throw-limit text stays hidden unless the loss comes from the throw budget below.
		Lose.GetComponent<modale>().bubblText.SetActive(false);
		for(int i=0;i<altalista.Length;i++)
		{
			// Within 2.5 units of this line, the warning bar and hero animation 3 show once;
			// within 0.5 units, the lose modal opens, once.
			if(Mathf.Abs(altalista[i].transform.position.y-gameObject.transform.position.y)<2.5f && !red_bar.activeInHierarchy)
			{
				magenta_bar.SetActive(false);
				red_bar.SetActive(true);
				hero=heroes.transform.GetChild(0).GetComponent<Uni2DSprite>();
				hero.GetComponent<BubbleListContainer>().ChangeAnim(hero,Static_values.Monster_Sad);
			}
			if(Mathf.Abs(altalista[i].transform.position.y-gameObject.transform.position.y)<0.5f && !Lose.activeInHierarchy)
			{
				NGUITools.SetActive(Lose,true);
				parent=Lose.transform.parent.gameObject;
				parent.GetComponent<moving_modals>().parentObject=Lose;
				parent.GetComponent<moving_modals>().activated=true;
				parent.GetComponent<moving_modals>().greaterAlpha=true;
				parent.GetComponent<moving_modals>().ACTIONS=7;
				parent.GetComponent<moving_modals>().StartCoroutine("Move_Modal");
			}
		}
        // The second character of the world string is read as a digit. With pozitie 1 and
        // bubblesPerLevel 40, the budget is 40×4×0.5=80, so the 81st throw loses.
        int pozitie=int.Parse(TheIndestructible.world[1]+string.Empty);
        if(TheIndestructible.bubblesThrown>TheIndestructible.bubblesPerLevel*(5-pozitie)*0.5f)
        {
            GameObject[] bile=GameObject.FindGameObjectsWithTag("bila");
            IEnumerable<GameObject> active=bile.Where(go=>go.activeSelf);
            // One or two self-active bubbles, at least one of them active in the hierarchy, still
            // spare the player. Three or more, or none, lead on to the loss.
            if(!System.Array.TrueForAll(active.ToArray(),go=>!go.activeInHierarchy) && active.ToArray().Length<=2)
                return;
            magenta_bar.SetActive(false);
            red_bar.SetActive(true);
            hero=heroes.transform.GetChild(0).GetComponent<Uni2DSprite>();
            hero.GetComponent<BubbleListContainer>().ChangeAnim(hero,Static_values.Monster_Sad);
            NGUITools.SetActive(Lose,true);
            parent=Lose.transform.parent.gameObject;
            parent.GetComponent<moving_modals>().parentObject=Lose;
            parent.GetComponent<moving_modals>().activated=true;
            parent.GetComponent<moving_modals>().greaterAlpha=true;
            parent.GetComponent<moving_modals>().ACTIONS=7;
            parent.GetComponent<moving_modals>().StartCoroutine("Move_Modal");
            Lose.GetComponent<modale>().bubblText.SetActive(true);
        }
	}

	/// <summary>
	/// Waits frame by frame while Lerping.lerpIsActive so the drop does not overlap a running lerp.
	/// </summary>
	public IEnumerator WallDown (GameObject bule,float Falling_value) {
		while(Lerping.lerpIsActive)
		{
			yield return new WaitForEndOfFrame();

		}
		x.clip=down;
		x.Play();
			bule.transform.position=new Vector3(bule.transform.position.x,bule.transform.position.y-Falling_value,bule.transform.position.z);
			CheckIfLosing ();
	}	
}
