/*
 * Runs a phone call: the first click picks up, shows Images[1] and starts counting; once duration
 * seconds pass the sprite switches to Images[2]; the next click hangs up, restores Images[0],
 * clears the phone event and closes the minigame.
 */
using UnityEngine;
using System.Collections.Generic;

public class PhoneTask : MonoBehaviour {

    public List<Sprite> Images;
    private bool isTook = false;

    private float duration = 5;
    private float currentDuration = 5;

    private void Update()
    {
        // Counts every frame, even when no call is on; isTook alone keeps the sprite from changing
        // then.
        currentDuration += Time.deltaTime;
        if(currentDuration > duration && isTook)
        {
            GetComponent<SpriteRenderer>().sprite = Images[2];
        }
    }

    private void OnMouseOver()
    {
        if (Input.GetMouseButtonDown(0) && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1)
        {
            if (!isTook)
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Phone_HangUp");
                GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Phone_Voice");
                GameObject.Find("Help_Text").transform.GetComponent<UnityEngine.UI.Text>().text = "Hang up at the end of the call!";
                GetComponent<SpriteRenderer>().sprite = Images[1];
                isTook = true;

                // Zeroing here starts the 5-second call.
                currentDuration = 0;
            }
            else
            {

                // Points only come if the call lasted more than duration (5 seconds); hanging up
                // earlier still ends the task and closes the minigame, but adds no score.
                if (currentDuration > duration)
                {
                    GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().score += 10;
                }

                GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Phone_HangDown");
                GameObject.Find("Help_Text").transform.GetComponent<UnityEngine.UI.Text>().text = string.Empty;
                currentDuration = duration;
                isTook = false;
                GetComponent<SpriteRenderer>().sprite = Images[0];

                GameObject.FindGameObjectWithTag("Player").GetComponent<EventManager>().RemoveFromList(EventManager.Event.E_PHONE);

                GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().CanMove = true;
                transform.parent.gameObject.SetActive(false);
            }
        }
    }
}
