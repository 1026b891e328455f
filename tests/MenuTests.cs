/*
 * Checks the menu, camera and support scripts: the mini-game timer and its achievements, props
 * driven by contacts or time, restart notes and the pointer cursor, camera prefs and zoom, the F8
 * view flip, language selection, level selector unlocks and the Steam player name and overlay.
 * Several tests use Engine.builder to fill each scene as it is loaded, or reload scenes within one
 * test. Prefs set in a test persist across those reloads until the next Host reset. Many expected
 * values follow from a 0.02 step per frame, as traced in the comments below.
 */
using System;
using System.IO;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class MenuTests : Host
{
	[Fact]
	public void MiniGameTimerStopsAndScoresInSceneFour()
	{
		SignInToSteam();
		Engine.Load(4);
		Level.CameraRig();
		TimeCounter counter = new GameObject("Timer", typeof(Text), typeof(TimeCounter)) { tag = "Timer" }.GetComponent<TimeCounter>();
		counter.txt = counter.GetComponent<Text>();
		counter.txt2 = new GameObject("Score", typeof(Text)).GetComponent<Text>();
		counter.uFailed = new GameObject("Failed");
		// 4750 frames of 0.02 give the 95.0 shown on the timer.
		Engine.Play(4750);
		Assert.Equal("95.0", counter.txt.text);
		Assert.False(counter.uFailed.activeSelf);
		new GameObject("Chamber", typeof(TestKammerTot));
		Engine.Play(1);
		// Ending the chamber at 95 seconds unlocks the 30, 60 and 90 second achievements but not
		// 120, stores the time and shows the score and the failed panel.
		Assert.True(Achieved("30Sec") && Achieved("60Sec") && Achieved("90Sec") && !Achieved("120Sec"));
		Assert.Equal(95f, PlayerPrefs.GetFloat("MiniGameSeconds"), 0);
		Assert.Equal("Score: 95.0", counter.txt2.text);
		Assert.True(counter.uFailed.activeSelf);
		Assert.Equal(1f, Camera.main.GetComponent<Fisheye>().strengthX);
	}

	[Fact]
	public void PropsReactToContactsAndTime()
	{
		GameObject thing = Level.Box("Thing", "Untagged", 0, 0, 1, 1, true);
		// The Useless-tagged box overlaps the thing, so one Useless clone is spawned and the thing
		// is destroyed.
		thing.AddComponent<MakeUseless>().uslessObj = Prefab("Useless");
		Level.Box("U", "Useless", 0.5f, 0, 1, 1, false);
		GameObject edge = Level.Box("Edge", "DontJump2", 10, 5, 1, 1, false);
		// The wall beside the sensor is expected to turn the edge's DontJump2 tag into DontJump3.
		Level.Box("Sensor", "Untagged", 10, 0, 1, 1, true).AddComponent<LeftRightDeleter>().objToDestroy = edge;
		Level.Box("Wall", "Wand", 10.5f, 0, 1, 1, false);
		Text typed = new GameObject("Typed", typeof(Text), typeof(AudioSource), typeof(TypeText)).GetComponent<Text>();
		typed.text = "Hi!";
		Image end = new GameObject("End", typeof(Image), typeof(EndLevel)).GetComponent<Image>();
		end.color = new Color(1, 1, 1, 0);
		AudioClip clip = new AudioClip();
		AudioSource music = new GameObject("Music", typeof(AudioSource)).GetComponent<AudioSource>();
		RandomMusicClip randomMusic = music.gameObject.AddComponent<RandomMusicClip>();
		Set(randomMusic, "audioS", music);
		Set(randomMusic, "audioClips", new[] { clip });
		SoundRandom sound = new GameObject("Sound", typeof(AudioSource)).AddComponent<SoundRandom>();
		sound.audio = sound.GetComponent<AudioSource>();
		sound.clips = new[] { clip };
		Engine.Play(1);
		Assert.Equal(1, Count("Useless(Clone)"));
		Assert.False(thing);
		// TypeText shows one more character of "Hi!" every ten frames, starting with H on the
		// first frame.
		Assert.Equal("H", typed.text);
		Assert.True(music.isPlaying && music.clip == clip && sound.audio.isPlaying && sound.audio.clip == clip);
		// With only one clip, both random players must choose it. The sound's pitch lies between
		// 0.7 and 1.2.
		Assert.InRange(sound.audio.pitch, 0.7f, 1.2f);
		Engine.Play(10);
		Assert.Equal("Hi", typed.text);
		Assert.Equal("DontJump3", edge.tag);
		Engine.Play(10);
		Assert.Equal("Hi!", typed.text);
		// EndLevel raises alpha by 0.075 per second, so after 21 frames of 0.02 it is about
		// 0.0315.
		Assert.Equal(0.075f * 0.02f * 21, end.color.a, 4);
	}

	[Fact]
	public void NotesHideOnRestartAndTheCursorFollowsThePointer()
	{
		Engine.builder = scene =>
		{
			Level.CameraRig();
			new GameObject("Note", typeof(HideIfRestarted), typeof(RestartLevel));
			new GameObject("VoiceActing", typeof(AudioSource));
			new GameObject("Cursor", typeof(JumpToInputPosition));
		};
		Engine.Load(6);
		Engine.Play(1);
		// The note mutes the VoiceActing source on the first frame.
		Assert.True(GameObject.Find("VoiceActing").GetComponent<AudioSource>().mute);
		PointAt(2, 3);
		Engine.Play(1);
		Assert.True(new Vector3(2, 3, 0) == GameObject.Find("Cursor").transform.position);
		GameObject.Find("Note").SendMessage("Restart");
		Engine.Play(2);
		// A Restart message removes the note within two frames but leaves other objects such as
		// the cursor.
		Assert.Null(GameObject.Find("Note"));
		Assert.NotNull(GameObject.Find("Cursor"));
	}

	[Fact]
	public void CamScriptAppliesPrefsAndSavesTheZoom()
	{
		PlayerPrefs.SetInt("FieldOfView", 10);
		PlayerPrefs.SetInt("ScreenSpaceAmbientOcclusion", -1);
		PlayerPrefs.SetInt("ComicLook", 1);
		PlayerPrefs.SetInt("BrightLevels", 42);
		GameObject cam = Level.CameraRig();
		Engine.Play(1);
		// The stored FieldOfView of 10 sets the orthographic size. SSAO -1 disables occlusion,
		// ComicLook 1 enables edge detection and BrightLevels 42 keeps tonemapping on.
		Assert.Equal(10f, cam.GetComponent<Camera>().orthographicSize);
		Assert.False(cam.GetComponent<ScreenSpaceAmbientOcclusion>().enabled);
		Assert.True(cam.GetComponent<EdgeDetection>().enabled && cam.GetComponent<Tonemapping>().enabled);
		Input.SetAxis("Mouse ScrollWheel", 1);
		Engine.Play(4);
		// Four frames of scrolling add 0.6, 0.15 per frame, but the stored FieldOfView stays 10.
		Assert.Equal(10.6f, cam.GetComponent<Camera>().orthographicSize, 3);
		Assert.Equal(10, PlayerPrefs.GetInt("FieldOfView"));
		Input.SetAxis("Mouse ScrollWheel", 0);

		Engine.Load(6);
		cam = Level.CameraRig();
		cam.GetComponent<CamScript>().extendedView = true;
		PlayerPrefs.SetInt("BrightLevels", 41);
		Engine.Play(1);
		// extendedView adds one to the stored 10. BrightLevels 41 turns tonemapping off.
		Assert.Equal(11f, cam.GetComponent<Camera>().orthographicSize);
		Assert.False(cam.GetComponent<Tonemapping>().enabled);

		Engine.Load(1);
		cam = Level.CameraRig();
		cam.GetComponent<Camera>().orthographicSize = 5;
		Engine.Play(1);
		// In scene 1 the size is set to 8.4 whatever it was before.
		Assert.Equal(8.4f, cam.GetComponent<Camera>().orthographicSize);
	}

	[Fact]
	public void F8FlipsTheViewOnANewProfileAndBackAndCullingIsRestoredAfterRendering()
	{
		Engine.builder = scene => Level.CameraRig();
		Engine.Load(6);
		Engine.Play(1, "f8");
		Engine.Play(1);
		Assert.NotNull(Camera.main.GetComponent<InvertCam>());
		// Without a CameraFlipped pref, F8 adds InvertCam, stores -1 and flips the projection
		// vertically.
		Assert.Equal(-1, PlayerPrefs.GetInt("CameraFlipped"));
		Assert.True(Camera.main.projectionMatrix[1, 1] < 0);
		// Culling inversion is expected to be back off once rendering has finished.
		Assert.False(GL.invertCulling);
		Engine.Play(1, "f8");
		Engine.Play(1);
		Assert.Null(Camera.main.GetComponent<InvertCam>());
	}

	/// <summary>
	/// Creates a Text showing the English string, with its Spanish, German and French versions on a
	/// LanguageScript.
	/// </summary>
	static Text Label(string english, string spanish, string german, string french, bool isText = false, bool isLevelIndicator = false)
	{
		Text text = new GameObject("Label", typeof(Text)).GetComponent<Text>();
		text.text = english;
		LanguageScript language = text.gameObject.AddComponent<LanguageScript>();
		language.spanishText = spanish;
		language.germanText = german;
		language.frenchText = french;
		language.isText = isText;
		language.isLevelIndicator = isLevelIndicator;
		return text;
	}

	[Fact]
	public void LanguageButtonsStoreTheLanguageAndTextsFollowIt()
	{
		LanguageScript menu = new GameObject("Menu", typeof(LanguageScript)).GetComponent<LanguageScript>();
		menu.obj = new GameObject("Next");
		menu.obj.SetActive(false);
		menu.SetLanguageSpanish();
		Engine.Play(1);
		Assert.Equal("Spanish", PlayerPrefs.GetString("GameLanguage"));
		Assert.True(menu.obj.activeSelf);
		// After storing the language and showing the next object, the menu's LanguageScript is
		// destroyed.
		Assert.False(menu);
		Text[] texts = { Label("Hello", "Hola", "Hallo", "Bonjour"), Label("Hello", "Hola", "Hallo", ""), Label("Hello", "", "Hallo", "", true), Label("", "", "", "", false, true) };
		Engine.Play(1);
		// An empty Spanish string keeps the English text, and a level indicator is rewritten as
		// "Nivel 1".
		Assert.Equal(new[] { "Hola", "Hello", "Hello", "Nivel 1" }, Array.ConvertAll(texts, t => t.text));

		PlayerPrefs.SetString("GameLanguage", "Klingon");
		texts = new[] { Label("Hello", "Hola", "Hallo", "Bonjour"), Label("", "", "", "", false, true) };
		Engine.Play(1);
		// An unknown language falls back to English, so the indicator reads "Level 1".
		Assert.Equal(new[] { "Hello", "Level 1" }, Array.ConvertAll(texts, t => t.text));
	}

	static LevelSelectorUnlock Selector(int levelNr)
	{
		LevelSelectorUnlock button = new GameObject("Level", typeof(LevelSelectorUnlock)).GetComponent<LevelSelectorUnlock>();
		button.levelNr = levelNr;
		button.Nr = new GameObject("Nr", typeof(Text)).GetComponent<Text>();
		button.theImage = new GameObject("Unlocked");
		button.theImage.SetActive(false);
		return button;
	}

	[Fact]
	public void LevelSelectorShowsTheLevelsReachedAndLoadsThem()
	{
		Level.Start();
		GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(5, 1.2f, 0);
		Engine.Play(200);
		// Dying in scene 6 moves on to scene 7, which unlocks level 2.
		Assert.Equal(7, Application.loadedLevel);
		LevelSelectorUnlock[] buttons = { Selector(1), Selector(2), Selector(3) };
		Engine.Play(1);
		Assert.Equal(new[] { true, true, false }, Array.ConvertAll(buttons, b => b.theImage.activeSelf));
		// A locked level still shows its number.
		Assert.Equal("3", buttons[2].Nr.text);
		buttons[0].LoadTheLevel();
		Engine.Play(1);
		// Level 1 loads build index 6.
		Assert.Equal(6, Application.loadedLevel);

		PlayerPrefs.SetInt("LEVEL", 98);
		GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(5, 1.2f, 0);
		Engine.Play(200);
		LevelSelectorUnlock first = Selector(1);
		Engine.Play(1);
		// With LEVEL stored as 98, level 1's image is no longer shown after the next death.
		Assert.False(first.theImage.activeSelf);
	}

	[Fact]
	public void PlayerNameComesFromSteamAndTheOverlayIsReported()
	{
		new GameObject("Steam", typeof(SteamScript));
		Text shown = new GameObject("Name", typeof(Text), typeof(PlayerName)).GetComponent<Text>();
		Engine.Play(1);
		// With no persona name set, the name shown is Player1.
		Assert.Equal("Player1", shown.text);
		SignInToSteam();
		new GameObject("Steam", typeof(SteamScript));
		shown = new GameObject("Name", typeof(Text), typeof(PlayerName)).GetComponent<Text>();
		Engine.Play(1);
		Assert.Equal("Tester", shown.text);
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Callback<GameOverlayActivated_t>.Run(new GameOverlayActivated_t { m_bActive = 1 });
			Callback<GameOverlayActivated_t>.Run(new GameOverlayActivated_t { m_bActive = 0 });
		}
		finally
		{
			// Restored in finally so that a failing callback can't leave Console writing to the
			// StringWriter for later tests.
			Console.SetOut(console);
		}
		Assert.Contains("Steam Overlay has been activated", output.ToString());
		Assert.Contains("Steam Overlay has been closed", output.ToString());
	}
}
