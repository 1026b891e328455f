/*
 * Runs the publish, browse, play and vote menus against a Backend that is started once on a free
 * loopback port and named in the GAME_BACKEND_URL variable, which each test sets. The helpers
 * build each menu on a new GameObject and fill its private fields by name with placeholder
 * objects. Each test can then check which panels are shown through activeSelf. Every test starts
 * with build-list scene 5 loaded, and Engine.Play advances frames so the menus' work finishes
 * before the assertions.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BackendTests : Host
{
	/// <summary>
	/// Both ports are taken once for the whole class. This class starts nothing on closedPort, and
	/// the unreachable-backend test points the variable at it.
	/// </summary>
	static readonly int port = FreePort();
	static readonly int closedPort = FreePort();

	/// <summary>
	/// The backend is shared by every test, so published levels and votes pile up. That is why the
	/// first test compares the level count with the value it read beforehand instead of a fixed
	/// number.
	/// </summary>
	static BackendTests() { Backend.Start(port); }

	public BackendTests()
	{
		Environment.SetEnvironmentVariable("GAME_BACKEND_URL", "http://127.0.0.1:" + port);
		Engine.buildList = new[] { "Menu", "MainMenu", "LevelBuilderMenu", "OnlineLevelBuilder", "OnlineLevelPlayingRoom", "PublishLevelRoomA", "CommunityLevels" };
		// Index 5 of this list is PublishLevelRoomA, index 6 is CommunityLevels and index 1 is
		// MainMenu.
		Engine.Load(5);
	}

	static int FreePort()
	{
		// Port 0 makes the OS pick a free port, and Stop releases it again for the caller.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int free = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return free;
	}

	static PublishLevelMenu Publisher()
	{
		GameObject go = new GameObject("Publish", typeof(AudioSource), typeof(MeshRenderer));
		PublishLevelMenu menu = go.AddComponent<PublishLevelMenu>();
		foreach (string field in new[] { "detectedRudeWord", "textField", "bGC", "publishButton", "message", "errorWhileUploading" })
			Set(menu, field, new GameObject(field));
		// These panels start hidden, so the assertions can see them being turned on.
		foreach (string field in new[] { "detectedRudeWord", "message", "errorWhileUploading" })
			Shows(menu, field).SetActive(false);
		for (int i = 0; i < 7; i++) Set(menu, "mat" + i, new Material());
		// The code Text is on the menu's own object, which is why the tests read the code with
		// publisher.GetComponent<Text>().
		Set(menu, "backgroundObj", go.GetComponent<MeshRenderer>());
		Set(menu, "codeText", go.AddComponent<Text>());
		return menu;
	}

	static GameObject Shows(object menu, string field) { return (GameObject)Get(menu, field); }

	static CommunityMadeLevelsMenu Community()
	{
		CommunityMadeLevelsMenu menu = new GameObject("Community", typeof(Text), typeof(CommunityMadeLevelsMenu)).GetComponent<CommunityMadeLevelsMenu>();
		Set(menu, "levelsCreated", menu.GetComponent<Text>());
		Set(menu, "errorMessage", new GameObject("Error"));
		Shows(menu, "errorMessage").SetActive(false);
		return menu;
	}

	static OnlineLevelPlayingRoom Room()
	{
		OnlineLevelPlayingRoom room = new GameObject("Room", typeof(OnlineLevelPlayingRoom)).GetComponent<OnlineLevelPlayingRoom>();
		Set(room, "voteButton", new GameObject("Vote"));
		Set(room, "voteDisplay", new GameObject("Display"));
		return room;
	}

	static int Counted(CommunityMadeLevelsMenu menu)
	{
		// Two frames let the count arrive; the text then has the form "N\nlevels created", and N
		// is parsed.
		Engine.Play(2);
		string text = menu.GetComponent<Text>().text;
		Assert.EndsWith("\nlevels created", text);
		return int.Parse(text.Split('\n')[0]);
	}

	[Fact]
	public void PublishedLevelIsCountedFoundPlayedAndVotedOn()
	{
		int before = Counted(Community());
		Engine.Load(5);
		// A single type-3 piece at the origin becomes the level that is published.
		new GameObject("Piece", typeof(MeshRenderer), typeof(AudioSource), typeof(ObjectToBePlacedScript)).GetComponent<ObjectToBePlacedScript>().initialNumber = 3;
		PublishLevelMenu publisher = Publisher();
		Engine.Play(1);
		publisher.changeName("Castle");
		publisher.changeBGC(3);
		publisher.publishLevel();
		Engine.Play(1);
		string code = publisher.GetComponent<Text>().text;
		Assert.Equal(10, code.Length);
		Assert.True(Shows(publisher, "message").activeSelf && !Shows(publisher, "publishButton").activeSelf);

		Engine.Load(6);
		CommunityMadeLevelsMenu community = Community();
		Assert.Equal(before + 1, Counted(community));
		community.enterCode(code);
		Engine.Play(1);
		// This is the piece record "3,0,0,0,,,;" followed by "#", the name Castle, "*" and colour
		// 3 from changeBGC(3).
		string level = "3,0,0,0,,,;#Castle*3";
		Assert.Equal(level, PlayerPrefs.GetString("LAST_LEVELBUILDER_CODE"));
		Assert.Equal("OnlineLevelPlayingRoom", Application.loadedLevelName);

		Room().deleteVoteDisplay(4);
		// The vote of 4 is stored against the level string.
		Assert.Contains(new KeyValuePair<string, string>(level, "4"), Backend.votes);
	}

	[Fact]
	public void UnknownCodeShowsTheErrorAndAnUnreachableBackendIsReported()
	{
		CommunityMadeLevelsMenu community = Community();
		Engine.Play(1);
		community.enterCode("nosuchcode");
		Engine.Play(1);
		Assert.True(Shows(community, "errorMessage").activeSelf);
		// An unknown code shows the error and leaves scene 5 loaded.
		Assert.Equal(5, Application.loadedLevel);

		Environment.SetEnvironmentVariable("GAME_BACKEND_URL", "http://127.0.0.1:" + closedPort);
		community = Community();
		PublishLevelMenu publisher = Publisher();
		OnlineLevelPlayingRoom room = Room();
		Engine.Play(2);
		Assert.Equal("Please check your connection again and retry", community.GetComponent<Text>().text);
		publisher.publishLevel();
		room.deleteVoteDisplay(2);
		Engine.Play(1);
		// A failed upload shows the error, brings the publish button back and keeps the success
		// message hidden.
		Assert.True(Shows(publisher, "errorWhileUploading").activeSelf && Shows(publisher, "publishButton").activeSelf);
		Assert.False(Shows(publisher, "message").activeSelf);
		Assert.False(Shows(room, "voteButton").activeSelf || Shows(room, "voteDisplay").activeSelf);
	}

	[Fact]
	public void NameFilterColourAndTheMenusButtons()
	{
		PublishLevelMenu publisher = Publisher();
		Engine.Play(1);
		publisher.changeName("My Classy Level");
		// This name is refused: the warning shows, the text field hides and levelName keeps its
		// placeholder.
		Assert.True(Shows(publisher, "detectedRudeWord").activeSelf);
		Assert.False(Shows(publisher, "textField").activeSelf);
		Assert.Equal("No level name was entered...", Get(publisher, "levelName"));
		publisher.changeName("Block Clock Football");
		Assert.Equal("Block Clock Football", Get(publisher, "levelName"));
		publisher.changeName("");
		Assert.Equal("No name entered by the user", Get(publisher, "levelName"));
		publisher.changeBGC(4);
		Assert.Same(Get(publisher, "mat4"), publisher.GetComponent<MeshRenderer>().material);
		// Colour 9 is stored in colorNr but leaves the material at mat4.
		publisher.changeBGC(9);
		Assert.Equal(9, Get(publisher, "colorNr"));
		Assert.Same(Get(publisher, "mat4"), publisher.GetComponent<MeshRenderer>().material);
		publisher.quitToMain();
		Engine.Play(1);
		Assert.Equal(1, Application.loadedLevel);

		CommunityMadeLevelsMenu community = Community();
		community.backToMenu();
		Engine.Play(1);
		Assert.Equal("LevelBuilderMenu", Application.loadedLevelName);
		Community().playNow();
		Engine.Play(1);
		Assert.Equal("OnlineLevelBuilder", Application.loadedLevelName);
	}
}
