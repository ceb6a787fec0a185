using System;
using UnityEngine;
using Xunit;

public class LevelTests
{
	const string Stage = "Level_Stage_Group/", Hud = "HUD_Main_Group/", Group = "HUD_Main_Group/HUD_Group/";

	[Fact]
	public void PlayingALevelZoomsSlidesCollectsAStarSwitchesAndBothAtTheGateStartTheWin()
	{
		Scenes.NewInstall();
		Level();
		Transform girl = GameObject.Find("Girl").transform, crate = GameObject.Find("Crate").transform;

		// Entered from the menu, the level opens with a zoom out: the crate by its part's left wall ends it inside that part
		Assert.True(Scenes.Until(() => Camera_Script.cameraState == 30, 60));
		Assert.Equal(GameObject.Find("Part_3").transform, crate.parent);
		Assert.Equal(-30f, crate.position.x, 3);
		Scenes.Press(KeyCode.Z);
		Assert.True(Scenes.Until(() => Camera_Script.cameraState == 10, 60));

		Input.SetAxis("Horizontal", 1f);
		Assert.True(Scenes.Until(() => InGame_Script.starsCollected == 1 && Final_Gate_Script.boyNear, 50));
		Input.SetAxis("Horizontal", 0f);
		Assert.Same(GameObject.Find(Group + "LeftSide_HUD_Group/HUD_Stars_Group/HUD_Star_1").GetComponent<Renderer>().material, InGame_Script.instance.starOnMaterial);

		// Zoomed out, the bottom-left part slides right into the gap with its crate, which is back under the objects after the zoom in
		Scenes.Press(KeyCode.Z);
		Assert.True(Scenes.Until(() => Camera_Script.cameraState == 30, 60));
		Scenes.Press(KeyCode.RightArrow);
		Scenes.Press(KeyCode.Z);
		Assert.True(Scenes.Until(() => Camera_Script.cameraState == 10, 60));
		Assert.Equal(new Vector3(16, -10, 0), GameObject.Find("Part_3").transform.position);
		Assert.Equal(2f, crate.position.x, 3);
		Assert.Equal(GameObject.Find("Objects_Group").transform, crate.parent);

		Scenes.Press(KeyCode.C);
		Assert.Equal(girl, InGame_Script.currentCharacter);
		WalkInto(girl, GameObject.Find("GateOneCollider"));	// the portal sends her to the gate, where the boy waits
		Assert.True(Scenes.Until(() => InGame_Script.levelSuccess, 3));
		Assert.Equal("open", GameObject.Find("Final_Gate_Group/Finalgate/FinalGate_main").GetComponent<Animation>().playing);
		Assert.True(Scenes.Until(() => SuccessMenu_Script.successStatus == 5, 400));
	}

	[Fact]
	public void APauseHoldsABalloonUnlessTheZoomHoldsItAndTheUnpauseOrZoomInGivesItsVelocityBack()
	{
		Scenes.NewInstall();
		Level();
		GameObject prefab = Host.Prefab("Balloon_Group");
		prefab.tag = "balloons";
		prefab.AddComponent<Rigidbody>();
		prefab.AddComponent<CapsuleCollider>();
		prefab.AddComponent<Balloon_Script>();
		GameObject visual = Child(prefab, "visual_group");
		Child(visual, "visual", typeof(Renderer));
		Child(visual, "String");
		Balloon_Stand_Script stand = Scenes.Make(Stage + "Balloon_Stand", typeof(BoxCollider), typeof(Balloon_Stand_Script)).GetComponent<Balloon_Stand_Script>();
		stand.transform.position = new Vector3(10, 3, 0);
		stand.GetComponent<BoxCollider>().size = new Vector3(1, 4, 2);
		stand.balloonPrefab = prefab;
		stand.balloonTextures = new[] { new Texture() };
		Assert.True(Scenes.Until(() => Camera_Script.cameraState == 30, 60));
		Scenes.Press(KeyCode.Z);
		Assert.True(Scenes.Until(() => Camera_Script.cameraState == 10, 60));
		WalkInto(GameObject.Find("Boy").transform, stand.gameObject);	// the stand sends a balloon into the objects
		Rigidbody balloon = GameObject.Find("Objects_Group/Balloon_Group(Clone)").GetComponent<Rigidbody>();
		Vector3 rising = new Vector3(0.5f, 3, 0);
		balloon.velocity = rising;	// what its forces give it: the stand-in runs no dynamics

		Scenes.Press(KeyCode.Escape);
		Assert.True(InGame_Script.gamePaused);
		Assert.True(balloon.isKinematic);
		InGame_Script.instance.MakeGameUnPause();	// the pause menu's resume
		Assert.False(balloon.isKinematic);
		Assert.Equal(rising, balloon.velocity);

		// Zoomed out the zoom holds it, and a pause leaves that hold to the zoom in
		Scenes.Press(KeyCode.Z);
		Assert.True(Scenes.Until(() => Camera_Script.cameraState == 30, 60));
		Assert.Equal(Vector3.zero, balloon.velocity);
		Scenes.Press(KeyCode.Escape);
		InGame_Script.instance.MakeGameUnPause();
		Assert.True(balloon.isKinematic);
		Scenes.Press(KeyCode.Z);
		Assert.True(Scenes.Until(() => Camera_Script.cameraState == 10, 60));
		Assert.False(balloon.isKinematic);
		Assert.Equal(rising, balloon.velocity);
		Assert.Equal(GameObject.Find("Objects_Group").transform, balloon.transform.parent);
	}

	[Fact]
	public void FacingWallsThatMatchOpenThePassageAndOneDifferingEntryKeepsItShut()
	{
		Scenes.NewInstall();
		Level();
		Part_Script topLeft = GameObject.Find("Part_1").GetComponent<Part_Script>(), topRight = GameObject.Find("Part_2").GetComponent<Part_Script>();
		topLeft.rightWall = new[] { 1, 1, 0, 0, 2, 0, 1, 1, 0, 1 };
		topRight.leftWall = (int[])topLeft.rightWall.Clone();
		GameObject.Find("Part_3").GetComponent<Part_Script>().topWall[15] = 1;
		Host.Frame();

		Part[] parts = Shuffle_Script.instance.allParts;
		Assert.Equal(1, parts[0].interPartsMovement[2]);
		Assert.Equal(1, parts[1].interPartsMovement[0]);
		Assert.Equal(1000f, Wall(parts[0], "rightWall"));
		Assert.Equal(1000f, Wall(parts[1], "leftWall"));
		Assert.Equal(0, parts[0].interPartsMovement[3]);
		Assert.Equal(0, parts[2].interPartsMovement[1]);
		Assert.Equal(0f, Wall(parts[0], "bottomWall"));
		Assert.Equal(0f, Wall(parts[2], "topWall"));
	}

	static float Wall(Part part, string wall)
	{
		return part.myTransform.Find("common/walls/" + wall).localPosition.y;
	}

	// Walks the current character right until its collider meets the trigger's, then sends the trigger's message as the engine does
	static void WalkInto(Transform character, GameObject trigger)
	{
		Collider walker = character.GetComponent<CharacterController>(), area = trigger.GetComponent<Collider>();
		Input.SetAxis("Horizontal", 1f);
		Assert.True(Scenes.Until(() => walker.bounds.Intersects(area.bounds), 100));
		Input.SetAxis("Horizontal", 0f);
		trigger.SendMessage("OnTriggerEnter", walker);
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.parent = parent.transform;
		return go;
	}

	// "Level_1_1" loaded from the menu, before its first frame, with the objects that its controller, HUD input, sounds,
	// parts, characters, objects, star, final gate, portal and camera look up, made in an order their Starts can run in.
	// Three parts of the 2x2 grid, the gap at the bottom right, every wall profile matching: the girl in the top-left
	// part before the portal's entry; the boy in the top-right part, then a star, the final gate and the portal's exit;
	// a crate by the left wall of the bottom-left part.
	static void Level()
	{
		Application.LoadLevel("Level_1_1");
		Host.Frame();

		InGame_Script game = Scenes.LevelController();
		Scenes.Make(Stage + "HUD_Camera", typeof(Camera));
		Scenes.LevelHud();
		// No help slides: it unpauses the game once the controller has started
		Scenes.Make(Hud + "Help_Group", typeof(Help_Script));

		Shuffle_Script shuffle = Scenes.Make(Stage + "Level_Parts_Group", typeof(Shuffle_Script)).GetComponent<Shuffle_Script>();
		shuffle.forceFieldOnMaterial = new Material();
		shuffle.glowMaterial = new Material();
		GameObject walls = Child(Host.Prefab("common"), "walls");
		foreach (string side in new[] { "left", "right", "top", "bottom" })
		{
			GameObject wall = Child(walls, side + "Wall");
			Child(wall, side + "_LightsOff", typeof(Renderer));
			Child(wall, "glow_group");
		}
		shuffle.CommonElements = walls.transform.parent;
		for (int i = 1; i <= 3; i++)
		{
			Part_Script part = Scenes.Make(Stage + "Level_Parts_Group/Part_" + i, typeof(Part_Script)).GetComponent<Part_Script>();
			part.leftWall = new int[Shuffle_Script.numPartsY];
			part.rightWall = new int[Shuffle_Script.numPartsY];
			part.topWall = new int[Shuffle_Script.numPartsX];
			part.bottomWall = new int[Shuffle_Script.numPartsX];
			GameObject ground = Scenes.Make(Stage + "Level_Parts_Group/Part_" + i + "/ground", typeof(BoxCollider));
			ground.layer = 8;
			ground.transform.localPosition = new Vector3(0, -8, 0);
			ground.transform.localScale = new Vector3(Shuffle_Script.partWidth, 1, 4);
		}

		foreach (string who in new[] { "Boy", "Girl" })
		{
			GameObject character = Scenes.Make(Stage + who, typeof(CharacterController), typeof(CharacterMovement_Script));
			character.layer = 18;	// left out of its start ray, which puts it on the ground
			Scenes.Make(Stage + who + "/centerPosition").transform.localPosition = new Vector3(0, 1, 0);
			Scenes.Make(Stage + who + "/" + who.ToLower() + "_anim/" + (who == "Boy" ? "Box03" : "girl"), typeof(Renderer)).transform.parent.gameObject.AddComponent<Animation>();
			character.transform.position = who == "Boy" ? new Vector3(8.5f, 3, 0) : new Vector3(-20, 3, 0);
			Scenes.Make(Stage + who + "_Collider/char_glow_group").transform.parent.gameObject.AddComponent<BoxCollider>();
			Scenes.Make(Stage + "ShadowPlane" + who, typeof(Renderer));
		}

		Scenes.Make(Stage + "Objects_Group", typeof(Objects_Script));
		Scenes.Make(Stage + "Objects_Group/Crate", typeof(Rigidbody), typeof(BoxCollider), typeof(Crate_Script)).transform.position = new Vector3(-31.5f, -17, 0);

		Star_Script star = Scenes.Make(Stage + "Star_1/Star").transform.parent.gameObject.AddComponent<Star_Script>();
		star.transform.position = new Vector3(10.5f, 3.6f, 0);
		star.starsInsideParticlesGameObject = Host.Prefab("StarsInsideParticles");
		star.starsCollectionParticlesGameObject = Host.Prefab("StarsCollectionParticles");

		Final_Gate_Script gate = Scenes.Make(Stage + "Final_Gate_Group", typeof(Final_Gate_Script)).GetComponent<Final_Gate_Script>();
		gate.transform.position = new Vector3(12, 2.6f, 1);
		gate.successConfettiParticles = Host.Prefab("SuccessConfettiParticles");
		foreach (string head in new[] { "boylHead", "girlHead", "main" })
			Scenes.Make(Stage + "Final_Gate_Group/Finalgate/FinalGate_" + head, typeof(Animation));
		Scenes.Make(Stage + "Final_Gate_Group/centerPosition").transform.localPosition = new Vector3(0, 1, 0);
		Scenes.Make(Stage + "Final_Gate_Group/centerPositionForBoy").transform.localPosition = new Vector3(-1, 1, 0);
		Scenes.Make(Stage + "Final_Gate_Group/centerPositionForGirl").transform.localPosition = new Vector3(1, 1, 0);

		foreach (string end in new[] { "One", "Two" })
		{
			Scenes.Make(Stage + "Portal/Gate" + end + "/Gate" + end + "Visual");
			GameObject collider = Scenes.Make(Stage + "Portal/Gate" + end + "/Gate" + end + "Collider", typeof(BoxCollider), end == "One" ? typeof(GateOne_Script) : typeof(GateTwo_Script));
			collider.GetComponent<BoxCollider>().size = new Vector3(2, 4, 2);
			collider.transform.parent.position = end == "One" ? new Vector3(-18, 3, 0) : new Vector3(13, 2.6f, 0);
		}

		Camera_Script view = Scenes.Make(Stage + "Camera", typeof(Camera), typeof(Camera_Script)).GetComponent<Camera_Script>();
		view.materialsListToDarken = new Material[0];
		view.materialsListToDarkenWithAlpha = new Material[0];
		view.imageMaterial = new Material();
	}
}
