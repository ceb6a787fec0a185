using UnityEngine;

/// <summary>
/// Wall profile of a part, set per part in the level. Shuffle_Script.SetInterPartsMovement opens
/// the passage between two neighbouring parts only when their facing walls match entry by entry;
/// leftWall and rightWall hold numPartsY entries, topWall and bottomWall numPartsX.
/// </summary>
public class Part_Script : MonoBehaviour {

	public int[] leftWall;
	public int[] rightWall;
	public int[] topWall;
	public int[] bottomWall;
}
