using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the object tagged Canvas. Switches the playable character: on the switch key "c", or when
/// the yellow Button2 sets ChangeSwitchPlayer, it takes the characters up again and every
/// character in the scene at that moment gets SwitchStatus().
/// </summary>
public class CanvasScriptMine : MonoBehaviour
{
	public bool ChangeSwitchPlayer = false;

	private List<PlayerMove> players = new List<PlayerMove>();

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
			SwitchplayerStatusCanChange();
			foreach (PlayerMove player in players)
			{
				// An object with a character's tag but no PlayerMove is skipped.
				if (player != null)
				{
					player.SwitchStatus();
				}
			}
		}
	}
}
