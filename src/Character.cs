using UnityEngine;

/// <summary>
/// Click-to-move player; holding the left button keeps moving the target to the point under the
/// cursor.
/// </summary>
public class Character : MonoBehaviour
{
	NavMeshAgent agent;

	public LayerMask maskraycast;

	Animation anim;

	public AudioSource rollingaudio;

	public bool CanMove = true;

	void Awake()
	{
		agent = GetComponent<NavMeshAgent>();
		agent.updateRotation = true;
		agent.updatePosition = true;

		anim = transform.GetChild(0).GetComponent<Animation>();
		anim.Play("idle");
	}

	void Update()
	{
		if(CanMove)
		{
			RaycastHit hit; //give me some info about whenever it hits
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); //hit represents the position we are clicking on
			if(Input.GetMouseButton(0) && Physics.Raycast(ray, out hit, 1000f,maskraycast)) //cast ray that can hit object
			{
				// Keeps the player's own height so the destination stays on its level.
				agent.SetDestination(new Vector3(hit.point.x,transform.position.y,hit.point.z));
			}
		}

		else
		{
			// Clearing the path each frame stops the player at once while movement is locked.
			agent.ResetPath();
		}

		if(agent.velocity != Vector3.zero)
		{
			anim.CrossFade("walk");
			rollingaudio.mute = false;
		}
		else
		{
			anim.CrossFade("idle");
			rollingaudio.mute = true;
		}
	}
}
