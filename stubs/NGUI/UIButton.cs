// Stand-in for NGUI's UIButton: the sprite names the button shows in its normal, hover and pressed states.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
}
