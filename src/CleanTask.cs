/*
 * Fades a stain sprite out as the player scrubs it with fast mouse drags, then scores it, removes
 * the dog mess nearest the player and closes the minigame. OnMouseOver builds up cleaningTimer
 * only on frames where the held cursor moved more than 40 pixels, and Update turns that timer into
 * the sprite's transparency and checks for completion.
 */
using UnityEngine;

public class CleanTask : MonoBehaviour {

    private float cleaningTimer = 0;
    private Vector3 mouseDelta = Vector3.zero;
    private Vector3 lastMousePosition = Vector3.zero;
    private bool sounded;

    void Update ()
    {
        Color color = GetComponent<SpriteRenderer>().color;
        // Alpha falls linearly with progress, so at a cleaningTimer of 0.5 the stain is half
        // transparent.
        color.a = 1 - cleaningTimer;
        GetComponent<SpriteRenderer>().color = color;

        if(cleaningTimer > 1)
        {
            cleaningTimer = 0;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Chien_FrottePropre");
            GameObject.Find("Help_Text").transform.GetComponent<UnityEngine.UI.Text>().text = string.Empty;

            GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().score += 10;

            DeleteShit();

            GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().CanMove = true;

            transform.parent.gameObject.SetActive(false);
        }
    }

    private void OnMouseOver()
    {
        if(Input.GetMouseButton(0) && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1)
        {
            // lastMousePosition keeps its value between hovers, so the first frame back over the
            // stain measures from wherever the cursor last was.
            mouseDelta = Input.mousePosition - lastMousePosition;
            lastMousePosition = Input.mousePosition;
            
            if(mouseDelta.magnitude > 40)
            {
                if (!sounded)
                {
                    int i = Random.Range(1, 6);
                    GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Chien_Frotte_0" + i);
                    sounded = true;
                    Invoke("Desound", 0.2f);
                }
                // At 2 per second of qualifying frames, about half a second of fast scrubbing
                // passes the threshold of 1.
                cleaningTimer += 2 * Time.deltaTime;
            }
        }
    }

    private void Desound()
    {
        sounded = false;
    }

    private void DeleteShit()
    {
        // Picks the child of ShitDog closest to the player; it expects at least one child, and on
        // a tie the earlier index is kept.
        GameObject shitdog = GameObject.Find("ShitDog").gameObject;

        GameObject child = shitdog.transform.GetChild(0).gameObject;

        Vector3 dist = GameObject.FindGameObjectWithTag("Player").transform.position - child.transform.position;
        for (int i = 0; i < shitdog.transform.childCount; i++)
        {
            Vector3 temp = GameObject.FindGameObjectWithTag("Player").transform.position - shitdog.transform.GetChild(i).transform.position;
            if(dist.magnitude > temp.magnitude)
            {
                dist = temp;
                child = shitdog.transform.GetChild(i).gameObject;
            }
        }
        Destroy(child);
        GameObject.Find("Dog").GetComponent<ScriptChien>().shitCount--;
    }
}
