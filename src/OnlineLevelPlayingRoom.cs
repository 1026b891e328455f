/*
 * Sends a player's vote for the last level-builder code: deleteVoteDisplay hides both vote widgets
 * so the vote is cast once from this UI, then posts the score with the code stored in PlayerPrefs
 * and prints any request error.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OnlineLevelPlayingRoom : MonoBehaviour
{
    [SerializeField]
    private GameObject voteButton;

    [SerializeField]
    private GameObject voteDisplay;

	private string URL="game-backend.example/submitVote.php";



    public void deleteVoteDisplay(int score1)
    {
        voteButton.SetActive(false);
        voteDisplay.SetActive(false);
        StartCoroutine(uploadVote(score1));
    }

    IEnumerator uploadVote(int score)
    {
        WWWForm form = new WWWForm();
        form.AddField("voteScore", score);
        form.AddField("codeToCheck", PlayerPrefs.GetString("LAST_LEVELBUILDER_CODE"));
		WWW hs_post = new WWW(URL, form);
        yield return hs_post;
        if (hs_post.error != null)
        {
            print("Error: " + hs_post.error);
        }	
        hs_post.Dispose();
    }

}
