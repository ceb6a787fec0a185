using UnityEngine;

/// <summary>
/// A class to hold individual block data for the game, used when creating blocks
/// </summary>
public class Piece
{
	/// <summary>
	/// The current block x.
	/// </summary>
	public int blockX;

	/// <summary>
	/// The current block y.
	/// </summary>
	public int blockY;

	/// <summary>
	/// The current index that defines the block's piece number
	/// </summary>
	public int index;

	/// <summary>
	/// The original index number that defines the block's piece number
	/// </summary>
	public int originalIndex;

	/// <summary>
	/// My transform.
	/// </summary>
	public Transform myTransform;

	/// <summary>
	/// Constructor for empty piece
	/// </summary>
	public Piece()
	{
		blockX = 0;
		blockY = 0;
		index = 0;
		originalIndex = 0;
		// An empty piece has no transform, so myTransform must be checked for null before use.
		myTransform = null;
	}

	/// <summary>
	/// Constructor for regular piece
	/// </summary>
	public Piece(int bX, int bY, int ind, int origInd, Transform tr)
	{
		blockX = bX;
		blockY = bY;
		index = ind;
		// index and originalIndex are set separately, so a piece may be created with an index that
		// differs from its original.
		originalIndex = origInd;
		myTransform = tr;
	}
}
