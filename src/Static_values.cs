/*
 * Shared constants: object tags, the game-mode codes read by TheIndestructible.joc checks, bubble
 * radii, animation clip indexes for heroes and monsters, bubble colour codes, and Facebook button
 * state labels.
 */
using UnityEngine;

public class Static_values : MonoBehaviour 
{
	
	public const string bila = "bila";
    public const string todestroy = "todestroy";
    public const string hero = "hero";
    /// <summary>
    /// The mode codes are compared with TheIndestructible.joc. ScoreBoard turns puzzle into "p" and
    /// every other value into "a".
    /// </summary>
    public const int puzzle = 1;
    public const int arcade = 2;
    public const float bubble_radius = 0.66f;
    public const float radius1 = 0.5f; //cand o bula e lipita
    public const float radius2 = 1.1f; //cand o bula e nelipita

    // eroi
    public const int BaseIdle = 0;
    public const int Idle1 = 1;
    public const int Idle2 = 2;
    public const int Idle3 =3;
    public const int CannonIdle =4;
    public const int Death = 5;
    public const int Transform=6;
    public const int SpecialDeath =4;

    // monstrisori
    public const int Monster_IdleBase = 0;
    public const int Monster_Idle2 = 1;
    public const int Monster_Happy = 2;
    public const int Monster_Sad = 3;
    public const int Monster_Button = 4; 

    // color
    public const int ColorYellow = 1;
    public const int ColorRed = 2;
    public const int ColorGreen = 3;
    public const int ColorBlue = 4;
    public const int ColorPurple = 5;
    public const int ColorPink = 6;
    public const int ColorCyan = 7;
    public const int ColorOrange = 8;
    public const int ColorCoin = 10;
    public const int ColorRock = 11;
    public const int ColorEmpty = 12;
    public const int ColorIce = 13;
    public const int ColorRainbow = 14;
    public const int ColorLightning = 15;
    public const int ColorRainbowSpecial = 16;
    public const int ColorBomb = 17;

	// FacebookButtons_Kind_of_State
	public const string FB_loggedIn = "logged in";
	public const string FB_loggedOut = "logged out";
	public const string FB_logIn = "Login called";
	public const string FB_logOut = "Logout called";
}
