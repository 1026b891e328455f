using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the object tagged Canvas. Switches the playable character: on the switch key "c", or when
/// the yellow Button2 sets ChangeSwitchPlayer, every character it holds gets SwitchStatus().
/// </summary>
public class CanvasScriptMine : MonoBehaviour
{
	public bool ChangeSwitchPlayer = false;

	private List<PlayerMove> players = new List<PlayerMove>();

	void Start()
	{
		SwitchplayerStatusCanChange();
	}

	/// <summary>
	/// Takes the characters up again, so that one spawned later takes part and a destroyed one is
	/// dropped.
	/// </summary>
	public void SwitchplayerStatusCanChange()
	{
		players.Clear();
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Player"))
		{
			players.Add(go.GetComponent<PlayerMove>());
		}
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("PlayerWithSuperPowers"))
		{
			players.Add(go.GetComponent<PlayerMove>());
		}
	}

	void Update()
	{
		if (Input.GetKeyDown("c") || ChangeSwitchPlayer)
		{
			ChangeSwitchPlayer = false;
			foreach (PlayerMove player in players)
			{
				// A character destroyed since the last take-up is Unity-null and skipped.
				if (player != null)
				{
					player.SwitchStatus();
				}
			}
		}
	}
}
