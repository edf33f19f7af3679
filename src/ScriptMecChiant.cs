/*
 * Moves a character that, while isFollowing is set and a round is running, chases target and stops
 * within 1.5 units. It shows a coffee icon turned to face the camera and plays a complaint every
 * 10 to 12 s. ResetSbire sends it back to the spot it stood on at Awake.
 */
using UnityEngine;
public class ScriptMecChiant : MonoBehaviour
{
	public float Speed;
	public Transform target;
	public bool isFollowing;
	public Transform cafeicon;
	NavMeshAgent agent;
	Animation anim;

	Vector3 savePos;

	[HideInInspector]
	public float randomTimerComplain;
	[HideInInspector]
	public float currentTimerComplain = 0.0f;
	// Use this for initialization
	void Awake()
	{
		// This is recorded before any movement so that ResetSbire has a home to return to.
		savePos = transform.position;

		agent = GetComponent<NavMeshAgent>();
		agent.updateRotation = true;
		agent.updatePosition = true;

		anim = transform.GetChild(0).GetComponent<Animation>();
		anim.Play("idle");
	}
	
	// Update is called once per frame
	void Update()
	{
		if(isFollowing)
		{
			// The timer still grows when the round is not running, so a complaint can fire on the
			// first frame after play resumes.
			currentTimerComplain += Time.deltaTime;
			if(currentTimerComplain > randomTimerComplain && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME==1)
			{
				int i = Random.Range(1, 6);
				GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Chieur_Plaint_0"+i);
				randomTimerComplain = Random.Range(10.0f,12f);
				currentTimerComplain = 0.0f;
			}
		}

		if(isFollowing && GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().START_GAME==1)
		{
			// Keeps a 1.5 gap so it does not push into the target.
			if(Vector3.Distance(target.transform.position,transform.position) > 1.5f)
			{
				agent.SetDestination(target.transform.position);
			}
			else
			{
				agent.ResetPath();
			}
			//CAFE
			cafeicon.SetParent(null);
			cafeicon.rotation = Camera.main.transform.rotation;
			cafeicon.SetParent(transform);	
			cafeicon.gameObject.GetComponent<SpriteRenderer>().enabled = true;
		}

		else
		{
			//CAFE
			cafeicon.gameObject.GetComponent<SpriteRenderer>().enabled = false;
		}

		if(agent.velocity != Vector3.zero)
		{
			anim.CrossFade("walk");
		}
		else
		{
			anim.CrossFade("idle");
		}
	}

	public void ResetSbire()
	{
		isFollowing = false;
		agent.SetDestination(savePos);
	}
}
