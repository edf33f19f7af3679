/*
 * Serves the brewed coffee: pressing on the cup resets the coffee machine and the sbire, plays the
 * grab and drink sounds, adds 15 points and clears the coffee event; releasing over it restores
 * movement and hides the cup and its parent.
 */
using UnityEngine;

public class Cup : MonoBehaviour {

    public CoffeeTask coffeeTask;
    public GameObject sbire;

    private void OnMouseOver()
    {
        if (Input.GetMouseButtonDown(0) && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1)
        {
            sbire.GetComponent<ScriptMecChiant>().ResetSbire();
            coffeeTask.currentTime = 0;
            coffeeTask.GetComponent<SpriteRenderer>().sprite = coffeeTask.Images[0];

            GameObject.Find("Help_Text").transform.GetComponent<UnityEngine.UI.Text>().text = string.Empty;

            GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Cafe_Grab");
            GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Chieur_DrinkCafe");

            GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().score += 15;

            GameObject.FindGameObjectWithTag("Player").GetComponent<EventManager>().RemoveFromList(EventManager.Event.E_COFFEE);
        }
        // Press and release arrive on separate frames, and the release only counts while the
        // cursor is still over the cup.
        if (Input.GetMouseButtonUp(0) && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().CanMove = true;
            gameObject.SetActive(false);
            transform.parent.gameObject.SetActive(false);
        }
    }
}
