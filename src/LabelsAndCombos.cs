/*
 * Shows floating score and combo labels on the NGUI overlay at the screen positions of world-space
 * balls. Start copies inspector references into static fields so the static coroutines can reach
 * them. BallPosition and ScorePerBall are read index by index, so they must be filled in parallel
 * before ChangeLabels consumes them. Positions are converted from main-camera viewport space into
 * NGUI camera space.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class LabelsAndCombos : MonoBehaviour {
	
	public GameObject combos;
	public Camera NGUICam;
	public string LabelName;
	public static List<Vector3> BallPosition;
	public static List<int> ScorePerBall;
	public static GameObject[] UsedLabels;
	public static Camera NGUICamera;
	public static GameObject usedlabel;
	public static GameObject combolabel;
	public static bool rocket_Activated;

	void Start()
	{
		combolabel = combos;
		BallPosition = new List<Vector3>();
		ScorePerBall = new List<int>();
		NGUICamera = NGUICam;
	}
	
	public static IEnumerator ChangeLabels()
	{
		// Without a rocket, the labels wait 0.2 s before appearing; with a rocket active, they
		// appear at once.
		if(rocket_Activated == false)
			yield return new WaitForSeconds(0.2f);

		for(int i=0 ; i< ScorePerBall.Count ; i++)
		{
			usedlabel = ObjectPool.instance_labeled.GetObjectForType("ScorePerBall_Label", false);
			usedlabel.transform.parent = NGUICamera.transform.GetChild(0);
			usedlabel.transform.position = NGUICamera.ViewportToWorldPoint(Camera.main.WorldToViewportPoint(BallPosition[i]));
			// Zeroes local z so the label lies on its parent's plane after being placed in world
			// space.
			usedlabel.transform.localPosition = new Vector3(usedlabel.transform.localPosition.x, usedlabel.transform.localPosition.y, 0f );
			usedlabel.GetComponent<UILabel>().text = ScorePerBall[i].ToString();
			usedlabel.GetComponent<UILabel>().alpha = 1f;
		}
		// Fresh lists replace the consumed ones, so the next batch starts empty.
		BallPosition = new List<Vector3>();
		ScorePerBall = new List<int>();
	}
	
	public static IEnumerator ChangeComboLabel(Vector3 min_position)
	{
		yield return new WaitForSeconds(0.2f);
		combolabel.transform.position = NGUICamera.ViewportToWorldPoint(Camera.main.WorldToViewportPoint(min_position));
		combolabel.transform.localPosition = new Vector3(combolabel.transform.localPosition.x, combolabel.transform.localPosition.y, 0f );
		
		combolabel.transform.GetChild(0).GetComponent<UILabel>().alpha = 1f;
		combolabel.transform.GetChild(1).GetComponent<UILabel>().alpha = 1f;
		
		// Child 0 shows 100 points per combo step and child 1 shows the multiplier, so a
		// combo_counter of 3 shows 300 and "combo x3".
		combolabel.transform.GetChild(0).GetComponent<UILabel>().text = (100 * TheIndestructible.combo_counter).ToString();
		combolabel.transform.GetChild(1).GetComponent<UILabel>().text = "combo x" + TheIndestructible.combo_counter.ToString();
		
		combolabel.transform.GetChild(0).gameObject.SetActive(true);
		combolabel.transform.GetChild(1).gameObject.SetActive(true);
	}
}
