/*
 * On start, points its LaunchTasks at the second child of Tasks and sets its height to 0.051.
 */
using UnityEngine;

public class Shit : MonoBehaviour {

	void Start ()
    {
        GetComponent<LaunchTasks>().minigames = GameObject.Find("Tasks");
        GetComponent<LaunchTasks>().minigameToLaunch = GetComponent<LaunchTasks>().minigames.transform.GetChild(1).gameObject;
        transform.position = new Vector3(transform.position.x, 0.051f, transform.position.z);
    }
}
