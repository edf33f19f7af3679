/*
 * Moves a dog between random points on the floor, barks every 4 to 7 s, and leaves up to
 * shitCountMax objects under parentGameObjectShit during a running round. A drop sets
 * poseunecrotte, which stops the wander loop and the walk and idle blending. Crottefinie runs 1 s
 * later, spawns the object and restarts the loop.
 */
using UnityEngine;

public class ScriptChien : MonoBehaviour
{
	Animation anim;

	public float Speed;
	NavMeshAgent agent;

	public int shitCountMax = 4;
	public float timeDelay = 2f; //delay affecting the spawning of object
	public Object shitToInstantiate;
	public GameObject parentGameObjectShit;
	[HideInInspector]
	public int shitCount = 0;

	float timeCurrent;
	bool poseunecrotte=false;

	float randomTimerOuaf;
	float currentTimerOuaf = 0.0f;

	// Use this for initialization
	void Start()
	{

		agent = GetComponent<NavMeshAgent>();
		agent.updateRotation = true;
		agent.updatePosition = true;

		Set_Random_target_position();
		timeCurrent = timeDelay;


		anim = transform.GetChild(0).GetComponent<Animation>();
		anim.Play("idle");
		randomTimerOuaf = Random.Range(4f,7f);

	}
	
	// Update is called once per frame
	void Update()
	{
		currentTimerOuaf += Time.deltaTime;
		if(currentTimerOuaf > randomTimerOuaf)
		{
			// Random.Range with integers excludes the upper bound, so this picks sound 1 to 5.
			int i = Random.Range(1, 6);
			GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Chien_Ouaf_0"+i);
			randomTimerOuaf = Random.Range(4f,7f);
			currentTimerOuaf = 0.0f;
		}

		timeCurrent -= 1*Time.deltaTime; 

		// This checks only during a running round. Once the limit is reached, the delay still
		// resets but nothing more is dropped.
		if (timeCurrent < 0f && poseunecrotte == false && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME == 1)
		{
			if(shitCount < shitCountMax)
			{
				poseunecrotte = true;
				anim.CrossFade("poop");
				int i = Random.Range(1, 3);
				GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Chien_Shit_0"+i);
				agent.ResetPath();
				Invoke("Crottefinie", 1.0f);
				shitCount++;
			}

			// With the default timeDelay of 2, the next check comes 0 to 9 s later.
			timeCurrent = timeDelay + Random.Range(-2.0f,7.0f);
		}

		if(poseunecrotte == false)
		{
			if(agent.velocity != Vector3.zero)
			{
				anim.CrossFade("walk");
			}
			else
			{
				anim.CrossFade("idle");
			}
		}
	}

	void Set_Random_target_position()
	{
		// While a drop is under way, the loop does not reschedule itself. Crottefinie starts it
		// again.
		if(poseunecrotte==false)
		{
		    // The target is picked in the rectangle x -13 to 6, z -6.5 to 15.5, at the dog's own
		    // height.
		    float targetx = Random.Range(-13f,6f);
		    float targetz = Random.Range(-6.5f,15.5f);
			agent.SetDestination(new Vector3(targetx,transform.position.y,targetz));
		    Invoke("Set_Random_target_position",Random.Range(2.0f,7.0f));
		}
	}

	void Crottefinie()
	{
		poseunecrotte = false;
		GameObject shit = Instantiate(shitToInstantiate, transform.position, transform.rotation) as GameObject;
		shit.transform.parent = parentGameObjectShit.transform;
		// Drops a wander call still pending from before the mess, so only one loop runs.
		CancelInvoke("Set_Random_target_position");
		Invoke("Set_Random_target_position",Random.Range(2.0f,7.0f));
	}
}
