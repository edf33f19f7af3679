using UnityEngine;

public class BenneTask : MonoBehaviour
{
    public LayerMask maskraycast;
    private bool isDone = false;
    private bool startauto = false;

    /// <summary>
    /// Detaches the first child, turns it to face the camera, then reparents it; the world rotation
    /// is kept on reparenting, so the sprite stays camera-facing whatever the parent's rotation.
    /// </summary>
    private void Start()
    {
        Transform child = transform.GetChild(0);
        child.SetParent(null);
        child.rotation = Camera.main.transform.rotation;
        child.SetParent(transform);
    }
    private void Update()
    {
        // Any click while the game runs cancels a pending auto-trigger, so only a click on the bin
        // itself, re-armed below, keeps it alive.
        if(Input.GetMouseButtonDown(0) && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1)
        {
            startauto = false;
        }
        Vector3 dir = GameObject.FindGameObjectWithTag("Player").transform.position - transform.position;
        // startauto lets a click made from far away finish the chore once the player walks within
        // 2 units, wherever the mouse is by then.
        if (Input.GetMouseButtonDown(0) || startauto)
        {
            if (dir.magnitude < 2f && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1)
            {
                bool armed = startauto;
                startauto = false;
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit, 1000, maskraycast) || armed)
                {
                    if (armed || hit.transform == transform.GetChild(0))
                    {
                        GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Ordure_Throw");
                        isDone = true;

                        GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().score += 20;

                        GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().CanMove = false;
                    }
                }
            }
        }
        // Runs after the range check, so a click on the bin out of range arms startauto for the
        // next frames instead of being lost; a click that already threw arms nothing.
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
        // Completes on a later frame than the hit, while still in range; movement is blocked in
        // between.
        if (dir.magnitude < 2f && isDone)
        {
            isDone = false;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().CanMove = true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<EventManager>().RemoveFromList(EventManager.Event.E_TRASH);
        }
    }
}
