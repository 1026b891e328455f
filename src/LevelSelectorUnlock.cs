/*
 * Labels a level button with levelNr, which maps to scene 5 + levelNr. theImage is shown when
 * LEVEL lies between that index and 97; levelNr 3 needs a LEVEL from 8 to 97.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectorUnlock : MonoBehaviour {
    public GameObject theImage;
    public Text Nr;
    public int levelNr;
	// Use this for initialization
    void Start()
    {
        Nr.text = string.Empty + levelNr;
        if (PlayerPrefs.GetInt("LEVEL") >= levelNr + 5 && PlayerPrefs.GetInt("LEVEL") <= 97)
        {
            theImage.SetActive(true);
        }
    }

    public void LoadTheLevel()
    {
        Application.LoadLevel(5 + levelNr);
    }
	
}
