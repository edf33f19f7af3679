/*
 * Spawns random minigame events on a fixed interval once gameManager.START_GAME is 1, with at most
 * five live at once and no two of the same type. Update rolls an Event, writes it into
 * tmpMinigame, calls LaunchEvent, then adds tmpMinigame to eventList. The Launch* method in
 * between fills tmpMinigame.gameobject with the object it showed, which RemoveFromList and
 * CloseIcones later hide. Coffee events also need their own cooldown, timerSbire.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EventManager : MonoBehaviour
{

	public enum Event
	{
		E_SIGN,
		E_SORT,
		E_MAIL,
		E_REPARE,
		E_PRISONER,
		E_TRASH,
		E_COFFEE,
        E_PHONE
	};

	/// <summary>
	/// Because this is a struct, eventList.Add stores a copy, so reusing tmpMinigame for the next
	/// roll leaves entries already in the list untouched.
	/// </summary>
	private struct Minigame
	{
		public Event eventMiniGame;
		public GameObject gameobject;
	};

	public float timer;
	private float currentTimer;
	private List<Minigame> eventList;
    /// <summary>
    /// Start sets currentTimerSbire equal to this, so a coffee roll can pass the strict
    /// greater-than check after a single frame.
    /// </summary>
    public float timerSbire = 20f;
    private float currentTimerSbire;

    public GameObject objectMinigame;
    public GameObject objectRepareMinigame;
    public GameObject objectPrisonerMinigame;
    public GameObject objectTrashMinigame;
    public GameObject objectCoffeeMinigame;
    public GameObject objectPhoneMinigame;
    public GameObject sbire;

    public GameObject SignTask;
    public GameObject SortTask;
    public GameObject MailTask;
    public GameObject AllTasks;
    public GameObject AllTrashs;
    public GameObject ShitDog;

    public GameManager gameManager;

    public Sprite Icon_Papers;
    public Sprite Icon_Sign;
    public Sprite Icon_Mail;

	private Minigame tmpMinigame;

	void Start ()
	{
		eventList = new List<Minigame>();
        currentTimerSbire = timerSbire;
	}
	
	void Update ()
	{
		currentTimer += Time.deltaTime;
        currentTimerSbire += Time.deltaTime;

        // Before START_GAME is 1, currentTimer keeps growing, so the first attempt comes on the
        // first frame of play. After that it resets on every attempt, even when the list is full
        // or the roll is rejected, giving one chance per interval.
        if (currentTimer >= timer && gameManager.START_GAME == 1)
		{
			if (eventList.Count < 5) {
				// Integer Random.Range excludes its upper bound, so this yields 0 to 7, covering
				// all eight Event values.
				Event enumEvent = (Event)Random.Range (0, 8);
                if (enumEvent != Event.E_COFFEE)
                {
                    // A type already listed is skipped, not rerolled, so a duplicate roll wastes
                    // that interval.
                    if (!CheckListEvent(enumEvent))
                    {
                        // eventMiniGame is set before LaunchEvent and Add comes after it, because
                        // the launch fills the gameobject half of the same struct.
                        tmpMinigame.eventMiniGame = enumEvent;
                        LaunchEvent(enumEvent);
                        eventList.Add(tmpMinigame);
                    }
                }
                else
                {
                    // Once the cooldown has elapsed it restarts, even when a coffee event is
                    // already live and nothing launches.
                    if (enumEvent == Event.E_COFFEE && currentTimerSbire > timerSbire)
                    {
                        if (!CheckListEvent(enumEvent))
                        {
                            tmpMinigame.eventMiniGame = enumEvent;
                            LaunchEvent(enumEvent);
                            eventList.Add(tmpMinigame);
                            currentTimerSbire = 0;
                        }
                        else
                        {
                            currentTimerSbire = 0;
                        }
                    }
                }
			}

			currentTimer = 0;
		}
	}

    /// <summary>
    /// Hides every direct child of AllTasks without touching eventList.
    /// </summary>
    public void CloseMinigames()
    {
        for (int i = 0; i < AllTasks.transform.childCount; i++)
        {
            AllTasks.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Leaves eventList as it is, so hidden types still count toward the limit of five and block
    /// relaunch until RemoveFromList drops them.
    /// </summary>
    public void CloseIcones()
    {
        for (int i = 0; i < eventList.Count; i++)
        {
            eventList[i].gameobject.SetActive(false);
        }

        for (int i = 0; i < AllTrashs.transform.childCount; i++)
        {
            AllTrashs.transform.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0; i < ShitDog.transform.childCount; i++)
        {
            ShitDog.transform.GetChild(i).gameObject.SetActive(false);
        }
        
    }

	/// <summary>
	/// Hides and drops the first entry of the given type; CheckListEvent keeps out duplicates, so
	/// there is at most one, and an absent type does nothing.
	/// </summary>
	public void RemoveFromList(Event eventToRemove)
	{
		for (int i = 0; i < eventList.Count; i++)
		{
			if (eventList[i].eventMiniGame == eventToRemove)
			{
                eventList[i].gameobject.SetActive(false);
				eventList.RemoveAt(i);
				break;
			}
		}
	}

	private bool CheckListEvent(Event eventToCheck)
	{
		for (int i = 0; i < eventList.Count; i++)
		{
			if (eventList[i].eventMiniGame == eventToCheck) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Each branch sets tmpMinigame.gameobject, since Update adds tmpMinigame right after this
	/// returns.
	/// </summary>
	private void LaunchEvent(Event eventToLaunch)
	{
		switch (eventToLaunch)
		{
			case Event.E_SIGN:
				LaunchSignEvent();
				break;
			case Event.E_SORT:
				LaunchSortEvent();
				break;
			case Event.E_MAIL:
				LaunchMailEvent();
				break;
			case Event.E_REPARE:
				LaunchRepareEvent();
				break;
			case Event.E_PRISONER:
				LaunchPrisonerEvent();
				break;
			case Event.E_TRASH:
				LaunchTrashEvent();
				break;
            case Event.E_COFFEE:
                LaunchCoffeeEvent();
                break;
            case Event.E_PHONE:
                LaunchPhoneEvent();
                break;
		}
	}

    private void LaunchSoundAskCafe()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Chieur_AskCafe");
    }

    private void LaunchPhoneEvent()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("UI_NewTask");
        tmpMinigame.gameobject = objectPhoneMinigame;
        objectPhoneMinigame.SetActive(true);
    }

    /// <summary>
    /// Plays a second clip after the new-task sound and schedules LaunchSoundAskCafe one second
    /// later through Invoke, which finds the method by its name string.
    /// </summary>
    private void LaunchCoffeeEvent()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("UI_NewTask");
        GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Chieur_Aggro");
        Invoke("LaunchSoundAskCafe", 1f);
        sbire.GetComponent<ScriptMecChiant>().isFollowing = true;
        sbire.GetComponent<ScriptMecChiant>().currentTimerComplain = 0;
        // Float Random.Range includes both ends, giving a value from 4 to 7.
        sbire.GetComponent<ScriptMecChiant>().randomTimerComplain = Random.Range (4f, 7f);
        tmpMinigame.gameobject = objectCoffeeMinigame;
        objectCoffeeMinigame.SetActive(true);
    }

	/// <summary>
	/// Picks a random child and retries by recursion with a fresh index until it finds one not
	/// active in the hierarchy.
	/// </summary>
	private void LaunchTrashEvent()
	{
		int indexMinigame = Random.Range(0, objectTrashMinigame.transform.childCount);

		if (!objectTrashMinigame.transform.GetChild(indexMinigame).gameObject.activeInHierarchy) {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("UI_NewTask");
            // Stores the TrashTask's objectBenneMinigame rather than the child being shown, so
            // RemoveFromList and CloseIcones hide that object instead.
            tmpMinigame.gameobject = objectTrashMinigame.transform.GetChild (indexMinigame).GetComponent<TrashTask>().objectBenneMinigame;
			objectTrashMinigame.transform.GetChild (indexMinigame).gameObject.SetActive (true);
		}
		else {
			LaunchTrashEvent ();
		}
	}

	/// <summary>
	/// Same random retry as the trash event, but the entry stores the prisoner child itself.
	/// </summary>
	private void LaunchPrisonerEvent()
	{
		int indexMinigame = Random.Range(0, objectPrisonerMinigame.transform.childCount);

		if (!objectPrisonerMinigame.transform.GetChild(indexMinigame).gameObject.activeInHierarchy) {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("UI_NewTask");
            tmpMinigame.gameobject = objectPrisonerMinigame.transform.GetChild (indexMinigame).gameObject;
			objectPrisonerMinigame.transform.GetChild (indexMinigame).gameObject.SetActive (true);
		}
		else {
			LaunchPrisonerEvent ();
		}
	}

	private void LaunchRepareEvent()
	{
        GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("UI_NewTask");
        tmpMinigame.gameobject = objectRepareMinigame;
		objectRepareMinigame.SetActive (true);
	}

	/// <summary>
	/// Mail, sort and sign share the children of objectMinigame. Each takes a random inactive
	/// child, points its LaunchTasks at its own task panel and sets the sprite on that child's
	/// first child.
	/// </summary>
	private void LaunchMailEvent()
	{
		int indexMinigame = Random.Range(0, objectMinigame.transform.childCount);

		if (!objectMinigame.transform.GetChild(indexMinigame).gameObject.activeInHierarchy) {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("UI_NewTask");
            tmpMinigame.gameobject = objectMinigame.transform.GetChild (indexMinigame).gameObject;
			objectMinigame.transform.GetChild (indexMinigame).gameObject.SetActive (true);
			objectMinigame.transform.GetChild (indexMinigame).GetComponent<LaunchTasks> ().minigameToLaunch = MailTask;
            objectMinigame.transform.GetChild(indexMinigame).gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Icon_Mail;
        }
		else {
			LaunchMailEvent ();
		}
	}

	/// <summary>
	/// Same as LaunchMailEvent, with SortTask and Icon_Papers.
	/// </summary>
	private void LaunchSortEvent()
	{
		int indexMinigame = Random.Range(0, objectMinigame.transform.childCount);

		if (!objectMinigame.transform.GetChild(indexMinigame).gameObject.activeInHierarchy) {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("UI_NewTask");
            tmpMinigame.gameobject = objectMinigame.transform.GetChild (indexMinigame).gameObject;
			objectMinigame.transform.GetChild (indexMinigame).gameObject.SetActive (true);
			objectMinigame.transform.GetChild (indexMinigame).GetComponent<LaunchTasks> ().minigameToLaunch = SortTask;
            objectMinigame.transform.GetChild(indexMinigame).gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Icon_Papers;
        }
		else {
			LaunchSortEvent ();
		}
	}

	/// <summary>
	/// Same as LaunchMailEvent, with SignTask and Icon_Sign.
	/// </summary>
	private void LaunchSignEvent()
	{
		int indexMinigame = Random.Range(0, objectMinigame.transform.childCount);

		if (!objectMinigame.transform.GetChild(indexMinigame).gameObject.activeInHierarchy) {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("UI_NewTask");
            tmpMinigame.gameobject = objectMinigame.transform.GetChild (indexMinigame).gameObject;
			objectMinigame.transform.GetChild (indexMinigame).gameObject.SetActive (true);
			objectMinigame.transform.GetChild (indexMinigame).GetComponent<LaunchTasks> ().minigameToLaunch = SignTask;
            objectMinigame.transform.GetChild(indexMinigame).gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Icon_Sign;
        }
		else {
			LaunchSignEvent ();
		}
	}
}
