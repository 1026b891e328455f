/*
 * Localizes a UI Text from the GameLanguage preference and provides the button handlers that set
 * that preference. Start either swaps in the translation entered for the current language or, on a
 * level indicator, writes a localized label with the level number. A language button stores its
 * choice and then either enables obj and removes itself, or reloads the scene so every label is
 * rebuilt.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageScript : MonoBehaviour {
    public bool isLevelIndicator;
    public GameObject obj;
    public bool isText;
    public string germanText = string.Empty;
    public string spanishText = string.Empty;
    public string frenchText = string.Empty;
    public string japaneseText = string.Empty;
    public string chineseText = string.Empty;

	// Use this for initialization
    void Start()
    {
        if (!isLevelIndicator)
        {
            // Plain labels are translated only when flagged as text or when German, Spanish and
            // French are all filled in; Japanese and Chinese are not required for that check. An
            // empty translation or any other language, English included, keeps the text set in the
            // scene.
            if (isText || (germanText != string.Empty && spanishText != string.Empty && frenchText != string.Empty))
            {
                string currentLanguage = PlayerPrefs.GetString("GameLanguage");
                if (currentLanguage == "German" && germanText != string.Empty)
                {
                    GetComponent<Text>().text = germanText;
                }
                else if (currentLanguage == "Spanish" && spanishText != string.Empty)
                {
                    GetComponent<Text>().text = spanishText;
                }
                else if (currentLanguage == "French" && frenchText != string.Empty)
                {
                    GetComponent<Text>().text = frenchText;
                }
                else if (currentLanguage == "Japanese" && japaneseText != string.Empty)
                {
                    GetComponent<Text>().text = japaneseText;
                }
                else if (currentLanguage == "Chinese" && chineseText != string.Empty)
                {
                    GetComponent<Text>().text = chineseText;
                }
            }
        }
        else
        {
            // The level number skips the first five scenes: scene index 8 shows level 3, which
            // matches LevelSelectorUnlock loading scene 5 + levelNr.
            string currentLanguage = PlayerPrefs.GetString("GameLanguage");
            if (currentLanguage == "German")
            {
                GetComponent<Text>().text = "Level " + (Application.loadedLevel - 5);
            }
            else if (currentLanguage == "Spanish")
            {
                GetComponent<Text>().text = "Nivel " + (Application.loadedLevel - 5);
            }
            else if (currentLanguage == "Japanese")
            {
                GetComponent<Text>().text = "レベル " + (Application.loadedLevel - 5);
            }
            else if (currentLanguage == "Chinese")
            {
                GetComponent<Text>().text = "水平 " + (Application.loadedLevel - 5);
            }
            else if (currentLanguage == "French")
            {
                GetComponent<Text>().text = "Niveau " + (Application.loadedLevel - 5);
            }
            else
            {
                GetComponent<Text>().text = "Level " + (Application.loadedLevel - 5);
            }
        }
    }
	

    public void SetLanguageEnglish()
    {
        PlayerPrefs.SetString("GameLanguage", "English");
        doIntroScene();
    }

    public void SetLanguageEnglishAndRestartScene()
    {
        PlayerPrefs.SetString("GameLanguage", "English");
        // Reloading reruns Start on every LanguageScript, so all labels switch at once.
        Application.LoadLevel(Application.loadedLevel);
    }


    public void SetLanguageJapanese()
    {
        PlayerPrefs.SetString("GameLanguage", "Japanese");
        doIntroScene();
    }

    public void SetLanguageChinese()
    {
        PlayerPrefs.SetString("GameLanguage", "Chinese");
        doIntroScene();
    }

    public void SetLanguageGerman()
    {
        PlayerPrefs.SetString("GameLanguage", "German");
        doIntroScene();
    }

    public void SetLanguageSpanish()
    {
        PlayerPrefs.SetString("GameLanguage", "Spanish");
        doIntroScene();
    }

    public void SetLanguageFrench()
    {
        PlayerPrefs.SetString("GameLanguage", "French");
        doIntroScene();
    }

    void doIntroScene()
    {
        // Activates obj first, then destroys this object; obj must be assigned.
        obj.SetActive(true);
        Destroy(gameObject);
    }

}
