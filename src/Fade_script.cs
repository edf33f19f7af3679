/*
 * Fades a full-screen overlay by easing a CanvasGroup's alpha toward targeted_alpha each frame and
 * disabling the Image when it is nearly clear. Once it is nearly opaque, a set flag reloads the
 * scene or swaps between the menu and "Default".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Fade_script : MonoBehaviour {

    public Image spritefade;
    public CanvasGroup imagefade;

    public float targeted_alpha;
    public bool Reset_after = false;
    public bool Game_after = false;
    // Use this for initialization
    void Start ()
    {
	    if(Application.loadedLevelName == "SceneMenu")
        {
            Set_fade_to_invisible(true);
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        // A Lerp step of 2*deltaTime closes about that fraction of the gap, so alpha nears the
        // target ever more slowly, which is why the checks use 0.05 and 0.95.
        imagefade.alpha = Mathf.Lerp(imagefade.alpha, targeted_alpha, 2*Time.deltaTime);
        if (imagefade.alpha < 0.05) { spritefade.enabled = false; }
        else { spritefade.enabled = true; }

        if(Reset_after == true && imagefade.alpha >0.95)
        {
            Application.LoadLevel(Application.loadedLevel);
        }

        if (Game_after == true && imagefade.alpha > 0.95)
        {
            if (Application.loadedLevelName == "SceneMenu")
            {
                Application.LoadLevel("Default");
            }
            else
            {
                Application.LoadLevel("SceneMenu");
            }
            
        }
    }

    /// <summary>
    /// With reset, alpha first jumps to the opposite end so the fade always runs its full range.
    /// </summary>
    public void Set_fade_to_visible(bool reset = true)
    {
        if(reset==true)    {imagefade.alpha =0; }
        targeted_alpha = 1;
    }

    public void Set_fade_to_invisible(bool reset = true)
    {
        if (reset == true) { imagefade.alpha = 1; }
        targeted_alpha = 0;
    }
    public void Reset_after_fade()
    {
        Reset_after = true;
    }

    public void Game_after_fade()
    {
        Game_after = true;
    }
}
