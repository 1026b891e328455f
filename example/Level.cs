// The example's level, built from the game's own classes as a scene in the editor would hold
// them: the camera rig, the canvas, ground, a character, a floor button with the door it shows,
// spikes, the dead body that leads to the next scene and the Alpha fader.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Level
{
	public static readonly string[] Scenes = { "Scene0", "Scene1", "Scene2", "Scene3", "Scene4", "NewGameIntroScene", "Level1", "Level2" };

	/// <summary>The door of the level loaded last.</summary>
	public static GameObject door;

	public static void Start()
	{
		Engine.buildList = Scenes;
		Engine.builder = Build;
		Engine.Load(6);
	}

	public static void Build(string scene)
	{
		CameraRig();
		Canvas();
		Fader();
		Box("Ground", "Ground", 0, 0, 20, 1, false);
		door = Box("Door", "Wand", -3, 2.5f, 0.3f, 3, false);
		door.SetActive(false);
		FloorButton(-3, door);
		Box("Spikes", "Spikes", 5, 0.7f, 1, 0.4f, true);
		Character("Player", -6, 1.2f);
	}

	/// <summary>An object with a box collider of the given size.</summary>
	public static GameObject Box(string name, string tag, float x, float y, float width, float height, bool trigger)
	{
		GameObject go = new GameObject(name, typeof(BoxCollider)) { tag = tag };
		go.transform.position = new Vector3(x, y, 0);
		go.GetComponent<BoxCollider>().size = new Vector3(width, height, 1);
		go.GetComponent<BoxCollider>().isTrigger = trigger;
		return go;
	}

	public static GameObject Child(GameObject parent, string name, bool active)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.SetActive(active);
		return go;
	}

	/// <summary>The main camera, at z -10 under the rig's root, with the image effects.</summary>
	public static GameObject CameraRig()
	{
		GameObject rig = new GameObject("CameraRig", typeof(ChangeCamAngle));
		GameObject cam = new GameObject("Main Camera", typeof(Camera), typeof(Fisheye), typeof(ScreenSpaceAmbientOcclusion), typeof(EdgeDetection),
			typeof(Tonemapping), typeof(BleedBehavior), typeof(Animator), typeof(AudioSource), typeof(CamScript)) { tag = "MainCamera" };
		cam.transform.parent = rig.transform;
		cam.transform.localPosition = new Vector3(0, 0, -10);
		cam.GetComponent<Camera>().orthographicSize = 8.4f;
		return cam;
	}

	public static CanvasScriptMine Canvas()
	{
		return new GameObject("Canvas", typeof(CanvasScriptMine)) { tag = "Canvas" }.GetComponent<CanvasScriptMine>();
	}

	public static GameObject Fader()
	{
		GameObject alpha = new GameObject("Alpha", typeof(Image), typeof(SceneFader)) { tag = "Alpha" };
		alpha.GetComponent<Image>().color = new Color(0, 0, 0, 0);
		return alpha;
	}

	public static Button2 FloorButton(float x, GameObject target)
	{
		GameObject go = Box("Button", "Button", x, 0.6f, 1.2f, 0.4f, true);
		go.AddComponent<Animator>();
		go.AddComponent<AudioSource>();
		Button2 button = go.AddComponent<Button2>();
		button.anim = go.GetComponent<Animator>();
		button.otherObject = target;
		return button;
	}

	/// <summary>The dead body prefab: it counts the death and leads to the next scene.</summary>
	public static GameObject DeadBody()
	{
		return Engine.Prefab(Box("DeadBody", "PlayerDead", 0, 0, 0.8f, 0.4f, true)).AddComponent<NextLevel>().gameObject;
	}

	/// <summary>A playable character with its sounds, sleeping sign, dead body and portal effect.</summary>
	public static PlayerMove Character(string tag, float x, float y)
	{
		GameObject go = Box("Character", tag, x, y, 0.8f, 1.6f, true);
		go.AddComponent<Rigidbody>();
		PlayerMove move = go.AddComponent<PlayerMove>();
		move.MoveSpeed = 5f;
		move.animator = go.AddComponent<Animator>();
		move.audioRun = go.AddComponent<AudioSource>();
		move.audioJump = go.AddComponent<AudioSource>();
		move.audioFeder = go.AddComponent<AudioSource>();
		move.runningClipsNormal = new[] { new AudioClip() };
		move.sleeping = Child(go, "Sleeping", false);
		move.deadPlayer = DeadBody();
		move.portalEffect = Engine.Prefab(new GameObject("PortalEffect"));
		return move;
	}
}
