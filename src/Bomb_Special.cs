/*
 * Handles a special bomb bubble. Hitting an object whose name starts with "perete_" flips the x of
 * the shared cannon direction; any other hit sets off the blast. BombActions gathers the bomb and
 * every "bila"-tagged collider within radius into Specials_methods.HitByBomb. It then tags,
 * animates and counts them, hits their neighbours, empties the list and hands the count to
 * CheckOrDestroy. Start must run first so specials_methods is set and initialized.
 */
using UnityEngine;

public class Bomb_Special : MonoBehaviour 
{

    Vector3 centrul_bilei, explosion_Z_position;
    public float radius;
    public GameObject explosion;
    private Specials_methods specials_methods;
    public GameObject tunul;
    Collider[] coll;


    public void Start()
    {
		// ExplodeAnimation subtracts this offset, so the explosion spawns 4 units lower in z than
		// the bomb.
		explosion_Z_position = new Vector3(0, 0, 4.0f);
        specials_methods = gameObject.GetComponent<Specials_methods>();
        specials_methods.Initialize();
    }

    void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.name.StartsWith("perete_"))
             Cannon_Actions.direction = new Vector3(-Cannon_Actions.direction.x, Cannon_Actions.direction.y, Cannon_Actions.direction.z);
        else
        {
            centrul_bilei = gameObject.transform.renderer.bounds.center;

            BombActions(centrul_bilei, radius);
            // After the blast the bomb freezes and takes the placed-bubble name. The cannon is
            // then told to make the next bubble.
            gameObject.rigidbody.isKinematic = true;
            gameObject.name = "bila(Clone)";
            Cannon_Actions.bubbleStopped = true;
            tunul.GetComponent<Cannon_Actions>().CreateNextBubble();
        }
    }


    public void BombActions(Vector3 center, float radius)
    {
        int nr = 0;
        // The bomb adds itself only while it still has a rigidbody, so it is destroyed along with
        // its targets.
        if (gameObject.rigidbody)
        {
            specials_methods.HitByBomb.Add(gameObject);
        }

        coll = Physics.OverlapSphere(center, radius );
        foreach (Collider col in coll)
        {
            if (col.gameObject.tag == "bila" && !specials_methods.HitByBomb.Contains(col.gameObject))
            {
                specials_methods.HitByBomb.Add(col.gameObject);
            }
        }

        // nr ends as the number of hit objects. For example, the bomb plus 3 bubbles gives nr 4
        // and fills SpecialHitBubbles[0..3], so that array must be at least that long.
        for (int i = specials_methods.HitByBomb.Count - 1; i >= 0; i--)
        {
            specials_methods.HitByBomb[i].gameObject.tag = "todestroy";
            Winning_Script.AttachedToWallChecker++;

            // play death animations - special and usual ones
            specials_methods.HitByBomb[i].gameObject.GetComponent<AnimationManager>().DeathAnimations();
            specials_methods.SpecialHitBubbles[nr] = specials_methods.HitByBomb[i].gameObject.transform.position;
            nr++;
        }

        // Walking backwards lets RemoveAt(i) drop entries without shifting the ones still to
        // visit. The list is empty afterwards.
        for (int i = specials_methods.HitByBomb.Count - 1; i >= 0; i--)
        {
            centrul_bilei = specials_methods.HitByBomb[i].gameObject.transform.renderer.bounds.center;
            specials_methods.HitNeighbours(centrul_bilei, Static_values.radius1);
            specials_methods.HitByBomb.RemoveAt(i);
        }
        specials_methods.CheckOrDestroy(nr);
        ExplodeAnimation(explosion_Z_position);
    }

    void ExplodeAnimation(Vector3 extra_space)
    {
        Instantiate(explosion, gameObject.transform.position - extra_space, Quaternion.identity);
        if (gameObject.rigidbody)
            ObjectPool.instance.PoolObject(gameObject.transform.GetChild(0).gameObject);
    }
}
