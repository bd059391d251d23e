// Stand-in for NGUI's UIButton: the sprite names the button shows in its normal, hover and pressed
// states, and the onClick list (set in the inspector) run when the button is clicked.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		EventDelegate.Execute(onClick);
	}
}
