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
		Scenes.Level();
		Transform girl = GameObject.Find("Girl").transform, crate = GameObject.Find("Crate").transform;

		// Entered from the menu, the level opens with a zoom out: the crate by its part's left wall ends it inside that part
		Assert.True(Scenes.Until(() => Camera_Script.cameraState == 30, 60));
		Assert.Equal(GameObject.Find("Part_3").transform, crate.parent);
		Assert.Equal(-30f, crate.position.x, 3);
		Scenes.Press(KeyCode.Z);
		Assert.True(Scenes.Until(() => Camera_Script.cameraState == cameraStates.levelStartTutScaleWait, 60));

		Input.SetAxis("Horizontal", 1f);
		Assert.True(Scenes.Until(() => InGame_Script.starsCollected == 1 && Final_Gate_Script.boyNear, 50));
		Input.SetAxis("Horizontal", 0f);
		Assert.Same(GameObject.Find(Group + "LeftSide_HUD_Group/HUD_Stars_Group/HUD_Star_1").GetComponent<Renderer>().material, InGame_Script.instance.starOnMaterial);

		// Zoomed out, the bottom-left part slides right into the gap with its crate, which is back under the objects after the zoom in
		Scenes.Press(KeyCode.Z);
		Assert.True(Scenes.Until(() => Camera_Script.cameraState == 30, 60));
		Scenes.Press(KeyCode.RightArrow);
		Scenes.Press(KeyCode.Z);
		Assert.True(Scenes.Until(() => Camera_Script.cameraState == cameraStates.levelStartTutScaleWait, 60));
		Assert.Equal(new Vector3(16, -10, 0), GameObject.Find("Part_3").transform.position);
		Assert.Equal(2f, crate.position.x, 3);
		Assert.Equal(GameObject.Find("Objects_Group").transform, crate.parent);

		Scenes.Press(KeyCode.C);
		Assert.Equal(girl, InGame_Script.currentCharacter);
		WalkInto(girl, GameObject.Find("GateOneCollider"));	// the portal sends her to the gate, where the boy waits
		Assert.True(Scenes.Until(() => InGame_Script.levelSuccess, 3));
		Assert.Equal("open", GameObject.Find("Final_Gate_Group/Finalgate/FinalGate_main").GetComponent<Animation>().playing);
		Assert.True(Scenes.Until(() => SuccessMenu_Script.successStatus >= 5, 400));
	}

	[Fact]
	public void ACrateThatAPortalPutsBesideItsFarGateLeavesThatGateSendingTheNextCharacter()
	{
		Scenes.NewInstall();
		Scenes.Level();
		Transform girl = GameObject.Find("Girl").transform, crate = GameObject.Find("Crate").transform;
		GameObject gateOne = GameObject.Find("GateOneCollider"), gateTwo = GameObject.Find("GateTwoCollider");
		Collider walker = girl.GetComponent<CharacterController>();
		Assert.True(Scenes.Until(() => Camera_Script.cameraState == 30, 60));
		Scenes.Press(KeyCode.Z);
		Assert.True(Scenes.Until(() => Camera_Script.cameraState == cameraStates.levelStartTutScaleWait, 60));
		Scenes.Press(KeyCode.C);

		// The crate lands 2 units past the far gate, outside its trigger
		gateTwo.SendMessage("OnTriggerEnter", crate.GetComponent<Collider>());
		Assert.Equal(-16f, crate.position.x, 3);
		WalkInto(girl, gateOne);
		Assert.Equal(13f, girl.position.x, 3);
		// As the engine reports her leaving GateOne, her arrival in GateTwo and her stepping out of it
		gateOne.SendMessage("OnTriggerExit", walker);
		gateTwo.SendMessage("OnTriggerEnter", walker);
		gateTwo.SendMessage("OnTriggerExit", walker);

		gateOne.SendMessage("OnTriggerEnter", crate.GetComponent<Collider>());
		Assert.Equal(11f, crate.position.x, 3);
		gateTwo.SendMessage("OnTriggerEnter", walker);
		Assert.Equal(-18f, girl.position.x, 3);
	}

	[Fact]
	public void ReturnOnTheLevelsHelpBringsItsNextSlideWhereTheFirstWasAndOnTheLastUnpauses()
	{
		Scenes.NewInstall();
		Scenes.Level();
		Transform first = Scenes.Make(Hud + "Help_Group/Help_1").transform, second = Scenes.Make(Hud + "Help_Group/Help_2").transform;
		Host.Frame();
		Assert.True(InGame_Script.gamePaused);
		float shown = first.position.x;

		Scenes.Press(KeyCode.Return);
		Assert.Equal(shown, second.position.x, 3);
		Scenes.Press(KeyCode.Return);
		Assert.Null(GameObject.Find(Hud + "Help_Group"));
		Assert.False(InGame_Script.gamePaused);
	}

	[Fact]
	public void APauseHoldsABalloonUnlessTheZoomHoldsItAndTheUnpauseOrZoomInGivesItsVelocityBack()
	{
		Scenes.NewInstall();
		Scenes.Level();
		Balloon();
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
		Assert.True(Scenes.Until(() => Camera_Script.cameraState == cameraStates.levelStartTutScaleWait, 60));
		Assert.False(balloon.isKinematic);
		Assert.Equal(rising, balloon.velocity);
		Assert.Equal(GameObject.Find("Objects_Group").transform, balloon.transform.parent);
	}

	[Fact]
	public void ABoyTouchingABalloonRidesItUntilHeJumpsOffAndATouchWithinHalfASecondDoesNotBoardHimAgain()
	{
		Scenes.NewInstall();
		Scenes.Level();
		Transform boy = GameObject.Find("Boy").transform, balloon = Balloon().transform;
		CharacterMovement_Script movement = boy.GetComponent<CharacterMovement_Script>();

		// As the engine reports the boy's collider touching the balloon, every physics step
		balloon.SendMessage("OnTriggerStay", boy.GetComponent<CharacterController>());
		Assert.True(movement.balloonRiding);
		balloon.position += new Vector3(-2, 4, 0);	// what its forces give it: the stand-in runs no dynamics
		Scenes.Frames(50);
		Assert.Equal(balloon.Find("visual_group/String/anchor_point").position.x, boy.position.x, 3);
		Assert.True(boy.position.y > 5);

		Scenes.Press(KeyCode.UpArrow);
		Assert.False(movement.balloonRiding);
		balloon.SendMessage("OnTriggerStay", boy.GetComponent<CharacterController>());
		Assert.False(movement.balloonRiding);
	}

	[Fact]
	public void TheCurrentKidWalkingIntoACrateOnGroundPushesIt()
	{
		Scenes.NewInstall();
		Scenes.Level();
		GameObject crate = GameObject.Find("Crate");
		crate.layer = 15;
		crate.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);	// its box above its origin, as the scene holds it
		crate.GetComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		Scenes.Make(Stage + "Boy/boxDown").transform.localPosition = new Vector3(0, 0.5f, 0);
		Scenes.Frames(2);

		// As the engine reports the current kid's controller walking left into the crate
		InGame_Script.currentCharacter.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = crate.GetComponent<Collider>(), moveDirection = new Vector3(-1, 0, 0) });
		Assert.NotEqual(Vector3.zero, crate.GetComponent<Rigidbody>().force);
	}

	// A balloon stand by the boy's path, zoomed in, and the boy walked into it: the stand sends its balloon into the objects.
	static GameObject Balloon()
	{
		GameObject prefab = Host.Prefab("Balloon_Group");
		prefab.tag = "balloons";
		prefab.AddComponent<Rigidbody>();
		prefab.AddComponent<CapsuleCollider>();
		prefab.AddComponent<Balloon_Script>();
		Scenes.Under(prefab, "visual_group/visual", typeof(Renderer));
		Scenes.Under(prefab, "visual_group/String/anchor_point");
		Balloon_Stand_Script stand = Scenes.Make(Stage + "Balloon_Stand", typeof(BoxCollider), typeof(Balloon_Stand_Script)).GetComponent<Balloon_Stand_Script>();
		stand.transform.position = new Vector3(10, 3, 0);
		stand.GetComponent<BoxCollider>().size = new Vector3(1, 4, 2);
		stand.balloonPrefab = prefab;
		stand.balloonTextures = new[] { new Texture() };
		Assert.True(Scenes.Until(() => Camera_Script.cameraState == 30, 60));
		Scenes.Press(KeyCode.Z);
		Assert.True(Scenes.Until(() => Camera_Script.cameraState == cameraStates.levelStartTutScaleWait, 60));
		WalkInto(GameObject.Find("Boy").transform, stand.gameObject);
		Host.Frame();
		return GameObject.Find("Objects_Group/Balloon_Group(Clone)");
	}

	[Fact]
	public void FacingWallsThatMatchOpenThePassageAndOneDifferingEntryKeepsItShut()
	{
		Scenes.NewInstall();
		Scenes.Level();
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
}
