// The example: plays the host's part. It builds one level from the game's classes, then plays the
// keys given on the command line, each as key:frames ("wait" holds no key), and prints what
// happened after each one.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		PlayerPrefs.DeleteAll();
		Engine.Reset();
		Level.Start();
		foreach (string arg in args.Length > 0 ? args : new[] { "d:30", "d:30", "space:1", "d:50", "wait:200" })
		{
			string[] step = arg.Split(':');
			Engine.Play(int.Parse(step[1]), step[0] == "wait" ? new string[0] : new[] { step[0] });
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			Console.WriteLine(arg + ": character " + (player ? "at " + player.transform.position : "dead") + ", door " + (Level.door.activeSelf ? "shown" : "hidden")
				+ ", NrOfJumps " + PlayerPrefs.GetInt("NrOfJumps") + ", scene " + Application.loadedLevelName + " (" + Application.loadedLevel + ")");
		}
	}
}
