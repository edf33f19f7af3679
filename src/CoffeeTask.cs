/*
 * Runs a coffee machine whose sprite doubles as its state: Images[0] idle, Images[1] brewing,
 * Images[2] ready. A click on the idle machine starts the timer; after timerCoffee seconds the cup
 * appears, and Cup later resets currentTime and the sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoffeeTask : MonoBehaviour {

    public GameObject cup;
    public List<Sprite> Images;
    public float timerCoffee = 5f;
    [HideInInspector]
    public float currentTime = 0f;
    [HideInInspector]
    public bool isOk = false;

    private void Update()
    {
        if (isOk)
        {
            currentTime += Time.deltaTime;

            // currentTime is not zeroed here or when brewing starts; this relies on Cup zeroing
            // it, so with the default of 5 each fresh brew takes 5 seconds.
            if(currentTime > timerCoffee)
            {
                isOk = false;
                GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Cafe_Ready");
                GameObject.Find("Help_Text").transform.GetComponent<UnityEngine.UI.Text>().text = "Pick up the coffee!";
                cup.SetActive(true);
                GetComponent<SpriteRenderer>().sprite = Images[2];
            }
        }
    }

    private void OnMouseOver()
    {
        if (Input.GetMouseButtonDown(0) && GetComponent<SpriteRenderer>().sprite == Images[0] && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1)
        {
            isOk = true;
            GameObject.Find("Help_Text").transform.GetComponent<UnityEngine.UI.Text>().text = "Wait...";
            GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Cafe_Select");
            GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Cafe_Wip");
            GetComponent<SpriteRenderer>().sprite = Images[1];
        }
    }
}
