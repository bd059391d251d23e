/*
 * Drives the gas special from the touch to the reset. Gas_Science polls the first touch each frame
 * while gas_activated is set. A release calls OnClick_Gas_Actions, which aims at the lowest
 * bubble, shows the bullet and starts Lansare. When the bullet reaches that height, Lansare starts
 * the bullet's ChangeAnimation. The bullet then sets firstChild, secondChild and timp here and
 * starts HitTargetActions. That coroutine waits out the explosion animation, then hides and resets
 * the bullet and notifies the special button.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Gas_Special : MonoBehaviour
{
    public int child_nr, i;
    public float radius, timp;
    private float final_position, distance, time, minimul;
    public bool gas_activated;
    public GameObject special_button, firstChild, secondChild, init_pos;
    private Touch touch;
    private GameObject[] lista;

    public IEnumerator Gas_Science() // corutina
    {
        // Input is polled only after this 0.2 s delay.
        yield return new WaitForSeconds(0.2f);
        while (true)
        {
            if (gas_activated)
            {
                TouchHandler();
            }
            else
            {
                // Clearing gas_activated, as a release does, ends the polling on the next loop.
                yield break;
            }
            yield return null;
        }
    }

    private void TouchHandler()
    {
        if (Input.touches.Length > 0 && !TheIndestructible.meniu_pauza)
        {
            touch = Input.touches[0];
            if (ThrowingBubblePermission.permisiune && touch.phase == TouchPhase.Ended)
            {
                OnClick_Gas_Actions(gameObject.transform.GetChild(child_nr).gameObject);
            }
        }
    }

    private void MouseHandler()
    {
        if (!TheIndestructible.meniu_pauza && ThrowingBubblePermission.permisiune && Input.GetMouseButtonUp(0))
        {
            OnClick_Gas_Actions(gameObject.transform.GetChild(child_nr).gameObject);
        }
    }

    private void OnClick_Gas_Actions(GameObject selected_child)
    {
        gas_activated = false;
        // Returns the lowest y among "bila" objects, or 30 if there is none below 30.
        final_position = ReturnMin();
        // The larger gas aims 0.33 higher, so its lower row of rays lies at the lowest bubble. For
        // example, lowest 1.0 gives a target of 1.33.
        if (radius == 1.1f)
            final_position += 0.33f;
        // In arcade mode the target is lowered by an amount that depends on viteza: 0.66 at speed 1,
        // 0.44 at speed 2.
        if (TheIndestructible.joc == Static_values.arcade)
        {
            if (ArcadeSpeedManager.viteza == 1)
                final_position -= 0.66f;
            else if (ArcadeSpeedManager.viteza == 2)
                final_position -= 0.44000003f;
        }
        // Lansare uses this gap to set the speed.
        distance = final_position - selected_child.transform.position.y;
        selected_child.SetActive(true);
        StartCoroutine(Lansare(selected_child, final_position, distance));
    }

    public IEnumerator Lansare(GameObject bullet, float Yposition, float distance) // corutina
    {
        Vector3 directie = new Vector3(0, Yposition, 0);
        while (true)
        {
            if (bullet.transform.position.y < Yposition)
            {
                // For a target above, the speed is distance/1.2 units per second, so the climb
                // takes about 1.2 s. A distance of 6 gives 5 units per second.
                bullet.transform.Translate(directie.normalized * (distance / 1.2f) * Time.deltaTime);
            }
            else
            {
                // Started on the bullet's own component, so it runs there.
                bullet.GetComponent<Gas_Bullet>().StartCoroutine("ChangeAnimation");
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    public IEnumerator HitTargetActions(GameObject bullet) // corutina
    {
        // The animation length in seconds is frame count over frame rate. For example, 24 frames
        // at 12 fps gives 2 s.
        time = (secondChild.GetComponent<Uni2DSprite>().spriteAnimation.FrameCount) /
               (secondChild.GetComponent<Uni2DSprite>().spriteAnimation.FrameRate);
        // The wait is shortened by 0.4 s and by timp. For example, 2 - 0.4 - 0.1 gives 1.5 s.
        yield return new WaitForSeconds(time - 0.4f - timp);
        secondChild.GetComponent<Uni2DSprite>().spriteAnimation.Stop(true);
        bullet.SetActive(false);
        secondChild.SetActive(false);
        bullet.transform.parent.gameObject.SetActive(false);
        // Putting the bullet back at init_pos and showing firstChild again sets up the next use.
        bullet.transform.position = init_pos.transform.position;
        firstChild.SetActive(true);
        special_button.GetComponent<specials>().Deactivating_Specials();
    }

    private float ReturnMin()
    {
        minimul = 30;
        lista = GameObject.FindGameObjectsWithTag("bila");
        // The public field i serves as the counter, so it holds lista.Length afterwards.
        for (i = 0; i < lista.Length; i++)
        {
            if (minimul > lista[i].transform.position.y)
            {
                minimul = lista[i].transform.position.y;
            }
        }
        return minimul;
    }
}
