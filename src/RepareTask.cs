/*
 * Runs a repair minigame: each click on the object plays a smash sound, shakes it and counts a
 * hit. When the count reaches a random target, it plays the printing sound, adds 10 points, clears
 * the repair event and closes the minigame.
 */
using UnityEngine;

public class RepareTask : MonoBehaviour {

    public int nbrHitMin;
    public int nbrHitMax;
    private int nbrHitTarget;
    private int nbrHit = 0;

    private void Start()
    {
        // Random.Range with ints excludes the max, so nbrHitMin 3 and nbrHitMax 6 give 3, 4 or 5.
        nbrHitTarget = Random.Range(nbrHitMin, nbrHitMax);
    }

    private void Update()
    {
        // This is checked with ==, so a target of 0 completes on the first frame without any
        // click.
        if(nbrHit == nbrHitTarget)
        {
            nbrHit = 0;

            nbrHitTarget = Random.Range(nbrHitMin, nbrHitMax);

            GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Photo_Printing");
            transform.GetComponent<CameraShake>().Reset();
            GameObject.Find("Help_Text").transform.GetComponent<UnityEngine.UI.Text>().text = string.Empty;

            GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().score += 10;

            GameObject.FindGameObjectWithTag("Player").GetComponent<EventManager>().RemoveFromList(EventManager.Event.E_REPARE);

            GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().CanMove = true;

            transform.parent.gameObject.SetActive(false);
        }
    }

    private void OnMouseOver()
    {
        if(Input.GetMouseButtonDown(0) && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1)
        {
            int i = Random.Range(1, 5);
            GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("Smash_0" + i);
            transform.GetComponent<CameraShake>().shakeDuration = 0.4f;
            nbrHit += 1;
        }
    }
}
