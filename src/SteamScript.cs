/*
 * When enabled, stores the player's display name in PlayerPrefs under PlayersName. It uses the
 * Steam persona name if SteamManager is initialized and a default otherwise. With Steam
 * initialized it also registers a callback that logs when the overlay opens or closes.
 */
using Steamworks;
using UnityEngine;


public class SteamScript : MonoBehaviour {

    protected Callback<GameOverlayActivated_t> m_GameOverlayActivated;

    void OnEnable()
    {
        if (SteamManager.Initialized)
        {
            m_GameOverlayActivated = Callback<GameOverlayActivated_t>.Create(OnGameOverlayActivated);
        }

        PlayerPrefs.SetString("PlayersName", "Player1");

        if (SteamManager.Initialized)
        {
            string personalName = SteamFriends.GetPersonaName();
            PlayerPrefs.SetString("PlayersName", personalName);
            Debug.Log(personalName);
        }
    }

    void OnGameOverlayActivated(GameOverlayActivated_t pCallback)
    {
        if (pCallback.m_bActive != 0)
        {
            Debug.Log("Steam Overlay has been activated");
        }
        else
        {
            Debug.Log("Steam Overlay has been closed");
        }
    }
}
