/*
 * Runs the publish menu for a built level. The player sets a name, which is screened against a
 * word list, and a background color index. publishLevel then appends both to the level data from
 * LevelBuilderInterface, generates a random 10-character code and posts code and data to the
 * backend. On success the publish button is hidden and a message shown; on failure an error panel
 * appears.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PublishLevelMenu : MonoBehaviour
{
	/// <summary>
	/// Terms are separated by '*' and split into filterArray in the constructor; matching is by
	/// substring, so a term anywhere in the lower-cased name rejects it.
	/// </summary>
	private const string filter="adolf*hitler*nazi*nazis*anal*anus*arse*ass*ballsack*bastard*bitch*biatch*bloody*blowjob*bollock*bollok*boner*boob*bugger*bumb*butt*buttplug*clitor*cock*coon*crap*cunt*damn*dick*dildo*felching*fuck*f u c k*fudgepacker*fudgepacker*flange*homo*jerk*lmao*lmfao*muff*nigger*nigga*penis*piss*poop*prick*pube*pussy*queer*suck*scrot*sex*shit*sh1t*slut*tits*tosser*vagina*wank*whore*wtf";
	private string[] filterArray;
	
    [SerializeField]
    private GameObject detectedRudeWord;

    [SerializeField]
    private GameObject textField;
    [SerializeField]
    private string levelName;

    [SerializeField]
    private int colorNr;
    [SerializeField]
    private GameObject bGC;

    [SerializeField]
    private Material mat0;
    [SerializeField]
    private Material mat1;
    [SerializeField]
    private Material mat2;
    [SerializeField]
    private Material mat3;
    [SerializeField]
    private Material mat4;
    [SerializeField]
    private Material mat5;
    [SerializeField]
    private Material mat6;
    [SerializeField]
    private Renderer backgroundObj;


    [SerializeField]
    private GameObject publishButton;
    [SerializeField]
    private string publishingCode;
    [SerializeField]
    private Text codeText;



    private string URL;


    private string URL2;

    [SerializeField]
    private GameObject message;
    [SerializeField]
    private GameObject errorWhileUploading;

    public PublishLevelMenu()
    {
		filterArray=filter.Split('*');
		publishingCode=string.Empty;
		URL="game-backend.example/insertCode.php";
		URL2="game-backend.example/getCode.php";
		
	}
    // Use this for initialization
    void Start()
    {
        // Placeholder that stays in use until changeName accepts a name.
        levelName = "No level name was entered...";

    }

    public string generateCode()
    {
        publishingCode = "";
        // 39 characters; Random.Range with int arguments excludes the upper bound, so each of the
        // 10 picks lands on index 0 to 38, giving 39^10 possible codes.
        string chars = "abcdefghijklmnopqrstuvwxyz0123456789$&?";
        for (int i = 0; i < 10; i++)
        {
            publishingCode += chars[Random.Range(0, chars.Length)];
        }
        
        codeText.text = publishingCode;  
        return publishingCode;
    }

    public void publishLevel()
    {
        
		string leveldata=LevelBuilderInterface.LoadData();
		// Appends "#" + name + "*" + color index, so colorNr 3 with the name My Level adds "#My
		// Level*3" to the data.
		leveldata+="#"+levelName+"*"+colorNr;
		
		StartCoroutine(InsertLevel(generateCode(),leveldata));
      
    }

    public void changeName(string text)
    {
        // An empty entry gets a default name, which still goes through the word check.
        if (text == string.Empty)
        {
            text = "No name entered by the user";
        }
        textField.SetActive(false);
        this.GetComponent<AudioSource>().Play();
		

		// On a match the warning object is shown and levelName keeps its previous value, while the
		// text field stays hidden.
		for(int i=0;i<filterArray.Length;i++)
		{
			if(text.ToLower().Contains(filterArray[i]))
			{
				detectedRudeWord.SetActive(true);
				return;
			}

		}
		levelName=text;
    }



    public void quitToMain()
    {
        // Loads the scene at build index 1.
        Application.LoadLevel(1);
    }

    public void changeBGC(int i)
    {
        // colorNr is stored before the switch, so a value outside 0 to 6 is kept even though the
        // material does not change.
        colorNr = i;
        bGC.SetActive(false);
        switch (i)
        {

            case 0: backgroundObj.material = mat0;
                colorNr = 0; break;
            case 1: backgroundObj.material = mat1;
                colorNr = 1;
                break;
            case 2: backgroundObj.material = mat2;
                colorNr = 2;
                break;
            case 3: backgroundObj.material = mat3;
                colorNr = 3;
                break;
            case 4: backgroundObj.material = mat4;
                colorNr = 4;
                break;
            case 5: backgroundObj.material = mat5;
                colorNr = 5;
                break;
            case 6: backgroundObj.material = mat6;
                colorNr = 6;
                break;
        }
    }
    
	IEnumerator InsertLevel(string indexLevel,string codeLevel)
	{
		WWWForm form = new WWWForm();
        form.AddField("id", indexLevel);
        form.AddField("code", codeLevel);
        WWW hs_post = new WWW(URL, form);
        yield return hs_post;
        // On failure the publish button stays active, so the player can try again, which generates
        // a fresh code.
        if (hs_post.error != null)
        {
            print("Error: " + hs_post.error);
            errorWhileUploading.SetActive(true);
            hs_post.Dispose();
            yield break;
        }
        hs_post.Dispose();

        publishButton.SetActive(false);
        message.SetActive(true);

       


    }

    IEnumerator getRandomLevel()
    {
        WWW hs_post = new WWW(URL2);
        yield return hs_post;
        if (hs_post.error != null)
        {
            print("Error: " + hs_post.error);
        }

    }
}
