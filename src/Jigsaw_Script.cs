/*
 * Runs a sliding-tile jigsaw screen: a 4×3 grid holds 11 picture pieces and one blank, and the
 * player slides pieces into the blank by dragging with the mouse or with arrow/WASD keys.
 * Initialize must run first; it builds the piece tables, restores or shuffles the layout for the
 * current zone, and places textures and transforms. After that, Update sends input in turn to the
 * help overlay, the busy overlay, the buttons, the puzzle and then the completion fade. The layout
 * lives in sequenceArray, which maps slot to piece number, and is mirrored into partsIndices and
 * each Piece; every move rewrites all three. A solved picture can be downloaded and stored to the
 * gallery once storage permission is granted.
 */
using UnityEngine;
using System.Collections;

public class Jigsaw_Script : MonoBehaviour {
	/// <summary>
	/// Selects the zone from 1 to 5; it picks the GameControler_Script arrays and flags to use, and
	/// zoneImages[zoneNumber - 1].
	/// </summary>
	public static int zoneNumber = 1;
	/// <summary>
	/// Hit targets indexed as doButtonAction expects: 0 back, 1 help, 2 shuffle, 3 save, 4
	/// settings.
	/// </summary>
	public Transform[] buttonTlist;
	public Camera cam;
	public MenuSelect_Script menuSelectScript_H;
	/// <summary>
	/// Button pressed with the mouse and not yet released; null when none is held.
	/// </summary>
	ActiveButton activeButton;
	
	/// <summary>
	/// For each entry of buttonTlist, the sibling "Visual_Group" transform that ButtonDance
	/// wobbles.
	/// </summary>
	Transform[] allButtonVTlist;
	
	/// <summary>
	/// Completion state machine: 0 unsolved, 10 solved this frame and awaiting bookkeeping, 20
	/// fading in the full picture, 30 finished.
	/// </summary>
	int jigsawCompleteStatus;
	/// <summary>
	/// Persisted "solved at least once" flag; Randomize leaves it set, so the save button stays
	/// shown after a reshuffle.
	/// </summary>
	bool jigsawCompleted;
	
	public Texture[] zoneImages;
	public Texture missingPieceA;
	public Texture missingPieceB;
	
	/// <summary>
	/// Set by SetMaterials only when at least 11 pieces are collected; until then the puzzle takes
	/// no input.
	/// </summary>
	bool allPiecesCollected = false;
	
	/// <summary>
	/// While true, ButtonDance pulses the help icon; cleared once help has been seen or all pieces
	/// are collected.
	/// </summary>
	bool helpButtonScale = true;
	
	bool helpInFront;
	
	/// <summary>
	/// True while the busy overlay covers the screen; Update then only spins its icon and listens
	/// for Escape.
	/// </summary>
	bool downloadingImageInFront;
	WWW www;
	
	/// <summary>
	/// Raised before each permission request and lowered by the permission callback;
	/// SaveToCameraRoll polls it.
	/// </summary>
	bool waitingForPermission;
	bool permissionGranted;
	
	/// <summary>
	/// Keyboard focus: a button (type 1) or, with index 100, the puzzle itself (type 2).
	/// </summary>
	ActiveButton highlightedButton;
	
	int numPiecesX = 4;
	int numPiecesY = 3;
	float pieceWidth = 5f;
	float pieceHeight = 5f;
	/// <summary>
	/// Placeholder count; SetInitialArrays resets it to numPiecesX * numPiecesY - 1, which is 11.
	/// </summary>
	int numPieces = 11;
	
	void Start ()
	{
		// Default keyboard focus is the back button, index 0.
		activeButton = null;
		
		SetButtonsAccordingToAspectRatio();
		
		allButtonVTlist   = new Transform[buttonTlist.Length];
		for(int i = 0;i < buttonTlist.Length;i++)
		{
			allButtonVTlist[i] = buttonTlist[i].parent.Find ("Visual_Group");
		}
		
		highlightedButton = new ActiveButton(buttonTlist[0], buttonTlist[0].parent.localScale, 1, 0);
	}
	
	void Update ()
	{
		// The help overlay swallows all input until it is dismissed, and dismissing it also stops
		// the help icon pulse.
		if(helpInFront)  //when help screen is in front
		{
	        if(Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Return))
        	{
				transform.Find ("helpFG").localPosition 		= new Vector3(transform.Find ("helpFG").localPosition.x,			1000f,	transform.Find ("helpFG").localPosition.z);
				helpInFront = false;
				
				transform.Find ("JigsawHelp/Visual_Group/Visual").localScale	= new Vector3(0.4f, 0.4f, 1f);
				helpButtonScale = false;
        	}
			return;
		}
		
		if(downloadingImageInFront)
		{
			transform.Find ("Busy_Group/icon").Rotate(0f, 0f, Time.deltaTime * 140);
			
			// Escape cancels a running download; SaveToCameraRoll then sees
			// downloadingImageInFront false and skips the saving steps.
			if(Input.GetKeyDown(KeyCode.Escape) && www != null)
			{
				www.Dispose();
				www = null;
				SetBusyGroup(false);
				downloadingImageInFront = false;
			}
			
			return;
		}
		
		
		//there is no way to unsolve the jigsaw once it has been solved
		if(jigsawCompleteStatus != 0 || !allPiecesCollected)
		{	
			// Drops keyboard focus from the puzzle so arrow keys cannot move pieces once it is
			// solved or while pieces are missing.
			jigsawSelectable = false;
			keysOnPuzzle = false;
		}
		
		
		// Buttons react only when the puzzle is idle (0) or fully finished (30), never during the
		// fade (10 or 20).
		if(jigsawCompleteStatus == 0 || jigsawCompleteStatus == 30)
		{
			getButtonClicks();
			
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				// The first Escape returns focus from the puzzle to the back button; the next one
				// leaves the screen.
				if(keysOnPuzzle)  //if it can be moved out of jigsaw with keys
				{
					keysOnPuzzle = false;
					
					if(highlightedButton != null && highlightedButton.buttonT.name == "piece")  //back to back button if it was the jigsaw
					{
						highlightedButton.resetScale();
						
	                    highlightedButton = new ActiveButton(buttonTlist[0], buttonTlist[0].parent.localScale, 1, 0);
						highlightedButton.growScaleHighlight(0f);
					}
				}
				else  //if not exit the screen
				{
					BackButton();
				}
			}
		}	
		
		
		
		ButtonDance();
		
		// The puzzle is only movable while the status is 0; after a solve, completion drives the
		// fade instead.
		if(jigsawCompleteStatus  > 0)
		{
			completedShashka();
		}
		else if(allPiecesCollected)
		{
			jigsawSelectable = true;
			MovePieces();
		}
	}
	
	
	/// <summary>
	/// Press picks the button under the pointer, and if several match, the last match wins. While
	/// the button is held it grows if still under the pointer and resets otherwise. Release over
	/// the same button plays the tap sound and runs its action.
	/// </summary>
	void getButtonClicks()
	{
		int i = 0;
		if(Input.GetMouseButtonDown(0))
		{
			activeButton  = null;
			for(i = 0;i < buttonTlist.Length;i++)
			{
				if(buttonClicked(buttonTlist[i]))
				{
					activeButton = new ActiveButton(buttonTlist[i], buttonTlist[i].parent.localScale, 1, i);
				}
			}
		}
		
		if(activeButton != null)
		{
			if(buttonClicked(activeButton.buttonT))
			{
	            activeButton.growScale(0f);
			}
            else
			{
	            activeButton.resetScale();                
			}
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			if(activeButton != null)
			{
				if(buttonClicked(activeButton.buttonT))
				{
                    GameControler_Script.instance.PlayTapSound();
                    doButtonAction(activeButton.buttonIndex);
				}
	            activeButton.resetScale();
				activeButton = null;
			}
		}
	}
	
	/// <summary>
	/// Casts a ray from the pointer and compares the first hit by name only, so any collider with
	/// the same name counts as this button.
	/// </summary>
	bool buttonClicked(Transform b)
	{
		RaycastHit hit;
		if(Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
		{
			if(hit.transform.name == b.name)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Index 1 raises the help overlay to y 0; Update lowers it back to y 1000 on the next click or
	/// key.
	/// </summary>
	void doButtonAction(int index)
	{
		if(index == 0)
		{
			BackButton();
		}
		else if(index == 1)
		{
			print ("Help Clicked in Jigsaw Screen");
			AnalyticsManager.logEvent("Help Clicked in Jigsaw Screen");
			transform.Find ("helpFG").localPosition = new Vector3(transform.Find ("helpFG").localPosition.x,			0f,	transform.Find ("helpFG").localPosition.z);
			helpInFront = true;
		}
		else if(index == 2)
		{
			print ("Re-Shuffle in Jigsaw Screen for Zone " + zoneNumber);
			AnalyticsManager.logEvent("Re-Shuffle in Jigsaw Screen for Zone " + zoneNumber);
			Randomize();
		}
		else if(index == 3)
		{
			print ("Save to Camera Roll in Jigsaw Screen for Zone " + zoneNumber);
			AnalyticsManager.logEvent("Save to Camera Roll in Jigsaw Screen for Zone " + zoneNumber);
			// Started by name so it runs as a coroutine across several frames.
			StartCoroutine("SaveToCameraRoll");
		}
		else if(index == 4)
		{
			print ("Google App Settings in Jigsaw Screen for Zone " + zoneNumber);
			AnalyticsManager.logEvent("Google App Settings in Jigsaw Screen for Zone " + zoneNumber);
			NoodlePermissionGranter.OpenSettings();
		}	
	}
	
	/// <summary>
	/// Shows the busy overlay, waits for storage permission, downloads the wallpaper from GetURL,
	/// encodes it as PNG and stores it in the gallery. Each outcome leaves a message on screen for
	/// a few seconds and then hides the overlay.
	/// </summary>
	IEnumerator SaveToCameraRoll()
	{
		downloadingImageInFront = true;
		SetBusyGroup(true);
		transform.Find ("Busy_Group/text").GetComponent<UILabel>().text = Localization_Script.instance.menuStrings[(int)menuKeys.JigsawDownloading] + "...";
		
		// Must be raised before GetPermission; in the editor the callback runs at once and clears
		// it, so raising it afterwards would leave the loop waiting forever.
		waitingForPermission = true;
		GetPermission();
		while(waitingForPermission)
		{
			yield return new WaitForEndOfFrame();
		}
		
		if(permissionGranted) //if User gave permission
		{	
			www = new WWW(GetURL());
		    yield return www;
			
			// False here if Escape cancelled the download while it was in progress.
			if(downloadingImageInFront)
			{
				print (www.error);
				if(www.error != null)
				{
					transform.Find ("Busy_Group/text").GetComponent<UILabel>().text = Localization_Script.instance.menuStrings[(int)menuKeys.JigsawErrorConnecting];
				    yield return new WaitForSeconds(3f);
		
					SetBusyGroup(false);
					downloadingImageInFront = false;
				}
				else
				{
					// Each read of www.texture makes a new texture, so it is read once and freed.
					Texture2D downloadedTexture = www.texture;
					byte[] imageBytes = downloadedTexture.EncodeToPNG();
					Destroy(downloadedTexture);
					www.Dispose();
					
					transform.Find ("Busy_Group/text").GetComponent<UILabel>().text = Localization_Script.instance.menuStrings[(int)menuKeys.JigsawSavingToGallery] + "...";
					
					yield return new WaitForSeconds(0.2f);
					
					// Zones 3 and 4 are swapped for file names, so zone 3 saves as
					// "LostTwins_4.png" and zone 4 as "LostTwins_3.png"; the same swap is used in
					// GetURL.
					int newZoneNumber = zoneNumber;
					if(newZoneNumber == 3)
						newZoneNumber = 4;
					else if(newZoneNumber == 4)
						newZoneNumber = 3;
					
					AndroidDialogAndToastBinding.instance.StoreImageToGallery(imageBytes, "LostTwinsWallpapers", "LostTwins_" + newZoneNumber + ".png");
					
					transform.Find ("Busy_Group/text").GetComponent<UILabel>().text = Localization_Script.instance.menuStrings[(int)menuKeys.JigsawSavedGallery];
					
				    yield return new WaitForSeconds(2.5f);
					
					SetBusyGroup(false);
					downloadingImageInFront = false;
					
					AnalyticsManager.logEvent("Image Saved to Camera Roll for Zone " + zoneNumber);
				}
			}
		}
		else //if user doesn't give permission
		{
			transform.Find ("Busy_Group/text").GetComponent<UILabel>().text = Localization_Script.instance.menuStrings[(int)menuKeys.JigsawErrorConnecting];				

		    yield return new WaitForSeconds(3f);
			
			SetBusyGroup(false);
			downloadingImageInFront = false;
		}
	}
	
	/// <summary>
	/// Picks a resolution label from MenuSelect_Script.aspectRatio and screen size. For example,
	/// ratio 1.5 gives "640x960"; ratio 1.33 on a 1536×2048 screen gives "1536x2048"; ratio 1.78 on
	/// 720×1280 gives "640x1136", because neither side exceeds 1280. It then appends the zone
	/// number with the 3/4 swap.
	/// </summary>
	string GetURL()
	{
		string link = "640x1136";
		
		link = "640x1136";
		if(MenuSelect_Script.aspectRatio >= 1.4f && MenuSelect_Script.aspectRatio <= 1.6f)  //if ad aspectio ratio 
		{
			link = "640x960";
		}
		else if(MenuSelect_Script.aspectRatio < 1.4f)//ipad
		{
			// The larger variant is chosen only when a side exceeds 1280 pixels; exactly 1280
			// still takes the smaller one.
			if(Screen.width > 1280 || Screen.height > 1280)
			{
				link = "1536x2048";				
			}
			else
			{
				link = "768x1024";				
			}
		}
		else if(MenuSelect_Script.aspectRatio > 1.6f)//anything between 3/5 and 1080/1920
		{
			if(Screen.width > 1280 || Screen.height > 1280)
			{
				link = "1080x1920";				
			}
			else
			{
				link = "640x1136";				
			}
		}
		
		int newZoneNumber = zoneNumber;
		if(newZoneNumber == 3)
			newZoneNumber = 4;
		else if(newZoneNumber == 4)
			newZoneNumber = 3;
		
		string finalLink = "http://www.gamestudio.example/LT_Data/wallpaper_" + link + "_" + newZoneNumber;
		
		print (finalLink);
		
		return finalLink;
	}
	
	/// <summary>
	/// Shifts the back, help, shuffle and save groups sideways by aspectFactor * 10 units; for
	/// example, a factor of 0.2 moves each one 2 units along x.
	/// </summary>
	void SetButtonsAccordingToAspectRatio()
	{
        Transform t;
        
        t = transform.Find("JigsawBack").transform;
	    t.localPosition = new Vector3(t.localPosition.x + MenuSelect_Script.aspectFactor * 10f, t.localPosition.y, t.localPosition.z);

        t = transform.Find("JigsawHelp").transform;
	    t.localPosition = new Vector3(t.localPosition.x + MenuSelect_Script.aspectFactor * 10f, t.localPosition.y, t.localPosition.z);

        t = transform.Find("JigsawShuffle").transform;
	    t.localPosition = new Vector3(t.localPosition.x + MenuSelect_Script.aspectFactor * 10f, t.localPosition.y, t.localPosition.z);

        t = transform.Find("JigsawSave").transform;
	    t.localPosition = new Vector3(t.localPosition.x + MenuSelect_Script.aspectFactor * 10f, t.localPosition.y, t.localPosition.z);
	}
	
	/// <summary>
	/// Wobbles each button's visual group with Perlin noise sampled at time * 0.7 and phase-shifted
	/// per button by 1/(n+1), so the buttons move out of step.
	/// </summary>
	void ButtonDance()
	{
		float size, val2;
		float offset = 1f/(allButtonVTlist.Length + 1f);
		// The loop stops one short, so the last entry of allButtonVTlist is not animated here.
		for(int i = 0;i < allButtonVTlist.Length - 1;i++)
		{
			// Perlin output in 0..1 becomes roughly -0.2..0.2, which gives offsets of about ±0.1,
			// a rotation of about ±10° and a scale of about 0.9 to 1.1.
			size = ((Mathf.PerlinNoise((Time.time * 0.7f) + (offset * i),0f)) - 0.5f)*0.4f;
			val2 = ((Mathf.PerlinNoise(0f,(Time.time * 0.7f) + (offset * i))) - 0.5f)*0.4f;
			allButtonVTlist[i].localPosition 		= new Vector3(size * 0.5f, val2 * 0.5f, 0f);
			allButtonVTlist[i].localEulerAngles 	= new Vector3(0f, 0f, size * 50f);
			allButtonVTlist[i].localScale 			= new Vector3(size/2f + 1f, val2/2f + 1f, 1f);
		}
		
		if(helpButtonScale)
		{
			float helpSize = 0.4f;
			
			helpSize = 0.4f;
				
			// Pulses the help icon between 0.4 and 0.52 in scale.
			size = (helpSize + (Mathf.Abs(Mathf.Sin(Time.time * 3f)) * 0.12f));
			transform.Find ("JigsawHelp/Visual_Group/Visual").localScale = new Vector3(size, size, 1f);
		}
	}
	
	
	/// <summary>
	/// Textures each collected piece with its own quarter-by-third cell of the zone image, and
	/// gives missing pieces a checkerboard placeholder. It then shows the shuffle button and solve
	/// hint if at least 11 pieces are unlocked; otherwise it shows the collect-all text instead.
	/// Needs blockX and blockY from SetArrays.
	/// </summary>
	void SetMaterials()
	{
		int i = 0;
		float partWidth = 1f/numPiecesX;
		float partHeight = 1f/numPiecesY;
		float xOffset = 0f;
		float yOffset = 0f;
		bool unlocked = true;
		
		int unlockedPieceCount = 0;
		
		for(i = 0;i < numPieces;i++)
		{
			unlocked = true;
			// Piece i is unlocked by level i of the zone's level list; zone 4 reads
			// levelsZoneHard1 and zone 5 reads levelsBedroom.
			if(zoneNumber == 1 && !GameControler_Script.levelsZone1[i].imageCollected)
			{
				unlocked = false;
			}

			if(zoneNumber == 2 && !GameControler_Script.levelsZone2[i].imageCollected)
			{
				unlocked = false;
			}
			
			if(zoneNumber == 3 && !GameControler_Script.levelsZone3[i].imageCollected)
			{
				unlocked = false;
			}
			
			if(zoneNumber == 4 && !GameControler_Script.levelsZoneHard1[i].imageCollected)
			{
				unlocked = false;
			}
			
			if(zoneNumber == 5 && !GameControler_Script.levelsBedroom[i].imageCollected)
			{
				unlocked = false;
			}
			
			if(unlocked)
			{
				unlockedPieceCount++;
				// Uses integer division for the row. For i = 0, (11 - 0)/4 = 2, so v = 2/3, the
				// top row since UVs start at the bottom; for i = 5, 6/4 = 1, so v = 1/3 and u = 1
				// × 0.25.
				xOffset = (i % numPiecesX) * (partWidth);
				yOffset = (numPiecesX * numPiecesY - 1 - i) / (numPiecesX)  * (partHeight);
			
				allPieces[i].myTransform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(partWidth, partHeight);
                allPieces[i].myTransform.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(xOffset, yOffset);
				allPieces[i].myTransform.GetComponent<Renderer>().material.mainTexture 	= zoneImages[zoneNumber - 1];
			}
			else
			{
                allPieces[i].myTransform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1f, 1f);
                allPieces[i].myTransform.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0f, 0f);
				// Pieces whose blockX and blockY share parity get missingPieceA and the rest get
				// missingPieceB, which alternates across grid cells.
				if((allPieces[i].blockX % 2 == 0 && allPieces[i].blockY % 2 == 0) || (allPieces[i].blockX % 2 != 0 && allPieces[i].blockY % 2 != 0))
				{
                    allPieces[i].myTransform.GetComponent<Renderer>().material.mainTexture = missingPieceA;
				}
				else
				{
                    allPieces[i].myTransform.GetComponent<Renderer>().material.mainTexture = missingPieceB;
				}
			}
		}
		
		// Counts unlocked pieces against 11, the number of real pieces; the blank slot needs no
		// collecting.
		if(unlockedPieceCount >= (numPiecesX*numPiecesY - 1))
		{					
			transform.Find ("JigsawShuffle").localPosition 	= new Vector3(transform.Find ("JigsawShuffle").localPosition.x, 	1f,		transform.Find ("JigsawShuffle").localPosition.z);
			transform.Find ("CollectAllText").localPosition = new Vector3(transform.Find ("CollectAllText").localPosition.x,	1000f,	transform.Find ("CollectAllText").localPosition.z);
			
			if(jigsawCompleted)
			{
				transform.Find ("SolveText").localPosition 		= new Vector3(transform.Find ("SolveText").localPosition.x,		1000f,	transform.Find ("SolveText").localPosition.z);
			}
			else
			{
				transform.Find ("SolveText").localPosition 		= new Vector3(transform.Find ("SolveText").localPosition.x,		 8.8f,	transform.Find ("SolveText").localPosition.z);
			}
			
			allPiecesCollected = true;
		}
		else
		{
			transform.Find ("JigsawShuffle").localPosition 	= new Vector3(transform.Find ("JigsawShuffle").localPosition.x, 1000f,	transform.Find ("JigsawShuffle").localPosition.z);
			transform.Find ("CollectAllText").localPosition = new Vector3(transform.Find ("CollectAllText").localPosition.x,	0f,	transform.Find ("CollectAllText").localPosition.z);
			
			transform.Find ("SolveText").localPosition 		= new Vector3(transform.Find ("SolveText").localPosition.x,		1000f,	transform.Find ("SolveText").localPosition.z);
			
			allPiecesCollected = false;
		}
		
		// The full picture that fades in on completion always shows the current zone's image.
		transform.Find ("JigsawGroup/main").GetComponent<Renderer>().material.mainTexture 	= zoneImages[zoneNumber - 1];
	}
	
	//indices	{11,7,3}{10,6,2}{9,5,1}{8,4,0}
	//sequence	{12,6,3}{7,4,2} {5,8,1}{1,2,0}
	int[] sequenceArray;	
	/// <summary>
	/// partsIndices[x][y] holds the piece number at column x and row y, or 0 for the blank;
	/// SetArrays rebuilds it from sequenceArray.
	/// </summary>
	int[][] partsIndices;
	public Piece[] allPieces;
	/// <summary>
	/// Builds the solved layout and the piece table. allPieces[k] is the piece with original number
	/// k+1, bound to "JigsawGroup/g{k+1}/piece".
	/// </summary>
	void SetInitialArrays()
	{
		int i = 0;
		// sequenceArray maps slot to piece number; the solved state is 1..11 followed by 0, with
		// the blank in the last slot.
		sequenceArray = new int[12];
		sequenceArray[0] = 1;
		sequenceArray[1] = 2;
		sequenceArray[2] = 3;
		sequenceArray[3] = 4;
		sequenceArray[4] = 5;
		sequenceArray[5] = 6;
		sequenceArray[6] = 7;
		sequenceArray[7] = 8;
		sequenceArray[8] = 9;
		sequenceArray[9] = 10;
		sequenceArray[10] = 11;
		sequenceArray[11] = 0;
		
		// 4 × 3 - 1 = 11 pieces, since one slot stays empty.
		numPieces = numPiecesX * numPiecesY - 1;
		
		partsIndices = new int[numPiecesX][];
		for(i = 0;i < (numPiecesX);i++)
		{
			partsIndices[i] = new int[numPiecesY];
		}
		
		allPieces = new Piece[numPieces];
		for(i = 0;i < numPieces;i++)
		{
			allPieces[i] = new Piece();
			allPieces[i].myTransform = transform.Find ("JigsawGroup/g" + (i + 1) + "/piece");
			allPieces[i].originalIndex = (i + 1);
		}
	}
	
	/// <summary>
	/// Derives everything else from sequenceArray. Slot s = y*4 + x fills partsIndices[x][y], and
	/// each piece gets index s+1 with 1-based blockX = s%4 + 1 and blockY = s/4 + 1. For example,
	/// slot 6 gives blockX 3 and blockY 2.
	/// </summary>
	void SetArrays()  //after the sequence is initialized
	{
		int i = 0;
		int j = 0;
		
		for(j = 0;j < numPiecesY;j++)
		{
			for(i = 0;i < numPiecesX;i++)
			{
				partsIndices[i][j] = sequenceArray[j * numPiecesX + i];
			}
		}
		
		// Runs over all 12 slots, including the blank, which is skipped because it has no Piece.
		for(i = 0;i < (numPieces + 1);i++)
		{
			if(sequenceArray[i] != 0)
			{
				allPieces[sequenceArray[i] - 1].index 	= i + 1;
				
				allPieces[sequenceArray[i] - 1].blockX 	= (i % numPiecesX) + 1;
				allPieces[sequenceArray[i] - 1].blockY	= (i / numPiecesX) + 1;
			}
		}
	}
	
	/// <summary>
	/// Places each piece's parent "g" transform from its block coordinates, centred on the grid.
	/// With width 5 and 4 columns the offset is 7.5, so blockX 1 sits at x -7.5 and blockX 4 at
	/// 7.5; rows go downward, so blockY 1 is at y 5 and blockY 3 at y -5.
	/// </summary>
	void SetTransforms()
	{
		int i = 0;
		float newI = 0f;
		float newJ = 0f;
		float newIOffset = (pieceWidth/2f) * (numPiecesX - 1);
		float newJOffset = (pieceHeight/2f) * (numPiecesY - 1);
		
		for(i = 0;i < numPieces;i++)
		{
			newI = (allPieces[i].blockX - 1f) * pieceWidth - newIOffset;
			newJ = (-((allPieces[i].blockY - 1f) * pieceHeight) + newJOffset);
			
			allPieces[i].myTransform.parent.localPosition = new Vector3(newI, newJ, 0f);
		}
	}
	
	/// <summary>
	/// Reads the number after the first character of a name, so "g7" gives 7. A name that doesn't
	/// parse yields 0.
	/// </summary>
	int GetPartNumber(string transformName)
	{
		string stringName = transformName.Substring(1, transformName.Length - 1);
		
		int newPartNumber = 0;
		int.TryParse(stringName, out newPartNumber);
		
		return newPartNumber;
	}
	
	/// <summary>
	/// Finds which neighbour of the piece is the blank and sets startPos and endPos one cell toward
	/// it, with currentMovementIndex 1 for right, 2 up, 3 left and 4 down. It stays 0 when the
	/// piece isn't next to the blank. Only one blank exists, so at most one direction matches.
	/// </summary>
	void CanBeMoved(Piece tempPiece)
	{
		currentMovementIndex = 0;
		
		if(tempPiece.blockX < numPiecesX)
		{
			// blockX is 1-based, so partsIndices[blockX] is the column to the right.
			if(partsIndices[(tempPiece.blockX)][tempPiece.blockY - 1] == 0) // right
			{
				startPos = new Vector2(tempPiece.myTransform.parent.localPosition.x, tempPiece.myTransform.parent.localPosition.y);
				endPos = new Vector2(tempPiece.myTransform.parent.localPosition.x + pieceWidth, tempPiece.myTransform.parent.localPosition.y);
				currentMovementIndex = 1;
			}
		}
		
		if(tempPiece.blockY > 1)
		{
			if(partsIndices[tempPiece.blockX - 1][tempPiece.blockY - 2] == 0)//up
			{
				startPos = new Vector2(tempPiece.myTransform.parent.localPosition.x, tempPiece.myTransform.parent.localPosition.y);
				endPos = new Vector2(tempPiece.myTransform.parent.localPosition.x, tempPiece.myTransform.parent.localPosition.y + pieceHeight);
				currentMovementIndex = 2;
			}
		}
		
		if(tempPiece.blockX > 1)
		{
			if(partsIndices[tempPiece.blockX - 2][tempPiece.blockY - 1] == 0)//left
			{
				startPos = new Vector2(tempPiece.myTransform.parent.localPosition.x, tempPiece.myTransform.parent.localPosition.y);
				endPos = new Vector2(tempPiece.myTransform.parent.localPosition.x - pieceWidth, tempPiece.myTransform.parent.localPosition.y);
				currentMovementIndex = 3;
			}
		}
		
		if(tempPiece.blockY < numPiecesY)
		{
			if(partsIndices[tempPiece.blockX - 1][tempPiece.blockY] == 0)//down
			{
				startPos = new Vector2(tempPiece.myTransform.parent.localPosition.x, tempPiece.myTransform.parent.localPosition.y);
				endPos = new Vector2(tempPiece.myTransform.parent.localPosition.x, tempPiece.myTransform.parent.localPosition.y - pieceHeight);
				currentMovementIndex = 4;
			}
		}
	}
	
	/// <summary>
	/// Direction found by CanBeMoved for pieceToMove; SetArraysAgain uses it to find the blank's
	/// slot.
	/// </summary>
	int currentMovementIndex;
	Vector2 startPos;
	Vector2 endPos;
	Piece pieceToMove;
	Vector3 initialMousePos;
	/// <summary>
	/// True while no drag is in progress; the next press then picks a piece, and release sets it
	/// back.
	/// </summary>
	bool firstTimeMouseDown = true;
	
	
	bool keysOnPuzzle = false;
	bool jigsawSelectable;
	
	
	float lerpValue;
	Vector2 currentPos;	
	/// <summary>
	/// Keyboard first: with focus on the puzzle and the mouse up, an arrow key picks the piece next
	/// to the blank and queues a full move. Mouse: the first held frame picks a piece by raycast;
	/// later frames slide it along its single allowed axis. On release the move commits if it went
	/// at least halfway, and otherwise the piece eases back.
	/// </summary>
	void MovePieces()  //Manages Rectangle lerp animation
	{
		if(!Input.GetMouseButton(0) && keysOnPuzzle)
		{
			if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.S))
			{
				// Left/A takes the piece right of the blank, and right/D takes the piece to its
				// left; either way the piece slides into the blank.
				if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
				{
					ArrowKeysMovementStart(0);
				}
				else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
				{
					ArrowKeysMovementStart(2);
				}
				else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
				{
					ArrowKeysMovementStart(1);
				}
				else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
				{
					ArrowKeysMovementStart(3);
				}
				
				return;
			}
		}
		
		if(Input.GetMouseButton(0))
		{
			if(firstTimeMouseDown)
			{
				Ray ray = cam.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;

				// Layer mask 512 only hits colliders on layer 9; the hit's parent is the "g"
				// transform whose name holds the piece number.
				if (Physics.Raycast(ray, out hit, 200f, 512))
				{ 
					SaveInitialValues(hit.transform.parent);	
				}
			}
			else
			{
				if(pieceToMove != null)
				{
					Vector3 tempDiffVector = endPos - startPos;
					Vector3 newMouseDiff = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f) - initialMousePos;
					// Scales pixels so the full screen height is 20 units; on a 1000-pixel-high
					// screen, a 125-pixel drag becomes 2.5 units.
					newMouseDiff = newMouseDiff * 20f/Screen.height;
					
					Vector3 projVector = Vector3.Project(newMouseDiff, tempDiffVector);
					projVector = Vector3.ClampMagnitude(projVector, tempDiffVector.magnitude);

					// Fraction of the move covered by the drag. With a 5-unit move and a 2.5-unit
					// projection, (5 - 2.5)/5 = 0.5. Dragging backward gives a negative value,
					// which Vector2.Lerp clamps to 0.
					lerpValue = (tempDiffVector.magnitude - (tempDiffVector - projVector).magnitude)/tempDiffVector.magnitude;	
					
					currentPos = Vector2.Lerp(startPos, endPos, lerpValue);
					pieceToMove.myTransform.parent.localPosition = new Vector3(currentPos.x, currentPos.y, 0);
				}
			}
		}
		else
		{
			if(!firstTimeMouseDown)
			{
				if(pieceToMove != null)
				{
					// Under halfway the target becomes the start, so the piece eases back and the
					// layout is unchanged.
					if(lerpValue < 0.5f)
					{
						endPos = startPos;
					}
					else
					{
						SetArraysAgain();
					}					
				}
				
				firstTimeMouseDown = true;
			}
	
	
			if(pieceToMove != null)
			{
				// Eases toward endPos on every frame without a press; this also finishes keyboard
				// moves, which start at startPos with lerpValue 1.
				currentPos = Vector2.Lerp(currentPos, endPos, Time.deltaTime * 10);
				pieceToMove.myTransform.parent.localPosition = new Vector3(currentPos.x, currentPos.y, 0f);
			}	
		}

	}
	
	/// <summary>
	/// Commits pieceToMove into the blank. i is the piece's slot and j is the blank's slot, one
	/// step in currentMovementIndex's direction; for example, a piece in slot 5 moving up swaps
	/// with slot 1. It then rebuilds the tables and, when solved, starts the completion sequence.
	/// </summary>
	void SetArraysAgain()
	{
		int i = pieceToMove.index - 1;
		int j = 0;

		if(currentMovementIndex == 1)
		{
			j = i + 1;
		}
		else if(currentMovementIndex == 2)
		{
			j = i - numPiecesX;
		}
		else if(currentMovementIndex == 3)
		{
			j = i - 1;
		}
		else if(currentMovementIndex == 4)
		{
			j = i + numPiecesX;
		}
		
		SwapSeq(j, i);
		SetArrays();

		if(CheckIfJigsawComplete())
		{
			// Snaps every piece to its exact cell before the final picture fades in over them.
			SetTransforms();
			jigsawCompleteStatus = 10;
			jigsawSelectable = false;
			keysOnPuzzle = false;
			
			if(highlightedButton != null && highlightedButton.buttonT.name == "piece")
			{
				highlightedButton.resetScale();
				
				// If the puzzle had keyboard focus, focus moves to the save button, index 3.
				highlightedButton = new ActiveButton(buttonTlist[3], buttonTlist[3].parent.localScale, 1, 3);
				highlightedButton.growScaleHighlight(0f);
			}
		}
	}
	
	/// <summary>
	/// Solved when slots 0..10 hold pieces 1..11; the blank is then in slot 11 by elimination.
	/// </summary>
	bool CheckIfJigsawComplete()
	{
		bool complete = true;
		for(int i = 0;i < sequenceArray.Length - 1;i++)
		{			
			if(sequenceArray[i] - 1 != i)
			{
				complete = false;
				break;
			}
		}
		return complete;
	}
	
	/// <summary>
	/// Status 10 runs once: it records the zone as solved, unlocks its achievement (indices 3, 7,
	/// 15 and 11 for zones 1 to 4; zone 5 has none), saves, and shows the full picture at alpha 0.
	/// Status 20 then fades it in.
	/// </summary>
	void completedShashka()  //congratulations, Jigsaw is completed
	{
		if (jigsawCompleteStatus == 10)
		{
			if(zoneNumber == 1)
			{
				GameControler_Script.jigsawSolvedZone1 = true;
				
				if(!Ach_Script.achUnlocked[3])
				{
					Ach_Script.instance.UnlockAchievement(3);
					AnalyticsManager.logEvent("Jigsaw Solved Zone " + zoneNumber);
				}
			}
			else if(zoneNumber == 2)
			{
				GameControler_Script.jigsawSolvedZone2 = true;
				
				if(!Ach_Script.achUnlocked[7])
				{
					Ach_Script.instance.UnlockAchievement(7);
					AnalyticsManager.logEvent("Jigsaw Solved Zone " + zoneNumber);
				}
			}
			else if(zoneNumber == 3)
			{
				GameControler_Script.jigsawSolvedZone3 = true;
				
				if(!Ach_Script.achUnlocked[15])
				{
					Ach_Script.instance.UnlockAchievement(15);
					AnalyticsManager.logEvent("Jigsaw Solved Zone " + zoneNumber);
				}
			}
			else if(zoneNumber == 4)
			{
				GameControler_Script.jigsawSolvedHardZone1 = true;
				
				if(!Ach_Script.achUnlocked[11])
				{
					Ach_Script.instance.UnlockAchievement(11);
					AnalyticsManager.logEvent("Jigsaw Solved Zone " + zoneNumber);
				}
			}
			else if(zoneNumber == 5)
			{
				GameControler_Script.jigsawSolvedBedroomZone1 = true;
				
				AnalyticsManager.logEvent("Jigsaw Solved Zone " + zoneNumber);
			}
			
			GameControler_Script.instance.SaveJigsaw();
			
			lerpValue = 0f;
			transform.Find ("JigsawGroup/main").GetComponent<Renderer>().enabled = true;
			transform.Find ("JigsawGroup/main").GetComponent<Renderer>().material.SetColor("_Color", new Color(1,1,1,0));
		
			transform.Find ("SolveText").localPosition = new Vector3(transform.Find ("SolveText").localPosition.x, 1000f, transform.Find ("SolveText").localPosition.z);
			
			jigsawCompleteStatus = 20;
		}
		else if(jigsawCompleteStatus == 20)
		{
			// At 3 per second, lerpValue passes 1.54 after about 0.51 s, where sin(1.54) ≈ 0.9995,
			// so alpha is nearly 1 when it is set to exactly 1.
			lerpValue += Time.deltaTime * 3;
			
			transform.Find ("JigsawGroup/main").GetComponent<Renderer>().material.SetColor("_Color", new Color(1,1,1,Mathf.Sin(lerpValue)));
			
			if(!jigsawCompleted)
			{
				// Only on the first solve, the save button slides from y 15 to y 6; Vector3.Lerp
				// clamps once lerpValue passes 1.
				transform.Find ("JigsawSave").localPosition = Vector3.Lerp(new Vector3(transform.Find ("JigsawSave").localPosition.x,	15f, 40f), new Vector3(transform.Find ("JigsawSave").localPosition.x,	6f, 40f), lerpValue);
			}
			
			
			if(lerpValue > 1.54)
			{
				transform.Find ("JigsawGroup/main").GetComponent<Renderer>().material.SetColor("_Color", new Color(1,1,1,1));
				jigsawCompleted = true;
				
				jigsawCompleteStatus = 30;
			}
		}
	}
	
	/// <summary>
	/// Swaps two slots by sum and difference; the two slots must differ. For example, a=0 and b=7
	/// give a=7, then b=0, then a=7.
	/// </summary>
	void SwapSeq(int emptyI, int pieceI)
	{
		sequenceArray[emptyI] = sequenceArray[emptyI] + sequenceArray[pieceI];  //a = a + b
		sequenceArray[pieceI] = sequenceArray[emptyI] - sequenceArray[pieceI];	//b = a - b
		sequenceArray[emptyI] = sequenceArray[emptyI] - sequenceArray[pieceI];	//a = a - b
	}
	
	
	/// <summary>
	/// Moves the blank into one random neighbour slot: right, up, left or down, whichever stay
	/// inside the 4×3 grid. Because every step is a legal slide, the result is always solvable.
	/// </summary>
	void RandomMove()
	{
		int i = 0;
		int blankIndex = 0;

		for(i = 0;i < sequenceArray.Length;i++)
		{
			if(sequenceArray[i] == 0)
			{
				blankIndex = i;
				break;
			}
		}

		int[] possibleMoves = new int[] {-1, -1, -1, -1};
				

		if((blankIndex%numPiecesX) < (numPiecesX - 1))
		{
			possibleMoves[0] = blankIndex + 1;
		}
		
		// Slots 0..3 form the top row, which has no slot above it.
		if(blankIndex > (numPiecesX - 1))
		{
			possibleMoves[1] = blankIndex - numPiecesX;
		}
		
		if((blankIndex%numPiecesX) > 0)
		{
			possibleMoves[2] = blankIndex - 1;
		}
		
		// Slots 8..11 form the bottom row, which has no slot below it.
		if(blankIndex < ((numPiecesX * numPiecesY) - numPiecesX))
		{
			possibleMoves[3] = blankIndex + numPiecesX;
		}
		
		
		int possibleMovesCount = 0;
		for(i = 0;i < 4;i++)
		{
			if(possibleMoves[i] != -1)
			{
				possibleMovesCount ++;
			}
		}
		
				
		// Picks the n-th valid move by counting down over the non -1 entries; for example, random
		// 1 with moves {1,-1,-1,4} selects 4.
		int random = UnityEngine.Random.Range(0, possibleMovesCount);
		int newMove = 0;
		
		for(i = 0;i < 4;i++)
		{
			if(possibleMoves[i] != -1)
			{
				if(random == 0)
				{
					newMove = possibleMoves[i];
					break;
				}
				else
				{
					random--;
				}
			}
		}
		
		SwapSeq(blankIndex, newMove);
		
		SetArrays();
		SetTransforms();
	}
	
	void Randomize()
	{
		// Reshuffling reopens the puzzle but leaves jigsawCompleted set.
		jigsawCompleteStatus = 0;
		
		transform.Find ("JigsawGroup/main").GetComponent<Renderer>().enabled = false;
		transform.Find ("JigsawGroup/main").GetComponent<Renderer>().material.SetColor("_Color", new Color(1,1,1,0));
		
		// 5000 random blank moves, each rebuilding the tables and transforms.
		int randomCount = 5000;
		for(int i = 0;i < randomCount;i++)
		{
			RandomMove();
		}
		
		// Drops any piece still mid-animation so its stale endPos isn't applied later.
		pieceToMove = null;
	}
	
	/// <summary>
	/// Prepares the screen for zoneNumber. The first visit shuffles and stores the layout in the
	/// zone's persistent array, and later visits restore it. It then loads the solved flag, places
	/// the save and settings UI, and rebuilds tables, textures and transforms in that order, since
	/// SetMaterials reads block coordinates set by SetArrays.
	/// </summary>
	public void Initialize()
	{
		int i = 0;
		
		SetInitialArrays();
		
		if(zoneNumber == 1)
		{
			if(!GameControler_Script.jigsawRandomizedZone1)
			{
				Randomize();
				GameControler_Script.jigsawRandomizedZone1 = true;
				for(i = 0;i < 12;i++)
				{
					GameControler_Script.jigsawSequenceZone1[i] = sequenceArray[i];
				}
			}
			else
			{
				for(i = 0;i < 12;i++)
				{
					sequenceArray[i] = GameControler_Script.jigsawSequenceZone1[i];
				}
			}
			
			jigsawCompleted = GameControler_Script.jigsawSolvedZone1;
		}
		else if(zoneNumber == 2)
		{
			if(!GameControler_Script.jigsawRandomizedZone2)
			{
				Randomize();
				GameControler_Script.jigsawRandomizedZone2 = true;
				for(i = 0;i < 12;i++)
				{
					GameControler_Script.jigsawSequenceZone2[i] = sequenceArray[i];
				}
			}
			else
			{
				for(i = 0;i < 12;i++)
				{
					sequenceArray[i] = GameControler_Script.jigsawSequenceZone2[i];
				}
			}
			
			jigsawCompleted = GameControler_Script.jigsawSolvedZone2;
		}
		else if(zoneNumber == 3)
		{
			if(!GameControler_Script.jigsawRandomizedZone3)
			{
				Randomize();
				GameControler_Script.jigsawRandomizedZone3 = true;
				for(i = 0;i < 12;i++)
				{
					GameControler_Script.jigsawSequenceZone3[i] = sequenceArray[i];
				}
			}
			else
			{
				for(i = 0;i < 12;i++)
				{
					sequenceArray[i] = GameControler_Script.jigsawSequenceZone3[i];
				}
			}
			
			jigsawCompleted = GameControler_Script.jigsawSolvedZone3;
		}
		else if(zoneNumber == 4)
		{
			if(!GameControler_Script.jigsawRandomizedHardZone1)
			{
				Randomize();
				GameControler_Script.jigsawRandomizedHardZone1 = true;
				for(i = 0;i < 12;i++)
				{
					GameControler_Script.jigsawSequenceHardZone1[i] = sequenceArray[i];
				}
			}
			else
			{
				for(i = 0;i < 12;i++)
				{
					sequenceArray[i] = GameControler_Script.jigsawSequenceHardZone1[i];
				}
			}
			
			jigsawCompleted = GameControler_Script.jigsawSolvedHardZone1;
		}
		else if(zoneNumber == 5)
		{
			if(!GameControler_Script.jigsawRandomizedBedroomZone1)
			{
				Randomize();
				GameControler_Script.jigsawRandomizedBedroomZone1 = true;
				for(i = 0;i < 12;i++)
				{
					GameControler_Script.jigsawSequenceBedroomZone1[i] = sequenceArray[i];
				}
			}
			else
			{
				for(i = 0;i < 12;i++)
				{
					sequenceArray[i] = GameControler_Script.jigsawSequenceBedroomZone1[i];
				}
			}
			
			jigsawCompleted = GameControler_Script.jigsawSolvedBedroomZone1;
		}
		
		
		if(jigsawCompleted)
		{
			transform.Find ("JigsawSave").localPosition = new Vector3(transform.Find ("JigsawSave").localPosition.x,	6f, 40f);
		}
		else
		{
			transform.Find ("JigsawSave").localPosition = new Vector3(transform.Find ("JigsawSave").localPosition.x,	1000f, 40f);
		}
		
		// Asks for storage permission up front when the settings bar is flagged, so the callback
		// can refresh the bar.
		SetSettingsBar();
		if(GameControler_Script.showSettingsBar)
			GetPermission();
		
		GameControler_Script.instance.SaveJigsaw();
		
		// Needed after a restore; Randomize has already called it, but the restored sequence has
		// not passed through it.
		SetArrays();
		SetMaterials();
		SetTransforms();
		
		// A restored layout may already be solved; it then starts at status 30 with the full
		// picture shown.
		bool isComplete = true;
		for(i = 0;i < sequenceArray.Length - 1;i++)
		{			
			if(sequenceArray[i] - 1 != i)
			{
				isComplete = false;
				break;
			}
		}
		
		if(!isComplete)
		{
			jigsawCompleteStatus = 0;
			transform.Find ("JigsawGroup/main").GetComponent<Renderer>().enabled = false;
			transform.Find ("JigsawGroup/main").GetComponent<Renderer>().material.SetColor("_Color", new Color(1,1,1,0));
		}
		else
		{
			jigsawCompleteStatus = 30;
			transform.Find ("JigsawGroup/main").GetComponent<Renderer>().enabled = true;
			transform.Find ("JigsawGroup/main").GetComponent<Renderer>().material.SetColor("_Color", new Color(1,1,1,1));
		}
		
		pieceToMove = null;
		
		// With all pieces collected, the help icon stops pulsing.
		if(allPiecesCollected)
		{
			transform.Find ("JigsawHelp/Visual_Group/Visual").localScale = new Vector3(0.4f, 0.4f, 1f);	
			helpButtonScale = false;	
		}
		
		SetBusyGroup(false);
	}
	
	/// <summary>
	/// Copies the current layout into the zone's persistent array and saves before switching to
	/// level select, so the next Initialize restores it.
	/// </summary>
	void BackButton()
	{
		print ("Back");
		int i = 0;
		if(zoneNumber == 1)
		{
			for(i = 0;i < 12;i++)
			{
				GameControler_Script.jigsawSequenceZone1[i] = sequenceArray[i];
			}
		}
		else if(zoneNumber == 2)
		{
			for(i = 0;i < 12;i++)
			{
				GameControler_Script.jigsawSequenceZone2[i] = sequenceArray[i];
			}
		}
		else if(zoneNumber == 3)
		{
			for(i = 0;i < 12;i++)
			{
				GameControler_Script.jigsawSequenceZone3[i] = sequenceArray[i];
			}
		}
		else if(zoneNumber == 4)
		{
			for(i = 0;i < 12;i++)
			{
				GameControler_Script.jigsawSequenceHardZone1[i] = sequenceArray[i];
			}
		}
		else if(zoneNumber == 5)
		{
			for(i = 0;i < 12;i++)
			{
				GameControler_Script.jigsawSequenceBedroomZone1[i] = sequenceArray[i];
			}
		}
		
		GameControler_Script.instance.SaveJigsaw();
	
		menuSelectScript_H.changeScreen(Screens.levelSelectScreen);
	}
	
	/// <summary>
	/// Keyboard navigation among the buttons and the puzzle. Return activates a focused button.
	/// Arrows move focus: up from back goes to help, then to shuffle if it is on screen, then to
	/// save if the puzzle was ever solved; right goes to the puzzle when selectable. 100 stands for
	/// the puzzle.
	/// </summary>
	IEnumerator GetKeyInputs()
	{	
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			int tempButtonIndex = highlightedButton.buttonIndex;
			highlightedButton.resetScale();
			
			GameControler_Script.instance.PlayTapSound();

			if(highlightedButton.buttonType ==  1)
				doButtonAction(tempButtonIndex);
			
			yield break;
		}
		
		int newIndex = highlightedButton.buttonIndex;
		
		if(highlightedButton.buttonIndex == 0)  //from back button
		{
			if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
			{
				if(jigsawSelectable)
				{
					newIndex = 100;
				}
			}
			else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
			{
				newIndex = 1;
			}
		}
		else if(highlightedButton.buttonIndex == 1)  //from help button
		{	
			if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
			{
				if(jigsawSelectable)
				{
					newIndex = 100;
				}
			}
			else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
			{
				// The shuffle button counts as hidden while SetMaterials keeps it parked at y
				// 1000.
				if(transform.Find ("JigsawShuffle").localPosition.y != 1000f)
				{
					newIndex = 2;
				}
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
			{
				newIndex = 0;
			}
		}
		else if(highlightedButton.buttonIndex == 2)  //from Shuffle button
		{	
			if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
			{
				if(jigsawSelectable)
				{
					newIndex = 100;
				}
			}
			else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
			{
				if(jigsawCompleted)
				{
					newIndex = 3;
				}
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
			{
				newIndex = 1;
			}
		}
		else if(highlightedButton.buttonIndex == 3)  //from save button
		{	
			if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
			{
				if(jigsawSelectable)
				{
					newIndex = 100;
				}
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
			{
				newIndex = 2;
			}
		}
		
		
		highlightedButton.resetScale();	

		
		if(newIndex == 100)
		{
            highlightedButton = new ActiveButton(transform.Find("JigsawGroup/g1/piece"), transform.Find("JigsawGroup/g1/piece").parent.localScale, 2, newIndex);
		}
		else
		{
            highlightedButton = new ActiveButton(buttonTlist[newIndex], buttonTlist[newIndex].parent.localScale, 1, newIndex);
		}
		
		highlightedButton.growScaleHighlight(0f);
	
		// keysOnPuzzle is set only after the frame ends, so the arrow press that focused the
		// puzzle cannot also slide a piece in that frame.
		yield return new WaitForEndOfFrame();

		if(newIndex == 100)
		{
			keysOnPuzzle = true;
		}
		else
		{
			keysOnPuzzle = false;
		}
		
		yield return null;
	}
	
	/// <summary>
	/// Sets every button's visual to 0.3 and its hit target to 0.2 in scale.
	/// </summary>
	void ScaleDownButtons()
	{
		transform.Find ("JigsawBack/Visual_Group/Visual").localScale	= new Vector3(0.3f, 0.3f, 1f);
		transform.Find ("JigsawBack/BackButton").localScale				= new Vector3(0.2f, 0.2f, 1f);
		
		transform.Find ("JigsawHelp/Visual_Group/Visual").localScale	= new Vector3(0.3f, 0.3f, 1f);
		transform.Find ("JigsawHelp/HelpButton").localScale				= new Vector3(0.2f, 0.2f, 1f);
		
		transform.Find ("JigsawShuffle/Visual_Group/Visual").localScale	= new Vector3(0.3f, 0.3f, 1f);
		transform.Find ("JigsawShuffle/ShuffleButton").localScale		= new Vector3(0.2f, 0.2f, 1f);
		
		transform.Find ("JigsawSave/Visual_Group/Visual").localScale	= new Vector3(0.3f, 0.3f, 1f);
		transform.Find ("JigsawSave/SaveButton").localScale				= new Vector3(0.2f, 0.2f, 1f);
	}
	
	/// <summary>
	/// Directions 0 to 3 take the piece right of, below, left of or above the blank. The move is
	/// queued already complete (lerpValue 1) with the piece at its start, so the next MovePieces
	/// frame commits it and eases it over.
	/// </summary>
	void ArrowKeysMovementStart(int movementDirection)
	{
		Transform tempTransform = GetTransformToSave(movementDirection);
		
		if(tempTransform == null)
		{
			return;
		}

		SaveInitialValues(tempTransform);
		
		// Starts the ease from startPos; currentPos may still hold the previous move's position.
		currentPos = startPos;
		
		lerpValue = 1f;
	}
	
	void SaveInitialValues(Transform partToSave)
	{
		// A piece still easing from an earlier move is snapped to its target before another one is
		// picked.
		if(pieceToMove != null)
		{
			pieceToMove.myTransform.parent.localPosition = new Vector3(endPos.x, endPos.y, 0);
		}
		
		pieceToMove = allPieces[GetPartNumber(partToSave.name) - 1];
		
		
		CanBeMoved(pieceToMove);
		if(currentMovementIndex == 0)//if didn't move any other peice than block moved
		{							 //there is no real movement
			pieceToMove = null;
		}
		// Drag distances in MovePieces are measured from this pointer position.
		initialMousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		firstTimeMouseDown = false;
	}
	
	/// <summary>
	/// Scans for the blank and returns the parent "g" transform of its neighbour in the given
	/// direction. Returns null at the grid edge, for example for direction 0 when the blank is in
	/// the right column.
	/// </summary>
	Transform GetTransformToSave(int movementDirection)
	{
		Transform tempPartTransform = null;
		
		int i = 0;
		int j = 0;

		for(i = 0;i < numPiecesX;i++)
		{
			for(j = 0;j < numPiecesY;j++)
			{
				if(partsIndices[i][j] == 0)
				{
					if(movementDirection == 0)  //right
					{
						if(i < (numPiecesX - 1))
						{
							tempPartTransform = allPieces[partsIndices[i + 1][j] - 1].myTransform.parent;
						}
					}
					else if(movementDirection == 2)  //left
					{
						if(i > 0)
						{
							tempPartTransform = allPieces[partsIndices[i - 1][j] - 1].myTransform.parent;
						}
					}
					else if(movementDirection == 1)  //up
					{
						if(j < (numPiecesY - 1))
						{
							tempPartTransform = allPieces[partsIndices[i][j + 1] - 1].myTransform.parent;
						}
					}
					else if(movementDirection == 3)  //down
					{
						if(j > 0)
						{
							tempPartTransform = allPieces[partsIndices[i][j - 1] - 1].myTransform.parent;
						}
					}
	
					// Leaves the row scan once the blank is found; it occurs only once, so later
					// columns find nothing.
					break;
				}
			}
		}

		return tempPartTransform;
	}






	void OnEnable()
	{
		// The subscribe in OnEnable and unsubscribe in OnDisable are paired, so permission
		// callbacks reach this screen only while it is enabled.
		NoodlePermissionGranter.PermissionRequestCallback += SaveToCameraRollPermissionGranted;
	}
	
	void OnDisable()
	{
		NoodlePermissionGranter.PermissionRequestCallback -= SaveToCameraRollPermissionGranted;
	}
	
	/// <summary>
	/// Handles the permission result. Grant and deny hide the settings bar; "NEVER_ASK_AGAIN" shows
	/// it so the player can open the app settings. Any other message only ends the wait and leaves
	/// both flags unchanged. The result is then saved and the bar refreshed.
	/// </summary>
	void SaveToCameraRollPermissionGranted(string permissionMessage)
	{
		waitingForPermission = false;

		if(permissionMessage == "PERMISSION_GRANTED" || permissionMessage == "PERMISSION_ALREADY_GRANTED")
		{
			permissionGranted = true;
			GameControler_Script.showSettingsBar = false;
		}
		else if(permissionMessage == "PERMISSION_DENIED")
		{
			permissionGranted = false;
			GameControler_Script.showSettingsBar = false;
		}
		else if(permissionMessage == "NEVER_ASK_AGAIN")
		{
			permissionGranted = false;
			GameControler_Script.showSettingsBar = true;
		}

		GameControler_Script.instance.SaveData();
		SetSettingsBar();
	}
	
	/// <summary>
	/// The settings bar is shown only after the puzzle has been solved and while showSettingsBar is
	/// set; otherwise it is parked 10000 units up.
	/// </summary>
	void SetSettingsBar()
	{
		if(!jigsawCompleted)
		{
			transform.Find ("JigsawSettings").localPosition 	= new Vector3(9.7f, 10009.1f, 40f);
			transform.Find ("JigsawSettingsBGs").localPosition 	= new Vector3(0f, 10000f, 0f);
		}
		else if(GameControler_Script.showSettingsBar)
		{
			transform.Find ("JigsawSettings").localPosition 	= new Vector3(9.7f, 9.1f, 40f);
			transform.Find ("JigsawSettingsBGs").localPosition 	= new Vector3(0f, 0f, 0f);
		}
		else
		{
			transform.Find ("JigsawSettings").localPosition 	= new Vector3(9.7f, 10009.1f, 40f);
			transform.Find ("JigsawSettingsBGs").localPosition 	= new Vector3(0f, 10000f, 0f);
		}
	}
	
	void GetPermission()
	{
		// The editor has no runtime permission dialog, so a grant is reported at once and
		// synchronously.
		if(Application.isEditor)
		{
			SaveToCameraRollPermissionGranted("PERMISSION_GRANTED");
			return;
		}
		
		NoodlePermissionGranter.GrantPermission(NoodlePermissionGranter.NoodleAndroidPermission.WRITE_EXTERNAL_STORAGE);
	}
	
	/// <summary>
	/// Moves the busy overlay on or off screen. While it is shown, the settings title is made fully
	/// transparent; alpha 255 restores it.
	/// </summary>
	void SetBusyGroup(bool visible)
	{
		if(visible)
		{
			transform.Find ("Busy_Group")															.localPosition 					= new Vector3(0f, 0f, 0f);
			transform.Find ("JigsawSettings/Visual_Group/title")                                    .GetComponent<UILabel>().color	= new Color32(225, 193, 73, 0);
		}
		else
		{
			transform.Find ("Busy_Group")															.localPosition 					= new Vector3(0f, 1000f, 0f);
			transform.Find ("JigsawSettings/Visual_Group/title")                                    .GetComponent<UILabel>().color	= new Color32(225, 193, 73, 255);
		}
	}
}
