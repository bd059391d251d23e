/*
 * Carries a thrown bubble from flight to placement and match resolution. StartOverlap polls each
 * fixed update while the object is named "altceva" and not kinematic. Touching a "bila" or the
 * roof runs BubbleActions, and a side wall flips the cannon direction with a short debounce.
 * BubbleActions freezes the bubble, asks the cannon for the next one and snaps it to the grid.
 * AtCollisionActions then renames it "bila(Clone)", and 0.1 s later TheActions flood-fills
 * same-colour neighbours, scores and tags matches, nudges neighbours through Lerping and hands off
 * to Specials_methods. Much of the state touched (counters, scores, Vecinii, combo) is static and
 * shared with other scripts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ThrownBubble : MonoBehaviour
{
    public AudioClip  side_wall_hit1, side_wall_hit2, side_wall_hit3, connect, roof, down, link;
    public AudioSource x;
    /// <summary>
    /// Set on a side-wall bounce and cleared 0.05 s later by TheoryChecker. A single wall contact
    /// that lasts several fixed updates therefore flips the direction only once.
    /// </summary>
    private bool cristisTheoryChecker;  //to fix "The Theory of everything" bug
    private int random;

    private int i, lungimea, lungimeIce; //local parameters for fast looping,indexes
    private int index;

    /// <summary>
    /// In DestroySameColor this indexes HitBubbles. It ends one past the last written slot before
    /// being decremented.
    /// </summary>
    private int nr;     //its a modificator for BubbleDown script - works for the lerping extra animations

    private int scorePerBall;

    private float timpul;  //local parameter - good looking
    private float speed, startTime, journeyLength, distCovered, fracJourney;
    public float HalfBubblesDistance_x, BubblesDistance_y, BetweenBubblesDistance_x, Falling_value;
    public float Standard_Z, SameY_Limit, DifferentY_Limit;
    private AnimationManager animation_manager;  //animation manager contains the FINAL COLOR
    private Lerping lerping;

    private static int lengths;
    public Vector3 centrul_bilei, scale, larger_scale, pozitie_bullet, position;
    /// <summary>
    /// ActivateLerping does its work only while this is true and then clears it, so neighbours are
    /// nudged once per bubble.
    /// </summary>
    public bool once;  //"if" used once only
    public GameObject explosion, anim_culoare;
    public bool disco, notalike_exist;  //special bumps conditions

    public List<GameObject> SameColor, notAlike;
    private GameObject AllBubbles, PositionOnWall, CloneForIceBbl, explode, target, the_animation;
    private GameObject temp, perete_jos, anim;
    private Uni2DSprite hero;
    private Specials_methods specials_methods;
    private Collider[] hitColliders, vecini;
    private Vector3 gameobj_pos;
    private Vector3 centrul, centr;
    /// <summary>
    /// Static, so it is true while any bubble's LerpToNewPosition is still moving.
    /// </summary>
    public static bool isLerping = false;
    private Uni2DSprite transform_anim;

    void Start()
    {
        animation_manager = gameObject.GetComponent<AnimationManager>();
        specials_methods = gameObject.GetComponent<Specials_methods>();
        // Initialize runs before any Specials_methods list is used by the methods below.
        specials_methods.Initialize();

        SameColor = new List<GameObject>();
        notAlike = new List<GameObject>();

        //sound
        x = GameObject.Find("AudioSourceSFX").GetComponent<AudioSource>();
        AllBubbles = GameObject.Find("toate_bilele");
        perete_jos = GameObject.Find("peretejos");
        PositionOnWall = GameObject.Find("StartWallPosition");
        // Vecinii is static, so every bubble that starts resets the shared neighbour list.
        AnimationManager.Vecinii = new List<GameObject>();

        //used for the bubble to be able to return (if connection isn't done, ant the bubble is thrown again)
        if (gameObject.name == "bullet")
            pozitie_bullet = gameObject.transform.position;  //entering this condition only for the bullet
    }

    /// <summary>
    /// Stops when the bubble turns kinematic. Other names keep the loop waiting without acting.
    /// </summary>
    public IEnumerator StartOverlap()
    {
        gameObject.transform.parent = AllBubbles.transform;

        while (true)
        {
            if (gameObject.name == "altceva")
            {
                if (!gameObject.rigidbody.isKinematic)
                {
                    hitColliders = Physics.OverlapSphere(transform.position, 0.33f);
                    foreach (Collider coll in hitColliders)
                    {
                        // Takes the first non-trigger collider, other than itself, that is a
                        // "bila"-tagged bubble or the roof. The break makes sure only one
                        // collision is handled per step.
                        if ((coll.gameObject.tag == "bila" || coll.gameObject.name == "peretesus") && coll.gameObject != gameObject && !coll.isTrigger)
                        {
                            BubbleActions(coll);
                            break;
                        }
                        if (!cristisTheoryChecker)
                        {
                            if (coll.gameObject.name.StartsWith("perete_"))
                            {
                                // Random.Range with ints excludes the upper bound, so random is 1,
                                // 2 or 3 and one of the three wall clips plays.
                                random = Random.Range(1, 4);
                                switch (random)
                                {
                                    case 1 :
                                        x.clip = side_wall_hit1;
                                        break;
                                    case 2 :
                                        x.clip = side_wall_hit2;
                                        break;
                                    case 3 :
                                        x.clip = side_wall_hit3;
                                        break;
                                }
                                x.Play();
                                Cannon_Actions.direction = new Vector3(-Cannon_Actions.direction.x, Cannon_Actions.direction.y, Cannon_Actions.direction.z);
                                cristisTheoryChecker = true;
                                StartCoroutine(TheoryChecker());
                            }
                        }
                    }            
                }
                else yield break;
            }
            yield return new WaitForFixedUpdate();
        }                      
    }

    private IEnumerator TheoryChecker()
    {
        yield return new WaitForSeconds(0.05f);
        cristisTheoryChecker = false;
    }

    private void BubbleActions(Collider coll)
    {
        //final actions of the collision
        rigidbody.isKinematic = true;
        // The next bubble is requested before placement so the cannon can reload while this one
        // settles.
        gameObject.transform.parent = AllBubbles.transform;
        gameObject.GetComponent<AnimationManager>().tunul.GetComponent<Cannon_Actions>().CreateNextBubble();
        gameObject.GetComponent<AnimationManager>().tunul.GetComponent<Cannon_Actions>().PtCulori();

        // cream animatiile in functie de bubbles si raportarea la perete
        if(coll.gameObject.name.EndsWith("bilasus(Clone)") || coll.gameObject.name == "bila(Clone)")
        {
            x.clip = link;
            x.Play();
            BubblePosition(coll.transform.position, coll.transform.localScale.x);
            AtCollisionActions(coll);
        }
        else if (coll.gameObject.name == "peretesus")
        {
            x.clip = roof;
            x.Play();
            OnWallPosition();
            // OnWallPosition has already picked the column. This line forces the y onto the wall
            // row at once, even when puzzle mode goes on to lerp.
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, PositionOnWall.transform.position.y,
                gameObject.transform.position.z);
            AtCollisionActions(coll);
        }

        perete_jos.GetComponent<Losing_Script>().CheckIfLosing();
    }

    private void AtCollisionActions(Collider coll)
    {
        //tutoriales counter
        if (TheIndestructible.joc == Static_values.arcade)
            Cannon_Actions.nr_moves = 1;
        else Cannon_Actions.nr_moves++;
        
        gameObject.transform.parent = AllBubbles.transform;

        // These stop only coroutines this component started by name: StartOverlap is one;
        // TranslateCoroutine runs on Specials_methods, so this stop does not reach it.
        StopCoroutine("TranslateCoroutine");
        // These string stops only end coroutines started by name on this component.
        StopCoroutine("StartOverlap");

        // The bubble is enlarged and its collider radius set before the rename, so later overlap
        // searches see the placed size.
        ReScaling();
        gameObject.name = "bila(Clone)";             
        AnimatiiLaColiziune(gameObject);

        if (Cannon_Actions.nr_moves % 7 != 0)
            Cannon_Actions.bubbleStopped = true;

        StartCoroutine(TheActions(coll));
    }


    // make actions for every sample cut!
    IEnumerator TheActions(Collider coll)
    {
        // The match logic runs 0.1 s after the collision, not on the collision frame.
        yield return new WaitForSeconds(0.1f);

        centrul_bilei = gameObject.transform.renderer.bounds.center; //ball's center

        // The thrown bubble counts toward the match size, and because it is already in the list
        // the flood fill will not add it again.
        SameColor.Add(gameObject);  // add it to the bubble list :D
        CheckAndAddToLists(centrul_bilei, Static_values.radius1);   // make the specific actions according to collider color
        // DestroySameColor relies on SameColor and notAlike having just been filled by
        // CheckAndAddToLists, so the order matters.
        DestroySameColor();  //open connection animations - associated to every sample cut
        ActivateLerping(centrul_bilei, Static_values.radius1);   //bunch of extra actions that solve the collision force

        RemoveScript(coll);  // stop ball rotation
    }
    
    
    void ActivateLerping(Vector3 centrul, float radius){
        notalike_exist = false;
        if (once == true) 
        {
            hitColliders = Physics.OverlapSphere(centrul, radius);
            // First pass: notalike_exist becomes true if any collider in range with an
            // AnimationManager has a colour different from this bubble's.
            for (i = 0; i < hitColliders.Length; i++)
                if (hitColliders[i].GetComponent<AnimationManager>() && hitColliders[i].GetComponent<AnimationManager>().culoarea != 
                    gameObject.GetComponent<AnimationManager>().culoarea)
                {
                    notalike_exist = true;
                    break;
                }

            for (i = 0; i < hitColliders.Length; i++)
            {
                // Each other "bila" neighbour may fire its rainbow or lightning reaction. A
                // neighbour whose Lerping is disabled is registered in Vecinii and has its Lerping
                // started toward this bubble, and the enabled check keeps a running lerp from
                // being reconfigured.
                if (hitColliders[i].gameObject != gameObject && hitColliders[i].tag == "bila")
                {

                    if (TheIndestructible.LevelContainsRainbow && hitColliders[i].gameObject.GetComponent<AnimationManager>().culoarea == Static_values.ColorRainbow)
                        hitColliders[i].GetComponent<RainbowBubble>().Rainbow_Bubble(gameObject.collider);
                    if (TheIndestructible.LevelContainsLightning && hitColliders[i].GetComponent<AnimationManager>().culoarea == Static_values.ColorLightning)
                        hitColliders[i].GetComponent<LightningBubble>().Lightning_actions(gameObject);
                    if (hitColliders[i].gameObject.GetComponent<Lerping>() != null && !hitColliders[i].gameObject.GetComponent<Lerping>().enabled)
                    {
                        AnimationManager.Vecinii.Add(hitColliders[i].gameObject);
                        lerping = hitColliders[i].gameObject.GetComponent<Lerping>();
                        lerping.bule = AllBubbles;
                        lerping.perete_jos = perete_jos;
                        lerping.obiectul = gameObject;
                        lerping.enabled = true;

                    }
                       


                }
                else
                {
                    // Non-bubble colliders, including this bubble, matter only on every seventh
                    // move. Since && binds tighter than ||, the roof alone calls the wall down,
                    // while a "todestroy" collider does so only if no differently coloured bubble
                    // is near.
                    if (Cannon_Actions.nr_moves % 7 == 0)
                    {
                        if (hitColliders[i].name == "peretesus" || hitColliders[i].tag == "todestroy" && !notalike_exist)
                        {
                            Cannon_Actions.callWallDown = true;
                        }
                        else Cannon_Actions.bubbleStopped = true;
                    }

                }
            }
            // The totals are reset after the scan, and totalLista records how many neighbours were
            // started.
            AnimationManager.totalLista = AnimationManager.Vecinii.Count;
            AnimationManager.total = 0;


            once = false;
        }
    }

    /// <summary>
    /// Walks notAlike from last to first. For each bubble, IsAttachedToWall fills
    /// specials_methods.toDestroy; a result of 0 discards that list, and anything else scores and
    /// tags its entries before emptying it.
    /// </summary>
    private void NotAlikeBubbles(int numar)
    {
        lungimea = notAlike.Count - 1;
        while (lungimea >= 0)
        {
            centrul = notAlike[lungimea].gameObject.transform.renderer.bounds.center;
            if (specials_methods.IsAttachedToWall(centrul, Static_values.radius1, numar, 1) == 0)
                specials_methods.EmptyLists(specials_methods.toDestroy);
            else
            {
                for (i = specials_methods.toDestroy.Count - 1; i >= 0; i--)
                {
                    // The score grows with the index. For three entries, i = 2, 1, 0 gives 85, 80
                    // and 75.
                    scorePerBall = 75 + i*5;
                    stats.scorul += scorePerBall;
                    specials_methods.toDestroy[i].gameObject.tag = "todestroy";
                    // The DeathBringer check keeps a bubble already doomed by a match from being
                    // labelled or counted twice.
                    if (!specials_methods.DeathBringer.Contains(specials_methods.toDestroy[i]))
                    {
                        LabelsAndCombos.BallPosition.Add(specials_methods.toDestroy[i].transform.position);
                        LabelsAndCombos.ScorePerBall.Add(scorePerBall);
                        Winning_Script.AttachedToWallChecker++;
                        specials_methods.DeathBringer.Add(specials_methods.toDestroy[i]);
                    }
                }
                specials_methods.EmptyLists(specials_methods.toDestroy);
            }

            lungimea--;
        }
    }

    // positioning bubbles in odd/even rows
    public void OnWallPosition()
    {
        // Checks columns index = -1 down to -12, and setting index to -12 ends the loop after a
        // hit. For example, with spacing 0.5, wall x -3 and bubble x -2.6, index -1 matches (-0.4
        // > -0.5). Since -2.6 > -2.75, the bubble snaps to x -2.5. If no branch matches,
        // gameobj_pos keeps whatever it last held.
        for (index = -1; index >= -12; index--)
        {
            if (PositionOnWall.transform.position.x - gameObject.transform.position.x > BetweenBubblesDistance_x * index)
            {
                if (gameObject.transform.position.x <= PositionOnWall.transform.position.x -
                    BetweenBubblesDistance_x * (index + 1) + BetweenBubblesDistance_x/2.0f)
                {
                    gameobj_pos = new Vector3(PositionOnWall.transform.position.x - BetweenBubblesDistance_x*(index+1),
                        PositionOnWall.transform.position.y, gameObject.transform.position.z);
                    index = -12;
                }
                else
                {
                    gameobj_pos = new Vector3(PositionOnWall.transform.position.x - BetweenBubblesDistance_x*index,
                        PositionOnWall.transform.position.y, gameObject.transform.position.z);
                    index = -12;
                }
            }
            else if (PositionOnWall.transform.position.x - gameObject.transform.position.x == BetweenBubblesDistance_x * index)
            {
                gameobj_pos = new Vector3(PositionOnWall.transform.position.x - BetweenBubblesDistance_x*index,
                    PositionOnWall.transform.position.y, gameObject.transform.position.z);
                index = -12;
            }
        }
        // Past x 3.85 the bubble is placed eleven spacings right of the wall start, whatever the
        // loop chose.
        if (gameObject.transform.position.x > 3.85f)
        {
            gameobj_pos = new Vector3(PositionOnWall.transform.position.x + BetweenBubblesDistance_x * 11,
                        PositionOnWall.transform.position.y, gameObject.transform.position.z);
        }

        // Only puzzle mode animates the snap. Other modes teleport the bubble.
        if (TheIndestructible.joc == Static_values.puzzle)
            StartCoroutine("LerpToNewPosition", gameobj_pos);
        else gameObject.transform.position = gameobj_pos;
    }

    /// <summary>
    /// Classifies the bubble against the one it hit using a band of a quarter of the hit bubble's
    /// scale on y. With scale 0.5 at y 1, y from 0.875 to 1.125 counts as the same row and goes
    /// beside it. Above or below goes half a scale sideways and one row up or down, and SameY_Limit
    /// and DifferentY_Limit send edge cases to the inward side.
    /// </summary>
    public void BubblePosition(Vector3 collider_position, float collider_scale)
    {
        gameobj_pos = gameObject.transform.position;
         // ball in the same level
        if (gameobj_pos.y >= collider_position.y - collider_scale/4.0f && gameobj_pos.y <= collider_position.y + collider_scale/4.0f)
        {
            // to the right
            if (gameobj_pos.x > collider_position.x)
            {
                //to the right, higher level (upper)
                if (collider_position.x >= SameY_Limit)
                    gameobj_pos = new Vector3(collider_position.x + collider_scale/2.0f, collider_position.y - 
                        BubblesDistance_y, gameobj_pos.z);
                else gameobj_pos = new Vector3(collider_position.x + collider_scale, collider_position.y, gameobj_pos.z);
            }

            // to the left
            else if (collider_position.x <= -SameY_Limit)
                gameobj_pos = new Vector3(collider_position.x - collider_scale/2.0f, collider_position.y -
                    BubblesDistance_y, gameobj_pos.z);
            else gameobj_pos = new Vector3(collider_position.x - collider_scale, collider_position.y, gameobj_pos.z);
        }
        // ball above
        else if (gameobj_pos.y >= collider_position.y + collider_scale/4.0f)
        {
             // right
            if (gameobj_pos.x > collider_position.x)
            {
                gameobj_pos = new Vector3(collider_position.x + collider_scale/2.0f, collider_position.y + BubblesDistance_y,
                    gameobj_pos.z);
            }
            else
            {
                gameobj_pos = new Vector3(collider_position.x - collider_scale/2.0f, collider_position.y + BubblesDistance_y,
                    gameobj_pos.z);
              
            }
        }
        // ball below
        else if (gameobj_pos.y <= collider_position.y - collider_scale/4.0f)
        {
            // right
            if (gameobj_pos.x > collider_position.x)
            {
                // Near the right limit a bubble below and to the right is placed lower-left
                // instead. The branch after this one mirrors that rule on the left side.
                if (collider_position.x >= DifferentY_Limit)
                    gameobj_pos = new Vector3(collider_position.x - collider_scale/2.0f, collider_position.y - BubblesDistance_y,
                        gameobj_pos.z);
                else
                    gameobj_pos = new Vector3(collider_position.x + collider_scale/2.0f, collider_position.y -
                        BubblesDistance_y, gameobj_pos.z);

            }

            else if (collider_position.x < -DifferentY_Limit )
                gameobj_pos = new Vector3(collider_position.x + collider_scale/2.0f, collider_position.y -
                        BubblesDistance_y, gameobj_pos.z);
            else
                gameobj_pos = new Vector3(collider_position.x - collider_scale/2.0f, 
                        collider_position.y - BubblesDistance_y, gameobj_pos.z);
        }


        if (TheIndestructible.joc == Static_values.puzzle)
            StartCoroutine("LerpToNewPosition", gameobj_pos);
        else  gameObject.transform.position = gameobj_pos;

    }

    /// <summary>
    /// Each frame lerps from the current position by a fraction that grows at speed 2 over the
    /// journey length. Once the fraction reaches 1, Lerp lands exactly on the target, the equality
    /// check ends the loop and isLerping clears. A target equal to the start ends at once, without
    /// dividing.
    /// </summary>
    IEnumerator LerpToNewPosition(Vector3 new_position)
    {
        speed = 2.0f;
        startTime = Time.time;
        journeyLength = Vector3.Distance(gameObject.transform.position, new_position);
        while (true)
        {
            isLerping = true;
            if (gameObject.transform.position != new_position)
            {
                distCovered = (Time.time - startTime) * speed;
                fracJourney = distCovered/journeyLength;
                gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, new_position, fracJourney);
            }
            else
            {
                isLerping = false;
                yield break;
            }


            yield return new WaitForEndOfFrame();
        }
    }

    // play the connection animations, simple, medium and rare cases : )
    void DestroySameColor()
    {

        // A match needs at least three bubbles of one colour, counting the thrown one.
        if (SameColor.Count > 2)
        {
            x.PlayOneShot(connect);
            // The combo is capped at 7.
            if (TheIndestructible.combo_counter < 7)
                TheIndestructible.combo_counter++;
            if (TheIndestructible.LevelContainsIce)
                IceFunction();
            // The thrown bubble is tagged, counted and labelled at a flat 50 up front. Putting it
            // in DeathBringer makes the loop below skip its label.
            gameObject.tag = "todestroy";
            Winning_Script.AttachedToWallChecker++;
            LabelsAndCombos.BallPosition.Add(gameObject.transform.position);
            LabelsAndCombos.ScorePerBall.Add(50);
            specials_methods.DeathBringer.Add(gameObject);

            // Score is Count*50, plus 100 per combo step from combo 2 up, plus the per-ball values
            // below. With four matched bubbles, the base is 200 and the loop adds 55, 50, 50, 50.
            stats.scorul += SameColor.Count * 50;
            if (TheIndestructible.combo_counter >= 2)
            {
                hero = GameObject.FindGameObjectWithTag("hero").GetComponent<Uni2DSprite>();
                hero.GetComponent<BubbleListContainer>().ChangeAnim(hero, Static_values.Monster_Happy);
            }
            if (TheIndestructible.combo_counter >= 2)
                stats.scorul += 100 * TheIndestructible.combo_counter;

            for (i = SameColor.Count - 1, nr = 0; i >= 0; i--)
            {
                if (i > 2)
                    scorePerBall = 50 + (i-2)*5;
                else scorePerBall = 50;
                stats.scorul += scorePerBall;
                SameColor[i].gameObject.tag = "todestroy";
                if (!specials_methods.DeathBringer.Contains(SameColor[i]))
                {
                    LabelsAndCombos.BallPosition.Add(SameColor[i].transform.position);
                    LabelsAndCombos.ScorePerBall.Add(scorePerBall);
                    Winning_Script.AttachedToWallChecker++;
                    specials_methods.DeathBringer.Add(SameColor[i]);
                }
                specials_methods.HitBubbles[nr] = SameColor[i].gameObject.transform.position;
                nr++;
            }

            specials_methods.EmptyLists(SameColor);

            // nr becomes the last written HitBubbles index, which NotAlikeBubbles passes on to
            // IsAttachedToWall.
            nr--;
            NotAlikeBubbles(nr);

        }
        else
        {
            // No match resets the combo and clears both lists without scoring.
            TheIndestructible.combo_counter = 0;
            specials_methods.EmptyLists(SameColor);
            specials_methods.EmptyLists(notAlike);
        }

    }

    // main function - same color list, notAlike list
    void CheckAndAddToLists(Vector3 centrul, float radius)
    {
        // A recursive flood fill: each newly found same-colour "bila" searches around its own
        // centre, and the Contains check keeps the recursion finite. Differently coloured bubbles
        // touching any member go to notAlike once.
        hitColliders = Physics.OverlapSphere(centrul, radius);

        foreach (Collider coll in hitColliders)
        {
            if (coll.gameObject.tag == "bila")
            {
                if (coll.gameObject.GetComponent<AnimationManager>().culoarea == animation_manager.culoarea)
                {
                    if (!SameColor.Contains(coll.gameObject))
                    {
                        SameColor.Add(coll.gameObject);
                        centr = coll.gameObject.transform.renderer.bounds.center;
                        CheckAndAddToLists(centr, Static_values.radius1);
                    }
                }
                else
                    if (!notAlike.Contains(coll.gameObject))
                        notAlike.Add(coll.gameObject);
            }
        }
    }

    //function of ice - needs prefab for it
    void IceFunction()
    {

        // Collects the ice-coloured "bilasus(Clone)" neighbours of every matched bubble. This must
        // run before SameColor is emptied, and CloneForIceBbl is taken from its last entry.
        for (lungimea = SameColor.Count - 1; lungimea >= 0; lungimea--)
        {
            vecini = Physics.OverlapSphere(SameColor[lungimea].transform.renderer.bounds.center, Static_values.radius1);

            for (index = 0; index < vecini.Length; index++)
            {
                if (vecini[index].gameObject.name == "bilasus(Clone)" && 
                    vecini[index].gameObject.GetComponent<AnimationManager>().culoarea == Static_values.ColorIce &&
                    !gameObject.GetComponent<Specials_methods>().IceBubbles.Contains(vecini[index].gameObject))
                    gameObject.GetComponent<Specials_methods>().IceBubbles.Add(vecini[index].gameObject);
            }
        }

        CloneForIceBbl = SameColor[SameColor.Count - 1];
        StartCoroutine(CreateIce());
    }

    IEnumerator CreateIce()
    {
        // After 0.3 s each collected ice bubble takes the donor's material colour and culoarea.
        // Its animation child is swapped for a pooled one of the donor's type and its idle
        // animations restart. A new colour is registered in TheIndestructible once, and entries
        // are removed from last to first.
        yield return new WaitForSeconds(0.3f);
        List<GameObject> IceBubbles = gameObject.GetComponent<Specials_methods>().IceBubbles;
        lungimeIce = IceBubbles.Count - 1;
        while (lungimeIce >= 0)
        {
            IceBubbles[lungimeIce].renderer.material.color = CloneForIceBbl.renderer.material.color;
            IceBubbles[lungimeIce].GetComponent<AnimationManager>().culoarea = CloneForIceBbl.GetComponent<AnimationManager>().culoarea;

            ObjectPool.instance.PoolObject(IceBubbles[lungimeIce].transform.GetChild(0).gameObject);

            anim = ObjectPool.instance.GetObjectForType(CloneForIceBbl.transform.GetChild(0).name, false);

            anim.transform.position = IceBubbles[lungimeIce].transform.position;
            anim.transform.parent = IceBubbles[lungimeIce].transform;
            IceBubbles[lungimeIce].GetComponent<AnimationManager>().StopCoroutine("StartAnimating");


            AnimatiiLaColiziune(IceBubbles[lungimeIce]);
            IceBubbles[lungimeIce].GetComponent<AnimationManager>().rainbow = true;
            IceBubbles[lungimeIce].GetComponent<AnimationManager>().done_transforming = false;
            IceBubbles[lungimeIce].GetComponent<AnimationManager>().CreateIdleAnimations();

            if (!TheIndestructible.materia.Contains(IceBubbles[lungimeIce].renderer.material.color))
            {
                TheIndestructible.materia.Add(IceBubbles[lungimeIce].renderer.material.color);
                TheIndestructible.texturesL.Add(IceBubbles[lungimeIce].GetComponent<AnimationManager>().culoarea);
            }

            IceBubbles.RemoveAt(lungimeIce);
            lungimeIce--;
        }
    }

    public void AnimatiiLaColiziune(GameObject GO)
    {
        // Only bubbles not yet doomed and with culoarea below 9 get the transform animation.
        if (GO.tag != "todestroy" && GO.GetComponent<AnimationManager>().culoarea < 9)
            InstantiateAnimation(GO);
    }

    private void InstantiateAnimation(GameObject GO)
    {
        transform_anim = GO.transform.GetChild(0).GetComponent<Uni2DSprite>();

        transform_anim.spriteAnimation.StartClipIndex = Static_values.Transform;
        transform_anim.spriteAnimation.Start(transform_anim);

        // The clip length in seconds; timpul is later passed as the sprite-change delay.
        timpul = transform_anim.spriteAnimation.FrameCount / transform_anim.spriteAnimation.FrameRate;
    }

    private void ReScaling()
    {
        gameObject.transform.localScale = larger_scale;
        // The collider radius is set along with the larger scale so later overlap checks match the
        // enlarged bubble.
        gameObject.GetComponent<SphereCollider>().radius = 0.035f;
    }

    //remove rotation script/set proper tag and start corouth to remove textures
    void RemoveScript(Collider coll)
    {
        
        // BringDeath runs before the tag is reset. A bubble already tagged "todestroy" keeps that
        // tag.
        specials_methods.BringDeath();

        if (gameObject.tag != "todestroy")
            gameObject.tag = "bila";

        gameObject.GetComponent<ThrownBubble>().enabled = false; //stop rotation
        StartCoroutine(gameObject.GetComponent<Specials_methods>().RemoveBila_Script());
        // bullet != can be revert
        if (gameObject.name != "bullet")
        {
            // The static bottom wall is set before ChangeSprite starts. timpul comes from the last
            // InstantiateAnimation call.
            CollisionSpriteChanging.perete_jos = perete_jos;
            StartCoroutine(CollisionSpriteChanging.ChangeSprite(gameObject, timpul, 
            coll.gameObject, AllBubbles, Falling_value));
        }
    }
}
