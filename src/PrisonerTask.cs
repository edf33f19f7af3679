/*
 * Feeds a prisoner when the player clicks its child sprite from within 2 units, playing a sound,
 * adding 5 points and clearing the prisoner event. Update first drops any pending auto-feed on a
 * new click, then feeds on a click or an armed auto-feed in range, then arms auto-feed for a click
 * on the child, and last releases movement and clears the event.
 */
using UnityEngine;

public class PrisonerTask : MonoBehaviour
{
    public LayerMask maskraycast;
    private bool isDone = false;
    private bool startauto = false;

    private void Start()
    {
        // The child ends up with the camera's world rotation while staying a child of this object.
        Transform child = transform.GetChild(0);
        child.SetParent(null);
        child.rotation = Camera.main.transform.rotation;
        child.SetParent(transform);
    }
    private void Update()
    {
        // Any new click cancels a pending auto-feed; the block further down re-arms it only if
        // that click hit the child.
        if (Input.GetMouseButtonDown(0) && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1)
        {
            startauto = false;
        }
        Vector3 dir = GameObject.FindGameObjectWithTag("Player").transform.position - transform.position;
        if (Input.GetMouseButtonDown(0) || startauto)
        {
            // Same click-then-walk logic as the bin: a click made out of range re-arms startauto
            // below and fires once within 2 units, wherever the mouse is by then.
            if (dir.magnitude < 2f && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1)
            {
                bool armed = startauto;
                startauto = false;
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit, 1000, maskraycast) || armed)
                {
                    // An armed auto-feed skips the hit test, because the mouse may no longer be
                    // over the prisoner.
                    if (armed || hit.transform == transform.GetChild(0))
                    {
                        GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Prisonnier_Full");
                        isDone = true;

                        GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().score += 5;

                        GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().CanMove = false;
                    }
                }
            }
        }
        if (Input.GetMouseButtonDown(0) && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1)
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 1000, maskraycast))
            {
                if (hit.transform == transform.GetChild(0) && !isDone)
                {
                    startauto = true;
                }
            }
        }
        // dir has not changed since the check above, so this runs in the same frame as the
        // feeding; the CanMove = false set there lasts only until here.
        if (dir.magnitude < 2f && isDone)
        {
            isDone = false;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().CanMove = true;

            GameObject.FindGameObjectWithTag("Player").GetComponent<EventManager>().RemoveFromList(EventManager.Event.E_PRISONER);
        }
    }
}
