/*
 * Holds a part's block coordinates, index, scene references and two movement arrays ordered left,
 * up, right, down; ToString prints the four allowed values, then blockX and blockY.
 */
using UnityEngine;

public class Part{
	public int blockX,blockY,index;
	public Transform myTransform;
	public Part_Script myPartScript;
	
	public int[] allowedMovement = new int[4];		// L U R D
	public int[] interPartsMovement = new int[4];	// L U R D
	
	
	public Part(){
		allowedMovement = new int[4] {0,0,0,0};
		interPartsMovement = new int[4] {0,0,0,0};
		blockX = 0;
		blockY = 0;
		index = 0;
		myTransform = null;
	}
	
	public override string ToString ()
	{
		return  allowedMovement[0] +" "+ allowedMovement[1] +" "+ allowedMovement[2] +" "+ allowedMovement[3] +" "+ 
				blockX +" "+ blockY;
	}
}
