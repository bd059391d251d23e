/*
 * Hides animObject on enable and shows it once after more than five seconds of frames; re-enabling
 * restarts the wait.
 */
using UnityEngine;

public class HeroHelper : MonoBehaviour {

	private const float waitTime = 5f;
	public GameObject animObject;
	private float timer;
	private bool isActive;
	void OnEnable()
	{
		timer = 0f;
		animObject.SetActive(false);
		isActive = false;
	}

	void Update()
	{
		timer += Time.deltaTime;
		if(timer> waitTime&&!isActive)
		{
			animObject.SetActive(true);
			isActive = true;
		}
	}

}
