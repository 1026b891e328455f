/*
 * Mutes the VoiceActing audio unless NoVoiceAtcing is 1. Then it hides this object on reloads: the
 * object stays visible only on the first load of a scene index, which is stored in
 * HideNotesResets.
 */
using UnityEngine;

public class HideIfRestarted : MonoBehaviour {

    private int restarts;
    private int oldResets;

	// Use this for initialization
	void Start () {
        if(GameObject.Find("VoiceActing") != null && PlayerPrefs.GetInt("NoVoiceAtcing") != 1)
         {
             GameObject.Find("VoiceActing").GetComponent<AudioSource>().mute = true;
         }

        if (Application.loadedLevel == PlayerPrefs.GetInt("HideNotesResets"))
        {
            gameObject.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt("HideNotesResets", Application.loadedLevel);
        }


	}
	

}
