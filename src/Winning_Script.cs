/*
 * Checks for a win after a move. When no "bila"-tagged object remains, it pools and destroys the
 * object named "altceva" and shows the Win modal, unless Lose or Pause is already open, in which
 * case Win is hidden. Separately, while the red bar is shown, it finds the lowest bubble and
 * switches to the magenta bar once that bubble is more than 2.5 units from the bottom wall.
 * AttachedToWallChecker, which other scripts increment, is reset to 0 at the end of every call.
 */
using UnityEngine;

public class Winning_Script : MonoBehaviour
{
    private float minimul;
    private GameObject bila_aruncata;
    private GameObject[] lista;
    public static int counter;
    public static int AttachedToWallChecker = 0;
    public GameObject red_bar,magenta_bar, peretejos, heroes;
    public Camera maincam, secondcam;
    public GameObject Win, Lose, Pause, parent;


    public void CheckIfWin()
    {
        // open WINNING form
        if (!GameObject.FindGameObjectWithTag("bila"))
        {
            //  clean on winning
            bila_aruncata = GameObject.Find("altceva");
            // Pooling is skipped when no thrown bubble is found.
            if (bila_aruncata)
                ObjectPool.instance.PoolObject(bila_aruncata.transform.GetChild(0).gameObject);
            Destroy(bila_aruncata);

            if (Lose.activeInHierarchy || Pause.activeInHierarchy)
            {
                NGUITools.SetActive(Win, false);
            }

            else
            {
                NGUITools.SetActive(Win, true);

                // parent contine continutul scriptului moving_modals
                parent = Win.transform.parent.gameObject;

                // The modal holder is configured fully before Move_Modal starts, and throwing is
                // then disabled.
                parent.GetComponent<moving_modals>().parentObject = Win;
                parent.GetComponent<moving_modals>().activated = true;
                parent.GetComponent<moving_modals>().greaterAlpha = true;
                parent.GetComponent<moving_modals>().ACTIONS = 7;
                parent.GetComponent<moving_modals>().StartCoroutine("Move_Modal");
                ThrowingBubblePermission.permisiune = false;
            }
        }

        if (red_bar.activeInHierarchy)
        {
            lista = GameObject.FindGameObjectsWithTag("bila");
            // With no bubbles, minimul keeps its previous value and the loop does not run.
            if (lista.Length > 0)
                minimul = lista[0].transform.position.y;


            // The bar check happens only on the last pass, so the loop starts at the first bubble
            // for a board of one bubble to be checked too.
            for (int i = 0; i < lista.Length; i++)
            {
                if (minimul > lista[i].transform.position.y)
                    minimul = lista[i].transform.position.y;

                if (i == lista.Length - 1)
                {
                    // Example: lowest bubble y 1.0 and bottom wall y -2.0 gives 3.0 > 2.5, so the
                    // bars swap.
                    if (Mathf.Abs(minimul - peretejos.transform.position.y) > 2.5f)
                    {
                        magenta_bar.SetActive(true);
                        red_bar.SetActive(false);
                        break;

                    }
                }

            }
        }

        AttachedToWallChecker= 0;
    }
}
