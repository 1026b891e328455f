/*
 * Start counts a death toward Steam achievements, sets a random blood amount and the fisheye
 * effect on the main camera, then starts nextLevelNow. That coroutine waits three seconds. Only if
 * no object with any of the three player tags is left does it fade out and load the following
 * scene.
 */
using UnityEngine;
using System.Collections;

public class NextLevel : MonoBehaviour {

    public GameObject[] playerAlive;
    public GameObject[] playerAlive2;
    public GameObject[] playerAlive3;


    void Start()
    {
        // Deaths are counted only with Steam initialized and in a scene above index 5, excluding
        // NewGameIntroScene.
        if ((SteamManager.Initialized) && Application.loadedLevel > 5 && (Application.loadedLevelName != "NewGameIntroScene"))
        {
            int nrOfKills = PlayerPrefs.GetInt("NrOfKills") + 1;
            PlayerPrefs.SetInt("NrOfKills", nrOfKills);
            // Only the highest tier reached is set per call: a count of 80 sets Die75Times alone.
            // The count only grows while Steam is up, so it passes through 1 and 75 on earlier
            // calls.
            if (nrOfKills >= 125)
            {
                Debug.Log("NrOfKills AchievementUnlocked");
                Steamworks.SteamUserStats.SetAchievement("Die125Times");
                Steamworks.SteamUserStats.StoreStats();
            }
            else if (nrOfKills >= 75)
            {
                Debug.Log("NrOfKills AchievementUnlocked");
                Steamworks.SteamUserStats.SetAchievement("Die75Times");
                Steamworks.SteamUserStats.StoreStats();
            }
            else if (nrOfKills >= 1)
            {
                Debug.Log("NrOfKills AchievementUnlocked");
                Steamworks.SteamUserStats.SetAchievement("Die1Time");
                Steamworks.SteamUserStats.StoreStats();
            }


        }


        // Random.Range with floats can return any value from 0.15 to 1.3, both ends included.
        Camera.main.GetComponent<BleedBehavior>().BloodAmount = Random.Range(0.15f, 1.3f);
        Camera.main.gameObject.GetComponent<UnityStandardAssets.ImageEffects.Fisheye>().enabled = true;
        Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Fisheye>().strengthX = 0.8f;
        Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Fisheye>().strengthY = 0.8f;
        StartCoroutine(nextLevelNow());
    }

    IEnumerator nextLevelNow()
    {        

        yield return new WaitForSeconds(3f);
        // These public arrays are overwritten with the live objects, so anything assigned to them
        // in the scene is ignored.
        playerAlive = GameObject.FindGameObjectsWithTag("Player");
        playerAlive2 = GameObject.FindGameObjectsWithTag("PlayerToKill");
        playerAlive3 = GameObject.FindGameObjectsWithTag("PlayerWithSuperPowers");
        // If any player survives the three seconds, the coroutine ends and the scene stays as it
        // is.
        if (playerAlive.Length == 0 && playerAlive2.Length == 0 && playerAlive3.Length == 0)
        {
            GameObject alphaObj = GameObject.FindGameObjectWithTag("Alpha");
            alphaObj.GetComponent<SceneFader>().BeginFade(1);
            // Gives the fade 0.8 seconds before the scene changes.
            yield return new WaitForSeconds(0.8f);
            // NewGameIntroScene leads to scene 5; every other scene advances to the next build
            // index, which LEVEL keeps as the level reached unless it holds a higher one.
            if ((Application.loadedLevelName != "NewGameIntroScene"))
            {
                PlayerPrefs.SetInt("LEVEL", Mathf.Max(PlayerPrefs.GetInt("LEVEL"), Application.loadedLevel + 1));
                Application.LoadLevel(Application.loadedLevel + 1);
            }else
            {
                Application.LoadLevel(5);
            }
        }
    }
}
