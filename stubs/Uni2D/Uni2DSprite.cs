// Stand-in for Uni2D's sprite component: its vertex tint and its frame animation.
using UnityEngine;

public class Uni2DSprite : MonoBehaviour
{
	public Color VertexColor = Color.white;
	public Uni2DSpriteAnimation spriteAnimation = new Uni2DSpriteAnimation();
}
