/*
 * Drives the level builder with simulated mouse, key and scroll input. The setup is a MainCamera
 * at z -10, a LevelBuilderInterface with four direction toggles and a hidden line object. Piece
 * builds palette prefabs. Place and Link wrap the click sequences that put a piece on the grid and
 * connect two placed pieces. Each step plays frames so the builder's per-frame handling sees the
 * input. The static isHoveringObject flag is reset first because it outlives each test's scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BuilderTests : Host
{
	LevelBuilderInterface builder;

	public BuilderTests()
	{
		LevelBuilderInterface.isHoveringObject = false;
		new GameObject("Camera", typeof(Camera)) { tag = "MainCamera" }.transform.position = new Vector3(0, 0, -10);
		builder = new GameObject("Builder", typeof(LevelBuilderInterface)) { tag = "HasLevelBuilderScript" }.GetComponent<LevelBuilderInterface>();
		builder.upMove = new GameObject("Up", typeof(Toggle)).GetComponent<Toggle>();
		builder.downMove = new GameObject("Down", typeof(Toggle)).GetComponent<Toggle>();
		builder.leftMove = new GameObject("Left", typeof(Toggle)).GetComponent<Toggle>();
		builder.rightMove = new GameObject("Right", typeof(Toggle)).GetComponent<Toggle>();
		// Only up and right are on, and a type-28 piece placed later reads "1001".
		builder.upMove.isOn = builder.rightMove.isOn = true;
		GameObject line = new GameObject("Line", typeof(LineRenderer), typeof(DrawLineScript));
		Level.Child(line, "End", true);
		line.SetActive(false);
		builder.drawLine = line.GetComponent<DrawLineScript>();
	}

	/// <summary>A palette entry: a prefab of the given type.</summary>
	static GameObject Piece(int type)
	{
		GameObject go = Level.Box("Piece" + type, "PROTOTYPE", 0, -20, 0.9f, 0.9f, true);
		go.layer = 18;
		go.AddComponent<MeshRenderer>();
		go.AddComponent<AudioSource>();
		ObjectToBePlacedScript piece = go.AddComponent<ObjectToBePlacedScript>();
		piece.initialNumber = type;
		piece.deleteText = Level.Child(go, "Delete", false);
		piece.indikator = Level.Child(go, "Indicator", true).AddComponent<TextMesh>();
		piece.indikator.text = "1";
		Set(piece, "canBeRotated", true);
		return Engine.Prefab(go);
	}

	ObjectToBePlacedScript Place(int type, int x, int y)
	{
		builder.newObject(Piece(type));
		// A dragged piece lands at the pointer plus (3, -2.55), snapped to the grid. For example,
		// PointAt(2.4, 3.1) gives (5, 1, 0), so this call puts the piece on cell (x, y).
		PointAt(x - 3, y + 2.55f);
		// Two frames let the piece follow the pointer, then a click frame places it and a further
		// frame lets the placement settle. The last script found is taken as the new piece.
		Engine.Play(2);
		Engine.Play(1, "mouse 0");
		Engine.Play(1);
		ObjectToBePlacedScript[] all = Object.FindObjectsOfType<ObjectToBePlacedScript>();
		return all[all.Length - 1];
	}

	void Link(ObjectToBePlacedScript from, ObjectToBePlacedScript to)
	{
		// Linking is a right click on the source, then a left click on the target, with an empty
		// frame after each click.
		PointAt(from.transform.position.x, from.transform.position.y);
		Engine.Play(1, "mouse 1");
		Engine.Play(1);
		PointAt(to.transform.position.x, to.transform.position.y);
		Engine.Play(1, "mouse 0");
		Engine.Play(1);
	}

	[Fact]
	public void NewObjectFollowsTheGridTurnsAndIsPlacedOrDropped()
	{
		GameObject prefab = Piece(1);
		builder.newObject(prefab);
		PointAt(2.4f, 3.1f);
		Engine.Play(2);
		ObjectToBePlacedScript piece = GameObject.Find("Piece1(Clone)").GetComponent<ObjectToBePlacedScript>();
		Assert.Equal(new Vector3(5, 1, 0), piece.transform.position);
		Assert.True(LevelBuilderInterface.isHoveringObject);
		builder.newObject(prefab);
		// One step of the scroll wheel turns the hovering piece by 90 degrees.
		Input.SetAxis("Mouse ScrollWheel", 1);
		Engine.Play(1);
		Input.SetAxis("Mouse ScrollWheel", 0);
		Assert.Equal(90f, piece.transform.eulerAngles.z, 2);
		// Calling newObject again while a piece is hovering makes no second clone.
		Assert.Equal(1, Count("Piece1(Clone)"));
		Engine.Play(1, "mouse 0");
		Assert.Equal(-1, piece.number);
		Assert.False(LevelBuilderInterface.isHoveringObject);
		PointAt(0, 0);
		Engine.Play(2);
		Assert.Equal(new Vector3(5, 1, 0), piece.transform.position);

		PointAt(2.4f, 3.1f);
		builder.newObject(prefab);
		Engine.Play(2);
		// A new piece hovering over the placed one shows a single Delete marker, and after the
		// click only one clone is left.
		Assert.Equal(1, Count("Delete"));
		Engine.Play(1, "mouse 0");
		Engine.Play(1);
		Assert.Equal(1, Count("Piece1(Clone)"));
		foreach (string drop in new[] { "escape", "mouse 1" })
		{
			builder.newObject(prefab);
			Engine.Play(2);
			Engine.Play(1, drop);
			Engine.Play(1);
			Assert.Equal(1, Count("Piece1(Clone)"));
		}

		// Over two placed objects and then off one of them, it is still deleted.
		Place(1, 3, 1);
		GameObject wide = Piece(2);
		wide.GetComponent<BoxCollider>().size = new Vector3(1.9f, 0.9f, 1);
		builder.newObject(wide);
		// With the offset, the wide piece sits at (4, 1) and overlaps the pieces at 3 and 5. The
		// next point moves it to (5, 1), off the piece at 3.
		PointAt(1, 3.55f);
		Engine.Play(2);
		PointAt(2, 3.55f);
		Engine.Play(2);
		Assert.Equal(1, Count("Delete"));
		Engine.Play(1, "mouse 0");
		Engine.Play(1);
		Assert.Equal(0, Count("Piece2(Clone)"));
	}

	[Fact]
	public void RightClickLinksPlacedObjectsByTheTypeRules()
	{
		ObjectToBePlacedScript door = Place(23, 5, 1), button = Place(1, -2, 1), mover = Place(28, 0, 4);
		Assert.Equal("1001", mover.meshMoverDirectionIndicator);
		PointAt(5, 1);
		Engine.Play(1, "mouse 1");
		Assert.True(builder.drawLine.gameObject.activeSelf);
		Assert.Same(door.gameObject, builder.drawLine.objThatIsConnecting);
		Engine.Play(1);
		PointAt(-2, 1);
		Engine.Play(1, "mouse 0");
		Assert.Same(button.gameObject, door.connectedObjs[0]);
		Assert.False(builder.drawLine.gameObject.activeSelf);
		Engine.Play(1);
		Link(door, button);
		Link(door, mover);
		Link(mover, door);
		// Neither the repeated link to the button nor a link between the door and the type-28
		// piece is stored, in either direction.
		Assert.Null(door.connectedObjs[1]);
		Assert.Null(mover.connectedObjs[0]);
		// The indicator text cycles 1, 2, 3: two calls reach "3" and a third wraps back to "1".
		door.changeIndicator();
		door.changeIndicator();
		Assert.Equal("3", door.indikator.text);
		door.changeIndicator();
		Assert.Equal("1", door.indikator.text);
	}

	[Fact]
	public void LoadDataWritesEachPlacedObjectWithItsLinks()
	{
		ObjectToBePlacedScript door = Place(23, 5, 1), button = Place(1, -2, 1), mover = Place(28, 0, 4);
		Link(door, button);
		door.changeIndicator();
		builder.newObject(Piece(6));
		Engine.Play(2);
		// Only placed pieces are written, so the hovering type-6 piece is left out. The door's
		// fifth field is 2 after one changeIndicator call, while the other pieces have 1, and the
		// mover carries 1001 from the toggles.
		Assert.Equal("23,5,1,0,2,,1;1,-2,1,0,1,,;28,0,4,0,1,1001,;", LevelBuilderInterface.LoadData());
	}
}
