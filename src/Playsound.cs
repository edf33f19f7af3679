/*
 * Plays a named clip: callers across the tasks pass a field name as a string, and Play_sound finds
 * the public AudioClip field with exactly that name by reflection and plays it. The many fields
 * only hold clips for that lookup.
 */
using UnityEngine;

public class Playsound : MonoBehaviour {

    /// <summary>
    /// One source serves every clip; PlayOneShot lets new clips start without cutting off those
    /// already playing.
    /// </summary>
    public AudioSource audiosource;

    public AudioClip GP_Boss_BAd;
    public AudioClip GP_Boss_Door;
    public AudioClip GP_Boss_Good;
    public AudioClip GP_Boss_TimeOut;

    public AudioClip GP_Cafe_Grab;
    public AudioClip GP_Cafe_Ready;
    public AudioClip GP_Cafe_Select;
    public AudioClip GP_Cafe_Wip;

    /// <summary>
    /// Some callers build names by number: CleanTask draws 1 to 5 for GP_Chien_Frotte_0n, so these
    /// five suffixes must stay as they are.
    /// </summary>
    public AudioClip GP_Chien_Frotte_01;
    public AudioClip GP_Chien_Frotte_02;
    public AudioClip GP_Chien_Frotte_03;
    public AudioClip GP_Chien_Frotte_04;
    public AudioClip GP_Chien_Frotte_05;
    public AudioClip GP_Chien_FrottePropre;
    public AudioClip GP_Chien_Ouaf_01;
    public AudioClip GP_Chien_Ouaf_02;
    public AudioClip GP_Chien_Ouaf_03;
    public AudioClip GP_Chien_Ouaf_04;
    public AudioClip GP_Chien_Ouaf_05;
    public AudioClip GP_Chien_Shit_01;
    public AudioClip GP_Chien_Shit_02;

    public AudioClip GP_Chieur_Aggro;
    public AudioClip GP_Chieur_AskCafe;
    public AudioClip GP_Chieur_AskWork;
    public AudioClip GP_Chieur_DrinkCafe;
    public AudioClip GP_Chieur_Plaint_01;
    public AudioClip GP_Chieur_Plaint_02;
    public AudioClip GP_Chieur_Plaint_03;
    public AudioClip GP_Chieur_Plaint_04;
    public AudioClip GP_Chieur_Plaint_05;

    public AudioClip GP_Docu_Fail;
    public AudioClip GP_Docu_Start;
    public AudioClip GP_Docu_Success;
    public AudioClip GP_Docu_Write;

    public AudioClip GP_Dossier_GrabPaper;
    public AudioClip GP_Dossier_PutPaper;
    public AudioClip GP_Dossier_Start;
    public AudioClip GP_Dossier_Store;

    /// <summary>
    /// MailTask uses Random.Range(1, 10), which yields 1 to 9, so its calls reach _01 to _09 and
    /// never _10.
    /// </summary>
    public AudioClip GP_Mail_Keyboard_01;
    public AudioClip GP_Mail_Keyboard_02;
    public AudioClip GP_Mail_Keyboard_03;
    public AudioClip GP_Mail_Keyboard_04;
    public AudioClip GP_Mail_Keyboard_05;
    public AudioClip GP_Mail_Keyboard_06;
    public AudioClip GP_Mail_Keyboard_07;
    public AudioClip GP_Mail_Keyboard_08;
    public AudioClip GP_Mail_Keyboard_09;
    public AudioClip GP_Mail_Keyboard_10;
    public AudioClip GP_Mail_Mdp;
    public AudioClip GP_Mail_MdpOk;
    public AudioClip GP_Mail_MdpWrong;
    public AudioClip GP_Mail_Send;
    public AudioClip GP_Mail_Start;

    public AudioClip GP_Ordure_Grab;
    public AudioClip GP_Ordure_Throw;

    public AudioClip GP_Phone_HangDown;
    public AudioClip GP_Phone_HangUp;
    public AudioClip GP_Phone_Ring;
    public AudioClip GP_Phone_Voice;

    public AudioClip GP_Photo_EmptyPaper;
    public AudioClip GP_Photo_LoadPaper;
    public AudioClip GP_Photo_Printing;
    public AudioClip GP_Photo_Start;

    public AudioClip GP_Player_Rolling;

    public AudioClip GP_Prisonnier_Full;
    public AudioClip GP_Prisonnier_Gurgles_01;
    public AudioClip GP_Prisonnier_Gurgles_02;
    public AudioClip GP_Prisonnier_Gurgles_03;
    public AudioClip GP_Prisonnier_Starving;

    public AudioClip Jingle_Loose;
    public AudioClip Jingle_TimeOut;
    public AudioClip Jingle_Victory;

    public AudioClip Music_Game;
    public AudioClip Music_MenuLoop;

    public AudioClip UI_Clic;
    public AudioClip UI_DoneTask;
    public AudioClip UI_EarnPoints;
    public AudioClip UI_Menu_Back;
    public AudioClip UI_Menu_Ok;
    public AudioClip UI_Menu_Start;
    public AudioClip UI_NewTask;
    public AudioClip UI_Reward;

    /// <summary>
    /// RepareTask picks these with Random.Range(1, 5), giving 1 to 4.
    /// </summary>
    public AudioClip Smash_01;
    public AudioClip Smash_02;
    public AudioClip Smash_03;
    public AudioClip Smash_04;

    public void Play_sound(string name)
    {
        // Type.GetField returns null for a name that matches no public field, so a misspelt or
        // renamed name fails at runtime on GetValue rather than at compile time; renaming a field
        // means updating every string that refers to it.
        AudioClip audio = (AudioClip) this.GetType().GetField(name).GetValue(this);
        audiosource.PlayOneShot(audio);
    }
}
