/*
 * Sets up a level scene when it loads. It applies the mute settings and theme colour stored in
 * TheIndestructible, creates the level's bubbles, and places the top wall and the bubble group by
 * game mode. It then starts the cannon, shows the selected hero and that hero's special-ability
 * sprites, and passes world and level to ScoreBoard for score keys. Input stays blocked by
 * meniu_pauza until a coroutine clears it half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PentruLevel : MonoBehaviour
{

    public float pozitie_per, pozitie_per_arc, pozitie_pe_x_bule, poz_x, y_puzzle, y_arcade;
    public GameObject planeta, pamant;
    public GameObject heroes;
    public GameObject peretesus;
    public GameObject perete_sprite;
    public GameObject nivel;
    public GameObject bule;
    public GameObject tunul;
    public Uni2DSprite cannon_front, cannon_back, cannon_stone;
    private int index;
    public Camera maincam;
    public UISprite special1, special2;
    public AudioSource music, SFX;
    private GameObject hero;


    void Start()
    {
        Resources.UnloadUnusedAssets();
        music.mute = TheIndestructible.MusicMuted;
        SFX.mute = TheIndestructible.SoundMuted;
        planeta.GetComponent<Uni2DSprite>().VertexColor = TheIndestructible.theme_color;
        pamant.GetComponent<Uni2DSprite>().VertexColor = TheIndestructible.theme_color;
        perete_sprite.GetComponent<Uni2DSprite>().VertexColor = TheIndestructible.theme_color;

        bule = GameObject.Find("7.bule");
        bule.SetActive(true);

        // The move counter is reset before the bubbles and cannon are created, so each level
        // starts at zero moves.
        Cannon_Actions.nr_moves = 0;
        nivel.GetComponent<Generate_SelectedLevel>().CreateBubbles();

        // Puzzle and arcade use different wall and bubble heights. If joc matches neither mode,
        // the positions set in the scene are kept.
        if(TheIndestructible.joc==Static_values.puzzle)
        {
        peretesus.transform.position=new Vector3(peretesus.transform.position.x, pozitie_per, peretesus.transform.position.z);
        // The wall sprite takes the wall's x and sits 0.1 above the wall's new height.
        perete_sprite.transform.position=new Vector3(peretesus.transform.position.x, pozitie_per+0.1f, perete_sprite.transform.position.z);
        bule.transform.position=new Vector3(pozitie_pe_x_bule, y_puzzle, bule.transform.position.z);
        }
        if(TheIndestructible.joc==Static_values.arcade)
        {
        peretesus.transform.position=new Vector3(peretesus.transform.position.x, pozitie_per_arc, peretesus.transform.position.z);
        perete_sprite.transform.position=new Vector3(peretesus.transform.position.x, pozitie_per_arc+0.1f, perete_sprite.transform.position.z);
        bule.transform.position=new Vector3(pozitie_pe_x_bule, y_arcade, bule.transform.position.z);
        }

        // Camera depth always comes from the arcade wall value, whatever the mode: for example,
        // pozitie_per_arc 5 gives z = -10.
        maincam.transform.position=new Vector3(poz_x, maincam.transform.position.y, -pozitie_per_arc*2);

        tunul.GetComponent<Cannon_Actions>().StartCannonBubblesCreation();
        // Blocks input while the level is being set up; ClickPermission releases it after 0.5 s.
        TheIndestructible.meniu_pauza = true;
        EnableHero();
        // Frames are counted from zero, so hero 2 shows frame 1 on all three cannon sprites.
        cannon_back.spriteAnimation.FrameIndex=TheIndestructible.selected_hero-1;
        cannon_front.spriteAnimation.FrameIndex=TheIndestructible.selected_hero-1;
        cannon_stone.spriteAnimation.FrameIndex=TheIndestructible.selected_hero-1;
        ChangeSpecialSprite();
        // -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on during play.
        Screen.sleepTimeout = -1;

        StartCoroutine(ClickPermission());

        // These values feed ScoreBoard.scoreKey and the local best-score key.
        ScoreBoard.world = TheIndestructible.world;
        ScoreBoard.level = TheIndestructible.currentLevel;
    }

    private void EnableHero()
    {
        // Moves the first object tagged "hero" onto the heroes anchor and parents it there, so it
        // follows that anchor.
        hero = GameObject.FindGameObjectWithTag("hero");
        hero.transform.position = heroes.transform.position;
        hero.transform.parent = heroes.transform;
        hero.renderer.enabled = true;
    }

    private void ChangeSpecialSprite()
    {
        // Hero 0 uses hero 1's sprites. Any other value builds the name directly, for example hero
        // 3 gives "hero3_sp1" and "hero3_sp2".
        if (TheIndestructible.selected_hero == 0)
        {
            special1.spriteName = "hero1_sp1";
            special2.spriteName = "hero1_sp2";
        }
        else
        {
            special1.spriteName = "hero" + TheIndestructible.selected_hero + "_sp1";
            special2.spriteName = "hero" + TheIndestructible.selected_hero + "_sp2";
        }
    }

    IEnumerator ClickPermission()
    {
        yield return new WaitForSeconds(0.5f);
        TheIndestructible.meniu_pauza = false;
        // Input is released only after this delay, so taps during scene start-up are ignored.
        Cannon_Actions.bubbleStopped = true;
    }
}
