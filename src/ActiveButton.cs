/*
 * Wraps one pressable button transform so it can be enlarged while pressed or highlighted and then
 * put back. The button's parent is what gets scaled, and the constructor records the parent's
 * starting scale in scaleHolder so resetScale can restore it. Transforms named "piece" are never
 * rescaled. When highlighted, they still move the shared highlighter, using a marker one level
 * higher in the hierarchy.
 */
using UnityEngine;

public class ActiveButton
{
	public Transform buttonT;
	public int buttonType;
	public int buttonIndex;
	/// <summary>
	/// Parent scale captured when the button was wrapped; growScale and growScaleHighlight add to
	/// it, and resetScale restores it exactly.
	/// </summary>
	public Vector3 scaleHolder= Vector3.zero;

	public ActiveButton ()
	{
		buttonT = null;
		scaleHolder = Vector3.zero;
		buttonType = -1;
		buttonIndex = -1;
	}
	//Constructors
	public ActiveButton (Transform t, Vector3 v3, int type, int index)
	{
		this.buttonT = t;
		this.scaleHolder = v3;
		this.buttonType = type;
		this.buttonIndex = index;
	}
	public void growScale (float factor)
	{
		if (buttonT.name=="piece")
			return;
		if (factor==0) {
			// Zero asks for an automatic growth based on the button's own local scale, e.g.
			// localScale.x 0.5 gives 0.4/0.5/4 = 0.2.
			factor = 0.4f/buttonT.localScale.x/4;
		}
		buttonT.parent.localScale = scaleHolder + new Vector3(factor,factor,1);
	}
	public void growScaleHighlight (float factor)
	{
		if (buttonT.name=="piece") {
			SetHighlighter();
			return;
		}
		if (factor==0) {
			// Unlike growScale, this bases the automatic growth on the saved parent scale, e.g.
			// scaleHolder.x 1 gives 0.1.
			factor = 0.4f/scaleHolder.x/4;
		}
		buttonT.parent.localScale = scaleHolder + new Vector3(factor,factor,1);
		SetHighlighter();
	}
	public void resetScale ()
	{
		if (buttonT.name=="piece") {
			return;
		}
		buttonT.parent.localScale = scaleHolder;
	}

	void SetHighlighter() {
		Transform higlighterT = null;
		// The highlighter belongs to whichever scene root is present, menu or in-game.
		if (GameObject.Find("MenuGroup"))
			higlighterT = MenuSelect_Script.highlighterTransform;
		else if (GameObject.Find("Level_Stage_Group"))
			higlighterT = InGame_Script.highlighterTransform;
		if (buttonT.parent.Find("highlighter_transform")) {
			Transform buttonHighlighterT = buttonT.parent.Find("highlighter_transform");
			higlighterT.position = buttonHighlighterT.position;
			higlighterT.rotation = buttonHighlighterT.rotation;
			higlighterT.localScale = buttonHighlighterT.lossyScale;
		} else if (buttonT.name=="piece") {
			Transform buttonHighlighterT = buttonT.parent.parent.Find("highlighter_transform");
			higlighterT.position = buttonHighlighterT.position;
			higlighterT.rotation = buttonHighlighterT.rotation;
			higlighterT.localScale = buttonHighlighterT.lossyScale;
		} else {
			// With no marker to follow, the highlighter is parked far away at (1000,1000,1000).
			higlighterT.position = new Vector3(1000,1000,1000);
		}
	}
}
