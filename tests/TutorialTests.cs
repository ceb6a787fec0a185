using UnityEngine;
using Xunit;

public class TutorialTests
{
	const string Tut = "HUD_Main_Group/Tut_HUD_Group/";

	[Fact]
	public void TheFirstTutorialSaysItsLinesAdvancesOnAStarAndASwitchAndHoldsBackControlsItHasNotShown()
	{
		Scenes.NewInstall();
		Scenes.Level();
		Transform boy = GameObject.Find("Boy").transform, girl = GameObject.Find("Girl").transform;
		Scenes.Make("Level_Stage_Group/emptyGroup");
		UILabel text = Scenes.Make(Tut + "Text_Transform_Group/Text_Group/text", typeof(UILabel)).GetComponent<UILabel>();
		UILabel morgan = Scenes.Make(Tut + "Morgan_Text_Group/text", typeof(UILabel)).GetComponent<UILabel>();
		foreach (string bubble in new[] { "Text_Transform_Group/Text_Group/Bubble_Group/", "Morgan_Text_Group/Bubble_Group/" })
		{
			Scenes.Make(Tut + bubble + "right");
			Scenes.Make(Tut + bubble + "mid");
		}
		Scenes.Make(Tut + "Arrow_Transform_Group_1/Arrow_Group_1/arrow1");
		Scenes.Make(Tut + "Arrow_Transform_Group_2/Arrow_Group_2/arrow2");
		Scenes.Make(Tut + "Finger_Group");
		// On the level's controller, built before the camera: its Start sets the camera's first state, which the camera reads in its own Start
		GameObject.Find("Main_Controller").AddComponent<Tut1_Script>();

		// The level opens zoomed in on the boy, who says his first line
		Assert.True(Scenes.Until(() => text.text == Line(tutKeys.BoyWhatHappened), 150));
		Assert.Equal(cameraStates.levelStartTutScaleWait, Camera_Script.cameraState);

		// Switch and zoom are not shown yet, so their keys do nothing
		Scenes.Press(KeyCode.C);
		Scenes.Press(KeyCode.Z);
		Assert.Equal(boy, InGame_Script.currentCharacter);
		Assert.Equal(cameraStates.levelStartTutScaleWait, Camera_Script.cameraState);

		// Morgan shows the walk and jump buttons; walking right to the star ends the step and the boy says his next line
		Assert.True(Scenes.Until(() => morgan.text == Line(tutKeys.MorganUsingControls), 300));
		Input.SetAxis("Horizontal", 1f);
		Assert.True(Scenes.Until(() => InGame_Script.starsCollected == 1, 100));
		Input.SetAxis("Horizontal", 0f);
		Assert.Equal("", morgan.text);
		Assert.True(Scenes.Until(() => text.text == Line(tutKeys.BoyWhereIsAbi), 100));

		// Once Morgan shows the switch button, C switches to the girl and she says her line
		Assert.True(Scenes.Until(() => morgan.text == Line(tutKeys.MorganCharSwitchButton), 200));
		Scenes.Press(KeyCode.C);
		Assert.Equal(girl, InGame_Script.currentCharacter);
		Assert.True(Scenes.Until(() => text.text == Line(tutKeys.GirlOverHere), 100));
	}

	static string Line(tutKeys key)
	{
		return Localization_Script.instance.tutStrings[(int)key];
	}
}
