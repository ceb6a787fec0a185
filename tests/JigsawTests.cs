/*
 * These tests drive the room-1 jigsaw screen and a level's hidden picture through the scene host.
 * Each test starts with Scenes.NewInstall, marks pictures collected in
 * GameControler_Script.levelsZone1, then builds only the objects the scripts look up by path and
 * lets frames run. OpenJigsaw assembles the menu and switches to the jigsaw screen. Board reads
 * the board back from piece positions, Drag feeds one-cell mouse slides, and Solve plans the
 * slides from a shuffled board to the solved order. Game state lives in static fields, and the
 * tests check it again after Scenes.Restart to show it was saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class JigsawTests
{
	/// <summary>
	/// Cells are listed row by row on a 3-row, 4-column board: pieces 1 to 11 in order, with the
	/// blank (0) in the last cell.
	/// </summary>
	static readonly int[] solved = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 0 };

	[Fact]
	public void ShuffleMixesThePiecesAndSlidingThemBackSolvesAndSavesTheOrder()
	{
		Scenes.NewInstall();
		CollectPictures(11);
		GameObject screen = OpenJigsaw();
		int[] first = Board();
		// With all 11 pictures collected, the first opening already shows a shuffled board, and
		// that board is the one kept in jigsawSequenceZone1.
		Assert.NotEqual(solved, first);
		Assert.Equal(first, GameControler_Script.jigsawSequenceZone1);

		Scenes.Tap(screen.transform.Find("JigsawShuffle/ShuffleButton").gameObject);
		int[] shuffled = Board();
		Assert.NotEqual(first, shuffled);
		Assert.NotEqual(solved, shuffled);

		List<int[]> path = Solve(shuffled);
		for (int i = 1; i < path.Count; i++)
		{
			// The blank moves from cell to into cell from. The piece that stood in from therefore
			// slides to to. For example, from=3 and to=7 give x=0 and y=0-1=-1, a slide one cell
			// down, because rows grow downward while y grows upward.
			int from = Array.IndexOf(path[i], 0), to = Array.IndexOf(path[i - 1], 0);
			Drag(screen.transform.Find("JigsawGroup/g" + path[i - 1][from] + "/piece").gameObject, to % 4 - from % 4, from / 4 - to / 4);
		}
		Renderer picture = screen.transform.Find("JigsawGroup/main").GetComponent<Renderer>();
		// The full picture fades in once the board is solved, so the later checks only hold after
		// its alpha reaches 1.
		Assert.True(Scenes.Until(() => picture.material.color.a == 1f));
		Assert.Equal(solved, Board());
		Assert.True(picture.enabled);
		Assert.True(GameControler_Script.jigsawSolvedZone1);
		Assert.True(Ach_Script.achUnlocked[3]);

		Scenes.Tap(screen.transform.Find("JigsawBack/BackButton").gameObject);
		Assert.True(GameObject.Find("MenuGroup/levelSelectScreen").activeSelf);
		Assert.False(screen.activeSelf);

		// Everything after the restart comes from the save: the solved flag, the solved sequence
		// and the picture shown on reopening.
		Scenes.Restart();
		Assert.True(GameControler_Script.jigsawSolvedZone1);
		Assert.Equal(solved, GameControler_Script.jigsawSequenceZone1);
		screen = OpenJigsaw();
		Assert.True(screen.transform.Find("JigsawGroup/main").GetComponent<Renderer>().enabled);
		// OpenJigsaw put the save group at y 4 (-8 + 4 × 3), so a value of 6 shows the screen
		// moved it for a solved jigsaw.
		Assert.Equal(6f, screen.transform.Find("JigsawSave").localPosition.y);
	}

	[Fact]
	public void JigsawStaysLockedUntilEveryPictureIsCollected()
	{
		Scenes.NewInstall();
		CollectPictures(10);
		GameObject screen = OpenJigsaw();

		// With only 10 pictures collected, the shuffle group sits at y 1000 and the collect-all
		// text at 0.
		Assert.Equal(1000f, screen.transform.Find("JigsawShuffle").localPosition.y);
		Assert.Equal(0f, screen.transform.Find("CollectAllText").localPosition.y);
		// Piece 1's level picture was collected, so it shows the zone texture. Piece 11's picture
		// (levelsZone1[10]) was not, so it shows a missing-piece texture.
		Assert.Equal("zone1", screen.transform.Find("JigsawGroup/g1/piece").GetComponent<Renderer>().material.mainTexture.name);
		Assert.StartsWith("missing", screen.transform.Find("JigsawGroup/g11/piece").GetComponent<Renderer>().material.mainTexture.name);

		int[] board = Board();
		// This picks the blank's left neighbour, or its right one when the blank is in column 0.
		// The neighbour stays in the same row, so the slide is x = ±1, y = 0.
		int blank = Array.IndexOf(board, 0), next = blank % 4 > 0 ? blank - 1 : blank + 1;
		Drag(screen.transform.Find("JigsawGroup/g" + board[next] + "/piece").gameObject, blank - next, 0);
		// After 20 frames the board must be unchanged: a locked jigsaw ignores the slide.
		Scenes.Frames(20);
		Assert.Equal(board, Board());
	}

	[Fact]
	public void SavingTheSolvedPictureWritesTheServedWallpaperToTheGalleryAndReportsAFailedDownload()
	{
		Scenes.NewInstall();
		// Each run gets a fresh directory, so the gallery starts empty and earlier runs leave
		// nothing in it.
		AndroidDialogAndToastBinding.galleryPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		// This lists every file under the gallery, or none while the directory does not exist yet.
		Func<string[]> gallery = () => Directory.Exists(AndroidDialogAndToastBinding.galleryPath) ? Directory.GetFiles(AndroidDialogAndToastBinding.galleryPath, "*", SearchOption.AllDirectories) : new string[0];
		CollectPictures(11);
		// A jigsaw solved before, as its save holds it (the sequence read at start is the solved order).
		GameControler_Script.jigsawRandomizedZone1 = GameControler_Script.jigsawSolvedZone1 = true;
		GameObject screen = OpenJigsaw();
		GameObject save = screen.transform.Find("JigsawSave/SaveButton").gameObject;
		Transform busy = screen.transform.Find("Busy_Group");
		string[] strings = Localization_Script.instance.menuStrings;
		using (Pages pages = new Pages())
		{
			// With nothing served yet, the download fails: the busy group moves to 0, shows the
			// connection error, returns to 1000 and writes no file.
			Scenes.Tap(save);
			Assert.Equal(0f, busy.localPosition.y);
			Assert.True(Scenes.Wait(() => busy.Find("text").GetComponent<UILabel>().text == strings[(int)menuKeys.JigsawErrorConnecting]));
			Assert.True(Scenes.Wait(() => busy.localPosition.y == 1000f));
			Assert.Empty(gallery());

			// Any bytes will do here; the test only checks that they reach the file unchanged.
			byte[] image = { 137, 80, 78, 71, 1, 2, 3 };
			pages.Serve("wallpaper_640x960_1", image);
			Scenes.Tap(save);
			Assert.True(Scenes.Wait(() => gallery().Length > 0));
			// Exactly one file is written, and its name ends with _1.png.
			Assert.EndsWith("_1.png", Assert.Single(gallery()));
			Assert.Equal(image, File.ReadAllBytes(gallery()[0]));
			Assert.Equal(strings[(int)menuKeys.JigsawSavedGallery], busy.Find("text").GetComponent<UILabel>().text);
			Assert.True(Scenes.Wait(() => busy.localPosition.y == 1000f));
		}
		// This check runs after the pages are disposed, and the event is still in the device's
		// log.
		Assert.Contains("Image Saved to Camera Roll for Zone 1", AndroidDevice.instance.events);
	}

	[Fact]
	public void TappingALevelsHiddenPictureCollectsAndSavesIt()
	{
		Scenes.NewInstall();
		// Level numbers start at 1, so level 3's flag is levelsZone1[2].
		GameObject picture = LevelPicture(3);
		Assert.Equal(GameObject.Find("Level_Parts_Group/Part1").transform, picture.transform.parent);
		Assert.True(Hud("HUD_ImageEmpty").enabled);

		Scenes.Tap(picture, "Camera");
		Assert.True(GameControler_Script.levelsZone1[2].imageCollected);
		Assert.True(JigsawImage_Script.imageCollectedInThisLevel);
		Assert.Contains("Jigsaw Collected", AndroidDevice.instance.events);
		// The label is the JigsawNumCollected string with its @@ replaced by the count out of 11.
		Assert.Equal(Localization_Script.instance.menuStrings[(int)menuKeys.JigsawNumCollected].Replace("@@", "1/11"), GameObject.Find("HUD_Main_Group/ImageCollection_Group/scaleGroup/text").GetComponent<UILabel>().text);
		// The collected picture is destroyed after its animation, so the test waits for the object
		// to compare equal to null.
		Assert.True(Scenes.Until(() => picture == null));
		Assert.True(Hud("HUD_ImageFull").enabled);
		Assert.False(Hud("HUD_ImageEmpty").enabled);

		Scenes.Restart();
		Assert.True(GameControler_Script.levelsZone1[2].imageCollected);
		// Only the tapped level's flag is set; the next level's stays false.
		Assert.False(GameControler_Script.levelsZone1[3].imageCollected);
	}

	[Fact]
	public void ACollectedPictureIsGoneWhenItsLevelStartsAgain()
	{
		Scenes.NewInstall();
		CollectPictures(3);
		// CollectPictures(3) covers levelsZone1[2], so level 3's picture is already gone after the
		// single frame LevelPicture runs.
		GameObject picture = LevelPicture(3);
		Assert.True(picture == null);
		Assert.True(JigsawImage_Script.imageCollectedInThisLevel);
		Assert.True(Hud("HUD_ImageFull").enabled);
		Assert.False(Hud("HUD_ImageEmpty").enabled);
	}

	// Level_1_<level> started from the menu, with only what its hidden picture looks up; the picture sits on layer 16.
	static GameObject LevelPicture(int level)
	{
		// As InGame_Script's start sets them for a level started from the menu, and the level's camera at rest.
		InGame_Script.loadedFromMenu = true;
		InGame_Script.currentZoneNumber = 1;
		InGame_Script.currentLevelNumber = level;
		Camera_Script.cameraState = cameraStates.levelStartTutScaleWait;
		// The camera sits at z -30, looking at the picture at z 0, so a tap through it can reach
		// the picture.
		Scenes.Make("Camera", typeof(Camera)).transform.position = new Vector3(0f, 0f, -30f);
		Scenes.Make("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/HUD_Image_Group/HUD_ImageEmpty", typeof(Renderer));
		Scenes.Make("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/HUD_Image_Group/HUD_ImageFull", typeof(Renderer));
		Scenes.Make("HUD_Main_Group/FloatingIconGroup/floatingImageIcon", typeof(Renderer));
		Scenes.Make("HUD_Main_Group/FloatingIconGroup/floatingImageIconEnd");
		Scenes.Make("HUD_Main_Group/ImageCollection_Group/scaleGroup/text", typeof(UILabel));
		// The level's parts as Shuffle_Script's start leaves them (its start builds the whole level).
		Shuffle_Script parts = Scenes.Make("Level_Parts_Group").AddComponent<Shuffle_Script>();
		parts.enabled = false;
		// A single part stands in for the level; the first test checks that the picture ends up
		// parented to it.
		parts.allParts = new[] { new Part { myTransform = Scenes.Make("Level_Parts_Group/Part1").transform } };
		Shuffle_Script.partsCount = 1;

		GameObject picture = Scenes.Make("JigsawImage", typeof(Renderer), typeof(BoxCollider));
		picture.layer = 16;
		picture.transform.position = new Vector3(5f, 3f, 0f);
		JigsawImage_Script image = picture.AddComponent<JigsawImage_Script>();
		// All three curves run linearly from (0,0) to (1,1), so each animation simply follows
		// elapsed time.
		image.easeInOutElastic = image.sinCurve = image.scaleCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		image.hudParticles = Host.Prefab("HudParticles");
		// One frame lets the picture's start run, which may destroy it if its level's picture was
		// already collected.
		Scenes.Frames(1);
		return picture;
	}

	static Renderer Hud(string name)
	{
		return GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/HUD_Image_Group/" + name).GetComponent<Renderer>();
	}

	// The room's pictures, the first count of its 11 levels, as collected in play.
	static void CollectPictures(int count)
	{
		// This marks levels 1 to count, i.e. indexes 0 to count-1. For example, 11 marks the whole
		// room.
		for (int i = 0; i < count; i++)
			GameControler_Script.levelsZone1[i].imageCollected = true;
	}

	// The menu with the jigsaw screen of room 1, opened as the level screen's jigsaw button does.
	static GameObject OpenJigsaw()
	{
		Scenes.Make("Main Camera", typeof(Camera)).transform.position = new Vector3(0f, 0f, -30f);
		// The menu's own start builds the other screens; only its screen change is used here.
		MenuSelect_Script menu = Scenes.Make("MenuGroup").AddComponent<MenuSelect_Script>();
		menu.enabled = false;
		// Every Screens value indexes this array, so each value must be below 6.
		menu.menuList = new GameObject[6];
		foreach (Screens s in Enum.GetValues(typeof(Screens)))
			menu.menuList[(int)s] = Scenes.Make("MenuGroup/" + s);
		GameObject screen = menu.menuList[(int)Screens.JigsawScreen];

		string[] buttons = { "Back", "Help", "Shuffle", "Save" };
		Transform[] buttonTlist = new Transform[buttons.Length];
		for (int i = 0; i < buttons.Length; i++)
		{
			buttonTlist[i] = Scenes.Make("MenuGroup/JigsawScreen/Jigsaw" + buttons[i] + "/" + buttons[i] + "Button", typeof(BoxCollider)).transform;
			// The button groups go at x 12 and y -8, -4, 0, 4 for Back, Help, Shuffle and Save, in
			// that order.
			buttonTlist[i].parent.localPosition = new Vector3(12f, -8f + 4f * i, 0f);
			Scenes.Make("MenuGroup/JigsawScreen/Jigsaw" + buttons[i] + "/Visual_Group/Visual");
		}
		for (int n = 1; n <= 11; n++)
			Scenes.Make("MenuGroup/JigsawScreen/JigsawGroup/g" + n + "/piece", typeof(Renderer), typeof(BoxCollider)).layer = 9;
		Scenes.Make("MenuGroup/JigsawScreen/JigsawGroup/main", typeof(Renderer));
		Scenes.Make("MenuGroup/JigsawScreen/CollectAllText");
		Scenes.Make("MenuGroup/JigsawScreen/SolveText");
		Scenes.Make("MenuGroup/JigsawScreen/JigsawSettings/Visual_Group/title", typeof(UILabel));
		Scenes.Make("MenuGroup/JigsawScreen/JigsawSettingsBGs");
		Scenes.Make("MenuGroup/JigsawScreen/Busy_Group/text", typeof(UILabel));
		Scenes.Make("MenuGroup/JigsawScreen/Busy_Group/icon");

		screen.transform.localPosition = new Vector3(0f, -200f * (int)Screens.JigsawScreen, 0f);
		Jigsaw_Script jigsaw = screen.AddComponent<Jigsaw_Script>();
		jigsaw.buttonTlist = buttonTlist;
		jigsaw.cam = GameObject.Find("Main Camera").GetComponent<Camera>();
		jigsaw.menuSelectScript_H = menu;
		// The textures are named zone1 to zone5; the locked test reads zone1 back from piece 1.
		jigsaw.zoneImages = new Texture[5];
		for (int i = 0; i < 5; i++)
			jigsaw.zoneImages[i] = new Texture { name = "zone" + (i + 1) };
		jigsaw.missingPieceA = new Texture { name = "missingA" };
		jigsaw.missingPieceB = new Texture { name = "missingB" };

		// zoneNumber must be set before changeScreen, because the screen reads it when it opens.
		Jigsaw_Script.zoneNumber = 1;
		menu.changeScreen(Screens.JigsawScreen);
		// One frame lets Jigsaw_Script's start lay out the pieces before any test reads them.
		Scenes.Frames(1);
		return screen;
	}

	// The board as the screen shows it: each cell (row by row) holds the piece placed there, 0 the blank.
	static int[] Board()
	{
		int[] cells = new int[12];
		for (int n = 1; n <= 11; n++)
		{
			Vector3 p = GameObject.Find("MenuGroup/JigsawScreen/JigsawGroup/g" + n).transform.localPosition;
			// This inverts the layout: column = round((x + 7.5) / 5), row = round((5 - y) / 5).
			// For example, (-7.5, 5) maps to cell 0 and (7.5, -5) maps to row 2, column 3, which
			// is cell 11. The one cell no piece reaches stays 0, the blank.
			cells[Mathf.RoundToInt((5f - p.y) / 5f) * 4 + Mathf.RoundToInt((p.x + 7.5f) / 5f)] = n;
		}
		return cells;
	}

	// A finger put on the piece and slid one cell's length the given way (x right, y up), then lifted.
	static void Drag(GameObject piece, int x, int y)
	{
		// The collider's centre is projected through the main camera, then scaled from viewport to
		// pixels.
		Vector3 p = GameObject.Find("Main Camera").GetComponent<Camera>().WorldToViewportPoint(piece.GetComponent<Collider>().bounds.center);
		Input.mousePosition = new Vector3(p.x * Screen.width, p.y * Screen.height, 0f);
		Input.SetMouseButton(0, true);
		Host.Frame();
		// 200 pixels count as one cell. The three frames give the press, the move and the release
		// separately.
		Input.mousePosition += new Vector3(x * 200f, y * 200f, 0f);
		Host.Frame();
		Input.SetMouseButton(0, false);
		Host.Frame();
	}

	// The boards from this one to the solved one, a slide apart (weighted A* on the pieces' distances from home).
	static List<int[]> Solve(int[] start)
	{
		// previous maps each reached board to the board it came from. The start maps to null,
		// which ends the walk back in the loop below.
		Dictionary<long, int[]> previous = new Dictionary<long, int[]> { { Key(start), null } };
		PriorityQueue<(int[] cells, int moves), int> open = new PriorityQueue<(int[] cells, int moves), int>();
		open.Enqueue((start, 0), 0);
		while (open.TryDequeue(out (int[] cells, int moves) at, out int _))
		{
			if (Distance(at.cells) == 0)
			{
				List<int[]> path = new List<int[]>();
				for (int[] b = at.cells; b != null; b = previous[Key(b)])
					path.Insert(0, b);
				return path;
			}
			int blank = Array.IndexOf(at.cells, 0);
			// These are the blank's neighbours: up, down, left unless in column 0, right unless in
			// column 3. The -1 and off-board cells are skipped below.
			foreach (int cell in new[] { blank - 4, blank + 4, blank % 4 > 0 ? blank - 1 : -1, blank % 4 < 3 ? blank + 1 : -1 })
			{
				if (cell < 0 || cell >= 12)
					continue;
				int[] next = (int[])at.cells.Clone();
				next[blank] = next[cell];
				next[cell] = 0;
				// TryAdd keeps the first way a board was reached. The priority moves + 2 ×
				// distance favours closeness over shortness, so the path need not be the shortest.
				if (previous.TryAdd(Key(next), at.cells))
					open.Enqueue((next, at.moves + 1), at.moves + 1 + 2 * Distance(next));
			}
		}
		// This is reached only when every board reachable from the start has been tried without
		// finding the solved one.
		return null;
	}

	static long Key(int[] cells)
	{
		// Each cell value is 0 to 11, which fits 4 bits, so 12 cells take 48 bits. Every board
		// therefore gets its own key.
		long key = 0;
		foreach (int c in cells)
			key = key * 16 + c;
		return key;
	}

	static int Distance(int[] cells)
	{
		// This sums, over all pieces but the blank, the row and column steps from each piece's
		// home cell, which is piece - 1. For example, piece 5 in cell 0 is home at cell 4, which
		// is 1 step away.
		int d = 0;
		for (int i = 0; i < 12; i++)
			if (cells[i] != 0)
				d += Math.Abs(i % 4 - (cells[i] - 1) % 4) + Math.Abs(i / 4 - (cells[i] - 1) / 4);
		return d;
	}
}
