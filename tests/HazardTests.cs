/*
 * Builds small scenes of hazards and special characters and steps the engine frame by frame to
 * check what each component does to them: lasers, the blue laser mesh, homing missiles, turrets,
 * mummies, the super sphere, magnets, the flyer and switch cubes. Every test inherits the Host
 * constructor, so it starts on a freshly loaded scene with cleared prefs and no Steam user. Setup
 * always comes before the first Engine.Play, and each assertion reads state after a fixed number
 * of frames. Many checks count clones by their "(Clone)" name, so the prefab names passed to
 * Prefab must stay distinct within a test.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class HazardTests : Host
{
	/// <summary>
	/// Returns the first object tagged Player, so after a character swap it finds whichever
	/// Player-tagged character is left in the scene.
	/// </summary>
	static PlayerMove Player() { return GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMove>(); }

	[Fact]
	public void LasersKillOnTouchAndAlongTheBeam()
	{
		GameObject body = Prefab("Body");
		// The first laser overlaps the player placed half a unit to its right, so contact alone
		// must spawn one body.
		Level.Box("Laser", "Laser", 0, 0, 1, 1, true).AddComponent<LaserScript>().deadbody = body;
		Level.Box("P", "Player", 0.5f, 0, 1, 1, false);
		LaserScript1 beam = new GameObject("Emitter", typeof(LaserScript1)).GetComponent<LaserScript1>();
		beam.transform.position = new Vector3(0, 5, 0);
		// Turned 90 degrees about y, the emitter's beam points along +x, across the PlayerToKill
		// target at x 3 and on to the Wand wall at x 6.
		beam.transform.rotation = Quaternion.Euler(0, 90, 0);
		beam.deadBody = body;
		Level.Box("Target", "PlayerToKill", 3, 5, 1, 1, false);
		Level.Box("Wall", "Wand", 6, 5, 1, 1, false);
		Engine.Play(1);
		// Two bodies are expected: one from the touching laser and one from the beam crossing the
		// target.
		Assert.Equal(2, Count("Body(Clone)"));
		Engine.Play(1);
		// After the target is gone the beam's far end is expected at x 5.5, half a unit short of
		// the wall placed at x 6, so only the wall stops it.
		Assert.True(new Vector3(5.5f, 5, 0) == beam.GetComponent<LineRenderer>().GetPosition(1));
	}

	[Fact]
	public void BlueMeshSpansToTheHitAndAnOverlappingLaserIsPushedBack()
	{
		LaserScript1 laser = Level.Box("Emitter", "Laser", 2, 0, 0.5f, 0.5f, true).AddComponent<LaserScript1>();
		laser.transform.rotation = Quaternion.Euler(0, 90, 0);
		laser.generatesMesh = true;
		laser.moveSpeed = 2;
		laser.theCube = Level.Box("Cube", "BlueLaserMesh", 2, 0, 1, 1, true);
		// Layer 2 is Unity's built-in Ignore Raycast layer, which keeps the cube from being hit by
		// the laser's own ray.
		laser.theCube.layer = 2;
		Level.Box("Wall", "Wand", 8.5f, 0, 1, 4, false);
		Engine.Play(1);
		// The cube's centre at 5 lies midway between the emitter at x 2 and x 8, the near face of
		// the one-unit-wide wall placed at x 8.5.
		Assert.Equal(new Vector3(5, 0, 0), laser.theCube.transform.position);
		Assert.Equal(5.9f, laser.theCube.transform.localScale.x, 3);
		Level.Box("Standing", "Player", 5, 1, 1, 3, false);
		Engine.Play(1);
		// A player standing in the beam must leave the mesh length unchanged at 5.9.
		Assert.Equal(5.9f, laser.theCube.transform.localScale.x, 3);
		laser.moveRight();
		// This block overlaps the emitter at x 2, so the laser is already inside something when it
		// next tries to move.
		Level.Box("Block", "Wand", 2.4f, 0, 0.5f, 0.5f, false);
		Engine.Play(2);
		float x = laser.transform.position.x;
		laser.moveRight();
		// While overlapping, moveRight leaves the position unchanged.
		Assert.Equal(x, laser.transform.position.x);
		Engine.Play(1);
		// One frame later the emitter has been pushed back by 0.04, which is moveSpeed 2 times a
		// 0.02 step.
		Assert.Equal(x - 0.04f, laser.transform.position.x, 4);
	}

	[Fact]
	public void MissileHomesTurretFiresAndMummyWalks()
	{
		GameObject player = Level.Box("P", "Player", 5, 0, 1, 1, false);
		Follow missile = Level.Box("Missile", "Missile", 0, 0, 0.4f, 0.4f, true).AddComponent<Follow>();
		missile.moveSpeed = 5;
		missile.rotationSpeed = 50;
		missile.hit = Prefab("Hit");
		ShooterScript turret = Level.Box("Turret", "Shooter", 0, -5, 1, 1, false).AddComponent<ShooterScript>();
		turret.rotationSpeed = 50;
		turret.shootCoolDown = 1;
		turret.bullet = Prefab("Shot");
		turret.spawn = Level.Child(turret.gameObject, "Muzzle", true);
		mummyScript mummy = Level.Box("Mummy", "Mummy", -5, 0, 0.6f, 1.6f, false).AddComponent<mummyScript>();
		// Ten frames at 0.02 give the missile, the turret and the mummy time to turn or move
		// before the first checks.
		Engine.Play(10);
		Assert.True(missile.transform.forward.x > 0.99f);
		Assert.True(turret.transform.forward.y > 0.7f);
		// The mummy has walked 0.1 to the left of its start at -5 in those ten frames.
		Assert.Equal(-5.1f, mummy.transform.position.x, 3);
		Engine.Play(38);
		// At 48 frames no shot exists yet, although shootCoolDown is 1.
		Assert.Equal(0, Count("Shot(Clone)"));
		Engine.Play(10);
		Assert.Equal(1, Count("Hit(Clone)"));
		// Assert.False on a UnityEngine.Object relies on Unity's overloaded bool conversion, which
		// is false once the object is destroyed. Here it means the missile's hit removed the
		// player.
		Assert.False(player);
		Engine.Play(60);
		Assert.False(missile);
		// By 118 frames the missile has also been destroyed, and the turret has fired at least
		// once.
		Assert.True(Count("Shot(Clone)") >= 1);
	}

	[Fact]
	public void MissileKillsOnceExplodesDownsShootersAndMummiesTurnOrDie()
	{
		Follow[] missiles = new Follow[3];
		for (int i = 0; i < 3; i++)
		{
			// The missiles start at x 0, 10 and 20: the first between two players, the second on a
			// shooter and the third on nothing.
			missiles[i] = Level.Box("Missile", "Missile", i * 10, 0, 0.4f, 0.4f, true).AddComponent<Follow>();
			missiles[i].moveSpeed = 7;
			missiles[i].dontChangePos = true;
			missiles[i].hit = Prefab("Hit");
			missiles[i].explosion = Prefab("Boom");
			missiles[i].ShooterDown = Prefab("Wreck");
		}
		Level.Box("P", "Player", 0.3f, 0, 1, 1, false);
		Level.Box("P", "Player", -0.3f, 0, 1, 1, false);
		Level.Box("Turret", "Shooter", 10, 0, 1, 1, false);
		Engine.Play(1);
		// The first missile overlaps both players at ±0.3 but is expected to kill only one of
		// them.
		Assert.Equal(1, Count("Hit(Clone)"));
		// Two explosions: one from the missile that hit a player and one from the missile that hit
		// the shooter.
		Assert.Equal(2, Count("Boom(Clone)"));
		Assert.Equal(1, Count("Wreck(Clone)"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
		// The third missile touched nothing and is expected to end with moveSpeed 5 instead of the
		// 7 it was given.
		Assert.Equal(5f, missiles[2].moveSpeed);

		mummyScript mummy = Level.Box("Mummy", "Mummy", 30, 0, 0.6f, 1.6f, true).AddComponent<mummyScript>();
		mummy.killedObj = Prefab("MummyBody");
		// A DontJump2 block just left of the mummy at x 30 must turn it round, so after 20 frames
		// it is right of its start.
		Level.Box("Block", "DontJump2", 29.55f, 0, 0.4f, 1, false);
		Engine.Play(20);
		Assert.True(mummy.transform.position.x > 30);
		Level.Box("Spikes", "Spikes", 30.2f, 0, 1, 1, true);
		mummyScript finisher = Level.Box("Mummy", "Mummy", 40, 0, 0.6f, 1.6f, true).AddComponent<mummyScript>();
		finisher.killedObj = mummy.killedObj;
		Level.Box("Finish", "Finish", 40, 0, 1, 1, true);
		Engine.Play(1);
		// Only one MummyBody clone exists: the mummy that walked into the spikes leaves a body,
		// and the one on the Finish box leaves none.
		Assert.Equal(1, Count("MummyBody(Clone)"));
		Assert.False(finisher);
	}

	[Fact]
	public void PickableTurretHandsTheGunToTheCharacter()
	{
		Level.CameraRig();
		PlayerMove gunner = Level.Character("Player", 0, 0);
		gunner.canShoot = true;
		ShooterScript turret = Level.Box("Turret", "Shooter", 0, 1, 1, 1, true).AddComponent<ShooterScript>();
		turret.canBePicked = true;
		turret.bullet = Prefab("Shot");
		turret.spawn = turret.gameObject;
		// The prefab is built from a character with canShoot set, so the clone that replaces the
		// player starts able to shoot.
		turret.newPlayerWithGun = Engine.Prefab(gunner.gameObject);
		PlayerMove player = Level.Character("Player", 5, 1);
		// These flags are set on the walking player, not on the prefab, so the assertions below
		// show that they are carried over to the armed clone.
		player.are3 = player.dontUsePortal = true;
		player.ReihenfolgeBei3 = 2;
		player.CanBePlayed = false;
		Engine.Play(1);
		// Moving the player onto the turret at (0, 1) triggers the pickup on the next frame.
		player.transform.position = new Vector3(0, 1, 0);
		Engine.Play(1);
		PlayerMove armed = Player();
		Assert.True(armed.canShoot && armed.are3 && armed.dontUsePortal && !armed.CanBePlayed);
		Assert.Equal(2, armed.ReihenfolgeBei3);
		// The pickable turret is destroyed once it has handed over the gun.
		Assert.False(turret);
	}

	static PlayerMove Super(float x, float y)
	{
		// Builds a PlayerWithSuperPowers character whose sphere child starts at zero scale.
		// SphereScript is pointed back at the character so the sphere can act on it.
		PlayerMove super = Level.Character("PlayerWithSuperPowers", x, y);
		super.isSuperDude = true;
		super.superSphere = Level.Child(super.gameObject, "Sphere", false);
		super.superSphere.transform.localScale = Vector3.zero;
		super.superSphere.AddComponent<SphereScript>().playerObj = super.gameObject;
		return super;
	}

	[Fact]
	public void SuperPickupGrowsTheSphereAndARightClickTeleports()
	{
		Level.Start();
		// The super character is made into a prefab, so walking into the SuperPlayer pickup at x
		// -5 swaps in a clone of it.
		Player().SuperPlayer = Engine.Prefab(Super(0, 0).gameObject);
		Level.Box("Pickup", "SuperPlayer", -5, 1.2f, 1, 1, true);
		// The BackGround box sits behind the play plane at z 2.
		Level.Box("Sky", "BackGround", 0, 5, 40, 10, false).transform.position = new Vector3(0, 5, 2);
		Engine.Play(5, "d");
		PlayerMove hero = GameObject.FindGameObjectWithTag("PlayerWithSuperPowers").GetComponent<PlayerMove>();
		Engine.Play(100);
		// In the clone, the sphere grows from zero to about 1.5 over 100 frames.
		Assert.Equal(1.5f, hero.superSphere.transform.localScale.x, 1);
		// The sphere is enlarged so that the click point 2 right and 0.8 up lies inside it.
		hero.superSphere.transform.localScale = Vector3.one * 6;
		Vector3 click = hero.transform.position + new Vector3(2, 0.8f, 0);
		PointAt(click.x, click.y);
		Engine.Play(1, "mouse 1");
		// On the frame of the right click the sphere is shown and the character can't be played.
		Assert.True(hero.superSphere.activeSelf && !hero.CanBePlayed);
		Engine.Play(1);
		// The next frame the character stands at the clicked point, control returns, the sphere
		// hides and the camera's fisheye strength is 0.5.
		Assert.True(Vector3.Distance(new Vector3(click.x, click.y, 0), hero.transform.position) < 1e-3f);
		Assert.True(hero.CanBePlayed && !hero.superSphere.activeSelf);
		Assert.Equal(0.5f, Camera.main.GetComponent<Fisheye>().strengthX);
	}

	[Fact]
	public void FocusPickupSwapsInTheFocusCharacterWithWiderEdges()
	{
		Level.Start();
		PlayerMove focus = Super(0, 0);
		focus.hasFocus = true;
		// hasFocus adds a second sphere at zero scale. The test expects it to grow to about 0.7
		// over 50 frames.
		focus.superSphere2 = Level.Child(focus.gameObject, "Sphere2", true);
		focus.superSphere2.transform.localScale = Vector3.zero;
		Player().SuperFocus = Engine.Prefab(focus.gameObject);
		Level.Box("Pickup", "SuperFocus", -5, 1.2f, 1, 1, true);
		Engine.Play(3, "d");
		focus = GameObject.FindGameObjectWithTag("PlayerWithSuperPowers").GetComponent<PlayerMove>();
		// The pickup replaces the ordinary Player-tagged character, so none is left.
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));
		Engine.Play(50);
		Assert.Equal(0.7f, focus.superSphere2.transform.localScale.x, 1);
		focus.transform.position = new Vector3(-10, 1.2f, 0);
		Engine.Play(1);
		// At x -10 the focus character stays put, while the plain character wraps at about ±8 (see
		// LevelPlayTests).
		Assert.Equal(-10f, focus.transform.position.x);
		focus.transform.position = new Vector3(-14.1f, 1.2f, 0);
		Engine.Play(1);
		// Just past -14 it reappears at x 14, so its wrap edges are wider than the plain
		// character's.
		Assert.Equal(14f, focus.transform.position.x);
	}

	[Fact]
	public void SphereSlowsNearMissilesAndEndsOnAFarClickOrWhenSpent()
	{
		Level.CameraRig();
		Level.Canvas();
		PlayerMove hero = Super(0, 0);
		hero.CanBePlayed = false;
		// An active sphere at scale 4 covers the missile at x 1 but not the one at x 5. canMove is
		// off, so only the speed changes.
		hero.superSphere.transform.localScale = Vector3.one * 4;
		hero.superSphere.SetActive(true);
		Follow near = Level.Box("Missile", "Missile", 1, 0, 0.2f, 0.2f, false).AddComponent<Follow>();
		Follow far = Level.Box("Missile", "Missile", 5, 0, 0.2f, 0.2f, false).AddComponent<Follow>();
		near.moveSpeed = far.moveSpeed = 7;
		near.canMove = far.canMove = false;
		Level.Box("Sky", "BackGround", 0, 5, 40, 10, false).transform.position = new Vector3(0, 5, 2);
		Engine.Play(2);
		Assert.Equal(0.5f, near.moveSpeed);
		Assert.Equal(7f, far.moveSpeed);
		// Inside the sphere the near missile drops to 0.5, the far one keeps 7 and the character's
		// drag is 25.
		Assert.Equal(25f, hero.GetComponent<Rigidbody>().drag);
		// The click at (3, 1) is about 3.2 units from the character, so it lies beyond the sphere.
		PointAt(3, 1);
		Engine.Play(1, "mouse 1");
		Engine.Play(1);
		// A far click ends the sphere without moving the character, and the near missile is left
		// at speed 5, not its starting 7.
		Assert.Equal(Vector3.zero, hero.transform.position);
		Assert.True(hero.CanBePlayed && !hero.superSphere.activeSelf);
		Assert.Equal(5f, near.moveSpeed);
		hero.CanBePlayed = false;
		// A sphere this small is spent within two frames, which also returns control.
		hero.superSphere.transform.localScale = Vector3.one * 0.005f;
		hero.superSphere.SetActive(true);
		Engine.Play(2);
		Assert.True(hero.CanBePlayed && !hero.superSphere.activeSelf);
	}

	[Fact]
	public void MagnetFlipsGravityOncePerEntryAndBack()
	{
		Level.Start();
		Magnet magnet = Level.Box("Magnet", "Untagged", -6, 3, 1, 1, true).AddComponent<Magnet>();
		magnet.gameObject.AddComponent<AudioSource>();
		magnet.anim = magnet.gameObject.AddComponent<Animator>();
		GameObject block = Level.Box("Block", "Brocken", 3, 3, 1, 1, false);
		Engine.Play(1);
		// The magnet's box is at (-6, 3), so this puts the player inside it.
		Player().transform.position = new Vector3(-6, 3, 0);
		Engine.Play(3);
		// After the entry, gravity points up at +9.81, the player's normalGravity flag is cleared
		// and the Brocken block turns 180 degrees.
		Assert.Equal(9.81f, Physics.gravity.y, 3);
		Assert.False(Player().normalGravity);
		Assert.Equal(180f, block.transform.eulerAngles.z, 2);
		// A second object entering the magnet flips everything back, though the player stays
		// inside it.
		block.transform.position = new Vector3(-6, 3, 0);
		Engine.Play(1);
		Assert.Equal(-9.81f, Physics.gravity.y, 3);
		Assert.True(Player().normalGravity);
		Assert.Equal(0f, block.transform.eulerAngles.z, 2);
		// The animator's Anim integer is expected back at 0 after the flip back.
		Assert.Equal(0, magnet.anim.GetInteger("Anim"));
	}

	static FlyingPlayer Flyer(float x, float y)
	{
		// Builds a FlyingPlayer by hand. One AudioSource serves all three audio fields.
		GameObject go = new GameObject("Flyer", typeof(Rigidbody), typeof(MeshRenderer), typeof(Animator), typeof(AudioSource));
		go.transform.position = new Vector3(x, y, 0);
		FlyingPlayer flyer = go.AddComponent<FlyingPlayer>();
		flyer.anim = go.GetComponent<Animator>();
		flyer.firstAudio = flyer.secondAudio = flyer.dauerAudio = go.GetComponent<AudioSource>();
		// The UpDown trigger is taller than wide (0.8 by 1.2) and the LeftRight trigger is wider
		// than tall (1.2 by 0.8).
		flyer.UpDownTrigger = Level.Child(go, "UpDown", true);
		flyer.UpDownTrigger.AddComponent<BoxCollider>().size = new Vector3(0.8f, 1.2f, 1);
		flyer.LeftRightTrigger = Level.Child(go, "LeftRight", true);
		flyer.LeftRightTrigger.AddComponent<BoxCollider>().size = new Vector3(1.2f, 0.8f, 1);
		flyer.UpDownTrigger.GetComponent<BoxCollider>().isTrigger = flyer.LeftRightTrigger.GetComponent<BoxCollider>().isTrigger = true;
		flyer.sleepSign = Level.Child(go, "Sleep", false);
		flyer.bugFixerMovedCube = Level.Child(go, "Fixer", true);
		flyer.deadObj = Prefab("FlyerBody");
		flyer.desructiveObj = Prefab("Pieces");
		return flyer;
	}

	[Fact]
	public void FlyerSlidesUntilAWallAndNotTheSameWayAgain()
	{
		Level.CameraRig();
		FlyingPlayer flyer = Flyer(0, 0);
		Level.Box("Wall", "Wand", 5, 0, 1, 3, false);
		// A single d press starts a slide that continues without further input.
		Engine.Play(1, "d");
		Engine.Play(20);
		// The slide stops at x 4.2, before the wall placed at x 5.
		Assert.Equal(4.2f, flyer.transform.position.x, 2);
		Engine.Play(1, "d");
		Engine.Play(5);
		// Pressing d again against the same wall doesn't move the flyer.
		Assert.Equal(4.2f, flyer.transform.position.x, 2);
		Engine.Play(1, "a");
		Engine.Play(3);
		Assert.True(flyer.transform.position.x < 4);
		Level.Box("Finish", "Finish", flyer.transform.position.x, 0, 1, 1, true);
		Engine.Play(1);
		// A Finish box at the flyer's position destroys it.
		Assert.False(flyer);
	}

	[Fact]
	public void FlyerBreaksPushesSleepsAndDiesOnSpikes()
	{
		Level.CameraRig();
		FlyingPlayer flyer = Flyer(0, 0);
		Level.Box("Glass", "Breakable", -3, 0, 1, 1, false);
		GameObject crate = Level.Box("Crate", "Brocken", 4, 0, 1, 1, false);
		crate.AddComponent<Rigidbody>();
		Engine.Play(1, "a");
		Engine.Play(10);
		// Sliding left into the Breakable glass at x -3 spawns one set of pieces and removes the
		// glass.
		Assert.Equal(1, Count("Pieces(Clone)"));
		Assert.Null(GameObject.Find("Glass"));
		Engine.Play(1, "d");
		Engine.Play(30);
		// Sliding right pushes the crate, which is expected to reach an x velocity of 3.4.
		Assert.Equal(3.4f, crate.GetComponent<Rigidbody>().velocity.x, 3);
		float x = flyer.transform.position.x;
		Engine.Play(1, "c");
		Engine.Play(1, "a");
		Engine.Play(5);
		// After c the sleep sign shows, and the following a press no longer moves the flyer.
		Assert.True(flyer.sleepSign.activeSelf);
		Assert.Equal(x, flyer.transform.position.x);
		Level.Box("Spikes", "Spikes", x, 0, 1, 1, true);
		Engine.Play(1);
		Assert.Equal(1, Count("FlyerBody(Clone)"));
		Assert.False(flyer);
	}

	[Fact]
	public void LeftShiftFlipsEachSwitchCube()
	{
		Level.CameraRig();
		Material other = new Material();
		GameObject[] cubes = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			cubes[i] = Level.Box("Cube", "Ground", i * 3, 0, 1, 1, false);
			cubes[i].AddComponent<MeshRenderer>().material = new Material();
			SwitchCube switchCube = cubes[i].AddComponent<SwitchCube>();
			// Set writes the fields by reflection, reaching non-public fields as well.
			Set(switchCube, "cube", cubes[i]);
			Set(switchCube, "bugFixer", Level.Child(cubes[i], "Fixer", true));
			Set(switchCube, "material", other);
			Set(switchCube, "isSecondCube", i == 1);
		}
		Engine.Play(1);
		Assert.True(cubes[1].GetComponent<BoxCollider>().isTrigger);
		// After the first frame the second cube has become a trigger and shows the shared
		// material.
		Assert.Same(other, cubes[1].GetComponent<MeshRenderer>().material);
		Engine.Play(1, "left shift");
		Assert.True(cubes[0].GetComponent<BoxCollider>().isTrigger && !cubes[1].GetComponent<BoxCollider>().isTrigger);
		Assert.Same(other, cubes[0].GetComponent<MeshRenderer>().material);
		// Left shift swaps the roles: the first cube becomes the trigger with the other material,
		// and the second is solid again with its own material.
		Assert.NotSame(other, cubes[1].GetComponent<MeshRenderer>().material);
		Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying);
	}
}
