/*
 * Handles the main menu buttons: Play and Credits play a sound, Credits toggles the credits panel,
 * and any left click while the panel is showing closes it again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
	public GameObject credits;

	public void Play()
	{
		GameObject.Find("Sounds").GetComponent<Playsound>().Play_sound("UI_Menu_Start");
	}

	public void Credits()
	{
		GameObject.Find("Sounds").GetComponent<Playsound>().Play_sound("UI_Menu_Ok");
		credits.SetActive(!credits.activeInHierarchy);
	}

	public void Quit()
	{
		Application.Quit();
	}

	void Update() {
		// Credits() flips the panel off here and also plays its own sound after the back sound.
		if(Input.GetMouseButtonDown(0) && credits.activeInHierarchy)
		{
			GameObject.Find("Sounds").GetComponent<Playsound>().Play_sound("UI_Menu_Back");
			Credits();
		}
	}
}
