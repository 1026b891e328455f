using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CommunityMadeLevelsMenu : MonoBehaviour
{
    [SerializeField]
    private Text levelsCreated;

    [SerializeField]
    private GameObject errorMessage;

    void Start()
    {
        StartCoroutine(getLevel());
    }


    /// <summary>
    /// Runs as a coroutine so the menu stays responsive until the download finishes.
    /// </summary>
    private IEnumerator getLevel()
    {
        // Start a download of the given URL
        WWW www = new WWW("gamebackend.example/maxNumberOfElements.php");

        // Wait for download to complete
        yield return www;

        // show the number of levels created
        if (www.error != null)
        {
            print("Error: " + www.error);
            levelsCreated.text = "Please check your connection again and retry";
        }
        else
        {
            // The response body is shown as-is, with no parsing.
            levelsCreated.text = www.text + "\nlevels created" ;
        }
    }


    public void backToMenu()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("LevelBuilderMenu");
    }

    public void playNow()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("OnlineLevelBuilder");
    }

    public void enterCode(string text)
    {
        StartCoroutine(getLevelByCode(text));
    }

    private IEnumerator getLevelByCode(string codeText)
    {
        // Create a form object for sending the level code to the server
        WWWForm form = new WWWForm();

        // The field name must match what the server script reads.
        form.AddField("codeToCheck", codeText);

        // Start a download of the given URL
        WWW www = new WWW("gamebackend.example/enterCodeFoPlayingLevel.php", form);

        // Wait for download to complete
        yield return www;

        // store the received level or show the error
        if (www.error != null || www.text == "error")
        {
            print("Error: " + www.error);
            errorMessage.SetActive(true);
        }
        else
        {
            // The level data is saved under this key before the level scene loads.
            PlayerPrefs.SetString("LAST_LEVELBUILDER_CODE", www.text);

            UnityEngine.SceneManagement.SceneManager.LoadScene("OnlineLevelPlayingRoom");
        }
    }
}
