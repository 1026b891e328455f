/*
 * Plays whole level scenarios, mostly on the scene Level.Start builds, and checks how the stored
 * prefs counters, Steam achievements and scene loads change after given numbers of frames.
 * Together the tests cover jumping, edge portals, character switching, deaths, floor buttons of
 * several kinds, shooting and the four-direction pickup. Input is passed as key names to
 * Engine.Play and applies for the frames given. Each test begins from the Host reset, so counters
 * such as NrOfJumps start at zero unless the test sets them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelPlayTests : Host
{
	static PlayerMove Player() { return GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMove>(); }

	[Fact]
	public void WalkJumpOncePerLandingAndEdgePortal()
	{
		Level.Start();
		Engine.Play(1, "space");
		Engine.Play(20);
		Engine.Play(1, "space");
		// The second press comes 21 frames after the first and adds no jump. Only one jump counts
		// per landing.
		Assert.Equal(1, PlayerPrefs.GetInt("NrOfJumps"));
		Engine.Play(30, "d");
		// Thirty frames of walking right move the character to x -3, where the next jump counts as
		// the second.
		Assert.Equal(-3f, Player().transform.position.x, 2);
		Engine.Play(1, "space");
		Assert.Equal(2, PlayerPrefs.GetInt("NrOfJumps"));
		Player().transform.position = new Vector3(8.05f, 1.2f, 0);
		Engine.Play(1);
		// Just past x 8 the character reappears at x -8.
		Assert.Equal(-8f, Player().transform.position.x, 2);
		Player().dontUsePortal = true;
		Player().transform.position = new Vector3(-8.05f, 1.2f, 0);
		Engine.Play(1);
		// With dontUsePortal set, the character stays just past the left edge instead of wrapping.
		Assert.Equal(-8.05f, Player().transform.position.x, 2);
	}

	[Fact]
	public void JumpAchievementsNeedSteamAndF10SkipsOutsideTheIntro()
	{
		Level.Start();
		PlayerPrefs.SetInt("NrOfJumps", 74);
		Engine.Play(1, "space");
		Engine.Play(20);
		// Reaching 75 jumps doesn't unlock Jump75 while no Steam persona name is set.
		Assert.False(Achieved("Jump75"));
		SignInToSteam();
		PlayerPrefs.SetInt("NrOfJumps", 74);
		// The count is reset to 74 and canJump is forced so that the next press counts as jump 75
		// once signed in.
		Player().canJump = true;
		Engine.Play(1, "space");
		Assert.True(Achieved("Jump75"));
		Engine.Load(5);
		Engine.Play(1, "f10");
		// In scene 5, F10 leaves the same scene loaded.
		Assert.Equal(5, Application.loadedLevel);
		Engine.Load(6);
		Engine.Play(1);
		Engine.Play(1, "f10");
		// In scene 6, after a frame, F10 loads scene 7 and stores Cheater as 1.
		Assert.Equal(7, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("Cheater"));
	}

	[Fact]
	public void CanvasSwitchesCharactersOnKeyAndYellowButtonAlsoOnesThatAppearLater()
	{
		Level.Start();
		PlayerMove second = Level.Character("Player", 3, 1.2f);
		second.CanBePlayed = false;
		Player().DirectionGuy = Engine.Prefab(Level.Character("Player", 0, 0).gameObject);
		Level.Box("Pickup", "4Directions", -5, 1.2f, 1, 1, true);
		Engine.Play(5, "d");
		// The 4Directions pickup replaces the player with a clone of the prefab, which keeps the
		// name Character(Clone).
		PlayerMove guy = GameObject.Find("Character(Clone)").GetComponent<PlayerMove>();
		// The second character, not playable, shows its sleeping sign.
		Assert.True(second.sleeping.activeSelf);
		Engine.Play(1, "c");
		Assert.False(guy.CanBePlayed);
		Assert.True(second.CanBePlayed && !second.sleeping.activeSelf);
		// A yellow floor button under the second character at x 3 switches control back to the
		// picked-up character.
		Level.FloorButton(3, null).isYellowButton = true;
		Engine.Play(1);
		Assert.True(guy.CanBePlayed);
		Assert.False(second.CanBePlayed);
	}

	[Fact]
	public void Are3CyclesThreeAndASwitchSkipsDestroyedCharacters()
	{
		Level.CameraRig();
		Level.Canvas();
		PlayerMove[] three = { Level.Character("Player", -4, 5), Level.Character("Player", 0, 5), Level.Character("Player", 4, 5) };
		for (int i = 0; i < 3; i++)
		{
			three[i].are3 = true;
			three[i].ReihenfolgeBei3 = i;
			three[i].CanBePlayed = i == 0;
		}
		Engine.Play(1);
		// The first of the three is destroyed before the switch key is pressed.
		Object.Destroy(three[0].gameObject);
		Engine.Play(1, "c");
		Assert.False(three[1].CanBePlayed);
		// The switch is expected to give control to the third character, not the second.
		Assert.True(three[2].CanBePlayed);
		Engine.Play(1);
		Engine.Play(1, "c");
		// A second press, a frame later, moves control on to the second character.
		Assert.True(three[1].CanBePlayed);
	}

	[Fact]
	public void DeathOnSpikesCountsThenFadesIntoTheNextScene()
	{
		SignInToSteam();
		Level.Start();
		Image alpha = GameObject.FindGameObjectWithTag("Alpha").GetComponent<Image>();
		Player().transform.position = new Vector3(5, 1.2f, 0);
		// Spikes at x 5 kill the character within two frames, adding one kill and unlocking
		// Die1Time for the signed-in user.
		Engine.Play(2);
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));
		Assert.Equal(1, PlayerPrefs.GetInt("NrOfKills"));
		Assert.True(Achieved("Die1Time"));
		Engine.Play(188);
		// After 190 frames the Alpha image is fully opaque, but scene 6 is still loaded.
		Assert.Equal(1f, alpha.color.a);
		Assert.Equal(6, Application.loadedLevel);
		Engine.Play(10);
		// Ten frames later the next scene, Level2, has been loaded.
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void DeathRulesIntroTiersSurvivorsAndFinish()
	{
		SignInToSteam();
		Level.Start();
		// With this build list, index 6 is NewGameIntroScene and index 7 is Level2.
		Engine.buildList = new[] { "S0", "S1", "S2", "S3", "S4", "S5", "NewGameIntroScene", "Level2" };
		Engine.Load(6);
		Player().transform.position = new Vector3(5, 1.2f, 0);
		Engine.Play(200);
		Assert.Equal(0, PlayerPrefs.GetInt("NrOfKills"));
		Assert.Equal(5, Application.loadedLevel);
		// Dying in the intro adds no kill, leaves scene 5 loaded and puts the character back at x
		// -6.
		Assert.Equal(-6f, Player().transform.position.x, 2);

		Engine.Load(7);
		PlayerPrefs.SetInt("NrOfKills", 74);
		Level.Character("Player", 2, 5);
		Player().transform.position = new Vector3(5, 1.2f, 0);
		Engine.Play(200);
		// The 75th kill unlocks Die75Times, while Die1Time stays locked because the count didn't
		// start from zero.
		Assert.True(Achieved("Die75Times") && !Achieved("Die1Time"));
		// A second character at (2, 5) is still alive, so the death doesn't end scene 7.
		Assert.Equal(7, Application.loadedLevel);

		Level.Box("Finish", "Finish", 2, 5, 1, 1, true);
		Engine.Play(2);
		// A Finish box at the survivor's position brings the character back to x -6 within two
		// frames.
		Assert.Equal(-6f, Player().transform.position.x, 2);
	}

	[Fact]
	public void FloorButtonShowsItsDoorWhilePressed()
	{
		Level.Start();
		// A child collider of the character presses and releases the button with it.
		Level.Child(Player().gameObject, "Feet", true).AddComponent<BoxCollider>();
		Engine.Play(30, "d");
		Assert.True(Level.door.activeSelf);
		Engine.Play(30, "d");
		Assert.False(Level.door.activeSelf);
	}

	[Fact]
	public void ButtonFlagsOnPressReleaseAndDeadPlayer()
	{
		GameObject hidden = new GameObject("Hidden"), animated = new GameObject("A", typeof(Animator)), inverse = new GameObject("I", typeof(Animator));
		// Three buttons at x 0, 3 and 6: one hides its object when pressed, one animates its
		// object and one animates it in reverse.
		Level.FloorButton(0, hidden).appear = false;
		Level.FloorButton(3, animated).Animated = true;
		Button2 inverseButton = Level.FloorButton(6, inverse);
		inverseButton.Animated = inverseButton.InverseAnimated = true;
		Engine.Play(1);
		// Before anything presses it, the inverse button already sets Anim to 1.
		Assert.Equal(1, inverse.GetComponent<Animator>().GetInteger("Anim"));
		GameObject[] blocks = { Level.Box("B", "Brocken", 0, 1, 1, 1, false), Level.Box("B", "Brocken", 3, 1, 1, 1, false), Level.Box("B", "Brocken", 6, 1, 1, 1, false) };
		Engine.Play(2);
		Assert.False(hidden.activeSelf);
		Assert.Equal(1, animated.GetComponent<Animator>().GetInteger("Anim"));
		Assert.Equal(0, inverse.GetComponent<Animator>().GetInteger("Anim"));
		// Lifting the blocks 10 units releases all three buttons on the next frame.
		foreach (GameObject block in blocks) block.transform.position += new Vector3(0, 10, 0);
		Engine.Play(1);
		Assert.True(hidden.activeSelf);
		Assert.Equal(0, animated.GetComponent<Animator>().GetInteger("Anim"));
		Assert.Equal(1, inverse.GetComponent<Animator>().GetInteger("Anim"));

		blocks[0].transform.position = new Vector3(0, 1, 0);
		Engine.Play(2);
		// Destroying the block that presses a button counts as a release.
		Object.Destroy(blocks[0]);
		Engine.Play(1);
		Assert.False(hidden.activeSelf);
		// A PlayerDead body on the button presses it like any other object.
		Level.Box("Body", "PlayerDead", 0, 1, 1, 1, false);
		Engine.Play(1);
		Assert.True(hidden.activeSelf);
	}

	[Fact]
	public void LaserPickUpBombAndFlyingButtons()
	{
		Level.CameraRig();
		Level.Canvas();
		LaserScript1 laser = new GameObject("Laser", typeof(LaserScript1)).GetComponent<LaserScript1>();
		laser.moveSpeed = 2;
		Button2 laserButton = Level.FloorButton(0, laser.gameObject);
		laserButton.isLaserButton = laserButton.movingRight = true;
		// Each special button is pressed by a Feder box placed on it.
		Level.Box("F", "Feder", 0, 1, 1, 1, false);

		Button2 pickUp = Level.FloorButton(10, null);
		pickUp.isPickUpButton = pickUp.noPortals = true;
		pickUp.pickUpObjects = Prefab("PickUp", "UpPicker");
		pickUp.pickUpObjects.AddComponent<Animator>();
		// The pickup button spawns this character at an UpPicker, here the one at (30, 20).
		pickUp.playerObj = Engine.Prefab(Level.Character("Player", 0, 0).gameObject);
		Level.Box("F", "Feder", 10, 1, 1, 1, false);
		Level.Box("Plain", "Player", 20, 20, 1, 1, true);
		Level.Box("Picker", "UpPicker", 30, 20, 1, 1, true).AddComponent<Animator>();

		Button2 bomb = Level.FloorButton(-10, new GameObject("Charge", typeof(AudioSource)));
		bomb.isBomb = true;
		bomb.otherObject3 = Prefab("Explosion");
		Level.Box("F", "Feder", -10, 1, 1, 1, false);

		Button2 flying = Level.FloorButton(-20, Prefab("Flyer"));
		flying.flyingButton = true;
		Level.Character("Player", -20, 1.2f);

		Engine.Play(11);
		// The laser has moved right by 0.4: ten steps of moveSpeed 2 times 0.02.
		Assert.Equal(0.4f, laser.transform.position.x, 3);
		Assert.Equal(1, Count("Flyer(Clone)"));
		Assert.Equal(-20f, GameObject.Find("Flyer(Clone)").transform.position.x);
		// The flying button swaps the character standing on it at x -20 for a Flyer clone at the
		// same x.
		Assert.Null(GameObject.Find("Character"));
		Engine.Play(160);
		Assert.Equal(1, Count("PickUp(Clone)"));
		PlayerMove fromPicker = GameObject.Find("Character(Clone)").GetComponent<PlayerMove>();
		// noPortals on the pickup button gives the spawned character dontUsePortal, and it is
		// playable.
		Assert.True(fromPicker.CanBePlayed && fromPicker.dontUsePortal);
		Assert.Equal(30f, fromPicker.transform.position.x);
		Assert.Equal(1, Count("Explosion(Clone)"));
		// The bomb button spawns one Explosion and removes the Charge object it was given.
		Assert.Null(GameObject.Find("Charge"));
	}

	[Fact]
	public void ShootingFiresBulletsThatTurnIntoSpikes()
	{
		Level.Start();
		Player().canShoot = true;
		Player().bulletToShoot = Engine.Prefab(Level.Box("Bullet", "Untagged", 0, 0, 0.2f, 0.2f, true));
		Player().bulletToShoot.AddComponent<ChangeTagAfter>();
		mummyScript mummy = Level.Box("Mummy", "Mummy", -8.5f, 1.2f, 0.6f, 1.6f, false).AddComponent<mummyScript>();
		mummy.killedObj = Prefab("MummyBody");
		Level.Box("Wall", "Wand", -9.8f, 1.2f, 0.4f, 3, false);
		Engine.Play(1, "q");
		ChangeTagAfter bullet = GameObject.Find("Bullet(Clone)").GetComponent<ChangeTagAfter>();
		// Q fires with direction 0. The bullet records its shooter and is still untagged.
		Assert.Equal(0, bullet.direction);
		Assert.Same(Player().gameObject, bullet.whoShotIt);
		Assert.Equal("Untagged", bullet.tag);
		Engine.Play(4);
		// Four frames later the bullet is retagged Spikes and can now kill.
		Assert.Equal("Spikes", bullet.tag);
		Engine.Play(12);
		Assert.Equal(1, Count("MummyBody(Clone)"));
		// The bullet kills the mummy in its path and is then destroyed.
		Assert.False(bullet);
		Engine.Play(1, "e");
		// E fires with direction 1.
		Assert.Equal(1, GameObject.Find("Bullet(Clone)").GetComponent<ChangeTagAfter>().direction);
	}

	[Fact]
	public void FourDirectionsPickupTurnsTheCameraAndWalksInDepth()
	{
		Level.Start();
		PlayerMove guy = Level.Character("Player", 0, 0);
		guy.canMove4Directions = true;
		Player().DirectionGuy = Engine.Prefab(guy.gameObject);
		Level.Box("Pickup", "4Directions", -5, 1.2f, 1, 1, true);
		Engine.Play(5, "d");
		Assert.True(Player().canMove4Directions);
		// The pickup turns the main camera to (30, 325, 0) degrees.
		Assert.Equal(new Vector3(30f, 325f, 0f), Camera.main.transform.eulerAngles);
		Engine.Play(10, "w");
		Assert.Equal(1f, Player().transform.position.z, 2);
		// W moves the character in depth by one unit over ten frames and isn't counted as a jump.
		Assert.Equal(0, PlayerPrefs.GetInt("NrOfJumps"));
	}
}
