using UnityEngine;

public class next_page : MonoBehaviour {
	public GameObject page1, page2, page3;
	public UILabel page_number_label;
	public static int page_nr = 1;
	/// <summary>
	/// current is static, so the shown page is shared by every instance; a scene load starts it
	/// again at page 1, as it does the pages.
	/// </summary>
	private static int current = 1;
	
	private void Start(){
		current = 1;
	}
	
	private void OnClick(){
		TwoPageSwitch();
	}
	
	private void ChangePage	(GameObject pg1, GameObject pg2, GameObject pg3){
		pg1.SetActive(true);
		pg2.SetActive(false);
		pg3.SetActive(false);
	}
	
	/// <summary>
	/// Only page1 and page3 alternate; page2 is left as it is.
	/// </summary>
	private void TwoPageSwitch(){
		if (current == 1){
			current = 2;
			page1.SetActive(false);
			page3.SetActive(true);
		}
		
		else{
			current = 1;
			page1.SetActive(true);
			page3.SetActive(false);
		}//1
		
		page_number_label.text = current.ToString();
	}
	
}
