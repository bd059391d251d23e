// Stand-in for NGUI's UISlider: a bar whose fill is a value from 0 to 1.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float value;
}
