// Stand-in for NGUI's UISprite: a sprite widget holding its atlas sprite name, depth, size and tint.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public int depth;
	public float alpha = 1f;
	public int width;
	public int height;
	public Color color = Color.white;
}
