/*
 * Drives the boss that appears when time runs out. It stays hidden until Enter_room, which shakes
 * the camera, plays a sound after 1 s and, after 3 s, shows a happy or angry icon based on the
 * day's score and walks to target. While it is shown, both icons are turned to face the camera
 * each frame.
 */
using UnityEngine;

public class ScriptBoss : MonoBehaviour
{

	public Transform target;
	public SkinnedMeshRenderer bossmesh;
	public Transform content_icon;
	public Transform vener_icon;

	NavMeshAgent agent;

	Animation anim;

	// Use this for initialization
	void Awake ()
	{
		// The boss mesh and both icons start hidden, so the boss is invisible until Enter_room.
		agent = GetComponent<NavMeshAgent>();
		agent.updateRotation = true;
		agent.updatePosition = true;

		anim = transform.GetChild(0).GetComponent<Animation>();
		anim.Play("idle");

		content_icon.gameObject.GetComponent<SpriteRenderer>().enabled = false;
		vener_icon.gameObject.GetComponent<SpriteRenderer>().enabled = false;
		bossmesh.enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(bossmesh.enabled)
		{
			content_icon.SetParent(null);
			content_icon.rotation = Camera.main.transform.rotation;
			content_icon.SetParent(transform);

			vener_icon.SetParent(null);
			vener_icon.rotation = Camera.main.transform.rotation;
			vener_icon.SetParent(transform);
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

	public void Enter_room()
	{
		// Disabling the player's AudioSource stops whatever it is playing before it is switched
		// back on.
		GameObject.FindGameObjectWithTag("Player").GetComponent<AudioSource>().enabled = false;
		GameObject.FindGameObjectWithTag("Player").GetComponent<AudioSource>().enabled = true;

		GetComponent<CameraShake>().shakeDuration = 0.5f;
		bossmesh.enabled = true;
		GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Boss_Door");

		Invoke("Go_with_emotion",3.0f);
		Invoke("Inspect",1.0f);
	}

	public void Inspect()
	{
		GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Boss_TimeOut");
	}
	public void Go_with_emotion()
	{
		// This runs 3 s after entry. GameManager applies the result 7.5 s after calling
		// Enter_room, so scoreMax here is still this day's target.
		if(GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().score >= GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>().scoreMax)
		{
			content_icon.gameObject.GetComponent<SpriteRenderer>().enabled = true;
			GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Boss_Good");
			GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("Jingle_Victory");

		}
		else
		{
			vener_icon.gameObject.GetComponent<SpriteRenderer>().enabled = true;
			GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("GP_Boss_BAd");
			GameObject.FindGameObjectWithTag("Player").GetComponent<Playsound>().Play_sound("Jingle_Loose");
		}

		agent.SetDestination(target.transform.position);
	}
}
