using UnityEngine;
using UnityEngine.UI;

public class PlayerName : MonoBehaviour {


	// Use this for initialization
	void Start () {

		// Shows the name stored under PlayersName once, at start.
		GetComponent<Text>().text = PlayerPrefs.GetString("PlayersName");
	}
}
