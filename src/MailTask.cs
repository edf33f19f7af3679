/*
 * Runs a typing minigame: each key press reveals the next nbrIncrement characters of a fixed
 * sentence after the "Send : " prefix, and once all of it is shown, Enter sends the mail, adds 5
 * points, clears the mail event and closes the minigame. Update handles both kinds of key and
 * pushes textToShow into the UI text every frame, while AddText copies the characters up to index.
 */
using UnityEngine;

public class MailTask : MonoBehaviour {

    private int index = 0;
    public int nbrIncrement = 3;
    public Transform Text_transform;

    private string textToWrite = "I have no idea of what I am doing but I must do it so I can earn money.";
    private string textToShow = "Send : ";

    private bool isDone = false;

    private void Update()
    {
        // Read before the keys, so the press that completes the mail does not also send it.
        bool ready = isDone;
        if (Input.anyKeyDown && !isDone && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1)
        {
            if (index+nbrIncrement <= textToWrite.Length)
            {
                index += nbrIncrement;
                AddText();
            }
            else
            {
                // textToShow.Length - 7 is the count already copied after the 7-character prefix,
                // so index lands on the sentence length. With the default of 3 and the
                // 71-character sentence, index runs 3, 6 ... 69, then this press adds 2 to reach
                // 71.
                index += textToWrite.Length - (textToShow.Length - 7);
                isDone = true;
                AddText();
                GameObject.Find("Help_Text").transform.GetComponent<UnityEngine.UI.Text>().text = "Hit 'Enter'!";
            }
            int i = Random.Range(1, 10);
            GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Mail_Keyboard_0" + i);
        }

        // Enter also counts as anyKeyDown, so the same press may add text; only a mail complete
        // before it is sent.
        if (Input.GetKeyDown("return") || Input.GetKeyDown("enter"))
        {
            if (ready && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1)
            {
                // Going back to the bare prefix makes the next opening start over.
                index = 0;
                isDone = false;
                textToShow = "Send : ";

                GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Mail_Send");
                GameObject.Find("Help_Text").transform.GetComponent<UnityEngine.UI.Text>().text = string.Empty;

                GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().score += 5;

                GameObject.FindGameObjectWithTag("Player").GetComponent<EventManager>().RemoveFromList(EventManager.Event.E_MAIL);

                GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().CanMove = true;
                transform.parent.gameObject.SetActive(false);
            }
        }

        Text_transform.GetComponent<UnityEngine.UI.Text>().text = textToShow;
    }

    private void AddText()
    {
        if (!isDone)
        {
            for (int i = index - nbrIncrement; i < index; i++)
            {
                textToShow += textToWrite[i];
            }
        }
        else
        {
            // Resumes at the first character not yet copied.
            for (int i = textToShow.Length - 7; i < index; i++)
            {
                textToShow += textToWrite[i];
            }
        }
    }
}
