/*
 * Runs one day of play: it loads the day number, target score and best day from the position of an
 * object named "SaveObject", shows the day announcement, then starts the round 5.5 s later. While
 * START_GAME is 1, a self-rescheduling Retrieve_ms call counts the timer down, and Update draws
 * the clock and score bar and handles reaching the target. When the timer hits 0, the boss is sent
 * in, and End_Game_Result writes the next day's values back to the same position before the fade.
 * Pausing sets START_GAME to 0, which stops the countdown chain until Close_pause restarts it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Its position is the save record that survives between rounds: x is the day, y is the target
	/// score, z is the best day reached.
	/// </summary>
	Transform SaveGO;

	public float timerMax;
	public int scoreMax;

	public Transform scorebarr_transform;
	Image scorebarr_component;

	public Transform s_chrono_transform;
	Text s_chrono_component;

	public Transform ms_chrono_transform;
	Text ms_chrono_component;

	public Transform chrono_transform;
	Text chrono_component;

	public Transform GoodJob_transform;
	Text GoodJob_component;

	public Transform Best_transform;
	Text Best_component;

	public Transform day_transform;
	Text day_component;

	public Color Normalchronocolor;
	public Color Lastchronocolor;
	public Color Winchronocolor;

	[HideInInspector]
	public int score = 0;
	[HideInInspector]
	public float timer;
	[HideInInspector]
	public int LEVEL = 1;

	/// <summary>
	/// 1 only while a round is running. It is 0 before the start, while paused and after time runs
	/// out, and the countdown, pause key, movement checks and end trigger all test it.
	/// </summary>
	[HideInInspector]
	public int START_GAME = 0;

	bool PAUSE;
	public Canvas PAUSE_canvas;
	/// <summary>
	/// Counts the toggles of the current blink run. Update starts a new run only when it is 0.
	/// </summary>
	int blinked = 0;
	
	void Start()
	{
		SaveGO = GameObject.Find("SaveObject").transform;
		scorebarr_component = scorebarr_transform.GetComponent<Image>();
		s_chrono_component = s_chrono_transform.GetComponent<Text>();
		ms_chrono_component = ms_chrono_transform.GetComponent<Text>();
		chrono_component = chrono_transform.GetComponent<Text>();
		GoodJob_component = GoodJob_transform.GetComponent<Text>();
		day_component = day_transform.GetComponent<Text>();
		Best_component = Best_transform.GetComponent<Text>();

		GoodJob_component.enabled = false;

		// Reset_Game runs first so the timer is full and START_GAME is 0 during the announcement.
		// It does not touch LEVEL or scoreMax, which are read just below.
		Reset_Game();
		Invoke("Start_Game", 5.5f);
		Invoke("Play_game_music", 3.9f);

		LEVEL = (int)SaveGO.position.x;
		scoreMax = (int)SaveGO.position.y;
		Best_component.text = "(Best : " + SaveGO.position.z + ")";
		day_component.text = "Day " + LEVEL;

		GameObject.FindGameObjectWithTag("Player").GetComponent<Fade_script>().targeted_alpha = 1f;
		GameObject.Find("FadeImage").transform.GetComponent<CanvasGroup>().alpha = 1.0f;

		GameObject.Find("Dayannonce_text").transform.GetComponent<Text>().enabled = true;

		// Day 7, for example, shows 10 - 7 = 3 days remaining.
		if(LEVEL < 10 )
		{
			GameObject.Find ("Dayannonce_text").transform.GetComponent<Text>().text = "Day "+LEVEL+" \n(j-"+(10 - LEVEL)+" before your paycheck)";
		}
		else if (LEVEL == 10)
		{
			GameObject.Find ("Dayannonce_text").transform.GetComponent<Text>().text = "Day "+LEVEL+" \n Congratulation ! \n Thanks for playing !";
		}
		else if (LEVEL > 10)
		{
			GameObject.Find ("Dayannonce_text").transform.GetComponent<Text>().text = "Day "+LEVEL;
		}
		Invoke("erase_message",2.5f);
		Invoke("fadegame",3.0f);
	}

	void Update()
	{
		// Escape or a right-click toggles pause, but a pause can only open during a running round.
		if(Input.GetKeyDown("escape") || Input.GetMouseButtonUp(1))
		{
			if(!PAUSE && START_GAME ==1)
			{
				Open_pause();
			}
			else if (PAUSE)
			{
				Close_pause();
			}
		}

		if(START_GAME == 1)
		{

			// Eases the bar toward score/scoreMax by a share of 2*deltaTime per frame, so it
			// glides rather than jumps.
			scorebarr_component.fillAmount = Mathf.Lerp(scorebarr_component.fillAmount,(float)score/scoreMax,2*Time.deltaTime);
			// The timer counts ticks, so 1800 shows as 30 : 00.
			s_chrono_component.text = Mathf.Floor(timer / 60).ToString("00");
			ms_chrono_component.text = Mathf.Floor(timer % 60).ToString("00");

			// Under 600 ticks the clock turns to the warning colour and keeps blinking.
			if(timer < 600)
			{
				s_chrono_component.color = Lastchronocolor;
				ms_chrono_component.color = Lastchronocolor;
				chrono_component.color = Lastchronocolor;
				if(blinked == 0)
				{
					Blink_Chrono();
				}
			}
			else
			{
				s_chrono_component.color = Normalchronocolor;
				ms_chrono_component.color = Normalchronocolor;
				chrono_component.color = Normalchronocolor;
			}

			// Runs every frame once the target is met, so the icons stay closed and the player can
			// move. The GoodJob check makes the sound play only on the first such frame.
			if(score >= scoreMax)
			{
				if(GoodJob_component.enabled == false)
				{
					GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("UI_EarnPoints");
				}
				GoodJob_component.enabled = true;
				GameObject.FindGameObjectWithTag("Player").GetComponent<EventManager>().CloseIcones();
				GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().CanMove = true;
				GameObject.Find("Help_Text").transform.GetComponent<Text>().text = string.Empty;
			}

			// An exact float comparison works because Retrieve_ms clamps the timer to exactly 0.
			// Setting START_GAME to 0 makes this block run once.
			if(timer == 0)
			{
				START_GAME = 0;
				GameObject.Find("Help_Text").transform.GetComponent<Text>().text = string.Empty;
				GameObject.FindGameObjectWithTag("Player").GetComponent<EventManager>().CloseMinigames();
				GameObject.FindGameObjectWithTag("Player").GetComponent<EventManager>().CloseIcones();
				GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().CanMove = false;
				GameObject.Find("Boss").transform.GetComponent<ScriptBoss>().Enter_room();
				GoodJob_component.enabled = false;
				// The boss needs this delay for its entrance and reaction before the result
				// replaces the clock.
				Invoke("End_Game_Result",7.5f);
			}
			
		}

		// Keeps the bar easing toward full after the round stops, once the target is reached.
		if(score >= scoreMax)
		{
			scorebarr_component.fillAmount = Mathf.Lerp(scorebarr_component.fillAmount,(float)score/scoreMax,2*Time.deltaTime);
		}

	}

	void Start_Game()
	{
		START_GAME = 1; 
		chrono_component.text = ":";
		GoodJob_component.enabled = false;
		// Starts the countdown chain that Retrieve_ms keeps alive.
		Invoke("Retrieve_ms",1.0f/60.0f);
	}

	void Play_game_music()
	{
		GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("Music_Game");
	}

	void Stop_Game()
	{
		START_GAME = 0;
	}

	void Reset_Game()
	{
		timer = timerMax;
		score = 0;
		START_GAME = 0;
	}

	void Retrieve_ms()
	{
		if(START_GAME ==1)
		{
			// Each tick removes 1. Once the target is met it removes 7 in total, so the day ends
			// sooner: from 700, one tick leaves 693.
			timer -= 1; //temps reel
			if(score >= scoreMax) //rush si score maxi atteint
			{
				timer = timer-6;

			}
			if(timer < 0)
			{
				timer = 0;
			}
			// The chain continues only while START_GAME is 1, so a pause or the end of the round
			// breaks it.
			Invoke("Retrieve_ms",1.0f/60.0f);
		}
	}

	/// <summary>
	/// Each call flips the three clock texts. Calls at blinked 0 through 17 make 18 flips, 0.3 s
	/// apart, so a run ends visible. It then resets blinked to 0, letting Update start another run.
	/// </summary>
	void Blink_Chrono()
	{
		if(s_chrono_component.enabled)
		{
			s_chrono_component.enabled = false;
			ms_chrono_component.enabled = false;
			chrono_component.enabled = false;
		}
		else
		{
			s_chrono_component.enabled = true;
			ms_chrono_component.enabled = true;
			chrono_component.enabled = true;
		}

		if(blinked < 17)
		{
			Invoke("Blink_Chrono",0.3f);
			blinked++;
		}
		else
		{
			blinked =0;
		}
	}

	void End_Game_Result()
	{
		s_chrono_component.text = string.Empty;
		ms_chrono_component.text = string.Empty;
		// Day 3 with target 80 and best 5, won, saves (4, 100, 5). A loss saves (1, 40, 5).
		int bestday = (int)SaveGO.position.z;

		if(score >=scoreMax) //WIN
		{
			chrono_component.color = Winchronocolor;
			chrono_component.text = "Win !";
			LEVEL = LEVEL + 1;
			scoreMax = scoreMax+20;

			if(LEVEL > SaveGO.position.z)
			{
				bestday = LEVEL;
			}
		}

		else //FAIL
		{
			chrono_component.text = "Fail !";
			chrono_component.color = Lastchronocolor;
			LEVEL = 1;
			scoreMax = 40;
		}
		SaveGO.position = new Vector3(LEVEL,scoreMax,bestday);
		Best_component.text = "(Best : " + SaveGO.position.z + ")";

		GameObject.FindGameObjectWithTag("Player").GetComponent<Fade_script>().Set_fade_to_visible(true);
		GameObject.FindGameObjectWithTag("Player").GetComponent<Fade_script>().Reset_after_fade();

	}

	public void Open_pause()
	{
		PAUSE_canvas.enabled = true;
		PAUSE = true;
		// Zeroing START_GAME ends the countdown chain at its next call.
		START_GAME = 0;
		GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("UI_Menu_Ok");
		GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().CanMove = false;
		GameObject.FindGameObjectWithTag("Player").GetComponent<NavMeshAgent>().ResetPath();
	}

	public void Close_pause()
	{
		PAUSE_canvas.enabled = false;
		PAUSE = false;
		START_GAME = 1;
		// Restarts the countdown chain that the pause broke.
		Invoke("Retrieve_ms",1.0f/60.0f);
		GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("UI_Menu_Back");
		GameObject.FindGameObjectWithTag("Player").GetComponent<Character>().CanMove = true;
	}

	public void Gotomenu()
	{
		// Like Gotodayone, this restarts at day 1 with target 40 and keeps the best day. It
		// differs only in the Fade_script call made after the fade.
		LEVEL = 1;
		scoreMax = 40;
		SaveGO.position = new Vector3(LEVEL,scoreMax,(int)SaveGO.position.z);
		PAUSE_canvas.enabled = false;
		GameObject.FindGameObjectWithTag("Player").GetComponent<Fade_script>().Set_fade_to_visible(true);
		GameObject.FindGameObjectWithTag("Player").GetComponent<Fade_script>().Game_after_fade();
		GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("UI_Menu_Back");
	}

	public void Gotodayone()
	{
		LEVEL = 1;
		scoreMax = 40;
		SaveGO.position = new Vector3(LEVEL,scoreMax,(int)SaveGO.position.z);
		PAUSE_canvas.enabled = false;
		GameObject.FindGameObjectWithTag("Player").GetComponent<Fade_script>().Set_fade_to_visible(true);
		GameObject.FindGameObjectWithTag("Player").GetComponent<Fade_script>().Reset_after_fade();
		GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("UI_Menu_Back");
	}

	public void erase_message()
	{
		GameObject.Find("Dayannonce_text").transform.GetComponent<Text>().enabled = false;
	}

	public void fadegame()
	{
		GameObject.FindGameObjectWithTag("Player").GetComponent<Fade_script>().Set_fade_to_invisible(true);
	}
}
