using System;
using System.Reflection;
using Steamworks;
using UnityEngine;

// The stand-in engine is global state: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene "Level1" (build index 6) of the example's build
/// list, with no prefs, no Steam user and no backend setting.</summary>
public abstract class Host
{
	protected Host()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Environment.SetEnvironmentVariable("STEAM_PERSONA_NAME", null);
		Environment.SetEnvironmentVariable("GAME_BACKEND_URL", null);
		SteamUserStats.ResetAllStats(true);
		Engine.buildList = Level.Scenes;
		Engine.Load(6);
	}

	/// <summary>Sets a serialized field, as the inspector does.</summary>
	protected static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	protected static object Get(object target, string field)
	{
		return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	protected static void SignInToSteam() { Environment.SetEnvironmentVariable("STEAM_PERSONA_NAME", "Tester"); }

	protected static bool Achieved(string name)
	{
		SteamUserStats.GetAchievement(name, out bool achieved);
		return achieved;
	}

	protected static void PointAt(float x, float y) { Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)); }

	protected static GameObject Prefab(string name, string tag = "Untagged")
	{
		return Engine.Prefab(new GameObject(name) { tag = tag });
	}

	protected static int Count(string name) { return Array.FindAll(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == name).Length; }
}
