/*
 * Runs a sliding-tile puzzle whose tiles are the child transforms of this object. Start sorts the
 * children by the last digit of their names, lays them out on a centred grid and records which
 * cell each part holds in an occupancy grid where 0 marks an empty cell. Each frame, while the
 * camera state allows it, a mouse drag or a direction key picks a part with an empty neighbour and
 * slides it by up to one cell. On release, SetTransformValueToMoveTo either commits the move into
 * the grid or sends the part back, and the part then eases toward that target. After every change
 * the allowed moves and the wall matching between neighbours are recomputed, which places the
 * force fields and restarts a glow fade; the hit-test helpers reparent the characters and their
 * shadows to whichever part contains them.
 */
using UnityEngine;
using System.Collections;

public class Shuffle_Script : MonoBehaviour {

	private InGame_Script ingamescriptHandle;
	private Camera_Script cameraScriptHandle;
	private Transform[] mainCharacters;

	/// <summary>
	/// Number of child parts, set in Start from transform.childCount.
	/// </summary>
	public static int partsCount;
	/// <summary>
	/// Occupancy grid indexed [column][row] holding the index of the part in that cell, or 0 for an
	/// empty cell; row 0 is the top row.
	/// </summary>
	private int[][] partsIndices;
	/// <summary>
	/// After Start this is sorted so that allParts[k].index == k+1, and lookups such as
	/// allParts[index - 1] depend on that.
	/// </summary>
	public Part[] allParts;
	
	/// <summary>
	/// These 2x2 defaults stay in use for any part count other than 3, 5 or 8.
	/// </summary>
	private int numRows = 2;
	private int numColumns = 2;
	/// <summary>
	/// Size of one grid cell in world units; a drag moves at most one cell, and half of each value
	/// bounds the hit tests.
	/// </summary>
	public static float partWidth = 32f;
	public static float partHeight = 20f;
	/// <summary>
	/// Lengths of the wall arrays compared in SetInterPartsMovement: numPartsY entries for left and
	/// right walls, numPartsX entries for top and bottom walls.
	/// </summary>
	public static int numPartsX = 16;
	public static int numPartsY = 10;
	/// <summary>
	/// Direction gate read by Update and SaveInitialValues: 10 lets any key start a move, 0 to 3
	/// lets only that direction's key start one, and 100 blocks both keys and grabs; 3 also limits
	/// grabs to the part named AC2.
	/// </summary>
	public static int allowedMovement = 10;
	
	private Camera cameraCam;
	
	private float initialMousePosX;
	private float initialMousePosY;
	
	private float initialPartPosX;
	private float initialPartPosY;
	
	/// <summary>
	/// Part being dragged, or the last one dragged; it stays set after release so the idle branch
	/// of Update can ease it to its target.
	/// </summary>
	private Part partToMove;
	/// <summary>
	/// True while no grab is in progress; SaveInitialValues clears it and the release branch of
	/// Update sets it again.
	/// </summary>
	private bool firstTimeMouseDown = true;
	
	private float tempTransformValueX;
	private float tempTransformValueY;
	/// <summary>
	/// Position the held part eases toward after release; it is set to the part's start position on
	/// grab and replaced by SetTransformValueToMoveTo.
	/// </summary>
	private Vector3 tempTransformVectorValue;
	private Vector3 tempVelocity;
	
	public Material forceFieldOnMaterial;
	public Material forceFieldOffMaterial;
	
	public static Shuffle_Script instance;
	private float offset;
	
	/// <summary>
	/// Divided by Screen.height in Start, so it becomes world units per pixel of mouse travel.
	/// </summary>
	private float movementFactor = 90f;
	/// <summary>
	/// Fallback used when Screen.dpi reports 0.
	/// </summary>
	private float dpi = 96f;
	
	/// <summary>
	/// Swipe speed threshold in inches per second, in the units swipeVelocity is computed in.
	/// </summary>
	private float swipeVelocityLimit = 4f;
	
	private float prevValue;
	private float swipeVelocity;
	
	/// <summary>
	/// Time of the last frame whose drag speed passed the limit; a release within 0.1 s of it
	/// commits the move even if the part moved less than half a cell.
	/// </summary>
	private float swipeStartTime;
	
	/// <summary>
	/// Prefab cloned under every part; its clone must be named "common" because the force-field
	/// lookups use the path common/walls/....
	/// </summary>
	public Transform CommonElements;
	
	// Use this for initialization
	void Start () {
		
		// The static gate is reset here to allow every direction.
		allowedMovement = 10;
		
		instance = this;
		
		int i = 0;
		
		ingamescriptHandle = GameObject.Find("Main_Controller").GetComponent<InGame_Script>();
		cameraScriptHandle = GameObject.Find("Camera").GetComponent<Camera_Script>();
		cameraCam = GameObject.Find("Camera").GetComponent<Camera>();
		
		mainCharacters = new Transform[2];
		mainCharacters[0] = ingamescriptHandle.boyTransform;
		mainCharacters[1] = ingamescriptHandle.girlTransform;

		// Example: on a 900-pixel-high screen this gives 0.1, so a 50-pixel drag moves a part 5
		// units, and dragging the full screen height maps to 90 units.
		movementFactor = movementFactor/Screen.height;
		print("MOVEMENT FACTOR : "+movementFactor);
		
		if (Screen.dpi != 0)
		{
			dpi = Screen.dpi;
		}
		
		partsCount = transform.childCount;
		
		// One Part object is created per child before the children are walked, so allParts[i]
		// exists when the loop below fills it.
		allParts = new Part[partsCount];
		
		for (i = 0; i < partsCount; i++)
		{
			allParts[i] = new Part();
		}
		
		i = 0;
		foreach (Transform child in transform)
		{
			
			// A clone of CommonElements is placed under each child at local (0,2,0).
			Transform newElement = ((GameObject) Instantiate(CommonElements.gameObject, new Vector3(0f,2f,0f), Quaternion.identity)).transform;
			
			newElement.parent = child;
			
			newElement.localPosition = new Vector3(0f,2f,0f);
			
			newElement.name = "common";
			
			allParts[i].myTransform = child;
			allParts[i].myPartScript = child.GetComponent<Part_Script>();
			
			// Parts that have an "enviro" child register that renderer's material with the camera
			// script.
			if (child.Find("enviro"))
			{
				cameraScriptHandle.AddMaterial(child.Find("enviro").GetComponent<Renderer>().material);
				
			}
			
			i++;
		}
		
		// Sorting must happen before the indices are set, so that index i+1 matches the sorted
		// position.
		SortAllParts();
		
		for (i = 0; i < partsCount; i++)
		{
			allParts[i].index = i+1;
		}
		
		// The grid is sized to have one more cell than there are parts: 3 parts use 2x2, 5 use 2
		// rows by 3 columns, and 8 use 3x3.
		if (partsCount == 3)
		{
			numRows = 2;
			numColumns = 2;
		}
		else if (partsCount == 5)
		{
			numRows = 2;
			numColumns = 3;
		}
		else if (partsCount == 8)
		{
			numRows = 3;
			numColumns = 3;
		}
		
		// SetPartsPositions must run before SetInitialArrays, because the latter renames the parts
		// and the name's last digit then no longer names the original grid cell.
		SetPartsPositions();
		SetInitialArrays();
		
		SetBottomDeathCollider();
		
		// Setting part childs
		
		SetPartChildren();
	}
	
	private void SortAllParts()
	{
		// Bubble sort that puts parts in ascending order of the last digit of their names; the
		// strict comparison keeps ties in their child order, and a name ending in a non-digit
		// counts as 0 and sorts first.
		int i, j;
		
		int n = allParts.Length;
		
		for(i = 0; i < n-1; i++)
		{
			// Last i elements are already in place    
			for (j = 0; j < n-i-1; j++)
			{
				if (GetPartNumber(allParts[j].myTransform.name) > GetPartNumber(allParts[j+1].myTransform.name))
				{
					Part temp = allParts[j];
					allParts[j] = allParts[j+1];
					allParts[j+1] = temp;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// While paused or after success nothing runs, not even the texture scroll below.
		if (InGame_Script.levelSuccess || InGame_Script.gamePaused)
		{
			return;
		}
		
		// The force-field texture scrolls by 0.1 per second whenever the game runs, whatever the
		// camera state.
		offset += Time.deltaTime * 0.1f;
		
		forceFieldOnMaterial.mainTextureOffset = new Vector2(offset,0);
		
		// Input is handled only while Camera_Script.cameraState is 30.
		if (Camera_Script.cameraState != 30)
		{
			return;
		}
		
		// The keyboard path runs only when the mouse button is up, a direction key went down this
		// frame, and the gate is not 100.
		if (!Input.GetMouseButton(0) && 
			(Input.GetKeyDown(KeyCode.LeftArrow) ||
			Input.GetKeyDown(KeyCode.RightArrow) ||
			Input.GetKeyDown(KeyCode.UpArrow) ||
			Input.GetKeyDown(KeyCode.DownArrow) ||
			Input.GetKeyDown(KeyCode.A) ||
			Input.GetKeyDown(KeyCode.D) ||
			Input.GetKeyDown(KeyCode.W) ||
			Input.GetKeyDown(KeyCode.S)
			 ) &&  allowedMovement != 100
		   )
		{
			
			// Each key starts a move only when the gate equals its direction (0 left, 1 up, 2
			// right, 3 down) or is 10.
			if ((Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A)) && (allowedMovement == 0 || allowedMovement == 10))
			{
				ArrowKeysMovementStart(0);
			}
			
			else if ((Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D)) && (allowedMovement == 2 || allowedMovement == 10))
			{
				ArrowKeysMovementStart(2);
			}
			
			else if ((Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)) && (allowedMovement == 1 || allowedMovement == 10))
			{
				ArrowKeysMovementStart(1);
			}
			
			else if ((Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)) && (allowedMovement == 3 || allowedMovement == 10))
			{
				ArrowKeysMovementStart(3);
			}
			
			// This returns even when the gate rejected the key, so the mouse logic is skipped for
			// that frame.
			return;
		}

		if (Input.GetMouseButton(0))
		{
			
			// On the first held frame, the part under the cursor is grabbed; on later frames the
			// drag is applied.
			if (firstTimeMouseDown)
			{
				
				Ray ray = cameraCam.ScreenPointToRay (Input.mousePosition);
				
				RaycastHit hit;
				
				// Only colliders on layer 9 within 200 units are hit.
				if (Physics.Raycast(ray,out hit,200f,1<<9))
				{
					
					// The hit collider sits two levels below its part transform, so the
					// grandparent is passed as the part.
					SaveInitialValues(hit.transform.parent.parent);
					
				}				
			}
			else
			{
				
				//aici calculam pozitia noua pentru partToMove, si de verificat daca partea se poate misca
				if (partToMove != null)
				{
					
					// Only the first free direction, in the order left, right, up, down, can be
					// dragged, and the clamp keeps the part between its start and one cell away.
					// Example: with a start x of 0 and a width of 32, a leftward drag that
					// computes -40 is held at -32.
					if (partToMove.allowedMovement[0] == 1)
					{
						
						prevValue = partToMove.myTransform.position.x;
						
						tempTransformValueX = initialPartPosX + (Input.mousePosition.x-initialMousePosX) * movementFactor;
						
						tempTransformValueX = Mathf.Clamp(tempTransformValueX, initialPartPosX - partWidth, initialPartPosX);
						
						partToMove.myTransform.position = new Vector3(tempTransformValueX, partToMove.myTransform.position.y, partToMove.myTransform.position.z);
						// Dividing the world delta by movementFactor gives pixels, and dividing by
						// dpi gives inches, so this is inches per second. Example: 5 units in 0.02
						// s with a factor of 0.1 at 96 dpi gives 250 / 0.1 / 96 ≈ 26, which passes
						// the limit of 4. Because the clamped position is used, the speed drops to
						// 0 once the part reaches the cell edge.
						swipeVelocity = (partToMove.myTransform.position.x - prevValue) / Time.deltaTime / movementFactor / dpi;
						
						// Leftward and downward moves have negative speed, so they are tested
						// against the negated limit.
						if (swipeVelocity < swipeVelocityLimit*-1)
						{
							swipeStartTime = Time.time;
						}
						
					}
					
					else if (partToMove.allowedMovement[2] == 1)
					{
						
						prevValue = partToMove.myTransform.position.x;
						
						tempTransformValueX = initialPartPosX + (Input.mousePosition.x-initialMousePosX) * movementFactor;
						
						tempTransformValueX = Mathf.Clamp(tempTransformValueX, initialPartPosX, initialPartPosX + partWidth);
						
						partToMove.myTransform.position = new Vector3(tempTransformValueX, partToMove.myTransform.position.y, partToMove.myTransform.position.z);
						swipeVelocity = (partToMove.myTransform.position.x - prevValue) / Time.deltaTime / movementFactor / dpi;

						
						if (swipeVelocity > swipeVelocityLimit)
						{
							swipeStartTime = Time.time;
						}
						
					}
					
					else if (partToMove.allowedMovement[1] == 1)
					{
						prevValue = partToMove.myTransform.position.y;
						
						tempTransformValueY = initialPartPosY + (Input.mousePosition.y-initialMousePosY) * movementFactor;
						
						tempTransformValueY = Mathf.Clamp(tempTransformValueY, initialPartPosY, initialPartPosY + partHeight);
						
						partToMove.myTransform.position = new Vector3(partToMove.myTransform.position.x, tempTransformValueY, partToMove.myTransform.position.z);
						swipeVelocity = (partToMove.myTransform.position.y - prevValue) / Time.deltaTime / movementFactor / dpi;

						
						if (swipeVelocity > swipeVelocityLimit)
						{
							swipeStartTime = Time.time;
						}
						
					}
					
					else if (partToMove.allowedMovement[3] == 1)
					{
						
						prevValue = partToMove.myTransform.position.y;
						
						tempTransformValueY = initialPartPosY + (Input.mousePosition.y-initialMousePosY) * movementFactor;
						
						tempTransformValueY = Mathf.Clamp(tempTransformValueY, initialPartPosY - partHeight, initialPartPosY);
						
						partToMove.myTransform.position = new Vector3(partToMove.myTransform.position.x, tempTransformValueY, partToMove.myTransform.position.z);
						swipeVelocity = (partToMove.myTransform.position.y - prevValue) / Time.deltaTime / movementFactor / dpi;

						
						if (swipeVelocity < swipeVelocityLimit*-1)
						{
							swipeStartTime = Time.time;
						}
						
					}
					else
					{
						// A part with no empty neighbour cannot be dragged and is released.
						partToMove = null;
					}
					
					
				}
				
				if (partToMove != null)
				{
					// Once the part is more than 1.5 units from where it was grabbed, the
					// Input_Script flags are cleared.
					if ((tempTransformVectorValue - partToMove.myTransform.position).magnitude > 1.5f)
					{
						Input_Script.mouseReleased = false;
						Input_Script.zoomButtonOn = false;
						
						Input_Script.refreshButtonOn = false;
					}
				}
				
			}
			
			
		}
		else if (!firstTimeMouseDown)
		{

			// Release branch: it runs on the first frame without the button after a grab,
			// including the frame after a key started a move.
			Sound_Manager_Script.instance.PlaySound(soundsList.shuffleEnd);
			
			if (partToMove != null)
			{
				
				
				SetTransformValueToMoveTo();
			}
			
			// Setting this lets the idle branch below ease the part toward its target on following
			// frames.
			firstTimeMouseDown = true;
			
		}
		else
		{
			
			Input_Script.mouseReleased = true;
			
			if (partToMove != null)
			{
				// Exponential ease: with a frame time of 0.016 the part covers 16% of the
				// remaining gap each frame.
				partToMove.myTransform.position = Vector3.Lerp(partToMove.myTransform.position, tempTransformVectorValue, 10 * Time.deltaTime);
			}
		}
		
		
	}
	
	//Set the initialArray with values according to the no-of parts
	public void SetInitialArrays ()
	{
		
		// Builds the occupancy grid from the digit each part name ends in, renames the parts so
		// that their last digit becomes their index, and then derives the allowed moves and wall
		// matches.
		int totalIndex = 0;
		int gridIndex = 0;
		
		//Setting the initial Array to move parts around etc
		
		
		partsIndices = new int[numColumns][];
		
		for (totalIndex = 0; totalIndex < numColumns; totalIndex++)
		{
			partsIndices[totalIndex] = new int[numRows];
		}
		
		for (totalIndex = 0; totalIndex < numColumns; totalIndex++)
		{
			for (gridIndex = 0; gridIndex < numRows; gridIndex++)
			{
				partsIndices[totalIndex][gridIndex] = 0;
			}
		}
		
		// If the part is present at that empty place
		
		for (totalIndex = 0; totalIndex < partsCount; totalIndex++)
		{
			// Example: with 3 columns, a name ending in 5 gives gridIndex 4, which is column 1,
			// row 1; with 5 parts in 2x3, the cell for 6 (column 2, row 1) stays 0 and is the
			// empty slot.
			gridIndex = GetPartNumber(allParts[totalIndex].myTransform.name) - 1;
			
			partsIndices[gridIndex % numColumns][gridIndex / numColumns] = allParts[totalIndex].index;
			
			allParts[totalIndex].blockX = gridIndex % numColumns;
			allParts[totalIndex].blockY = gridIndex / numColumns;
		}
		
		// After this rename, GetPartNumber on a part's name returns its index, which
		// SaveInitialValues uses to find the Part in allParts.
		for (totalIndex = 0; totalIndex < partsCount; totalIndex++)
		{
			allParts[totalIndex].myTransform.name = GetPartNewName (allParts[totalIndex].myTransform.name, totalIndex+1);
		}
		
		SetPartsAllowedMovement();
		SetInterPartsMovement();
		
	}
	
	private string GetPartNewName (string transformOldName, int newIndex)
	{
		// Replaces only the last character, so names keep their prefix and indices above 9 would
		// add a second digit. Example: a name ending in 3 with a new index of 1 now ends in 1.
		return transformOldName.Substring(0,(transformOldName.Length - 1)) + newIndex;
	}
	
	private int GetPartNumber (string transformName)
	{
		// Reads only the final character; when it is not a digit, TryParse fails and 0 is
		// returned.
		string tempString = transformName.Substring(transformName.Length - 1,1);
		int finalInt = 0;
		
		int.TryParse(tempString, out finalInt);
		
		return finalInt;
	}
	
	// What are the parts allowed to move
	public void SetPartsAllowedMovement ()
	{
		// Direction slots are 0 left, 1 up, 2 right and 3 down; a slot is 1 only when the
		// neighbouring cell in that direction exists and is empty.
		int i = 0;
		
		for (i = 0; i < partsCount; i++)
		{
			allParts[i].allowedMovement[0] = 0;
			
			if (allParts[i].blockX != 0 && partsIndices[allParts[i].blockX - 1][allParts[i].blockY] == 0)
			{
				allParts[i].allowedMovement[0] = 1;
			}
			
			allParts[i].allowedMovement[1] = 0;
			
			if (allParts[i].blockY != 0 && partsIndices[allParts[i].blockX][allParts[i].blockY - 1] == 0)
			{
				allParts[i].allowedMovement[1] = 1;
			}
			
			allParts[i].allowedMovement[2] = 0;
			
			if (allParts[i].blockX != numColumns - 1 && partsIndices[allParts[i].blockX + 1][allParts[i].blockY] == 0)
			{
				allParts[i].allowedMovement[2] = 1;
			}
			
			allParts[i].allowedMovement[3] = 0;
			
			if (allParts[i].blockY != numRows - 1 && partsIndices[allParts[i].blockX][allParts[i].blockY + 1] == 0)
			{
				allParts[i].allowedMovement[3] = 1;
			}
			
		}
	}

	public void GoingZoomedIn()
	{
		// Ends any easing at once by placing the held part on its target.
		if (Camera_Script.cameraState == 30 && partToMove != null)
		{
			partToMove.myTransform.position = tempTransformVectorValue;
		}
	}

	// To set the tempTransformValue when the shuffle has ended
	private void SetTransformValueToMoveTo()
	{
		
		// Same direction priority as the drag in Update. A move commits when the part passed half
		// a cell or a fast swipe was recorded within the last 0.1 s; the grid cells and the block
		// coordinates then follow the part. Example: with a start x of 0 and a width of 32, a
		// release at -17 commits to -32, while a slow release at -10 sends the part back to 0.
		if (partToMove.allowedMovement[0] == 1)
		{
			
			if (tempTransformValueX < initialPartPosX - partWidth/2 || Time.time - swipeStartTime < 0.1f)
			{
				
				tempTransformValueX = initialPartPosX - partWidth;
				
				//setting the parts with the index 
				
				partsIndices[partToMove.blockX][partToMove.blockY] = 0;
				partsIndices[partToMove.blockX - 1][partToMove.blockY] = partToMove.index;
				
				partToMove.blockX --;
			}
			else
			{
				tempTransformValueX = initialPartPosX;
			}
			
			tempTransformVectorValue = new Vector3(tempTransformValueX, partToMove.myTransform.position.y, partToMove.myTransform.position.z);
			
			
			
		}
		
		else if (partToMove.allowedMovement[2] == 1)
		{
			if (tempTransformValueX > initialPartPosX + partWidth/2 || Time.time - swipeStartTime < 0.1f)
			{
				
				tempTransformValueX = initialPartPosX + partWidth;
				
				//setting the parts with the index 
				
				partsIndices[partToMove.blockX][partToMove.blockY] = 0;
				partsIndices[partToMove.blockX + 1][partToMove.blockY] = partToMove.index;
				
				partToMove.blockX ++;
			}
			else
			{
				tempTransformValueX = initialPartPosX;
			}			
			
			tempTransformVectorValue = new Vector3(tempTransformValueX, partToMove.myTransform.position.y, partToMove.myTransform.position.z);
		}
		
		else if (partToMove.allowedMovement[1] == 1)
		{
			if (tempTransformValueY > initialPartPosY + partHeight/2 || Time.time - swipeStartTime < 0.1f)
			{
				
				tempTransformValueY = initialPartPosY + partHeight;
				
				//setting the parts with the index 
				
				partsIndices[partToMove.blockX][partToMove.blockY] = 0;
				partsIndices[partToMove.blockX][partToMove.blockY - 1] = partToMove.index;
				
				partToMove.blockY --;
			}
			else
			{
				tempTransformValueY = initialPartPosY;
			}						
			
			
			tempTransformVectorValue = new Vector3(partToMove.myTransform.position.x, tempTransformValueY, partToMove.myTransform.position.z);
		}
		
		else if (partToMove.allowedMovement[3] == 1)
		{
			if (tempTransformValueY < initialPartPosY - partHeight/2 || Time.time - swipeStartTime < 0.1f)
			{
				
				tempTransformValueY = initialPartPosY - partHeight;

				//setting the parts with the index 
				
				partsIndices[partToMove.blockX][partToMove.blockY] = 0;
				partsIndices[partToMove.blockX][partToMove.blockY + 1] = partToMove.index;
				
				partToMove.blockY ++;
				
			}
			else
			{
				tempTransformValueY = initialPartPosY;
			}
						
			tempTransformVectorValue = new Vector3(partToMove.myTransform.position.x, tempTransformValueY, partToMove.myTransform.position.z);
		}
		
		// Cleared so that a stale swipe time cannot commit the next grab.
		swipeStartTime = 0;
		
		//Set allowed movement
		SetPartsAllowedMovement();
		SetInterPartsMovement();
	
	}

	private void SetPartsPositions ()
	{
		int i = 0;

		float xPos = 0f;
		float yPos = 0f;
		
		for (i = 0; i < partsCount; i++)
		{
			// Cells are centred on the origin, with row 0 on top. Example: with 3 columns and a
			// width of 32, x is -32, 0 or 32; with 2 rows and a height of 20, y is 10 for row 0
			// and -10 for row 1.
			xPos = (-partWidth * ((numColumns - 1)/2f)) + ((GetPartNumber(allParts[i].myTransform.name) - 1) % numColumns) * partWidth;
			yPos = (partHeight * ((numRows - 1) / 2f)) - ((GetPartNumber(allParts[i].myTransform.name) - 1) / numColumns) * partHeight;
			
			allParts[i].myTransform.position = new Vector3(xPos, yPos, allParts[i].myTransform.position.z);
		}
	}
	
	// Sets for each part whether its walls match those of its neighbours and shows the force fields accordingly
    private void SetInterPartsMovement ()
	{
		
		// For each side of each part, a flag is set to 1 only when the cell there holds a part and
		// every wall entry on the touching edges is equal; that flag then places the force field
		// and its glow for that side.
		int i = 0, j = 0;
		Part tempPart = null;
		int tempPartIndex = 0;
		
		for (i = 0; i < partsCount; i++)
		{
			allParts[i].interPartsMovement[0] = 0;
			
			if (allParts[i].blockX != 0)
			{
				
				tempPartIndex = partsIndices[allParts[i].blockX - 1][allParts[i].blockY];
				
				if (tempPartIndex != 0)
				{			
					
					// The stored index is 1-based, so the neighbour is found at index - 1 in the
					// sorted array.
					tempPart = allParts[tempPartIndex - 1];
					
					for (j = 0; j < numPartsY; j++)
					{
						if (tempPart.myPartScript.rightWall[j] != allParts[i].myPartScript.leftWall[j])
						{
							break;
						}
						
						// This is reached only when no entry differed, meaning the whole edge
						// matched.
						if (j == numPartsY - 1)
						{
							allParts[i].interPartsMovement[0] = 1;
						}
					}
				}
			}
			
			allParts[i].interPartsMovement[2] = 0;
			
			if (allParts[i].blockX != numColumns - 1)
			{
				
				tempPartIndex = partsIndices[allParts[i].blockX + 1][allParts[i].blockY];
				
				if (tempPartIndex != 0)
				{			
					
					tempPart = allParts[tempPartIndex - 1];
					
					for (j = 0; j < numPartsY; j++)
					{
						if (tempPart.myPartScript.leftWall[j] != allParts[i].myPartScript.rightWall[j])
						{
							break;
						}
						
						if (j == numPartsY - 1)
						{
							allParts[i].interPartsMovement[2] = 1;
						}
					}
				}
			}
			
			
			allParts[i].interPartsMovement[1] = 0;
			
			if (allParts[i].blockY != 0 )
			{
				
				tempPartIndex = partsIndices[allParts[i].blockX][allParts[i].blockY - 1];
				
				if (tempPartIndex != 0)
				{			
					
					tempPart = allParts[tempPartIndex - 1];
					
					for (j = 0; j < numPartsX; j++)
					{
						if (tempPart.myPartScript.bottomWall[j] != allParts[i].myPartScript.topWall[j])
						{
							break;
						}
						
						if (j == numPartsX - 1)
						{
							allParts[i].interPartsMovement[1] = 1;
						}
					}
				}
			}
			
			
			allParts[i].interPartsMovement[3] = 0;
			
			if (allParts[i].blockY != numRows - 1)
			{
				
				tempPartIndex = partsIndices[allParts[i].blockX][allParts[i].blockY + 1];
				
				if (tempPartIndex != 0)
				{			
					
					tempPart = allParts[tempPartIndex - 1];
					
					for (j = 0; j < numPartsX; j++)
					{
						if (tempPart.myPartScript.topWall[j] != allParts[i].myPartScript.bottomWall[j])
						{
							break;
						}
						
						if (j == numPartsX - 1)
						{
							allParts[i].interPartsMovement[3] = 1;
						}
					}
				}
			}
			
			
			
			// The force-field child paths come from the cloned CommonElements named "common" in
			// Start.
			Transform forceField = allParts[i].myTransform.Find("common/walls/leftWall");
			
			if (allParts[i].interPartsMovement[0] == 1)
			{
				// A matching side moves its wall to local y 1000. The glow is placed at -1000 only
				// on the held part and at -10000 on the others; when no part is held, the glow
				// keeps its current position.
				forceField.localPosition = new Vector3 (forceField.localPosition.x,1000f,forceField.localPosition.z);
				
				if (partToMove != null)
				{
					if (allParts[i] == partToMove)
					{
						forceField.Find("glow_group").localPosition = new Vector3 (0f,-1000f,0f);
					}
					else
					{
						forceField.Find("glow_group").localPosition = new Vector3 (0f,-10000f,0f);
					}
				}
				
			}
			else
			{
				// A non-matching side puts the wall back at local y 0 and the glow at -10000.
				forceField.localPosition = new Vector3 (forceField.localPosition.x,0f,forceField.localPosition.z);
				forceField.Find("glow_group").localPosition = new Vector3 (0f,-10000f,0f);
			}
			
			forceField = allParts[i].myTransform.Find("common/walls/rightWall");
			
			if (allParts[i].interPartsMovement[2] == 1)
			{
				forceField.localPosition = new Vector3 (forceField.localPosition.x,1000f,forceField.localPosition.z);
				
				if (partToMove != null)
				{
					if (allParts[i] == partToMove)
					{
						forceField.Find("glow_group").localPosition = new Vector3 (0f,-1000f,0f);
					}
					else
					{
						forceField.Find("glow_group").localPosition = new Vector3 (0f,-10000f,0f);
					}
				}
				
			}
			else
			{
				forceField.localPosition = new Vector3 (forceField.localPosition.x,0f,forceField.localPosition.z);
				forceField.Find("glow_group").localPosition = new Vector3 (0f,-10000f,0f);
			}
			
			forceField = allParts[i].myTransform.Find("common/walls/topWall");
			
			if (allParts[i].interPartsMovement[1] == 1)
			{
				forceField.localPosition = new Vector3 (forceField.localPosition.x,1000f,forceField.localPosition.z);
				
				if (partToMove != null)
				{
					if (allParts[i] == partToMove)
					{
						forceField.Find("glow_group").localPosition = new Vector3 (0f,-1000f,0f);
					}
					else
					{
						forceField.Find("glow_group").localPosition = new Vector3 (0f,-10000f,0f);
					}
				}
				
			}
			else
			{
				forceField.localPosition = new Vector3 (forceField.localPosition.x,0f,forceField.localPosition.z);
				forceField.Find("glow_group").localPosition = new Vector3 (0f,-10000f,0f);
			}
			
			forceField = allParts[i].myTransform.Find("common/walls/bottomWall");
			
			if (allParts[i].interPartsMovement[3] == 1)
			{
				forceField.localPosition = new Vector3 (forceField.localPosition.x,1000f,forceField.localPosition.z);
				
				if (partToMove != null)
				{
					if (allParts[i] == partToMove)
					{
						forceField.Find("glow_group").localPosition = new Vector3 (0f,-1000f,0f);
					}
					else
					{
						forceField.Find("glow_group").localPosition = new Vector3 (0f,-10000f,0f);
					}
				}
				
			}
			else
			{
				forceField.localPosition = new Vector3 (forceField.localPosition.x,0f,forceField.localPosition.z);
				forceField.Find("glow_group").localPosition = new Vector3 (0f,-10000f,0f);
			}
			
		}
		
		// Because the coroutine is started by name, stopping it by the same name restarts the fade
		// from full brightness.
		StopCoroutine("GlowShashka");
		
		StartCoroutine("GlowShashka");
	}
	
	public Material glowMaterial;
	
	private float glowAlpha;
	
	
	IEnumerator GlowShashka()
	{
		// The glow material starts at white and fades to black, with alpha kept at 1.
		glowAlpha = 1f;
		glowMaterial.SetColor("_Color", new Color (glowAlpha,glowAlpha,glowAlpha,1));
		SetGlowTransform(glowAlpha);
		
		while (true)
		{
			yield return new WaitForEndOfFrame();
			
			// Each frame keeps (1 - 3·dt) of the brightness. At a frame time of 0.016 that is
			// about 0.952 per frame, so reaching 0.01 takes roughly 94 frames, about 1.5 s.
			glowAlpha = Mathf.Lerp(glowAlpha, 0f, Time.deltaTime * 3f);
			glowMaterial.SetColor("_Color", new Color (glowAlpha,glowAlpha,glowAlpha,1));
			
			if (glowAlpha < 0.01f)
			{
				glowAlpha = 0f;
				glowMaterial.SetColor("_Color", new Color (glowAlpha,glowAlpha,glowAlpha,1));
				
				SetGlowTransform(glowAlpha);
				
				break;
			}			
		}
	}
	
	private void SetGlowTransform(float val)
	{
		if (val == 1)
		{
		}
	}
	
	public void AddCharactersToCurrentPart()
	{
		
		int i = 0;
		
		Transform partBoundingBox;
		
		// A character riding a balloon is parented to the balloon, and its current part is set
		// only if that balloon transform is itself one of the parts.
		if(mainCharacters[0].GetComponent<CharacterMovement_Script>().balloonRiding)
		{

			mainCharacters[0].parent = mainCharacters[0].GetComponent<CharacterMovement_Script>().GetCurrentBalloon();
			GameObject.Find("Boy_Collider").transform.parent = mainCharacters[0].parent;
			
			for (i = 0; i < partsCount; i++)
			{
				if (allParts[i].myTransform == mainCharacters[0].parent)
				{
					ingamescriptHandle.boyCurrentPart = allParts[i];
					
					break;
				}
			}
		}
		else
		{
			for (i = 0; i < partsCount; i++)
			{
				partBoundingBox = allParts[i].myTransform;
				
				// Otherwise the character goes to the first part whose rectangle strictly contains
				// its position; a point exactly on a border matches no part and leaves the parent
				// unchanged.
				if (mainCharacters[0].position.x > partBoundingBox.position.x - partWidth/2)
				{
					if (mainCharacters[0].position.x < partBoundingBox.position.x + partWidth/2)
					{
						if (mainCharacters[0].position.y > partBoundingBox.position.y - partHeight/2)
						{
							if (mainCharacters[0].position.y < partBoundingBox.position.y + partHeight/2)
							{
								mainCharacters[0].parent = partBoundingBox;
								ingamescriptHandle.boyCurrentPart = allParts[i];
								
								GameObject.Find("Boy_Collider").transform.parent = partBoundingBox;
								
								break;
							}
						}
					}
				}
			}
		}
		
		
			if(mainCharacters[1].GetComponent<CharacterMovement_Script>().balloonRiding)
			{
	
				mainCharacters[1].parent = mainCharacters[1].GetComponent<CharacterMovement_Script>().GetCurrentBalloon();
				GameObject.Find("Girl_Collider").transform.parent = mainCharacters[1].parent;
				
				for (i = 0; i < partsCount; i++)
				{
					if (allParts[i].myTransform == mainCharacters[1].parent)
					{
						ingamescriptHandle.girlCurrentPart = allParts[i];
						
						break;
					}
				}
			}
			else
			{
			for (i = 0; i < partsCount; i++)
			{
				partBoundingBox = allParts[i].myTransform;
				
				if (mainCharacters[1].position.x > partBoundingBox.position.x - partWidth/2)
				{
					if (mainCharacters[1].position.x < partBoundingBox.position.x + partWidth/2)
					{
						if (mainCharacters[1].position.y > partBoundingBox.position.y - partHeight/2)
						{
							if (mainCharacters[1].position.y < partBoundingBox.position.y + partHeight/2)
							{
								mainCharacters[1].parent = partBoundingBox;
								ingamescriptHandle.girlCurrentPart = allParts[i];
								
								GameObject.Find("Girl_Collider").transform.parent = partBoundingBox;
								
								break;
							}
						}
					}
				}
			}
		}
		
		// Shadows fall back to the first part when no part contains them.
		GameObject.Find("ShadowPlaneBoy").transform.parent = ReturnTransfromContainingPoint(GameObject.Find("ShadowPlaneBoy").transform.position);
		GameObject.Find("ShadowPlaneGirl").transform.parent = ReturnTransfromContainingPoint(GameObject.Find("ShadowPlaneGirl").transform.position);
		
	}
	
	public void SetCurrentParts()
	{
		int i = 0;
		
		Transform partBoundingBox;
		
		// Same hit test as AddCharactersToCurrentPart, but it only updates the current-part fields
		// and does not reparent anything.
		for (i = 0; i < partsCount; i++)
		{
			partBoundingBox = allParts[i].myTransform;
			
			if (mainCharacters[0].position.x > partBoundingBox.position.x - partWidth/2)
			{
				if (mainCharacters[0].position.x < partBoundingBox.position.x + partWidth/2)
				{
					if (mainCharacters[0].position.y > partBoundingBox.position.y - partHeight/2)
					{
						if (mainCharacters[0].position.y < partBoundingBox.position.y + partHeight/2)
						{
							
							ingamescriptHandle.boyCurrentPart = allParts[i];
							
							break;
						}
					}
				}
			}
		}
		
		for (i = 0; i < partsCount; i++)
		{
			partBoundingBox = allParts[i].myTransform;
			
			if (mainCharacters[1].position.x > partBoundingBox.position.x - partWidth/2)
			{
				if (mainCharacters[1].position.x < partBoundingBox.position.x + partWidth/2)
				{
					if (mainCharacters[1].position.y > partBoundingBox.position.y - partHeight/2)
					{
						if (mainCharacters[1].position.y < partBoundingBox.position.y + partHeight/2)
						{
							
							ingamescriptHandle.girlCurrentPart = allParts[i];
							
							break;
						}
					}
				}
			}
		}
	}
	
	public void RemoveCharactersFromCurrentPart()
	{
		// Detaches the characters, their colliders and their shadows from any part.
		mainCharacters[0].parent = null;
		mainCharacters[1].parent = null;
		
		GameObject.Find("Boy_Collider").transform.parent = null;
		GameObject.Find("Girl_Collider").transform.parent = null;

		GameObject.Find("ShadowPlaneBoy").transform.parent = null;
		GameObject.Find("ShadowPlaneGirl").transform.parent = null;
	}
	
	
	public Transform ReturnTransfromContainingPoint (Vector3 point)
	{
		
		Transform partBoundingBox;
		
		for (int i = 0; i < partsCount; i++)
		{
			partBoundingBox = allParts[i].myTransform;
			
			if (point.x > partBoundingBox.position.x - partWidth/2)
			{
				if (point.x < partBoundingBox.position.x + partWidth/2)
				{
					if (point.y > partBoundingBox.position.y - partHeight/2)
					{
						if (point.y < partBoundingBox.position.y + partHeight/2)
						{
							
							return partBoundingBox;
						}
					}
				}
			}
		}
		
		// When no part contains the point, the first part in sorted order is returned rather than
		// null.
		return allParts[0].myTransform;
		
	}
	
	public Part ReturnPartContainingPoint (Vector3 point)
	{
		
		Transform partBoundingBox;
		
		for (int i = 0; i < partsCount; i++)
		{
			partBoundingBox = allParts[i].myTransform;
			
			if (point.x > partBoundingBox.position.x - partWidth/2)
			{
				if (point.x < partBoundingBox.position.x + partWidth/2)
				{
					if (point.y > partBoundingBox.position.y - partHeight/2)
					{
						if (point.y < partBoundingBox.position.y + partHeight/2)
						{
							
							return allParts[i];
						}
					}
				}
			}
		}
		
		// Unlike ReturnTransfromContainingPoint, this returns null when no part contains the
		// point.
		return null;
		
	}
	
	public void SetBottomDeathCollider()
	{
	}
	
	private void SetPartChildren ()
	{
		if (!GameObject.Find("Part_Child_Group"))
		{
			return;
		}
		
		// The children are copied into an array first, because reparenting them while enumerating
		// the group's transform would change the list being walked.
		Transform[] children = new Transform[GameObject.Find("Part_Child_Group").transform.childCount];
		
		int i = 0;
		
		foreach (Transform child in GameObject.Find("Part_Child_Group").transform)
		{
			children[i] = child;
			i++;
		}
		
		for (i = 0; i < children.Length; i++)
		{
			// Each child must lie strictly inside some part, since the lookup result is
			// dereferenced here.
			children[i].parent = ReturnPartContainingPoint(children[i].position).myTransform;
		}
	}

	private void SaveInitialValues (Transform partToSave)
	{
		// A previous part still easing is placed on its target first, so starting a new grab never
		// leaves it halfway.
		if (partToMove != null)
		{
			partToMove.myTransform.position = tempTransformVectorValue;
		}
		
		// The gate can refuse the grab; firstTimeMouseDown then stays true and every held frame
		// raycasts again.
		if (allowedMovement == 100)
		{
			return;
		}
		else if (allowedMovement == 3 && allParts[GetPartNumber(partToSave.name) - 1].myTransform.name != "AC2")
		{
			return;
		}
		
		// The renamed name's last digit is the part's index, so index - 1 finds it in allParts.
		partToMove = allParts[GetPartNumber(partToSave.name) - 1];
		// The target starts at the current position, so an uncommitted release returns the part to
		// where it was grabbed.
		tempTransformVectorValue = partToMove.myTransform.position;
		
		initialMousePosX = Input.mousePosition.x;
		initialMousePosY = Input.mousePosition.y;
		initialPartPosX = partToMove.myTransform.position.x;
		initialPartPosY = partToMove.myTransform.position.y;
		// A release before any drag frame then reads this part's own start, not the last slide's.
		tempTransformValueX = initialPartPosX;
		tempTransformValueY = initialPartPosY;
		
		// Clearing this makes the next Update frames treat the part as grabbed.
		firstTimeMouseDown = false;
		
		Sound_Manager_Script.instance.PlaySound(soundsList.shuffleStart);
		
		// The speed is reset so the previous drag's value does not carry over.
		swipeVelocity = 0;
		prevValue = 0;
	}
	
	private void ArrowKeysMovementStart(int movementDirection)
	{
		
		// Returns null when no part can move in that direction, and then nothing starts.
		Transform tempTrans = GetTransformToSave(movementDirection);

		if (tempTrans == null)
		{
			return;
		}
		
		SaveInitialValues(tempTrans);
		
		// Called after SaveInitialValues, which sets the start positions that the target is
		// computed from.
		SetTempTransformValue(movementDirection);
	}
	
	private Transform GetTransformToSave(int movementDirection)
	{
		Transform tempTrans = null;
		
		// Picks the first part in sorted order whose slot for this direction is free.
		for (int i = 0; i < allParts.Length; i++)
		{
			if (allParts[i].allowedMovement[movementDirection] == 1)
			{
				tempTrans = allParts[i].myTransform;
				break;
			}
		}
		
		return tempTrans;
	}
	
	//Needed during the case where the mouse touch is not applicable
	private void SetTempTransformValue(int movementDirection)
	{
		// Puts the target a full cell away, past the half-cell threshold tested by
		// SetTransformValueToMoveTo, so the release handled on the next frame commits the slide
		// when the direction it checks is this one.
		if (movementDirection == 0)
		{
			tempTransformValueX = initialPartPosX - partWidth;
		}
		else if (movementDirection == 2)
		{
			tempTransformValueX = initialPartPosX + partWidth;
		}
		else if (movementDirection == 1)
		{
			tempTransformValueY = initialPartPosY + partHeight;
		}
		else if (movementDirection == 3)
		{
			tempTransformValueY = initialPartPosY - partHeight;
		}
	}	
}
