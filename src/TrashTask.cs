using UnityEngine;

/// <summary>
/// Rubbish pickup: a click on the first child within 2 units of the player opens the bin minigame
/// and freezes the player.
/// </summary>
public class TrashTask : MonoBehaviour {

	/// <summary>
	/// The maskraycast.
	/// </summary>
	public LayerMask maskraycast;
		
	/// <summary>
	/// The object benne minigame.
	/// </summary>
	public GameObject objectBenneMinigame;

	/// <summary>
	/// The is done.
	/// </summary>
	bool isDone, startauto;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
        // The child is briefly unparented so its rotation can be set to the camera's in world
        // space with no parent influence.
        Transform child = transform.GetChild(0);
        child.SetParent(null);
        child.rotation = Camera.main.transform.rotation;
        child.SetParent(transform);
    }

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update(){

		if(Input.GetMouseButtonDown(0) && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1){
			// Any new click cancels a pending pickup from an earlier click.
			startauto = false;
		}

		Vector3 distance = GameObject.FindGameObjectWithTag("Player").transform.position - transform.position;
		// startauto retries the pickup each frame after a click on the rubbish, so walking within
		// range later still picks it up, wherever the mouse is by then.
		if(Input.GetMouseButtonDown(0) || startauto){
            
            if (distance.magnitude < 2f && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1)
            {
				bool armed = startauto;
				startauto = false;

                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit, 1000f, maskraycast) || armed)
                {

                    if (armed || hit.transform == transform.GetChild(0))
                    {

                        GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Ordure_Grab");
                        objectBenneMinigame.SetActive(true);
                        isDone = true;

                        GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().CanMove = false;
                    }
                }
            }
        }

		// This check runs after the one above, so a click made out of range only arms startauto
		// for next frame; a click that already picked the rubbish up arms nothing.
		if(Input.GetMouseButtonDown(0) && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1){
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 1000f, maskraycast))
			{
				
				if (hit.transform == transform.GetChild(0) && !isDone)
				{
					startauto = true;
				}
			}
		}

        // Once picked up, the player is freed again and this object is disabled.
        if (distance.magnitude < 2f && isDone)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().CanMove = true;
            isDone = false;
            this.gameObject.SetActive(false);
        }
    }
}
