using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Opens this station's task when its icon is clicked within 2 units of the player.
/// </summary>
public class LaunchTasks : MonoBehaviour
{
	public GameObject minigames;
	public GameObject minigameToLaunch;
	public LayerMask maskraycast;
	bool startauto = false;

	void Start()
	{
		Transform icon = transform.GetChild(0); //the GameObject we want to center
		icon.SetParent(null);
		icon.rotation = Camera.main.transform.rotation;
		icon.SetParent(transform);
	}

	void Update()
	{
		// Any new click cancels an earlier click on the icon.
		if(Input.GetMouseButtonDown(0) && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME ==1)
		{
			startauto = false;
		}

		Vector3 direction = GameObject.FindGameObjectWithTag("Player").transform.position - transform.position;

		// startauto lets a click on the icon made from far away open the task on arrival, wherever
		// the cursor is by then.
		if(Input.GetMouseButtonDown(0) || startauto)
		{
			if(direction.magnitude < 2 && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME ==1)
			{
				bool armed = startauto;
				startauto = false;
			    RaycastHit hit; //give me some info about whenever it hits
			    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); //hit represents the position we are clicking on
			    if(Physics.Raycast(ray, out hit, 1000f,maskraycast) || armed) //cast ray that can hit object
			    {
			    	if(!minigameToLaunch.activeSelf) //si le jeux n'est pas deja ouvert 
			    	{
			    		if(armed || hit.transform == transform.GetChild(0)) //is what we raycast have the icone as child (cf wiki Unity)
			    		{
			    			//open minigames
						    for(int i = 0; i<minigames.transform.childCount;i++)
						    {
						    	// Only one task is open at a time, so all siblings are hidden
						    	// first.
						    	minigames.transform.GetChild(i).gameObject.SetActive(false);
						    }

						    minigameToLaunch.SetActive(true);
						    // The player stays still until the task gives movement back.
						    GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().CanMove = false;

						    //set help text and sound when open for SignTask
						    if(minigameToLaunch.name == "SignTask")
						    {
								GameObject.Find("Help_Text").transform.GetComponent<Text>().text = "Sign the doument!";
								GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Docu_Start");
							}

						    //set help text and sound when open for CleanTask
						    if(minigameToLaunch.name == "CleanTask")
						    {
								GameObject.Find("Help_Text").transform.GetComponent<Text>().text = "Rub the stain!";
								GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Chien_Frotte_05");
							}

						    //set help text and sound when open for MailTask
						    if(minigameToLaunch.name == "MailTask")
						    {
								GameObject.Find("Help_Text").transform.GetComponent<Text>().text = "Smash your keyboard!";
								GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Mail_Start");
							}

						    //set help text and sound when open for RepareTask
						    if(minigameToLaunch.name == "RepareTask")
						    {
								GameObject.Find("Help_Text").transform.GetComponent<Text>().text = "Hit the printer!";
								GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Photo_EmptyPaper");
							}

						    //set help text and sound when open for CoffeeTask
						    if(minigameToLaunch.name == "CoffeeTask")
						    {
								GameObject.Find("Help_Text").transform.GetComponent<Text>().text = "Start the machine!";
								GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Photo_Start");
							}


						    //set help text and sound when open for SortTask
						    if(minigameToLaunch.name == "SortTask")
						    {
								GameObject.Find("Help_Text").transform.GetComponent<Text>().text = "Sort the documents!";
								GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Dossier_Start");
							}

						    //set help text and sound when open for PhoneTask
						    if(minigameToLaunch.name == "PhoneTask")
						    {
								GameObject.Find("Help_Text").transform.GetComponent<Text>().text = "Pick up the phone!";
								GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Phone_Ring");
							}
			    		}
			    	}
			    	
			    }
			}
		}

		// Placed after the launch check so the flag set here is read on the frames that follow.
		if(Input.GetMouseButtonDown(0) && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME ==1)
		{
			RaycastHit hit; //give me some info about whenever it hits
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); //hit represents the position we are clicking on
			if(Physics.Raycast(ray, out hit, 1000f,maskraycast)) //cast ray that can hit object
			{
				if(hit.transform == transform.GetChild(0)) 
				{
					startauto = true;
				}
			}
		}
	}

}
