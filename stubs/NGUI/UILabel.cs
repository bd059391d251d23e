// Stand-in for NGUI's UILabel: a text widget holding its text, alpha and font size.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
	public float alpha = 1f;
	public int fontSize;
}
