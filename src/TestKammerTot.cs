/*
 * On start turns on the main camera's Fisheye at full strength. When scene index 4 is loaded, it
 * also stops the TimeCounter and saves the seconds since scene load as MiniGameSeconds. It then
 * unlocks Steam achievements for passing 30, 60, 90 and 120 seconds.
 */
using Steamworks;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class TestKammerTot : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

        Camera.main.gameObject.GetComponent<Fisheye>().enabled = true;
        Camera.main.GetComponent<Fisheye>().strengthX = 1;
        Camera.main.GetComponent<Fisheye>().strengthY = 1;

        if (Application.loadedLevel == 4)
        {
            GameObject.FindGameObjectWithTag("Timer").GetComponent<TimeCounter>().count = false;
            // The checks are separate and cumulative: a 95-second run passes 30, 60 and 90,
            // setting all three and storing stats after each.
            PlayerPrefs.SetFloat("MiniGameSeconds", Time.timeSinceLevelLoad);

            if (PlayerPrefs.GetFloat("MiniGameSeconds") > 30)
            {
                Debug.Log("MiniGameSeconds AchievementUnlocked" + Time.timeSinceLevelLoad);
                SteamUserStats.SetAchievement("30Sec");
                SteamUserStats.StoreStats();
            }

            if (PlayerPrefs.GetFloat("MiniGameSeconds") > 60)
            {
                Debug.Log("MiniGameSeconds AchievementUnlocked" + Time.timeSinceLevelLoad);
                SteamUserStats.SetAchievement("60Sec");
                SteamUserStats.StoreStats();
            }

            if (PlayerPrefs.GetFloat("MiniGameSeconds") > 90)
            {
                Debug.Log("MiniGameSeconds AchievementUnlocked" + Time.timeSinceLevelLoad);
                SteamUserStats.SetAchievement("90Sec");
                SteamUserStats.StoreStats();
            }

            if (PlayerPrefs.GetFloat("MiniGameSeconds") > 120)
            {
                Debug.Log("MiniGameSeconds AchievementUnlocked" + Time.timeSinceLevelLoad);
                SteamUserStats.SetAchievement("120Sec");
                SteamUserStats.StoreStats();
            }
        }
    }
}
