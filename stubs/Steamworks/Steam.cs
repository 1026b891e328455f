// Stand-in for the Steam client (Steamworks.NET and its SteamManager). Steam is initialized only
// while the setting STEAM_PERSONA_NAME names a signed-in user; achievements are kept in memory.
using System;
using System.Collections.Generic;

public static class SteamManager
{
	public static bool Initialized { get { return !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("STEAM_PERSONA_NAME")); } }
}

namespace Steamworks
{
	public static class SteamFriends
	{
		public static string GetPersonaName() { return SteamManager.Initialized ? Environment.GetEnvironmentVariable("STEAM_PERSONA_NAME") : ""; }
	}

	public static class SteamUserStats
	{
		static readonly HashSet<string> achieved = new HashSet<string>();

		public static bool SetAchievement(string name)
		{
			if (!SteamManager.Initialized) return false;
			achieved.Add(name);
			return true;
		}

		public static bool GetAchievement(string name, out bool isAchieved)
		{
			isAchieved = achieved.Contains(name);
			return SteamManager.Initialized;
		}

		public static bool StoreStats() { return SteamManager.Initialized; }

		public static bool ResetAllStats(bool achievementsToo)
		{
			if (achievementsToo) achieved.Clear();
			return SteamManager.Initialized;
		}
	}

	public struct GameOverlayActivated_t
	{
		public byte m_bActive;
	}

	/// <summary>Handlers are called when the client reports the event (Run).</summary>
	public class Callback<T>
	{
		public delegate void DispatchDelegate(T param);

		static readonly List<DispatchDelegate> handlers = new List<DispatchDelegate>();

		public static Callback<T> Create(DispatchDelegate func)
		{
			handlers.Add(func);
			return new Callback<T>();
		}

		public static void Run(T param)
		{
			foreach (DispatchDelegate handler in handlers.ToArray()) handler(param);
		}
	}
}
