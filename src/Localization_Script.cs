/*
 * Relabels the game's UI for the selected language. It loads per-language text assets into string
 * arrays, then finds labels by fixed scene paths and sets their text, font and transform. Init and
 * RechangeLanguage load the arrays through SetLanguageArrays and then call ChangeLanguage, which
 * picks a start, in-game or menu pass from the scene objects that exist. Panels such as the shop,
 * settings and dialogs are handled by public methods given their root Transform. English, French,
 * German and Spanish use the roman fonts; Chinese, Japanese and Korean use the CJK fonts. Text
 * comes from menuStrings, indexed by a cast menuKeys value.
 */
using UnityEngine;
using System;

/// <summary>
/// Component that owns the loaded string arrays and the four fonts the passes below hand out. Other
/// scripts reach it through the static instance field. The four UIFont fields are assigned in the
/// Inspector. Every font swap in this class reads one of them, so a font left unassigned there is
/// passed on as null to each label that branch touches.
/// </summary>
public class Localization_Script : MonoBehaviour
{
	/// <summary>
	/// Static handle to the live component. Both OnEnable and Init write it, so the most recently
	/// enabled or initialised copy is the one other scripts see.
	/// </summary>
	public static Localization_Script instance=null;

	/// <summary>
	/// Two-letter folder and file codes, created by Init. SetLanguageArrays indexes this array by
	/// the integer value of the current language. Each code's position must therefore equal the
	/// value of its language enum member: index 0 gives "EN" and index 3 gives "ES". The array
	/// stays null until Init runs.
	/// </summary>
	string[] suffix=null;
	
	// pre-load all the language strings
	[HideInInspector]
	public string[] menuStrings=null;
	[HideInInspector]
	public string[] tutStrings=null;
	[HideInInspector]
	public string[] dialogBoxStrings=null;

	/// <summary>
	/// Roman glyph font, used for English, French, German and Spanish labels.
	/// </summary>
	public UIFont romanFont=null;
	/// <summary>
	/// CJK glyph font, used for Chinese, Japanese and Korean labels.
	/// </summary>
	public UIFont cjkFont=null;
	/// <summary>
	/// Black variant of the roman font. It is used only for the tutorial text labels and the shop
	/// frame descriptions.
	/// </summary>
	public UIFont romanBlackFont=null;
	/// <summary>
	/// Black variant of the CJK font. It is used in the same places as romanBlackFont when a CJK
	/// language is active.
	/// </summary>
	public UIFont cjkBlackFont=null;
	
	/// <summary>
	/// Publishes this component as instance as soon as it is enabled, before Init has run. Callers
	/// that reach it this early find suffix and the string arrays still null.
	/// </summary>
	void OnEnable()
	{
		// Init repeats this assignment, so whichever of the two runs last decides which component
		// instance points to.
		instance=this;
	}

	/// <summary>
	/// Static multiplier applied to every help-screen label scale in
	/// SetTransformsForLanugageInMenu. Init resets it to 1, so a value set before Init is lost. A
	/// value set afterwards takes effect on the next menu pass; for example, 0.8 turns help_1's
	/// title scale (1.7,1.8,1) into (1.36,1.44,0.8).
	/// </summary>
	public static float helpScreenFontScaling=1.0f;
	
	/// <summary>
	/// Entry point that must run before RechangeLanguage, because only here is suffix created. The
	/// order inside matters: suffix must exist before SetLanguageArrays indexes it, and menuStrings
	/// must be filled before ChangeLanguage reads from it.
	/// </summary>
	public void Init()
	{
		// Restores the help-screen multiplier to its neutral value, so the first layout pass after
		// Init uses the base scales unchanged.
		helpScreenFontScaling=1.0f;
		
		instance=this;
		// Eight codes in a fixed order that SetLanguageArrays maps onto the language enum. Only
		// the first seven have font or layout branches in this class.
		suffix=new string[] {"EN", "FR", "DE", "ES", "ZH", "JA", "KO", "AR"};

		// Loads the three string arrays for the current language before any label is touched.
		SetLanguageArrays();
		
		// Applies the freshly loaded strings, fonts and transforms to whichever scene is active.
		ChangeLanguage();
	}
	
	/// <summary>
	/// Re-runs the load-and-apply sequence after GameControler_Script.currentLanugage has changed.
	/// It depends on suffix from an earlier Init; without that, indexing null suffix throws a
	/// NullReferenceException before anything is saved.
	/// </summary>
	public void RechangeLanguage()
	{
		// Reloads all three arrays, so text read later by any caller matches the new language.
		SetLanguageArrays();
		
		ChangeLanguage();		
		
		// SaveLanguage on the controller runs only after both steps above return without throwing.
		// A failure while relabelling therefore skips the save.
		GameControler_Script.instance.SaveLanguage();
	}
	
	/// <summary>
	/// Builds resource paths from the language code, in the form code/Name_code. For example, if
	/// the cast gives 1, lang is "FR" and the three loads are "FR/MenuStrings_FR",
	/// "FR/TutStrings_FR" and "FR/DialogBoxStrings_FR". A cast outside 0 to 7 throws
	/// IndexOutOfRangeException.
	/// </summary>
	void SetLanguageArrays()
	{
		// The cast turns the enum member into its underlying integer, which is used directly as
		// the array index into suffix.
		string lang=suffix[(int)GameControler_Script.currentLanugage];
		menuStrings=LoadTextFile(lang+"/MenuStrings_"+lang);
		tutStrings=LoadTextFile(lang+"/TutStrings_"+lang);
		dialogBoxStrings=LoadTextFile(lang+"/DialogBoxStrings_"+lang);
	}
	
	/// <summary>
	/// Chooses one relabel pass from the scene objects present. The start screen wins if its
	/// Loading label exists; otherwise the stage group selects the in-game pass; the menu pass is
	/// the fallback. GameObject.Find returns only active objects, so an inactive Loading label or
	/// stage group counts as absent.
	/// </summary>
	public void ChangeLanguage()
	{
		// Checked first, so a scene holding both this label and a Level_Stage_Group still gets the
		// start pass.
		if(GameObject.Find("MenuGroup/MainScreen/Loading"))
		{
			ChangeLanguageInStart();
		}
		else if(GameObject.Find("Level_Stage_Group"))
		{
			ChangeLanguageInGame();
		}
		else
		{
			ChangeLanguageInMenu();
		}
	}
	
	/// <summary>
	/// Reads a TextAsset from a Resources folder and splits it into one string per line. A trailing
	/// newline in the file yields a final empty entry. If the asset is missing, Resources.Load
	/// returns null and reading text throws, so Init or RechangeLanguage stops before any label
	/// changes.
	/// </summary>
	string[] LoadTextFile(string fileName)
	{
		// The path is relative to a Resources folder and has no file extension, which is the form
		// Resources.Load expects.
		TextAsset asset=(TextAsset)Resources.Load (fileName,typeof(TextAsset));
		string texts=asset.text;
		// Each line becomes one array slot. A line's zero-based position is the index a menuKeys
		// value must cast to.
		string[] lines=texts.Split('\n');
		
		for(int i=0;i<lines.Length;i++)
		{
			// Files encode line breaks inside a single entry as "##", because a real newline would
			// start a new entry. For example, "Tap to##jump" becomes "Tap to\njump". The help_2MAC
			// labels later turn these breaks back into spaces.
			lines[i]=lines[i].Replace("##","\n");
		}
		
		return lines;
	}
	
	/// <summary>
	/// Start-screen pass: swaps the font and scale of the one Loading label, then writes its text.
	/// A language outside both font groups skips the font and scale steps but still gets the text.
	/// </summary>
	public void ChangeLanguageInStart()
	{
		// Held at 1 here and below, so every vector multiplied by it is unchanged: (2,2,1)*1 stays
		// (2,2,1).
		float fontAndTransformScale=1.0f;
			
		fontAndTransformScale=1.0f;
		
		Debug.Log ("Changing Language - START");	
		// Roman group: roman font and a uniform 2x scale on the Loading label.
		if(GameControler_Script.currentLanugage==language.English || GameControler_Script.currentLanugage==language.French ||
			GameControler_Script.currentLanugage==language.German || GameControler_Script.currentLanugage==language.Spanish)
		{
			GameObject.Find ("MenuGroup/MainScreen/Loading").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/MainScreen/Loading").transform.localScale=new Vector3(2.0f,2.0f,1.0f)*fontAndTransformScale;
		}
		else if(GameControler_Script.currentLanugage==language.Chinese || GameControler_Script.currentLanugage==language.Japanese ||
			GameControler_Script.currentLanugage==language.Korean)
		{
			// CJK group: the CJK font and a wider x scale of 2.3.
			GameObject.Find ("MenuGroup/MainScreen/Loading").GetComponent<UILabel>().font=cjkFont;	
			GameObject.Find ("MenuGroup/MainScreen/Loading").transform.localScale=new Vector3(2.3f,2.0f,1.0f)*fontAndTransformScale;
		}
	
		// Runs after the CJK branch and puts Japanese and Korean back to (2,2,1). The net effect
		// is that Korean gets cjkFont with a scale of (2,2,1), while only Chinese keeps the 2.3
		// width.
		if(GameControler_Script.currentLanugage==language.Japanese || GameControler_Script.currentLanugage==language.Korean)
		{
			GameObject.Find ("MenuGroup/MainScreen/Loading").transform.localScale=new Vector3(2.0f,2.0f,1.0f)*fontAndTransformScale;
		}
		
		
		// An ellipsis is appended in code, so the Loading entry in the file should not contain one
		// itself.
		GameObject.Find ("MenuGroup/MainScreen/Loading").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.Loading]+"...";
	}
	
	/// <summary>
	/// Menu pass. It enables all menus, sets transforms, fonts and text, then re-disables some
	/// menus. Every label path below must resolve, because each GameObject.Find result is
	/// dereferenced at once; a missing or still-inactive object throws a NullReferenceException.
	/// </summary>
	void ChangeLanguageInMenu()
	{
		Debug.Log ("Changing Language - MENU");
		// GameObject.Find sees only active objects, so the menus are switched on before any lookup
		// under MenuGroup. Without this step, labels on hidden screens would not be found.
		GameObject.Find ("MenuGroup").GetComponent<MenuSelect_Script>().EnableAllMenusForTranslation();

		// Layout first, then fonts, then text. The three steps write different label properties;
		// all of them must run between the enable and disable calls on MenuSelect_Script.
		SetTransformsForLanugageInMenu();
		SetFontsInMenu();
		
		// MENU SCREEN
		GameObject.Find ("MenuGroup/MainScreen/MainMoreApps/Visual_Group/Visual/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.MoreGames];

		
		// HELP SCREEN
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_1/text_group/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpDoorTitle];
		// Each numbered help page pairs a title label with a body label, each filled from its own
		// key.
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_1/text_group/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpDoorText];
		
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpControlsTitle];
		// The second help page has five body lines. Their keys run stars collected, shuffle,
		// switch character, jump, then move character.
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/text1").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpControlsTextStarsCollected];
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/text2").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpControlsTextShuffle];
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/text3").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpControlsTextSwitchCharacter];
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/text4").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpControlsTextJump];
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/text5").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpControlsTextMoveCharacter];
		
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_3/text_group/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpShuffleTitle];
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_3/text_group/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpShuffleText];
		
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_4/text_group/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpCratesTitle];
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_4/text_group/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpCratesText];
		
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_5/text_group/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpGatesTitle];
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_5/text_group/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpGatesText];
		
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_6/text_group/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpBalloonsTitle];
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_6/text_group/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpBalloonsText];
		
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_7/text_group/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpFansTitle];
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_7/text_group/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpFansText];
		
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_8/text_group/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpPortalsTitle];
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_8/text_group/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpPortalsText];
		
		
		// The help_2MAC page reuses the control keys from help_2 in a different order: move, jump,
		// switch, shuffle. It adds HelpControlsTextMoveBoxes as its fifth line.
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2MAC/text_group/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpControlsTitle];
		// Flattens each entry to one line. Breaks created from "##" become spaces, and Trim
		// removes the ends: "Tap to\njump\n" becomes "Tap to jump".
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2MAC/text_group/text1").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpControlsTextMoveCharacter].Replace("\n"," ").Trim();
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2MAC/text_group/text2").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpControlsTextJump].Replace("\n"," ").Trim();
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2MAC/text_group/text3").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpControlsTextSwitchCharacter].Replace("\n"," ").Trim();
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2MAC/text_group/text4").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpControlsTextShuffle].Replace("\n"," ").Trim();
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2MAC/text_group/text5").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpControlsTextMoveBoxes].Replace("\n"," ").Trim();
		// JIGSAW SCREEN
		GameObject.Find ("MenuGroup/JigsawScreen/helpFG/text_group/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.JigsawHelpTitle];
		// The jigsaw help text and the two status labels are filled from four separate jigsaw
		// keys.
		GameObject.Find ("MenuGroup/JigsawScreen/helpFG/text_group/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.JigsawHelpDesc];
		GameObject.Find ("MenuGroup/JigsawScreen/CollectAllText").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.JigsawCollectAll];
		GameObject.Find ("MenuGroup/JigsawScreen/SolveText").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.JigsawSolveFirst];
		
		// ZONE SELECT SCREEN
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/Preview2/Visual_Group/Visual/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.Preview];
		// The same Preview key is written to the preview button of each locked zone: Zone2, Zone3,
		// ZoneHard and ZoneBedroom.
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/Preview3/Visual_Group/Visual/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.Preview];
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/Preview4/Visual_Group/Visual/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.Preview];
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Visual_Group/CollectEnoughStars/Preview5/Visual_Group/Visual/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.Preview];
		
		// The "@@" marker in the entry is replaced with a star count written as a literal in this
		// method. For example, "Collect @@ stars" becomes "Collect 30 stars" for Zone2, and Zone3,
		// ZoneHard and ZoneBedroom get 60, 90 and 120. An entry without "@@" is shown unchanged.
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/starsCollected").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.CollectXStarsToUnlock].Replace("@@","30");
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/starsCollected").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.CollectXStarsToUnlock].Replace("@@","60");
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/starsCollected").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.CollectXStarsToUnlock].Replace("@@","90");
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Visual_Group/CollectEnoughStars/starsCollected").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.CollectXStarsToUnlock].Replace("@@","120");
		
		// Zone titles are written as text only for non-English languages. For English the labels
		// are emptied instead.
		if(GameControler_Script.currentLanugage!=language.English)
		{
			// These titles share keys with the shop frames: ShopRoom2Title, ShopAtticIcon and
			// ShopMysteryTitle are also read by ChangeShopScreenText or the zone labels. Changing
			// one of those entries therefore changes both screens.
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone1/Visual_Group/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.Room1];
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.ShopRoom2Title];
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.ShopAtticIcon];
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.ShopMysteryTitle];
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Visual_Group/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.BedroomTitle];
			
		}
		else
		{
			// Clears all five zone titles, so nothing is left over from an earlier non-English
			// pass.
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone1/Visual_Group/title").GetComponent<UILabel>().text=string.Empty;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/title").GetComponent<UILabel>().text=string.Empty;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/title").GetComponent<UILabel>().text=string.Empty;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/title").GetComponent<UILabel>().text=string.Empty;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Visual_Group/title").GetComponent<UILabel>().text=string.Empty;
		}
		// The MoreLevels placeholder tile is given its own key and does not depend on the language
		// group.
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/MoreLevels/Visual_Group/Visual/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.MoreLevelsSoon];

		// LEVEL SELECT SCREEN
		GameObject.Find ("MenuGroup/LevelSelectScreen/LevelSelectJigsaw/Visual_Group/Visual/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.FamilyPictures];
		
		// MAIN REMOVE ADS SCREEN
		string[] remAd=menuStrings[(int)menuKeys.RemoveAdsTitle].Split(new string[] { "@@" },StringSplitOptions.RemoveEmptyEntries );
		// RemoveAdsTitle is split on "@@" into three labels. Empty pieces are dropped, so
		// "Remove@@@@Ads@@Now" still gives three pieces. Fewer than three pieces throws
		// IndexOutOfRangeException, which stops this method before the credits, the re-disable
		// call and the loading label run.
		GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text1").GetComponent<UILabel>().text=remAd[0];
		GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text2").GetComponent<UILabel>().text=remAd[1];
		GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text3").GetComponent<UILabel>().text=remAd[2];

		// CREDITS SCREEN
		GameObject.Find ("MenuGroup/CreditScreen/CreditText/Visual_Group/Visual/title1").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.CreditsTitle].Replace("@@","Sample Studios");
		// The "@@" in the credits title is replaced with a fixed literal name. The second credits
		// label is hidden by turning off its UILabel component rather than by giving it text.
		GameObject.Find ("MenuGroup/CreditScreen/CreditText/Visual_Group/Visual/title2").GetComponent<UILabel>().enabled=false;
		
		// Turns menus back off only after every lookup under MenuGroup has finished. The loading
		// label set next lives outside MenuGroup.
		GameObject.Find ("MenuGroup").GetComponent<MenuSelect_Script>().DisableSomeMenusAfterTranslation();
		
		// LOADING SCREEN
		GameObject.Find ("LoadingScreen/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.Loading];
	}
	
	/// <summary>
	/// Menu layout in two stages: a base pass for all languages, then locale blocks that overwrite
	/// selected values. Every property a locale block changes is also written in the base pass, so
	/// each call starts from the same baseline whatever language was active before. English gets
	/// the base values alone.
	/// </summary>
	void SetTransformsForLanugageInMenu()
	{
		
		// Declared twice at 1 and never changed, so the multiplications by it below leave vectors
		// unchanged.
		float fontAndTransformScale=1.0f;
		fontAndTransformScale=1.0f;
		// MENU SCREEN
		GameObject.Find ("MenuGroup/MainScreen/MainMoreApps/Visual_Group/Visual").transform.localScale=new Vector3(0.8f,0.15f,1.0f);
		// Base position of the More Apps text. The Chinese, Japanese and Korean blocks lower y
		// from 1.8 to 0.5, and this line restores 1.8 when the menu is laid out for another
		// language.
		GameObject.Find ("MenuGroup/MainScreen/MainMoreApps/Visual_Group/Visual/text").transform.localPosition=new Vector3(-2.1f,1.8f,-1.0f);
		GameObject.Find ("MenuGroup/MainScreen/MainMoreApps/Visual_Group/Visual/text").transform.localScale=new Vector3(0.95f,6.0f,1.0f);
		
		// HELP SCREEN
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_1/text_group/title").transform.localScale=new Vector3(1.7f,1.8f,1.0f) * helpScreenFontScaling;
		// Help-screen scales are multiplied by helpScreenFontScaling, including z. With a factor
		// of 0.9, help_1's body (0.44,0.48,1) becomes (0.396,0.432,0.9).
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_1/text_group/text").transform.localScale=new Vector3(0.44f,0.48f,1.0f) * helpScreenFontScaling;

		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/title").transform.localScale=new Vector3(1.3f,1.4f,1.0f) * helpScreenFontScaling;
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/text1").transform.localScale=new Vector3(0.43f,0.47f,1.0f) * helpScreenFontScaling;
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/text2").transform.localScale=new Vector3(0.43f,0.47f,1.0f) * helpScreenFontScaling;
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/text3").transform.localScale=new Vector3(0.43f,0.47f,1.0f) * helpScreenFontScaling;
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/text4").transform.localScale=new Vector3(0.43f,0.47f,1.0f) * helpScreenFontScaling;
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/text5").transform.localScale=new Vector3(0.43f,0.47f,1.0f) * helpScreenFontScaling;
		
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_3/text_group/title").transform.localScale=new Vector3(1.5f,1.6f,1.0f) * helpScreenFontScaling;
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_3/text_group/text").transform.localScale=new Vector3(0.42f,0.46f,1.0f) * helpScreenFontScaling; 
		
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_4/text_group/title").transform.localScale=new Vector3(1.7f,1.8f,1.0f) * helpScreenFontScaling;
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_4/text_group/text").transform.localScale=new Vector3(0.5f,0.55f,1.0f) * helpScreenFontScaling;
		
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_5/text_group/title").transform.localScale=new Vector3(1.7f,1.8f,1.0f) * helpScreenFontScaling;
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_5/text_group/text").transform.localScale=new Vector3(0.44f,0.48f,1.0f) * helpScreenFontScaling;
		
		// From help_6 onward the body is set before the title. Each is an independent assignment,
		// so the order has no effect.
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_6/text_group/text").transform.localScale=new Vector3(0.38f,0.43f,1.0f) * helpScreenFontScaling; 
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_6/text_group/title").transform.localScale=new Vector3(1.2f,1.3f,1.0f) * helpScreenFontScaling;
			
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_7/text_group/text").transform.localScale=new Vector3(0.38f,0.43f,1.0f) * helpScreenFontScaling; 
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_7/text_group/title").transform.localScale=new Vector3(1.2f,1.3f,1.0f) * helpScreenFontScaling;
		
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_8/text_group/text").transform.localScale=new Vector3(0.38f,0.43f,1.0f) * helpScreenFontScaling; 
		GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_8/text_group/title").transform.localScale=new Vector3(1.2f,1.3f,1.0f) * helpScreenFontScaling;

		
		// JIGSAW SCREEN
		GameObject.Find ("MenuGroup/JigsawScreen/helpFG/text_group/title").transform.localScale=new Vector3(1.0f,1.1f,1.0f)*fontAndTransformScale;
		// Only label scales are multiplied by fontAndTransformScale. Background scales such as
		// CollectAllText/bg below are set directly.
		GameObject.Find ("MenuGroup/JigsawScreen/helpFG/text_group/text").transform.localScale=new Vector3(0.33f,0.37f,1.0f)*fontAndTransformScale;
		
		GameObject.Find ("MenuGroup/JigsawScreen/CollectAllText").transform.localScale=new Vector3(1.5f,1.6f,1.0f)*fontAndTransformScale;
		// Background behind the CollectAll label. The French, German and Spanish block widens its
		// x to 2.1; Spanish and Japanese set 1.8; Chinese sets 1.0; Korean sets 1.1.
		GameObject.Find ("MenuGroup/JigsawScreen/CollectAllText/bg").transform.localScale=new Vector3(1.5f,0.35f,1.0f);
		
		GameObject.Find ("MenuGroup/JigsawScreen/SolveText").transform.localScale=new Vector3(1.5f,1.6f,1.0f)*fontAndTransformScale;
		
		GameObject.Find ("MenuGroup/JigsawScreen/Busy_Group/text").transform.localScale=new Vector3(1.3f,1.4f,1.0f)*fontAndTransformScale;
		
		// ZONE SELECT SCREEN
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/Preview2/Visual_Group/Visual/text").transform.localScale=new Vector3(2.2f,2.6f,1.0f);
		// Three preview labels get a base scale. The ZoneBedroom Preview5 label gets a font and
		// text elsewhere in the menu pass but no transform in this method.
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/Preview3/Visual_Group/Visual/text").transform.localScale=new Vector3(2.2f,2.6f,1.0f);
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/Preview4/Visual_Group/Visual/text").transform.localScale=new Vector3(2.2f,2.6f,1.0f);
		
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/star").transform.localPosition=new Vector3(-0.1f,6.65f,0.0f);
		// Base star position, at x -0.1, for the three locked zones. Locale blocks move it along x
		// only, keeping y at 6.65, except for Japanese and Korean.
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/star").transform.localPosition=new Vector3(-0.1f,6.65f,0.0f);
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/star").transform.localPosition=new Vector3(-0.1f,6.65f,0.0f);
		
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/star").transform.localScale=new Vector3(0.2f,0.2f,1.0f);
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/star").transform.localScale=new Vector3(0.2f,0.2f,1.0f);
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/star").transform.localScale=new Vector3(0.2f,0.2f,1.0f);
		
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/starsCollected").transform.localScale=new Vector3(1.2f,1.3f,1.0f);
		// Base scale of the star-count labels. German shrinks them to (1.1,1.2), Chinese sets
		// (1.3,1.3) and Japanese sets (1,1).
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/starsCollected").transform.localScale=new Vector3(1.2f,1.3f,1.0f);
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/starsCollected").transform.localScale=new Vector3(1.2f,1.3f,1.0f);
		
		// Zone title scales. ZoneHard and ZoneBedroom start slightly smaller than the first three.
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone1/Visual_Group/title").transform.localScale=new Vector3(1.2f,1.35f,1.0f);
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/title").transform.localScale=new Vector3(1.2f,1.35f,1.0f);
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/title").transform.localScale=new Vector3(1.2f,1.35f,1.0f);
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/title").transform.localScale=new Vector3(1.1f,1.25f,1.0f);
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Visual_Group/title").transform.localScale=new Vector3(1.1f,1.25f,1.0f);
		GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/MoreLevels/Visual_Group/Visual/text").transform.localScale=new Vector3(0.85f,1.32f,1.0f);
		
		// LEVEL SELECT SCREEN
		GameObject.Find ("MenuGroup/LevelSelectScreen/LevelSelectJigsaw/Visual_Group/Visual/text").transform.localScale=new Vector3(2.0f,2.2f,1.0f);
		
		// MAIN REMOVE ADS SCREEN
		GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text1").transform.localPosition=new Vector3(-4.33f,2.2f,-2.0f);
		// Base layout of the three Remove Ads labels: text1 and text2 are left-pivoted and text3
		// is centred. The French, German, Spanish, Japanese and Korean blocks re-pivot them, so
		// left pivots remain only for English and Chinese.
		GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text1").transform.localScale=new Vector3(2.0f,2.2f,1.0f);
		// The pivot sets which point of the label sits at its localPosition. Changing it moves the
		// text even when the position vector stays the same.
		GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text1").GetComponent<UILabel>().pivot=UIWidget.Pivot.Left;
		GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text2").transform.localPosition=new Vector3(0.44f,1.0f,-2.0f);
		GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text2").transform.localScale=new Vector3(2.5f,2.5f,1.0f);
		GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text2").GetComponent<UILabel>().pivot=UIWidget.Pivot.Left;
		GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text3").transform.localPosition=new Vector3(0.0f,-2.0f,-2.0f);
		GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text3").transform.localScale=new Vector3(4.0f,4.0f,1.0f);
		GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text3").GetComponent<UILabel>().pivot=UIWidget.Pivot.Center;
		
		
		// LOADING SCREEN
		GameObject.Find ("LoadingScreen/text").transform.localScale=new Vector3(0.7f,1.3f,1.0f)*fontAndTransformScale;
		
		
		// LOCALE BASED TRANSFORMS
		if(GameControler_Script.currentLanugage==language.French || GameControler_Script.currentLanugage==language.German || 
			GameControler_Script.currentLanugage==language.Spanish)
		{
			// HELP SCREEN
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/text3").transform.localScale=new Vector3(0.38f,0.43f,1.0f)* helpScreenFontScaling;

			// JIGSAW
			GameObject.Find ("MenuGroup/JigsawScreen/CollectAllText").transform.localScale=new Vector3(1.0f,1.1f,1.0f)*fontAndTransformScale;
			// In the French, German and Spanish block the CollectAll label shrinks to (1.0,1.1)
			// while its background widens to 2.1 on x.
			GameObject.Find ("MenuGroup/JigsawScreen/CollectAllText/bg").transform.localScale=new Vector3(2.1f,0.35f,1.0f);
			GameObject.Find ("MenuGroup/JigsawScreen/SolveText").transform.localScale=new Vector3(0.9f,1.0f,1.0f)*fontAndTransformScale;
			
			// ZONE SELECT SCREEN
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/star").transform.localPosition=new Vector3(-1.0f,6.65f,0.0f);
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/star").transform.localPosition=new Vector3(-1.0f,6.65f,0.0f);
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/star").transform.localPosition=new Vector3(-1.0f,6.65f,0.0f);
			
			// MAIN REMOVE ADS SCREEN
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text1").transform.localPosition=new Vector3(0.0f,3.0f,-2.0f);
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text1").GetComponent<UILabel>().pivot=UIWidget.Pivot.Center;
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text2").transform.localPosition=new Vector3(0.0f,0.0f,-2.0f);
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text2").transform.localScale=new Vector3(2.0f,2.2f,1.0f);
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text2").GetComponent<UILabel>().pivot=UIWidget.Pivot.Center;
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text3").transform.localPosition=new Vector3(0.0f,-2.5f,-2.0f);
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text3").transform.localScale=new Vector3(2.0f,2.2f,1.0f);
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text3").GetComponent<UILabel>().pivot=UIWidget.Pivot.Center;
		}
		// Runs after the French/German/Spanish block, so German values overwrite both the base and
		// the group values. SolveText goes from the base (1.5,1.6) to the group's (0.9,1.0) and
		// ends at (0.8,0.9).
		if(GameControler_Script.currentLanugage==language.German)
		{
			// JIGSAW
			GameObject.Find ("MenuGroup/JigsawScreen/SolveText").transform.localScale=new Vector3(0.8f,0.9f,1.0f)*fontAndTransformScale;
			
			// ZONE SELECT SCREEN
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/starsCollected").transform.localScale=new Vector3(1.1f,1.2f,1.0f);
			// German narrows the star-count labels from the base (1.2,1.3) to (1.1,1.2).
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/starsCollected").transform.localScale=new Vector3(1.1f,1.2f,1.0f);
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/starsCollected").transform.localScale=new Vector3(1.1f,1.2f,1.0f);
			
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/star").transform.localPosition=new Vector3(-2.2f,6.65f,0.0f);
			// For German the star moves further left, to x -2.2.
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/star").transform.localPosition=new Vector3(-2.2f,6.65f,0.0f);
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/star").transform.localPosition=new Vector3(-2.2f,6.65f,0.0f);
		}
		// Spanish overrides the group block again: the CollectAll label grows from (1.0,1.1) to
		// (1.2,1.35), its background narrows to 1.8, and the star returns to the base x of -0.1.
		if(GameControler_Script.currentLanugage==language.Spanish)
		{
			// JIGSAW
			GameObject.Find ("MenuGroup/JigsawScreen/CollectAllText").transform.localScale=new Vector3(1.2f,1.35f,1.0f)*fontAndTransformScale;
			GameObject.Find ("MenuGroup/JigsawScreen/CollectAllText/bg").transform.localScale=new Vector3(1.8f,0.35f,1.0f);
			GameObject.Find ("MenuGroup/JigsawScreen/SolveText").transform.localScale=new Vector3(1.1f,1.2f,1.0f)*fontAndTransformScale;
			
			// ZONE SELECT SCREEN
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/star").transform.localPosition=new Vector3(-0.1f,6.65f,0.0f);
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/star").transform.localPosition=new Vector3(-0.1f,6.65f,0.0f);
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/star").transform.localPosition=new Vector3(-0.1f,6.65f,0.0f);
		}
		// Chinese-only adjustments, applied on top of the base pass. Most of these scales are
		// uniform in x and y, where the base values are usually taller than they are wide.
		if(GameControler_Script.currentLanugage==language.Chinese)
		{
			// MENU SCREEN
			GameObject.Find ("MenuGroup/MainScreen/MainMoreApps/Visual_Group/Visual/text").transform.localPosition=new Vector3(-2.1f,0.5f,-1.0f);
			// With the More Apps text lowered to y 0.5, Chinese also widens it to x 1.1, against
			// the base 0.95.
			GameObject.Find ("MenuGroup/MainScreen/MainMoreApps/Visual_Group/Visual/text").transform.localScale=new Vector3(1.1f,6.0f,1.0f);
			
			// HELP SCREEN
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_1/text_group/title").transform.localScale=new Vector3(1.4f,1.5f,1.0f)* helpScreenFontScaling;
			// Help-screen overrides keep the helpScreenFontScaling factor, so the global help
			// multiplier applies to Chinese as well.
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_1/text_group/text").transform.localScale=new Vector3(0.5f,0.5f,1.0f)* helpScreenFontScaling;

			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/title").transform.localScale=new Vector3(1.4f,1.4f,1.0f)* helpScreenFontScaling;
			
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_3/text_group/text").transform.localScale=new Vector3(0.55f,0.55f,1.0f)* helpScreenFontScaling;
			
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_4/text_group/title").transform.localScale=new Vector3(1.8f,1.8f,1.0f)* helpScreenFontScaling;
			// The help_4 body grows from the base (0.5,0.55) to a uniform (0.6,0.6).
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_4/text_group/text").transform.localScale=new Vector3(0.6f,0.6f,1.0f) * helpScreenFontScaling;
						
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_5/text_group/text").transform.localScale=new Vector3(0.5f,0.5f,1.0f)* helpScreenFontScaling;
				
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_6/text_group/text").transform.localScale=new Vector3(0.55f,0.55f,1.0f) * helpScreenFontScaling;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_6/text_group/title").transform.localScale=new Vector3(1.45f,1.45f,1.0f) * helpScreenFontScaling;
				
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_7/text_group/text").transform.localScale=new Vector3(0.55f,0.55f,1.0f) * helpScreenFontScaling;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_7/text_group/title").transform.localScale=new Vector3(1.45f,1.45f,1.0f) * helpScreenFontScaling;
				
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_8/text_group/text").transform.localScale=new Vector3(0.55f,0.55f,1.0f) * helpScreenFontScaling;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_8/text_group/title").transform.localScale=new Vector3(1.45f,1.45f,1.0f) * helpScreenFontScaling;
				
			// JIGSAW SCREEN
			GameObject.Find ("MenuGroup/JigsawScreen/helpFG/text_group/title").transform.localScale=new Vector3(1.1f,1.1f,1.0f)*fontAndTransformScale;
			// Jigsaw help text: (0.33,0.37) in the base pass, (0.37,0.37) for Chinese.
			GameObject.Find ("MenuGroup/JigsawScreen/helpFG/text_group/text").transform.localScale=new Vector3(0.37f,0.37f,1.0f)*fontAndTransformScale;
			
			GameObject.Find ("MenuGroup/JigsawScreen/CollectAllText").transform.localScale=new Vector3(1.6f,1.6f,1.0f)*fontAndTransformScale;
			// The Chinese CollectAll background narrows to 1.0 on x, while the label itself grows
			// to (1.6,1.6).
			GameObject.Find ("MenuGroup/JigsawScreen/CollectAllText/bg").transform.localScale=new Vector3(1.0f,0.35f,1.0f);
			GameObject.Find ("MenuGroup/JigsawScreen/SolveText").transform.localScale=new Vector3(1.6f,1.6f,1.0f)*fontAndTransformScale;
			GameObject.Find ("MenuGroup/JigsawScreen/Busy_Group/text").transform.localScale=new Vector3(1.4f,1.4f,1.0f)*fontAndTransformScale;
			
			// ZONE SELECT SCREEN
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/Preview2/Visual_Group/Visual/text").transform.localScale=new Vector3(2.6f,2.6f,1.0f);
			// Preview labels go from the base (2.2,2.6) to (2.6,2.6). ZoneBedroom's preview is not
			// scaled here either.
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/Preview3/Visual_Group/Visual/text").transform.localScale=new Vector3(2.6f,2.6f,1.0f);
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/Preview4/Visual_Group/Visual/text").transform.localScale=new Vector3(2.6f,2.6f,1.0f);
			
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/starsCollected").transform.localScale=new Vector3(1.3f,1.3f,1.0f);
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/starsCollected").transform.localScale=new Vector3(1.3f,1.3f,1.0f);
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/starsCollected").transform.localScale=new Vector3(1.3f,1.3f,1.0f);
			
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone1/Visual_Group/title").transform.localScale=new Vector3(1.35f,1.35f,1.0f);
			// All five zone titles get the same (1.35,1.35), including ZoneHard and ZoneBedroom,
			// which are smaller in the base pass.
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/title").transform.localScale=new Vector3(1.35f,1.35f,1.0f);
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/title").transform.localScale=new Vector3(1.35f,1.35f,1.0f);
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/title").transform.localScale=new Vector3(1.35f,1.35f,1.0f);
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Visual_Group/title").transform.localScale=new Vector3(1.35f,1.35f,1.0f);
			// The MoreLevels text widens from 0.85 to 1.0 on x and keeps the base height of 1.32.
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/MoreLevels/Visual_Group/Visual/text").transform.localScale=new Vector3(1.0f,1.32f,1.0f);
			
			// LEVEL SELECT SCREEN
			GameObject.Find ("MenuGroup/LevelSelectScreen/LevelSelectJigsaw/Visual_Group/Visual/text").transform.localScale=new Vector3(2.2f,2.2f,1.0f);
			
			// LOADING SCREEN
			GameObject.Find ("LoadingScreen/text").transform.localScale=new Vector3(0.75f,1.3f,1.0f)*fontAndTransformScale;
		}
		// Japanese-only adjustments. The More Apps frame itself widens from 0.8 to 0.9 on x, and
		// its text is lowered to y 0.5.
		if(GameControler_Script.currentLanugage==language.Japanese)
		{
			// MENU SCREEN
			GameObject.Find ("MenuGroup/MainScreen/MainMoreApps/Visual_Group/Visual").transform.localScale=new Vector3(0.9f,0.15f,1.0f);
			// The More Apps text is narrowed to 0.9, against the base 0.95.
			GameObject.Find ("MenuGroup/MainScreen/MainMoreApps/Visual_Group/Visual/text").transform.localScale=new Vector3(0.9f,6.0f,1.0f);
			GameObject.Find ("MenuGroup/MainScreen/MainMoreApps/Visual_Group/Visual/text").transform.localPosition=new Vector3(-2.1f,0.5f,-1.0f);
			
			// HELP SCREEN
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_1/text_group/text").transform.localScale=new Vector3(0.48f,0.48f,1.0f) * helpScreenFontScaling;

			// The third line of the second help page is narrowed to (0.38,0.4). The French, German
			// and Spanish block uses (0.38,0.43) for the same label.
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/text3").transform.localScale=new Vector3(0.38f,0.4f,1.0f) * helpScreenFontScaling;
			
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_3/text_group/text").transform.localScale=new Vector3(0.48f,0.52f,1.0f) * helpScreenFontScaling; 

			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_5/text_group/text").transform.localScale=new Vector3(0.48f,0.52f,1.0f) * helpScreenFontScaling;
			
			// Titles of help pages 6 to 8 become (1.4,1.3), wider than tall. Their bodies grow to
			// a uniform 0.5.
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_6/text_group/title").transform.localScale=new Vector3(1.4f,1.3f,1.0f) * helpScreenFontScaling;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_6/text_group/text").transform.localScale=new Vector3(0.5f,0.5f,1.0f) * helpScreenFontScaling;
			
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_7/text_group/title").transform.localScale=new Vector3(1.4f,1.3f,1.0f) * helpScreenFontScaling;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_7/text_group/text").transform.localScale=new Vector3(0.5f,0.5f,1.0f) * helpScreenFontScaling;
			
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_8/text_group/title").transform.localScale=new Vector3(1.4f,1.3f,1.0f) * helpScreenFontScaling;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_8/text_group/text").transform.localScale=new Vector3(0.5f,0.5f,1.0f) * helpScreenFontScaling;
						
			// JIGSAW SCREEN
			GameObject.Find ("MenuGroup/JigsawScreen/helpFG/text_group/title").transform.localScale=new Vector3(1.1f,1.1f,1.0f)*fontAndTransformScale;
			
			GameObject.Find ("MenuGroup/JigsawScreen/CollectAllText").transform.localScale=new Vector3(1.2f,1.3f,1.0f)*fontAndTransformScale;
			// Matches the Spanish background width of 1.8, with a CollectAll label of (1.2,1.3).
			GameObject.Find ("MenuGroup/JigsawScreen/CollectAllText/bg").transform.localScale=new Vector3(1.8f,0.35f,1.0f);

			
			// ZONE SELECT SCREEN
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/starsCollected").transform.localScale=new Vector3(1.0f,1.0f,1.0f);
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/starsCollected").transform.localScale=new Vector3(1.0f,1.0f,1.0f);
			// Star-count labels return to unit scale (1,1,1) for Japanese.
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/starsCollected").transform.localScale=new Vector3(1.0f,1.0f,1.0f);
			
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/star").transform.localScale=new Vector3(0.17f,0.17f,1.0f);
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/star").transform.localScale=new Vector3(0.17f,0.17f,1.0f);
			// The stars shrink from 0.2 to 0.17 and move to the right of the label at x 4.7,
			// instead of to its left as in the other locales.
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/star").transform.localScale=new Vector3(0.17f,0.17f,1.0f);
			
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/star").transform.localPosition=new Vector3(4.7f,6.65f,1.0f);
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/star").transform.localPosition=new Vector3(4.7f,6.65f,1.0f);
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/star").transform.localPosition=new Vector3(4.7f,6.65f,1.0f);
			
			// The MoreLevels text gets 0.9 on x, between the base 0.85 and the Chinese 1.0.
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/MoreLevels/Visual_Group/Visual/text").transform.localScale=new Vector3(0.9f,1.32f,1.0f);
			
			// LEVEL SELECT SCREEN
			GameObject.Find ("MenuGroup/LevelSelectScreen/LevelSelectJigsaw/Visual_Group/Visual/text").transform.localScale=new Vector3(2.2f,2.2f,1.0f);
			
			// MAIN REMOVE ADS SCREEN
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text1").transform.localPosition=new Vector3(0.0f,3.3f,-2.0f);
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text1").transform.localScale=new Vector3(2.5f,2.5f,1.0f);
			// Text1 is centred over x 0 at y 3.3.
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text1").GetComponent<UILabel>().pivot=UIWidget.Pivot.Center;
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text2").transform.localPosition=new Vector3(0.0f,0.0f,-2.0f);
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text2").transform.localScale=new Vector3(2.2f,2.2f,1.0f);
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text2").GetComponent<UILabel>().pivot=UIWidget.Pivot.Center;
			// Text3 is right-pivoted at x 5.5, so its right edge stays at that point however long
			// the translated text is.
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text3").transform.localPosition=new Vector3(5.5f,-3.3f,-2.0f);
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text3").transform.localScale=new Vector3(2.5f,2.5f,1.0f);
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text3").GetComponent<UILabel>().pivot=UIWidget.Pivot.Right;
			
			// LOADING SCREEN
			GameObject.Find ("LoadingScreen/text").transform.localScale=new Vector3(0.65f,1.3f,1.0f)*fontAndTransformScale;
		}
		// Korean-only adjustments: the More Apps text position, the jigsaw labels, the star
		// position and the Remove Ads layout.
		if(GameControler_Script.currentLanugage==language.Korean)
		{
			// MENU SCREEN
			GameObject.Find ("MenuGroup/MainScreen/MainMoreApps/Visual_Group/Visual/text").transform.localPosition=new Vector3(-2.1f,0.5f,-1.0f);
			// The text is lowered to y 0.5 as in Chinese and Japanese, but keeps the base width of
			// 0.95.
			GameObject.Find ("MenuGroup/MainScreen/MainMoreApps/Visual_Group/Visual/text").transform.localScale=new Vector3(0.95f,6.0f,1.0f);
			
			// JIGSAW SCREEN
			GameObject.Find ("MenuGroup/JigsawScreen/CollectAllText/bg").transform.localScale=new Vector3(1.1f,0.35f,1.0f);
			GameObject.Find ("MenuGroup/JigsawScreen/SolveText").transform.localScale=new Vector3(1.4f,1.5f,1.0f)*fontAndTransformScale;
			
			// ZONE SELECT SCREEN
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/star").transform.localPosition=new Vector3(-3.45f,6.8f,0.0f);
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/star").transform.localPosition=new Vector3(-3.45f,6.8f,0.0f);
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/star").transform.localPosition=new Vector3(-3.45f,6.8f,0.0f);
			// All three Remove Ads labels are centre-pivoted, with text1 and text3 at scale 3 and
			// text2 at 2.5.
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text1").transform.localPosition=new Vector3(0.0f,3.5f,-2.0f);
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text1").transform.localScale=new Vector3(3.0f,3.0f,1.0f);
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text1").GetComponent<UILabel>().pivot=UIWidget.Pivot.Center;
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text2").transform.localPosition=new Vector3(0.0f,0.4f,-2.0f);
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text2").transform.localScale=new Vector3(2.5f,2.5f,1.0f);
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text2").GetComponent<UILabel>().pivot=UIWidget.Pivot.Center;
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text3").transform.localPosition=new Vector3(0.0f,-2.8f,-2.0f);
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text3").transform.localScale=new Vector3(3.0f,3.0f,1.0f);
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text3").GetComponent<UILabel>().pivot=UIWidget.Pivot.Center;
			
		}
	}
	
	/// <summary>
	/// Assigns fonts to every translatable menu label. The roman font covers English, French,
	/// German and Spanish; the CJK font covers Chinese, Japanese and Korean. A language in neither
	/// list changes no font, and the labels keep whatever font they had.
	/// </summary>
	void SetFontsInMenu()
	{
		// Each group lists the same label paths and differs only in the font assigned. A label
		// added to one branch must also be added to the other, or switching groups leaves it in
		// the previous script's font.
		if(GameControler_Script.currentLanugage==language.English || GameControler_Script.currentLanugage==language.French ||
			GameControler_Script.currentLanugage==language.German || GameControler_Script.currentLanugage==language.Spanish)
		{
			// MENU SCREEN
			GameObject.Find ("MenuGroup/MainScreen/MainMoreApps/Visual_Group/Visual/text").GetComponent<UILabel>().font=romanFont;

			// HELP SCREEN
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_1/text_group/title").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_1/text_group/text").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/title").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/text1").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/text2").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/text3").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/text4").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/text5").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_3/text_group/title").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_3/text_group/text").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_4/text_group/title").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_4/text_group/text").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_5/text_group/title").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_5/text_group/text").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_6/text_group/title").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_6/text_group/text").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_7/text_group/title").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_7/text_group/text").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_8/text_group/title").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_8/text_group/text").GetComponent<UILabel>().font=romanFont;

			// Only the five body lines of help_2MAC get a font in this method; its title label is
			// not touched.
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2MAC/text_group/text1").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2MAC/text_group/text2").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2MAC/text_group/text3").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2MAC/text_group/text4").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2MAC/text_group/text5").GetComponent<UILabel>().font=romanFont;

			// JIGSAW SCREEN
			GameObject.Find ("MenuGroup/JigsawScreen/helpFG/text_group/title").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/JigsawScreen/helpFG/text_group/text").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/JigsawScreen/CollectAllText").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/JigsawScreen/SolveText").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/JigsawScreen/Busy_Group/text").GetComponent<UILabel>().font=romanFont;
			
			// ZONE SELECT SCREEN
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/Preview2/Visual_Group/Visual/text").GetComponent<UILabel>().font=romanFont;
			// The ZoneBedroom preview and star-count labels get a font here, along with the other
			// three zones.
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/Preview3/Visual_Group/Visual/text").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/Preview4/Visual_Group/Visual/text").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Visual_Group/CollectEnoughStars/Preview5/Visual_Group/Visual/text").GetComponent<UILabel>().font=romanFont;
			
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/starsCollected").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/starsCollected").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/starsCollected").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Visual_Group/CollectEnoughStars/starsCollected").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone1/Visual_Group/title").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/title").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/title").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/title").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Visual_Group/title").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/MoreLevels/Visual_Group/Visual/text").GetComponent<UILabel>().font=romanFont;

			// LEVEL SELECT SCREEN
			GameObject.Find ("MenuGroup/LevelSelectScreen/LevelSelectJigsaw/Visual_Group/Visual/text").GetComponent<UILabel>().font=romanFont;

			// MAIN REMOVE ADS SCREEN
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text1").GetComponent<UILabel>().font=romanFont;
			// All three Remove Ads labels share one font regardless of pivot or layout.
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text2").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text3").GetComponent<UILabel>().font=romanFont;
			
			// LOADING SCREEN
			GameObject.Find ("LoadingScreen/text").GetComponent<UILabel>().font=romanFont;
		}
		else if(GameControler_Script.currentLanugage==language.Chinese || GameControler_Script.currentLanugage==language.Japanese ||
			GameControler_Script.currentLanugage==language.Korean)
		{
			// MENU SCREEN
			GameObject.Find ("MenuGroup/MainScreen/MainMoreApps/Visual_Group/Visual/text").GetComponent<UILabel>().font=cjkFont;
			
			// HELP SCREEN
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_1/text_group/title").GetComponent<UILabel>().font=cjkFont;
			// Mirrors the roman branch line for line, with cjkFont in place of romanFont.
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_1/text_group/text").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/title").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/text1").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/text2").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/text3").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/text4").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2/text_group/text5").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_3/text_group/title").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_3/text_group/text").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_4/text_group/title").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_4/text_group/text").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_5/text_group/title").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_5/text_group/text").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_6/text_group/title").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_6/text_group/text").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_7/text_group/title").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_7/text_group/text").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_8/text_group/title").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_8/text_group/text").GetComponent<UILabel>().font=cjkFont;


			// The same five help_2MAC body labels as in the roman branch.
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2MAC/text_group/text1").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2MAC/text_group/text2").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2MAC/text_group/text3").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2MAC/text_group/text4").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/HelpScreen/Help_Group/help_2MAC/text_group/text5").GetComponent<UILabel>().font=cjkFont;
			
			// JIGSAW SCREEN
			GameObject.Find ("MenuGroup/JigsawScreen/helpFG/text_group/title").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/JigsawScreen/helpFG/text_group/text").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/JigsawScreen/CollectAllText").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/JigsawScreen/SolveText").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/JigsawScreen/Busy_Group/text").GetComponent<UILabel>().font=cjkFont;
			
			// ZONE SELECT SCREEN
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/Preview2/Visual_Group/Visual/text").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/Preview3/Visual_Group/Visual/text").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/Preview4/Visual_Group/Visual/text").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Visual_Group/CollectEnoughStars/Preview5/Visual_Group/Visual/text").GetComponent<UILabel>().font=cjkFont;
			
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/starsCollected").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/starsCollected").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/starsCollected").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Visual_Group/CollectEnoughStars/starsCollected").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone1/Visual_Group/title").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/title").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/title").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/title").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Visual_Group/title").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/MoreLevels/Visual_Group/Visual/text").GetComponent<UILabel>().font=cjkFont;
			
			// LEVEL SELECT SCREEN
			GameObject.Find ("MenuGroup/LevelSelectScreen/LevelSelectJigsaw/Visual_Group/Visual/text").GetComponent<UILabel>().font=cjkFont;
			
			// MAIN REMOVE ADS SCREEN
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text1").GetComponent<UILabel>().font=cjkFont;
			// Remove Ads labels for the CJK group.
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text2").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("MenuGroup/MainScreen/MainRemoveAds/Visual_Group/Visual/text3").GetComponent<UILabel>().font=cjkFont;
			
			// LOADING SCREEN
			GameObject.Find ("LoadingScreen/text").GetComponent<UILabel>().font=cjkFont;
		}
	}
	
	/// <summary>
	/// In-game pass: fonts, then transforms, then text. Labels that exist only in some levels are
	/// guarded by a Find check first. The pause, success, loading, image-collection and hint labels
	/// are not guarded, so each must be active when this runs.
	/// </summary>
	void ChangeLanguageInGame()
	{
		Debug.Log ("Changing Language - INGAME");
		
		// Fonts and transforms write separate label properties, so swapping these two calls would
		// give the same result.
		SetFontsInGame();
		SetTransformsForLanugageInGame();

		// The image-collection help panel exists only in some scenes, so its title and text are
		// written only when it is found.
		if(GameObject.Find("HUD_Main_Group/HUD_Group/imageCollectionHelpImage"))
		{
			GameObject.Find ("HUD_Main_Group/HUD_Group/imageCollectionHelpImage/text_group/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.JigsawHelpTitle];
			GameObject.Find ("HUD_Main_Group/HUD_Group/imageCollectionHelpImage/text_group/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.JigsawHelpDesc];
		}
		// HELP BOX
		if(Application.loadedLevelName=="Level_1_6" && GameObject.Find ("HUD_Main_Group/Help_Group/Help_1"))
		{
			// Levels reuse the one Help_1 box for different topics, chosen by scene name.
			// Level_1_6 shows crates, Level_2_1 gates, Level_3_1 balloons, Level_5_1 fans and
			// Level_5_2 portals.
			GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpCratesTitle];
			GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpCratesText];
		}
		// Each level check also requires the Help_1 object. A scene with the right name but an
		// inactive or absent box is skipped rather than throwing.
		if(Application.loadedLevelName=="Level_2_1" && GameObject.Find ("HUD_Main_Group/Help_Group/Help_1"))
		{
			GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpGatesTitle];
			GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpGatesText];
		}
		// Level_3_1 fills the box from the balloon keys.
		if(Application.loadedLevelName=="Level_3_1" && GameObject.Find ("HUD_Main_Group/Help_Group/Help_1"))
		{
			GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpBalloonsTitle];
			GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpBalloonsText];
		}
		// Level_5_1 fills the box from the fan keys.
		if(Application.loadedLevelName=="Level_5_1" && GameObject.Find ("HUD_Main_Group/Help_Group/Help_1"))
		{
			GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpFansTitle];
			GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpFansText];
		}
		// Level_5_2 fills the box from the portal keys.
		if(Application.loadedLevelName=="Level_5_2" && GameObject.Find ("HUD_Main_Group/Help_Group/Help_1"))
		{
			GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpPortalsTitle];
			GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.HelpPortalsText];
		}
		
		// PAUSE SCREEN
		GameObject.Find ("HUD_Main_Group/PauseScreen/Title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.Paused];
		// Pause-screen button labels are filled from shared keys. Retry is also used on the
		// success screen below.
		GameObject.Find ("HUD_Main_Group/PauseScreen/SkipLevel/Visual/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.SkipLevel];
		GameObject.Find ("HUD_Main_Group/PauseScreen/Resume/Visual/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.Resume];
		GameObject.Find ("HUD_Main_Group/PauseScreen/Retry/Visual/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.Retry];

		// SUCCESS SCREEN
		GameObject.Find ("HUD_Main_Group/SuccessScreen/Retry/Visual/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.Retry];
		// The Next button and the level-cleared banner. The banner sits under Success_Title_Group,
		// not under SuccessScreen.
		GameObject.Find ("HUD_Main_Group/SuccessScreen/Next/Visual/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.Next];
		GameObject.Find ("HUD_Main_Group/Success_Title_Group/Title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.LevelCleared];
		
		// Three success-screen outcome groups are filled: entering the next room, needing more
		// stars, and a new room unlocked.
		GameObject.Find ("HUD_Main_Group/SuccessScreen/GoingToNextZoneGroup/Text_Group/Visual").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.EnteringNextRoom];
		// The "@@" in NeedMoreStars is replaced with the literal "23", not with a computed count.
		// The image-collection label later gets the literal "3/11" in the same way. For example,
		// "Need @@ stars" becomes "Need 23 stars".
		GameObject.Find ("HUD_Main_Group/SuccessScreen/NotEnoughStarsGroup/Text_Group/Visual").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.NeedMoreStars].Replace("@@","23");
		GameObject.Find ("HUD_Main_Group/SuccessScreen/NotEnoughStarsGroup/LevelSelect/Visual_Group/Text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.LevelsMenu];
		GameObject.Find ("HUD_Main_Group/SuccessScreen/NotEnoughStarsGroup/Shop/Visual_Group/Text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.UnlockNow];
		
		GameObject.Find ("HUD_Main_Group/SuccessScreen/ZoneUnlockedGroup/Text_Group/Visual").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.NewRoomUnlocked];
		// The play button inside the room-unlocked group.
		GameObject.Find ("HUD_Main_Group/SuccessScreen/ZoneUnlockedGroup/Play/Visual_Group/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.PlayNow];

		// LOADING SCREEN
		GameObject.Find ("HUD_Main_Group/LoadingScreen/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.Loading];

		// IMAGE COLLECTION SCREEN
		GameObject.Find ("HUD_Main_Group/ImageCollection_Group/scaleGroup/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.JigsawNumCollected].Replace("@@","3/11");
		
		// BUY/WATCH HINTS
		GameObject.Find ("HUD_Main_Group/WatchHintConfirmation/Text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.UseHint];
		// The BuyHints ad button text. The confirmation text above it is set from UseHint.
		GameObject.Find ("HUD_Main_Group/BuyHints/HintAd/Visual_Group/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.FreeHint];
	}
	
	/// <summary>
	/// In-game layout. Unlike the menu pass, only the loading label has a base value. Every other
	/// property here is written only inside a locale block, so for English, or after switching away
	/// from a locale, those labels keep whatever transform they already had.
	/// </summary>
	void SetTransformsForLanugageInGame()
	{
		float fontAndTransformScale=1.0f;
		
		// Held at 1, as in the other passes.
		fontAndTransformScale=1.0f;
		
		//LOADING SCREEN
		GameObject.Find ("HUD_Main_Group/LoadingScreen/text").transform.localScale=new Vector3(0.7f,1.3f,1.0f)*fontAndTransformScale;
		
		// LOCALE BASED TRANSFORMS
		if(GameControler_Script.currentLanugage==language.French || GameControler_Script.currentLanugage==language.German || 
			GameControler_Script.currentLanugage==language.Spanish)
		{
			// PAUSE SCREEN
			GameObject.Find ("HUD_Main_Group/PauseScreen/SkipLevel/Visual/text").transform.localScale=new Vector3(1.6f,2.4f,1.0f);
			// French, German and Spanish enlarge the three pause-button labels, and the Retry
			// background widens to 1.2.
			GameObject.Find ("HUD_Main_Group/PauseScreen/Resume/Visual/text").transform.localScale=new Vector3(1.4f,3.0f,1.0f);
			GameObject.Find ("HUD_Main_Group/PauseScreen/Retry/Visual/text").transform.localScale=new Vector3(1.8f,3.1f,1.0f);
			GameObject.Find ("HUD_Main_Group/PauseScreen/Retry/Visual/bg").transform.localScale=new Vector3(1.2f,1.0f,1.0f);
			
			// SUCCESS SCREEN
			GameObject.Find ("HUD_Main_Group/SuccessScreen/Retry").transform.localPosition=new Vector3(-35.0f,-55.0f,-5.0f);
			// The success-screen Retry button is moved to (-35,-55,-5) and its background widened.
			// The Next background becomes 1.1 on x.
			GameObject.Find ("HUD_Main_Group/SuccessScreen/Retry/Visual/bg").transform.localScale=new Vector3(1.2f,1.0f,1.0f);
			GameObject.Find ("HUD_Main_Group/SuccessScreen/Retry/Visual/text").transform.localScale=new Vector3(1.8f,3.0f,1.0f);
			GameObject.Find ("HUD_Main_Group/SuccessScreen/Next/Visual/bg").transform.localScale=new Vector3(1.1f,1.0f,1.0f);
			GameObject.Find ("HUD_Main_Group/SuccessScreen/Next/Visual/text").transform.localScale=new Vector3(1.8f,2.85f,1.0f);
			
			// The room-unlocked message scale and the Play button background and text scales are
			// set for the roman-group locales other than English.
			GameObject.Find ("HUD_Main_Group/SuccessScreen/ZoneUnlockedGroup/Text_Group/Visual").transform.localScale=new Vector3(20.0f,22.0f,1.0f);
			GameObject.Find ("HUD_Main_Group/SuccessScreen/ZoneUnlockedGroup/Play/Visual_Group/bg").transform.localScale=new Vector3(0.42f,0.37f,1.0f);
			// The Play label is scaled (0.5,1.1) inside its group.
			GameObject.Find ("HUD_Main_Group/SuccessScreen/ZoneUnlockedGroup/Play/Visual_Group/text").transform.localScale=new Vector3(0.5f,1.1f,1.0f);
			
			// WATCH/BUY HINTS
			GameObject.Find ("HUD_Main_Group/BuyHints/HintAd/Visual_Group/text").transform.localScale=new Vector3(0.5f,0.725f,1.0f);
		}
	
		// Runs after the French/German/Spanish block, so German overwrites it. The pause Retry
		// text goes from (1.8,3.1) to (1.6,2.9), and its background from 1.2 to 1.4 on x.
		if(GameControler_Script.currentLanugage==language.German)
		{
			// PAUSE SCREEN
			GameObject.Find ("HUD_Main_Group/PauseScreen/Title").transform.localScale=new Vector3(28.0f,30.0f,1.0f);
			// German widens the Skip Level background to 1.3 and narrows its text to (1.2,1.9).
			GameObject.Find ("HUD_Main_Group/PauseScreen/SkipLevel/Visual/bg").transform.localScale=new Vector3(1.3f,1.0f,1.0f);
			GameObject.Find ("HUD_Main_Group/PauseScreen/SkipLevel/Visual/text").transform.localScale=new Vector3(1.2f,1.9f,1.0f);
			GameObject.Find ("HUD_Main_Group/PauseScreen/Resume/Visual/bg").transform.localScale=new Vector3(1.05f,1.0f,1.0f);
			GameObject.Find ("HUD_Main_Group/PauseScreen/Retry/Visual/text").transform.localScale=new Vector3(1.6f,2.9f,1.0f);
			GameObject.Find ("HUD_Main_Group/PauseScreen/Retry/Visual/bg").transform.localScale=new Vector3(1.4f,1.0f,1.0f);
			
			// SUCCESS SCREEN
			GameObject.Find ("HUD_Main_Group/SuccessScreen/Retry/Visual/text").transform.localScale=new Vector3(1.4f,2.5f,1.0f);
			GameObject.Find ("HUD_Main_Group/SuccessScreen/Next/Visual/text").transform.localScale=new Vector3(1.6f,2.4f,1.0f);
			// The German Play background narrows from the group's 0.42 to 0.3 on x.
			GameObject.Find ("HUD_Main_Group/SuccessScreen/ZoneUnlockedGroup/Play/Visual_Group/bg").transform.localScale=new Vector3(0.3f,0.37f,1.0f);
		}
		// Spanish overrides the group: the pause title gets (28,30), the Retry background becomes
		// 1.35, and the Next background and text grow.
		if(GameControler_Script.currentLanugage==language.Spanish)
		{
			// PAUSE SCREEN
			GameObject.Find ("HUD_Main_Group/PauseScreen/Title").transform.localScale=new Vector3(28.0f,30.0f,1.0f);
			GameObject.Find ("HUD_Main_Group/PauseScreen/Retry/Visual/bg").transform.localScale=new Vector3(1.35f,1.0f,1.0f);
			
			// SUCCESS SCREEN
			GameObject.Find ("HUD_Main_Group/SuccessScreen/Retry/Visual/text").transform.localScale=new Vector3(1.6f,2.8f,1.0f);
			GameObject.Find ("HUD_Main_Group/SuccessScreen/Next/Visual/bg").transform.localScale=new Vector3(1.25f,1.0f,1.0f);
			GameObject.Find ("HUD_Main_Group/SuccessScreen/Next/Visual/text").transform.localScale=new Vector3(1.7f,2.6f,1.0f);
			// Spanish uses the same Play background narrowing as German.
			GameObject.Find ("HUD_Main_Group/SuccessScreen/ZoneUnlockedGroup/Play/Visual_Group/bg").transform.localScale=new Vector3(0.3f,0.37f,1.0f);
		}
		// Shared Chinese, Japanese and Korean in-game layout. The Japanese and Korean blocks that
		// follow refine some of these values.
		if(GameControler_Script.currentLanugage==language.Chinese || GameControler_Script.currentLanugage==language.Japanese ||
			GameControler_Script.currentLanugage==language.Korean)
		{
			// PAUSE SCREEN
			GameObject.Find ("HUD_Main_Group/PauseScreen/LevelNumber/Visual").transform.localScale=new Vector3(2.0f,2.0f,1.0f);
			
			// TUTORIAL SCREEN
			if(GameObject.Find ("Tut_HUD_Group"))
			{
				// Tutorial labels exist only when Tut_HUD_Group is found. Both text labels get a
				// uniform 0.68; the Korean block later sets (0.65,0.67).
				GameObject.Find ("Tut_HUD_Group/Morgan_Text_Group/text").transform.localScale=new Vector3(0.68f,0.68f,1.0f);
				GameObject.Find ("Tut_HUD_Group/Text_Transform_Group/Text_Group/text").transform.localScale=new Vector3(0.68f,0.68f,1.0f);
			}
			if(GameObject.Find("HUD_Main_Group/HUD_Group/imageCollectionHelpImage"))
			{
				// The image-collection help panel gets (1.1,1.1) for its title and (0.37,0.37) for
				// its body. Japanese later narrows the body to (0.33,0.37).
				GameObject.Find ("HUD_Main_Group/HUD_Group/imageCollectionHelpImage/text_group/title").transform.localScale=new Vector3(1.1f,1.1f,1.0f);
				GameObject.Find ("HUD_Main_Group/HUD_Group/imageCollectionHelpImage/text_group/text").transform.localScale=new Vector3(0.37f,0.37f,1.0f);
			}
			if(Application.loadedLevelName=="Level_1_6" && GameObject.Find ("HUD_Main_Group/Help_Group/Help_1"))
			{
				// The Level_1_6 help box gets a title of 1.8 and a body of 0.6. Japanese later
				// sets (1.7,1.8) and (0.5,0.55).
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/title").transform.localScale=new Vector3(1.8f,1.8f,1.0f);
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/text").transform.localScale=new Vector3(0.6f,0.6f,1.0f);
			}
			if(Application.loadedLevelName=="Level_2_1" && GameObject.Find ("HUD_Main_Group/Help_Group/Help_1"))
			{
				// Level_2_1 changes only the body scale.
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/text").transform.localScale=new Vector3(0.5f,0.5f,1.0f);
			}
			if(Application.loadedLevelName=="Level_3_1" && GameObject.Find ("HUD_Main_Group/Help_Group/Help_1"))
			{
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/title").transform.localScale=new Vector3(1.45f,1.45f,1.0f);
				// Level_3_1 uses 1.45 for the title and 0.55 for the body. Japanese and Korean
				// each overwrite both values later.
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/text").transform.localScale=new Vector3(0.55f,0.55f,1.0f);
			}
						
			// PAUSE SCREEN
			GameObject.Find ("HUD_Main_Group/PauseScreen/SkipLevel/Visual/text").transform.localScale=new Vector3(2.0f,2.7f,1.0f);
			// Skip Level text is raised to y 0.25 and pulled forward to z -0.4, and its background
			// shrinks to 0.9.
			GameObject.Find ("HUD_Main_Group/PauseScreen/SkipLevel/Visual/text").transform.localPosition=new Vector3(0.0f,0.25f,-0.4f);
			GameObject.Find ("HUD_Main_Group/PauseScreen/SkipLevel/Visual/bg").transform.localScale=new Vector3(0.9f,0.9f,1.0f);
			GameObject.Find ("HUD_Main_Group/PauseScreen/Resume/Visual/text").transform.localScale=new Vector3(2.1f,4.0f,1.0f);
			GameObject.Find ("HUD_Main_Group/PauseScreen/Resume/Visual/text").transform.localPosition=new Vector3(0.0f,0.6f,-0.2f);
			GameObject.Find ("HUD_Main_Group/PauseScreen/Resume/Visual/bg").transform.localScale=new Vector3(0.8f,1.0f,1.0f);
			GameObject.Find ("HUD_Main_Group/PauseScreen/Retry/Visual/text").transform.localScale=new Vector3(2.5f,3.9f,1.0f);
			// Resume and Retry text labels are raised to y 0.6 at z -0.2.
			GameObject.Find ("HUD_Main_Group/PauseScreen/Retry/Visual/text").transform.localPosition=new Vector3(0.0f,0.6f,-0.2f);
			
			// SUCCESS SCREEN
			GameObject.Find ("HUD_Main_Group/SuccessScreen/Retry/Visual/text").transform.localScale=new Vector3(2.5f,4.0f,1.0f);
			GameObject.Find ("HUD_Main_Group/SuccessScreen/Retry/Visual/text").transform.localPosition=new Vector3(0.0f,0.5f,-0.2f);
			GameObject.Find ("HUD_Main_Group/SuccessScreen/Next/Visual/text").transform.localScale=new Vector3(2.2f,3.5f,1.0f);
			// Success Retry and Next texts are enlarged and raised to y 0.5.
			GameObject.Find ("HUD_Main_Group/SuccessScreen/Next/Visual/text").transform.localPosition=new Vector3(0.0f,0.5f,-0.2f);
			
			// The level-cleared banner gets a uniform 28.
			GameObject.Find ("HUD_Main_Group/Success_Title_Group/Title").transform.localScale=new Vector3(28.0f,28.0f,1.0f);
			
			GameObject.Find ("HUD_Main_Group/SuccessScreen/GoingToNextZoneGroup/Text_Group/Visual").transform.localScale=new Vector3(18.0f,18.0f,1.0f);
			// Texts in the not-enough-stars group shrink to a uniform 14, and its two buttons to
			// 0.7.
			GameObject.Find ("HUD_Main_Group/SuccessScreen/NotEnoughStarsGroup/Text_Group/Visual").transform.localScale=new Vector3(14.0f,14.0f,1.0f);
			GameObject.Find ("HUD_Main_Group/SuccessScreen/NotEnoughStarsGroup/LevelSelect/Visual_Group/Text").transform.localScale=new Vector3(0.7f,0.7f,1.0f);
			GameObject.Find ("HUD_Main_Group/SuccessScreen/NotEnoughStarsGroup/Shop/Visual_Group/Text").transform.localScale=new Vector3(0.7f,0.7f,1.0f);
			
			GameObject.Find ("HUD_Main_Group/SuccessScreen/ZoneUnlockedGroup/Text_Group/Visual").transform.localScale=new Vector3(28.0f,28.0f,1.0f);
			// The room-unlocked message gets a uniform 28; Japanese later reduces it to 18.
			GameObject.Find ("HUD_Main_Group/SuccessScreen/ZoneUnlockedGroup/Play/Visual_Group/text").transform.localScale=new Vector3(0.8f,1.5f,1.0f);
			
			// LOADING SCREEN
			GameObject.Find ("HUD_Main_Group/LoadingScreen/text").transform.localScale=new Vector3(0.75f,1.3f,1.0f)*fontAndTransformScale;
			
			// WATCH/BUY HINTS
			GameObject.Find ("HUD_Main_Group/BuyHints/HintAd/Visual_Group/text").transform.localPosition=new Vector3(0.0f,0.6f,-0.4f);
			// The hint ad text is repositioned and the hint confirmation text is scaled (1.7,1.8).
			GameObject.Find ("HUD_Main_Group/WatchHintConfirmation/Text").transform.localScale=new Vector3(1.7f,1.8f,1.0f);
		}
		// Runs after the CJK block, so these values replace it for Japanese. For example, the
		// loading text goes from 0.75 to 0.65 on x, and the image-collection body from (0.37,0.37)
		// to (0.33,0.37).
		if(GameControler_Script.currentLanugage==language.Japanese)
		{
			if(GameObject.Find("HUD_Main_Group/HUD_Group/imageCollectionHelpImage"))
			{
				GameObject.Find ("HUD_Main_Group/HUD_Group/imageCollectionHelpImage/text_group/text").transform.localScale=new Vector3(0.33f,0.37f,1.0f);
			}
			if(Application.loadedLevelName=="Level_1_6" && GameObject.Find ("HUD_Main_Group/Help_Group/Help_1"))
			{
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/title").transform.localScale=new Vector3(1.7f,1.8f,1.0f);
				// Japanese values for the Level_1_6 help box: title (1.7,1.8), body (0.5,0.55).
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/text").transform.localScale=new Vector3(0.5f,0.55f,1.0f);
			}
			if(Application.loadedLevelName=="Level_2_1" && GameObject.Find ("HUD_Main_Group/Help_Group/Help_1"))
			{
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/text").transform.localScale=new Vector3(0.48f,0.52f,1.0f);
			}
			if(Application.loadedLevelName=="Level_3_1" && GameObject.Find ("HUD_Main_Group/Help_Group/Help_1"))
			{
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/title").transform.localScale=new Vector3(1.4f,1.3f,1.0f);
				// For Level_3_1, the Japanese title is wider than tall at (1.4,1.3).
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/text").transform.localScale=new Vector3(0.5f,0.5f,1.0f);
			}
			
			// PAUSE SCREEN
			GameObject.Find ("HUD_Main_Group/PauseScreen/Title").transform.localScale=new Vector3(28.0f,30.0f,1.0f);
			// The Skip Level text shrinks from the CJK (2.0,2.7) to (1.65,2.6), and its background
			// widens to 1.35.
			GameObject.Find ("HUD_Main_Group/PauseScreen/SkipLevel/Visual/text").transform.localScale=new Vector3(1.65f,2.6f,1.0f);
			GameObject.Find ("HUD_Main_Group/PauseScreen/SkipLevel/Visual/bg").transform.localScale=new Vector3(1.35f,1.0f,1.0f);
			// SUCCESS SCREEN							
			GameObject.Find ("HUD_Main_Group/SuccessScreen/Next/Visual/text").transform.localScale=new Vector3(2.5f,3.5f,1.0f);
			
			// The room-unlocked message drops from the CJK 28 to 18, and its Play text is set to
			// (0.65,1.35).
			GameObject.Find ("HUD_Main_Group/SuccessScreen/ZoneUnlockedGroup/Text_Group/Visual").transform.localScale=new Vector3(18.0f,18.0f,1.0f);
			GameObject.Find ("HUD_Main_Group/SuccessScreen/ZoneUnlockedGroup/Play/Visual_Group/text").transform.localScale=new Vector3(0.65f,1.35f,1.0f);
			
			// LOADING SCREEN
			GameObject.Find ("HUD_Main_Group/LoadingScreen/text").transform.localScale=new Vector3(0.65f,1.3f,1.0f)*fontAndTransformScale;
		
		}
		// Korean refinements after the CJK block: the tutorial text, the Level_3_1 help box, the
		// pause labels and the room-unlocked Play text.
		if(GameControler_Script.currentLanugage==language.Korean)
		{
			// TUTORIAL SCREEN
			if(GameObject.Find ("Tut_HUD_Group"))
			{
				GameObject.Find ("Tut_HUD_Group/Morgan_Text_Group/text").transform.localScale=new Vector3(0.65f,0.67f,1.0f);
				// Both Korean tutorial labels get (0.65,0.67), replacing the CJK 0.68.
				GameObject.Find ("Tut_HUD_Group/Text_Transform_Group/Text_Group/text").transform.localScale=new Vector3(0.65f,0.67f,1.0f);
			}
			// HELP BOX
			if(Application.loadedLevelName=="Level_3_1" && GameObject.Find ("HUD_Main_Group/Help_Group/Help_1"))
			{
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/title").transform.localScale=new Vector3(1.2f,1.3f,1.0f);
				// Korean Level_3_1 help uses the same title and body scales as help pages 6 to 8
				// in the menu base pass.
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/text").transform.localScale=new Vector3(0.38f,0.43f,1.0f);
			}
			
			// PAUSE SCREEN
			GameObject.Find ("HUD_Main_Group/PauseScreen/Title").transform.localScale=new Vector3(25.0f,26.0f,1.0f);
			// The Korean pause title gets (25,26), and the Skip, Resume and Retry texts get their
			// own scales.
			GameObject.Find ("HUD_Main_Group/PauseScreen/SkipLevel/Visual/text").transform.localScale=new Vector3(1.5f,2.1f,1.0f);
			GameObject.Find ("HUD_Main_Group/PauseScreen/Resume/Visual/text").transform.localScale=new Vector3(1.4f,2.65f,1.0f);
			GameObject.Find ("HUD_Main_Group/PauseScreen/Retry/Visual/text").transform.localScale=new Vector3(2.5f,3.7f,1.0f);
			
			// SUCCESS SCREEN
			GameObject.Find ("HUD_Main_Group/SuccessScreen/ZoneUnlockedGroup/Play/Visual_Group/text").transform.localScale=new Vector3(0.8f,1.4f,1.0f);
			// The Play text is moved to z -4.0 and raised to y 0.25.
			GameObject.Find ("HUD_Main_Group/SuccessScreen/ZoneUnlockedGroup/Play/Visual_Group/text").transform.localPosition=new Vector3(0.0f,0.25f,-4.0f);
		}
		// For Chinese, the Text_ZH object under the hint confirmation is given an opaque white
		// material colour through its Renderer, not through a UILabel.
		if(GameControler_Script.currentLanugage==language.Chinese)
		{
			// WATCH/BUY HINTS
			GameObject.Find ("HUD_Main_Group/WatchHintConfirmation/Text_ZH").GetComponent<Renderer>().material.color=new Color(1.0f,1.0f,1.0f,1.0f);
		}
		
	}
	
	/// <summary>
	/// Assigns fonts to in-game labels, with the same roman and CJK grouping as the menu. Optional
	/// objects are checked with Find before use. The roman branch covers help boxes for Level_1_6,
	/// Level_2_1 and Level_3_1; the CJK branch also covers Level_5_1 and Level_5_2.
	/// </summary>
	void SetFontsInGame()
	{
		if(GameControler_Script.currentLanugage==language.English || GameControler_Script.currentLanugage==language.French ||
			GameControler_Script.currentLanugage==language.German || GameControler_Script.currentLanugage==language.Spanish)
		{
			// PAUSE SCREEN
			GameObject.Find ("HUD_Main_Group/PauseScreen/LevelNumber/Visual").GetComponent<UILabel>().font=romanFont;
			
			// TUTORIAL SCREEN
			if(GameObject.Find ("Tut_HUD_Group"))
			{
				// Tutorial labels use the black font variant rather than the regular one.
				GameObject.Find ("Tut_HUD_Group/Morgan_Text_Group/text").GetComponent<UILabel>().font=romanBlackFont;
				GameObject.Find ("Tut_HUD_Group/Text_Transform_Group/Text_Group/text").GetComponent<UILabel>().font=romanBlackFont;
			}
			
			// HELP BOX
			if(GameObject.Find("HUD_Main_Group/HUD_Group/imageCollectionHelpImage"))
			{
				// The image-collection help panel, when present, gets the regular font for both
				// title and body.
				GameObject.Find ("HUD_Main_Group/HUD_Group/imageCollectionHelpImage/text_group/title").GetComponent<UILabel>().font=romanFont;
				GameObject.Find ("HUD_Main_Group/HUD_Group/imageCollectionHelpImage/text_group/text").GetComponent<UILabel>().font=romanFont;
			}
			
			// Help boxes are matched by scene name, as in ChangeLanguageInGame, and guarded by the
			// same Help_1 lookup.
			if(Application.loadedLevelName=="Level_1_6" && GameObject.Find ("HUD_Main_Group/Help_Group/Help_1"))
			{
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/title").GetComponent<UILabel>().font=romanFont;
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/text").GetComponent<UILabel>().font=romanFont;
			}
			if(Application.loadedLevelName=="Level_2_1" && GameObject.Find ("HUD_Main_Group/Help_Group/Help_1"))
			{
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/title").GetComponent<UILabel>().font=romanFont;
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/text").GetComponent<UILabel>().font=romanFont;
			}
			if(Application.loadedLevelName=="Level_3_1" && GameObject.Find ("HUD_Main_Group/Help_Group/Help_1"))
			{
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/title").GetComponent<UILabel>().font=romanFont;
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/text").GetComponent<UILabel>().font=romanFont;
			}
			
			// PAUSE SCREEN
			GameObject.Find ("HUD_Main_Group/PauseScreen/Title").GetComponent<UILabel>().font=romanFont;
			// Pause, success, loading, image-collection and hint labels are looked up without
			// guards, so they must be active in every scene that reaches this pass.
			GameObject.Find ("HUD_Main_Group/PauseScreen/SkipLevel/Visual/text").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("HUD_Main_Group/PauseScreen/Resume/Visual/text").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("HUD_Main_Group/PauseScreen/Retry/Visual/text").GetComponent<UILabel>().font=romanFont;
						
			// SUCCESS SCREEN
			GameObject.Find ("HUD_Main_Group/SuccessScreen/Retry/Visual/text").GetComponent<UILabel>().font=romanFont;	
			GameObject.Find ("HUD_Main_Group/SuccessScreen/Next/Visual/text").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("HUD_Main_Group/Success_Title_Group/Title").GetComponent<UILabel>().font=romanFont;				
			
			GameObject.Find ("HUD_Main_Group/SuccessScreen/GoingToNextZoneGroup/Text_Group/Visual").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("HUD_Main_Group/SuccessScreen/NotEnoughStarsGroup/Text_Group/Visual").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("HUD_Main_Group/SuccessScreen/NotEnoughStarsGroup/LevelSelect/Visual_Group/Text").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("HUD_Main_Group/SuccessScreen/NotEnoughStarsGroup/Shop/Visual_Group/Text").GetComponent<UILabel>().font=romanFont;
			
			GameObject.Find ("HUD_Main_Group/SuccessScreen/ZoneUnlockedGroup/Text_Group/Visual").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("HUD_Main_Group/SuccessScreen/ZoneUnlockedGroup/Play/Visual_Group/text").GetComponent<UILabel>().font=romanFont;
			
			// LOADING SCREEN
			GameObject.Find ("HUD_Main_Group/LoadingScreen/text").GetComponent<UILabel>().font=romanFont;
			
			// IMAGE COLLECTION SCREEN
			GameObject.Find ("HUD_Main_Group/ImageCollection_Group/scaleGroup/text").GetComponent<UILabel>().font=romanFont;
			
			// WATCH/BUY HINTS
			GameObject.Find ("HUD_Main_Group/WatchHintConfirmation/Text").GetComponent<UILabel>().font=romanFont;
			GameObject.Find ("HUD_Main_Group/BuyHints/HintAd/Visual_Group/text").GetComponent<UILabel>().font=romanFont;
		}
		else if(GameControler_Script.currentLanugage==language.Chinese || GameControler_Script.currentLanugage==language.Japanese ||
			GameControler_Script.currentLanugage==language.Korean)
		{
			// PAUSE SCREEN
			GameObject.Find ("HUD_Main_Group/PauseScreen/LevelNumber/Visual").GetComponent<UILabel>().font=cjkFont;			

			// TUTORIAL SCREEN
			if(GameObject.Find ("Tut_HUD_Group"))
			{
				// CJK tutorial labels use cjkBlackFont, mirroring romanBlackFont in the roman
				// branch.
				GameObject.Find ("Tut_HUD_Group/Morgan_Text_Group/text").GetComponent<UILabel>().font=cjkBlackFont;
				GameObject.Find ("Tut_HUD_Group/Text_Transform_Group/Text_Group/text").GetComponent<UILabel>().font=cjkBlackFont;
			}

			// HELP BOX
			if(GameObject.Find("HUD_Main_Group/HUD_Group/imageCollectionHelpImage"))
			{
				GameObject.Find ("HUD_Main_Group/HUD_Group/imageCollectionHelpImage/text_group/title").GetComponent<UILabel>().font=cjkFont;
				GameObject.Find ("HUD_Main_Group/HUD_Group/imageCollectionHelpImage/text_group/text").GetComponent<UILabel>().font=cjkFont;
			}
			if(Application.loadedLevelName=="Level_1_6" && GameObject.Find ("HUD_Main_Group/Help_Group/Help_1"))
			{
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/title").GetComponent<UILabel>().font=cjkFont;
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/text").GetComponent<UILabel>().font=cjkFont;
			}
			if(Application.loadedLevelName=="Level_2_1" && GameObject.Find ("HUD_Main_Group/Help_Group/Help_1"))
			{
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/title").GetComponent<UILabel>().font=cjkFont;
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/text").GetComponent<UILabel>().font=cjkFont;
			}
			
			if(Application.loadedLevelName=="Level_3_1" && GameObject.Find ("HUD_Main_Group/Help_Group/Help_1"))
			{
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/title").GetComponent<UILabel>().font=cjkFont;
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/text").GetComponent<UILabel>().font=cjkFont;
			}
			
			// Level_5_1 and Level_5_2 help boxes get a font only in this CJK branch. With a roman
			// language they keep their existing font while their text is still replaced.
			if(Application.loadedLevelName=="Level_5_1" && GameObject.Find ("HUD_Main_Group/Help_Group/Help_1"))
			{
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/title").GetComponent<UILabel>().font=cjkFont;
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/text").GetComponent<UILabel>().font=cjkFont;
			}
			if(Application.loadedLevelName=="Level_5_2" && GameObject.Find ("HUD_Main_Group/Help_Group/Help_1"))
			{
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/title").GetComponent<UILabel>().font=cjkFont;
				GameObject.Find ("HUD_Main_Group/Help_Group/Help_1/text_group/text").GetComponent<UILabel>().font=cjkFont;
			}
			
			// PAUSE SCREEN
			GameObject.Find ("HUD_Main_Group/PauseScreen/Title").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("HUD_Main_Group/PauseScreen/SkipLevel/Visual/text").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("HUD_Main_Group/PauseScreen/Resume/Visual/text").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("HUD_Main_Group/PauseScreen/Retry/Visual/text").GetComponent<UILabel>().font=cjkFont;
			
			// SUCCESS SCREEN
			GameObject.Find ("HUD_Main_Group/SuccessScreen/Retry/Visual/text").GetComponent<UILabel>().font=cjkFont;	
			GameObject.Find ("HUD_Main_Group/SuccessScreen/Next/Visual/text").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("HUD_Main_Group/Success_Title_Group/Title").GetComponent<UILabel>().font=cjkFont;				
			
			GameObject.Find ("HUD_Main_Group/SuccessScreen/GoingToNextZoneGroup/Text_Group/Visual").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("HUD_Main_Group/SuccessScreen/NotEnoughStarsGroup/Text_Group/Visual").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("HUD_Main_Group/SuccessScreen/NotEnoughStarsGroup/LevelSelect/Visual_Group/Text").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("HUD_Main_Group/SuccessScreen/NotEnoughStarsGroup/Shop/Visual_Group/Text").GetComponent<UILabel>().font=cjkFont;
			
			GameObject.Find ("HUD_Main_Group/SuccessScreen/ZoneUnlockedGroup/Text_Group/Visual").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("HUD_Main_Group/SuccessScreen/ZoneUnlockedGroup/Play/Visual_Group/text").GetComponent<UILabel>().font=cjkFont;
			
			// LOADING SCREEN
			GameObject.Find ("HUD_Main_Group/LoadingScreen/text").GetComponent<UILabel>().font=cjkFont;
			
			// IMAGE COLLECTION SCREEN
			GameObject.Find ("HUD_Main_Group/ImageCollection_Group/scaleGroup/text").GetComponent<UILabel>().font=cjkFont;
			
			// WATCH/BUY HINTS
			GameObject.Find ("HUD_Main_Group/WatchHintConfirmation/Text").GetComponent<UILabel>().font=cjkFont;
			GameObject.Find ("HUD_Main_Group/BuyHints/HintAd/Visual_Group/text").GetComponent<UILabel>().font=cjkFont;
		}
	}

	/// <summary>
	/// Relabels a shop panel given its root transform. Transform.Find resolves each slash path
	/// below that root, and a missing child returns null, which throws on GetComponent. Layout and
	/// fonts are applied first, then the texts.
	/// </summary>
	public void ChangeShopScreenText(Transform myTransform)
	{
		SetFontAndTransformsForLanugageShop(myTransform);
		
		// Connecting message for the shop's busy overlay.
		myTransform.Find ("Busy_Group/text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.ShopConnecting];
		// Frames map to keys in this order: Frame_4 all-unlock, Frame_2 attic, Frame_3 mystery,
		// Frame_1 room two, Frame_5 bedroom. The mystery, room-two and bedroom titles reuse the
		// keys shown as zone titles in the menu.
		myTransform.Find ("Frames_Group/Frame_4/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.ShopAllUnlockTitle];
		myTransform.Find ("Frames_Group/Frame_4/desc").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.ShopAllUnlockDesc];
		myTransform.Find ("Frames_Group/Frame_2/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.ShopAtticTitle];
		myTransform.Find ("Frames_Group/Frame_2/desc").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.ShopAtticDesc];
		myTransform.Find ("Frames_Group/Frame_3/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.ShopMysteryTitle];
		myTransform.Find ("Frames_Group/Frame_3/desc").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.ShopMysteryDesc];
		myTransform.Find ("Frames_Group/Frame_1/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.ShopRoom2Title];
		myTransform.Find ("Frames_Group/Frame_1/desc").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.ShopRoom2Desc];
		myTransform.Find ("Frames_Group/Frame_5/title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.BedroomTitle];
		myTransform.Find ("Frames_Group/Frame_5/desc").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.ShopBedroomDesc];
		// Uses the same three-way "@@" split as the main-menu Remove Ads button. An entry with
		// fewer than three non-empty pieces throws here after the frame texts are already written.
		string[] remAd=menuStrings[(int)menuKeys.RemoveAdsTitle].Split(new string[] { "@@" },StringSplitOptions.RemoveEmptyEntries );
		myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text1").GetComponent<UILabel>().text=remAd[0];
		myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text2").GetComponent<UILabel>().text=remAd[1];
		myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text3").GetComponent<UILabel>().text=remAd[2];

	}
	
	/// <summary>
	/// Shop layout and fonts. The base values cover only the five description scales and the busy
	/// text scale. Positions and title scales are written only in locale blocks, so they are not
	/// restored when switching back to English.
	/// </summary>
	void SetFontAndTransformsForLanugageShop(Transform  myTransform)
	{
		// FRAMES TEXT
		myTransform.Find ("Frames_Group/Frame_1/desc").localScale=new Vector3(0.61f,0.7f,1.0f) * Shop_Script.fontScaling;
		// Description scales are multiplied by Shop_Script.fontScaling, z included. At 1.2,
		// (0.61,0.7,1) becomes (0.732,0.84,1.2).
		myTransform.Find ("Frames_Group/Frame_2/desc").localScale=new Vector3(0.61f,0.7f,1.0f) * Shop_Script.fontScaling;
		myTransform.Find ("Frames_Group/Frame_3/desc").localScale=new Vector3(0.61f,0.7f,1.0f) * Shop_Script.fontScaling;
		myTransform.Find ("Frames_Group/Frame_4/desc").localScale=new Vector3(0.61f,0.7f,1.0f) * Shop_Script.fontScaling;
		myTransform.Find ("Frames_Group/Frame_5/desc").localScale=new Vector3(0.61f,0.7f,1.0f) * Shop_Script.fontScaling;
		
		// The busy label shares the same multiplier. Chinese later replaces this with (1.4,1.4)
		// times the same factor.
		myTransform.Find ("Busy_Group/text").localScale=new Vector3(1.25f,1.4f,1.0f) * Shop_Script.fontScaling;
		

		// French, German and Spanish move three frame labels and re-lay the Remove Ads texts.
		// Text2 and text3 are right-pivoted at x 5.5.
		if(GameControler_Script.currentLanugage==language.French || GameControler_Script.currentLanugage==language.German || GameControler_Script.currentLanugage==language.Spanish)
		{
			// Shifts the mystery description and the all-unlock title and description to fixed
			// local positions.
			myTransform.Find ("Frames_Group/Frame_3/desc").localPosition=new Vector3(-5.2f,-0.15f,0.0f);
			myTransform.Find ("Frames_Group/Frame_4/title").localPosition=new Vector3(-5.7f,1.6f,0.0f);
			myTransform.Find ("Frames_Group/Frame_4/desc").localPosition=new Vector3(-5.5f,-0.5f,0.0f);
			
			// REMOVE ADS
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text1").localPosition=new Vector3(0.0f,3.0f,-2.0f);
			// Text1 is centred at y 3.0. The other two are right-aligned, so their right edges
			// line up at x 5.5.
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text1").GetComponent<UILabel>().pivot=UIWidget.Pivot.Center;
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text2").localPosition=new Vector3(5.5f,0.0f,-2.0f);
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text2").localScale=new Vector3(2.0f,2.2f,1.0f);
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text2").GetComponent<UILabel>().pivot=UIWidget.Pivot.Right;
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text3").localPosition=new Vector3(5.5f,-2.5f,-2.0f);
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text3").localScale=new Vector3(2.0f,2.2f,1.0f);
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text3").GetComponent<UILabel>().pivot=UIWidget.Pivot.Right;
		}
		// Chinese enlarges the busy text, all five frame titles and the descriptions, and moves
		// four description labels.
		if(GameControler_Script.currentLanugage==language.Chinese)
		{
			myTransform.Find ("Busy_Group/text").localScale=new Vector3(1.4f,1.4f,1.0f) * Shop_Script.fontScaling;
			
			// FRAMES TEXT
			myTransform.Find ("Frames_Group/Frame_1/title").localScale=new Vector3(1.3f,1.3f,1.0f);
			// Title scales are not multiplied by Shop_Script.fontScaling, unlike the descriptions.
			myTransform.Find ("Frames_Group/Frame_2/title").localScale=new Vector3(1.3f,1.3f,1.0f);
			myTransform.Find ("Frames_Group/Frame_3/title").localScale=new Vector3(1.3f,1.3f,1.0f);
			myTransform.Find ("Frames_Group/Frame_4/title").localScale=new Vector3(1.3f,1.3f,1.0f);
			myTransform.Find ("Frames_Group/Frame_5/title").localScale=new Vector3(1.3f,1.3f,1.0f);			
			
			// Descriptions grow from the base (0.61,0.7) to a uniform 0.9 times the shop factor.
			// Frame_3's description keeps its position.
			myTransform.Find ("Frames_Group/Frame_1/desc").localScale=new Vector3(0.9f,0.9f,1.0f) * Shop_Script.fontScaling;
			myTransform.Find ("Frames_Group/Frame_1/desc").localPosition=new Vector3(-5.4f,-0.65f,0.0f);
			myTransform.Find ("Frames_Group/Frame_2/desc").localScale=new Vector3(0.9f,0.9f,1.0f) * Shop_Script.fontScaling;
			myTransform.Find ("Frames_Group/Frame_2/desc").localPosition=new Vector3(-5.35f,-0.8f,0.0f);
			myTransform.Find ("Frames_Group/Frame_3/desc").localScale=new Vector3(0.9f,0.9f,1.0f) * Shop_Script.fontScaling;
			myTransform.Find ("Frames_Group/Frame_4/desc").localScale=new Vector3(0.9f,0.9f,1.0f) * Shop_Script.fontScaling;
			myTransform.Find ("Frames_Group/Frame_4/desc").localPosition=new Vector3(-5.5f,-1.0f,0.0f);
			myTransform.Find ("Frames_Group/Frame_5/desc").localScale=new Vector3(0.9f,0.9f,1.0f) * Shop_Script.fontScaling;
			myTransform.Find ("Frames_Group/Frame_5/desc").localPosition=new Vector3(-5.5f,-1.0f,0.0f);
		}
		// Japanese titles: Frame_1 and Frame_2 at (1.05,1.1); Frame_3, Frame_4 and Frame_5
		// narrower at (0.9,1.1).
		if(GameControler_Script.currentLanugage==language.Japanese)
		{
			myTransform.Find ("Frames_Group/Frame_1/title").localScale=new Vector3(1.05f,1.1f,1.0f);
			myTransform.Find ("Frames_Group/Frame_2/title").localScale=new Vector3(1.05f,1.1f,1.0f);
			myTransform.Find ("Frames_Group/Frame_3/title").localScale=new Vector3(0.9f,1.1f,1.0f);
			myTransform.Find ("Frames_Group/Frame_4/title").localScale=new Vector3(0.9f,1.1f,1.0f);
			myTransform.Find ("Frames_Group/Frame_5/title").localScale=new Vector3(0.9f,1.1f,1.0f);			
			
			// Japanese descriptions use a uniform 0.8 times the shop factor.
			myTransform.Find ("Frames_Group/Frame_1/desc").localScale=new Vector3(0.8f,0.8f,1.0f) * Shop_Script.fontScaling;
			myTransform.Find ("Frames_Group/Frame_2/desc").localScale=new Vector3(0.8f,0.8f,1.0f) * Shop_Script.fontScaling;
			myTransform.Find ("Frames_Group/Frame_3/desc").localScale=new Vector3(0.8f,0.8f,1.0f) * Shop_Script.fontScaling;
			myTransform.Find ("Frames_Group/Frame_4/desc").localScale=new Vector3(0.8f,0.8f,1.0f) * Shop_Script.fontScaling;
			myTransform.Find ("Frames_Group/Frame_5/desc").localScale=new Vector3(0.8f,0.8f,1.0f) * Shop_Script.fontScaling;
			
			// REMOVE ADS
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text1").localPosition=new Vector3(0.0f,3.3f,-2.0f);
			// The shop Remove Ads layout matches the Japanese main-menu values, down to text3's
			// right pivot at x 5.5.
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text1").localScale=new Vector3(2.5f,2.5f,1.0f);
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text1").GetComponent<UILabel>().pivot=UIWidget.Pivot.Center;
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text2").localPosition=new Vector3(0.0f,0.0f,-2.0f);
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text2").localScale=new Vector3(2.2f,2.2f,1.0f);
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text2").GetComponent<UILabel>().pivot=UIWidget.Pivot.Center;
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text3").localPosition=new Vector3(5.5f,-3.3f,-2.0f);
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text3").localScale=new Vector3(2.5f,2.5f,1.0f);
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text3").GetComponent<UILabel>().pivot=UIWidget.Pivot.Right;
		}
		// Korean re-lays the Remove Ads texts and resizes and moves all five descriptions.
		if(GameControler_Script.currentLanugage==language.Korean)
		{
			// REMOVE ADS
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text1").localPosition=new Vector3(0.0f,3.5f,-2.0f);
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text1").localScale=new Vector3(3.0f,3.0f,1.0f);
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text1").GetComponent<UILabel>().pivot=UIWidget.Pivot.Center;
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text2").localPosition=new Vector3(0.0f,0.4f,-2.0f);
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text2").localScale=new Vector3(2.5f,2.5f,1.0f);
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text2").GetComponent<UILabel>().pivot=UIWidget.Pivot.Center;
			// Text3 is centred at x -1.0, whereas the menu's Korean layout centres it at x 0.
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text3").localPosition=new Vector3(-1.0f,-2.8f,-2.0f);
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text3").localScale=new Vector3(3.0f,3.0f,1.0f);
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text3").GetComponent<UILabel>().pivot=UIWidget.Pivot.Center;
			
			// FRAMES TEXT
			myTransform.Find ("Frames_Group/Frame_1/desc").localScale=new Vector3(0.8f,0.85f,1.0f) * Shop_Script.fontScaling;
			myTransform.Find ("Frames_Group/Frame_1/desc").localPosition=new Vector3(-5.4f,-0.7f,0.0f);
			myTransform.Find ("Frames_Group/Frame_2/desc").localScale=new Vector3(0.8f,0.8f,1.0f) * Shop_Script.fontScaling;
			myTransform.Find ("Frames_Group/Frame_2/desc").localPosition=new Vector3(-5.35f,-0.75f,0.0f);
			myTransform.Find ("Frames_Group/Frame_3/desc").localScale=new Vector3(0.8f,0.85f,1.0f) * Shop_Script.fontScaling;
			myTransform.Find ("Frames_Group/Frame_3/desc").localPosition=new Vector3(-5.2f,-0.45f,0.0f);
			myTransform.Find ("Frames_Group/Frame_4/desc").localScale=new Vector3(0.8f,0.85f,1.0f) * Shop_Script.fontScaling;
			myTransform.Find ("Frames_Group/Frame_4/desc").localPosition=new Vector3(-5.5f,-1.0f,0.0f);
			myTransform.Find ("Frames_Group/Frame_5/desc").localScale=new Vector3(0.8f,0.85f,1.0f) * Shop_Script.fontScaling;
			myTransform.Find ("Frames_Group/Frame_5/desc").localPosition=new Vector3(-5.5f,-1.0f,0.0f);
		}
		
		// Fonts are assigned after layout. Titles and the busy text get the regular font, and
		// descriptions get the black variant.
		if(GameControler_Script.currentLanugage==language.English || GameControler_Script.currentLanugage==language.French ||
			GameControler_Script.currentLanugage==language.German || GameControler_Script.currentLanugage==language.Spanish)
		{
			// FRAMES TEXT
			myTransform.Find ("Busy_Group/text").GetComponent<UILabel>().font=romanFont;
			myTransform.Find ("Frames_Group/Frame_4/title").GetComponent<UILabel>().font=romanFont;
			// Each frame description uses romanBlackFont, while its title uses romanFont.
			myTransform.Find ("Frames_Group/Frame_4/desc").GetComponent<UILabel>().font=romanBlackFont;
			myTransform.Find ("Frames_Group/Frame_2/title").GetComponent<UILabel>().font=romanFont;
			myTransform.Find ("Frames_Group/Frame_2/desc").GetComponent<UILabel>().font=romanBlackFont;
			myTransform.Find ("Frames_Group/Frame_3/title").GetComponent<UILabel>().font=romanFont;
			myTransform.Find ("Frames_Group/Frame_3/desc").GetComponent<UILabel>().font=romanBlackFont;
			myTransform.Find ("Frames_Group/Frame_1/title").GetComponent<UILabel>().font=romanFont;
			myTransform.Find ("Frames_Group/Frame_1/desc").GetComponent<UILabel>().font=romanBlackFont;
			myTransform.Find ("Frames_Group/Frame_5/title").GetComponent<UILabel>().font=romanFont;
			myTransform.Find ("Frames_Group/Frame_5/desc").GetComponent<UILabel>().font=romanBlackFont;
			
			// REMOVE ADS
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text1").GetComponent<UILabel>().font=romanFont;
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text2").GetComponent<UILabel>().font=romanFont;
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text3").GetComponent<UILabel>().font=romanFont;
		}
		else if(GameControler_Script.currentLanugage==language.Chinese || GameControler_Script.currentLanugage==language.Japanese ||
			GameControler_Script.currentLanugage==language.Korean)
		{
			// FRAMES TEXT
			myTransform.Find ("Busy_Group/text").GetComponent<UILabel>().font=cjkFont;
			// The CJK branch mirrors the roman one, with cjkFont for titles and cjkBlackFont for
			// descriptions.
			myTransform.Find ("Frames_Group/Frame_4/title").GetComponent<UILabel>().font=cjkFont;
			myTransform.Find ("Frames_Group/Frame_4/desc").GetComponent<UILabel>().font=cjkBlackFont;
			myTransform.Find ("Frames_Group/Frame_2/title").GetComponent<UILabel>().font=cjkFont;
			myTransform.Find ("Frames_Group/Frame_2/desc").GetComponent<UILabel>().font=cjkBlackFont;
			myTransform.Find ("Frames_Group/Frame_3/title").GetComponent<UILabel>().font=cjkFont;
			myTransform.Find ("Frames_Group/Frame_3/desc").GetComponent<UILabel>().font=cjkBlackFont;
			myTransform.Find ("Frames_Group/Frame_1/title").GetComponent<UILabel>().font=cjkFont;
			myTransform.Find ("Frames_Group/Frame_1/desc").GetComponent<UILabel>().font=cjkBlackFont;
			myTransform.Find ("Frames_Group/Frame_5/title").GetComponent<UILabel>().font=cjkFont;
			myTransform.Find ("Frames_Group/Frame_5/desc").GetComponent<UILabel>().font=cjkBlackFont;
			
			// REMOVE ADS
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text1").GetComponent<UILabel>().font=cjkFont;
			// Remove Ads labels in the shop use the regular CJK font.
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text2").GetComponent<UILabel>().font=cjkFont;
			myTransform.Find ("ShopRemoveAds/Visual_Group/Visual/text3").GetComponent<UILabel>().font=cjkFont;
		}
	}
	
	/// <summary>
	/// Relabels a settings panel given its root transform: layout and fonts first, then eight
	/// labels from their keys.
	/// </summary>
	public void ChangeSettingsScreenText(Transform myTransform)
	{
		SetFontsAndTransformsInSettingsScreen(myTransform);
		
		// Each label path is resolved relative to the passed root, so the same method works for
		// any copy of the panel that has this child layout.
		myTransform.Find ("Title").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.Settings];
		
		myTransform.Find ("Texts/LanguageText").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.LanguageTitle];
		
		myTransform.Find ("Texts/MusicText").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.Music];
		
		myTransform.Find ("Texts/SoundText").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.Sound];
		
		myTransform.Find ("Texts/QualityText").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.Quality];
		// The three quality option labels take Low, Medium and High.
		myTransform.Find ("Texts/QualityLowText").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.Low];
		myTransform.Find ("Texts/QualityMedText").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.Medium];
		myTransform.Find ("Texts/QualityHighText").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.High];
	}
	
	/// <summary>
	/// Settings fonts and scales. Every scale is multiplied by SettingsScreen_Script.fontScaling;
	/// at 0.9, the title's (2.3,2.5,1) becomes (2.07,2.25,0.9).
	/// </summary>
	void SetFontsAndTransformsInSettingsScreen(Transform myTransform)
	{
		if(GameControler_Script.currentLanugage==language.English || GameControler_Script.currentLanugage==language.French ||
			GameControler_Script.currentLanugage==language.German || GameControler_Script.currentLanugage==language.Spanish)
		{
			myTransform.Find ("Title").GetComponent<UILabel>().font=romanFont;
			myTransform.Find ("Texts/LanguageText").GetComponent<UILabel>().font=romanFont;
			myTransform.Find ("Texts/MusicText").GetComponent<UILabel>().font=romanFont;
			myTransform.Find ("Texts/SoundText").GetComponent<UILabel>().font=romanFont;
			myTransform.Find ("Texts/QualityText").GetComponent<UILabel>().font=romanFont;
			myTransform.Find ("Texts/QualityLowText").GetComponent<UILabel>().font=romanFont;
			myTransform.Find ("Texts/QualityMedText").GetComponent<UILabel>().font=romanFont;
			myTransform.Find ("Texts/QualityHighText").GetComponent<UILabel>().font=romanFont;
			
			// Roman scales are slightly taller than wide; the CJK branch uses uniform values.
			myTransform.Find ("Title").transform.localScale=new Vector3(2.3f,2.5f,1.0f) * SettingsScreen_Script.fontScaling;
			myTransform.Find ("Texts/LanguageText").transform.localScale=new Vector3(1.4f,1.5f,1.0f) * SettingsScreen_Script.fontScaling;
			myTransform.Find ("Texts/MusicText").transform.localScale=new Vector3(1.4f,1.5f,1.0f) * SettingsScreen_Script.fontScaling;
			myTransform.Find ("Texts/SoundText").transform.localScale=new Vector3(1.4f,1.5f,1.0f) * SettingsScreen_Script.fontScaling;
			myTransform.Find ("Texts/QualityText").transform.localScale=new Vector3(1.4f,1.5f,1.0f) * SettingsScreen_Script.fontScaling;
			myTransform.Find ("Texts/QualityLowText").transform.localScale=new Vector3(0.8f,0.9f,1.0f) * SettingsScreen_Script.fontScaling;
			myTransform.Find ("Texts/QualityMedText").transform.localScale=new Vector3(0.8f,0.9f,1.0f) * SettingsScreen_Script.fontScaling;
			myTransform.Find ("Texts/QualityHighText").transform.localScale=new Vector3(0.8f,0.9f,1.0f) * SettingsScreen_Script.fontScaling;
		}
		else if(GameControler_Script.currentLanugage==language.Chinese || GameControler_Script.currentLanugage==language.Japanese ||
			GameControler_Script.currentLanugage==language.Korean)
		{
			myTransform.Find ("Title").GetComponent<UILabel>().font=cjkFont;
			myTransform.Find ("Texts/LanguageText").GetComponent<UILabel>().font=cjkFont;
			myTransform.Find ("Texts/MusicText").GetComponent<UILabel>().font=cjkFont;
			myTransform.Find ("Texts/SoundText").GetComponent<UILabel>().font=cjkFont;
			myTransform.Find ("Texts/QualityText").GetComponent<UILabel>().font=cjkFont;
			myTransform.Find ("Texts/QualityLowText").GetComponent<UILabel>().font=cjkFont;
			myTransform.Find ("Texts/QualityMedText").GetComponent<UILabel>().font=cjkFont;
			myTransform.Find ("Texts/QualityHighText").GetComponent<UILabel>().font=cjkFont;
			
			// CJK scales: a title of 2.5, headings of 1.5, options of 0.9.
			myTransform.Find ("Title").transform.localScale=new Vector3(2.5f,2.5f,1.0f) * SettingsScreen_Script.fontScaling;
			myTransform.Find ("Texts/LanguageText").transform.localScale=new Vector3(1.5f,1.5f,1.0f) * SettingsScreen_Script.fontScaling;
			myTransform.Find ("Texts/MusicText").transform.localScale=new Vector3(1.5f,1.5f,1.0f) * SettingsScreen_Script.fontScaling;
			myTransform.Find ("Texts/SoundText").transform.localScale=new Vector3(1.5f,1.5f,1.0f) * SettingsScreen_Script.fontScaling;
			myTransform.Find ("Texts/QualityText").transform.localScale=new Vector3(1.5f,1.5f,1.0f) * SettingsScreen_Script.fontScaling;
			myTransform.Find ("Texts/QualityLowText").transform.localScale=new Vector3(0.9f,0.9f,1.0f) * SettingsScreen_Script.fontScaling;
			myTransform.Find ("Texts/QualityMedText").transform.localScale=new Vector3(0.9f,0.9f,1.0f) * SettingsScreen_Script.fontScaling;
			myTransform.Find ("Texts/QualityHighText").transform.localScale=new Vector3(0.9f,0.9f,1.0f) * SettingsScreen_Script.fontScaling;
		}
		
		// Runs after the CJK branch and narrows the Japanese Sound and Quality headings from 1.5
		// to 1.3 on x.
		if(GameControler_Script.currentLanugage==language.Japanese)
		{
			myTransform.Find ("Texts/SoundText").transform.localScale=new Vector3(1.3f,1.5f,1.0f) * SettingsScreen_Script.fontScaling;
			myTransform.Find ("Texts/QualityText").transform.localScale=new Vector3(1.3f,1.5f,1.0f) * SettingsScreen_Script.fontScaling;
		}
	}
	
	/// <summary>
	/// Sets font and scale on the video-ad panel's single Text label, then its text.
	/// </summary>
	public void ChangeVideoAdScreenText(Transform myTransform)
	{
		if(GameControler_Script.currentLanugage==language.English || GameControler_Script.currentLanugage==language.French ||
			GameControler_Script.currentLanugage==language.German || GameControler_Script.currentLanugage==language.Spanish)
		{
			myTransform.Find ("Text").GetComponent<UILabel>().font=romanFont;
			// The scale is set directly, without any screen-level multiplier.
			myTransform.Find ("Text").transform.localScale=new Vector3(1.3f,1.4f,1.0f);
		}
		else if(GameControler_Script.currentLanugage==language.Chinese || GameControler_Script.currentLanugage==language.Japanese ||
			GameControler_Script.currentLanugage==language.Korean)
		{
			myTransform.Find ("Text").GetComponent<UILabel>().font=cjkFont;
			myTransform.Find ("Text").transform.localScale=new Vector3(1.4f,1.4f,1.0f);
		}
		// Written for every language, including one outside both font groups.
		myTransform.Find ("Text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.VideoAdDesc];
	}
	
	public void BuyHintsScreenText(Transform myTransform)
	{
		
	}
	public void WatchHintConfirmationScreenText(Transform myTransform)
	{
		
	}
	
	/// <summary>
	/// Same pattern for the Remove Ads panel, with slightly larger scales than the video-ad panel.
	/// </summary>
	public void ChangeRemoveAdsScreenText(Transform myTransform)
	{
		if(GameControler_Script.currentLanugage==language.English || GameControler_Script.currentLanugage==language.French ||
			GameControler_Script.currentLanugage==language.German || GameControler_Script.currentLanugage==language.Spanish)
		{
			myTransform.Find ("Text").GetComponent<UILabel>().font=romanFont;
			myTransform.Find ("Text").transform.localScale=new Vector3(1.4f,1.5f,1.0f);
		}
		else if(GameControler_Script.currentLanugage==language.Chinese || GameControler_Script.currentLanugage==language.Japanese ||
			GameControler_Script.currentLanugage==language.Korean)
		{
			myTransform.Find ("Text").GetComponent<UILabel>().font=cjkFont;
			myTransform.Find ("Text").transform.localScale=new Vector3(1.5f,1.5f,1.0f);
		}
		// The panel reads RemoveAdsDesc in full, without the "@@" split used for the Remove Ads
		// buttons.
		myTransform.Find ("Text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.RemoveAdsDesc];
	}
	
	/// <summary>
	/// Same pattern for the exit prompt, with its scale multiplied by ExitGame_Script.fontScaling.
	/// </summary>
	public void ChangeExitGameText(Transform myTransform)
	{
		if(GameControler_Script.currentLanugage==language.English || GameControler_Script.currentLanugage==language.French ||
			GameControler_Script.currentLanugage==language.German || GameControler_Script.currentLanugage==language.Spanish)
		{
			myTransform.Find ("Text").GetComponent<UILabel>().font=romanFont;
			// With ExitGame_Script.fontScaling at 1.1, (1.4,1.5,1) becomes (1.54,1.65,1.1).
			myTransform.Find ("Text").transform.localScale=new Vector3(1.4f,1.5f,1.0f) * ExitGame_Script.fontScaling;
		}
		else if(GameControler_Script.currentLanugage==language.Chinese || GameControler_Script.currentLanugage==language.Japanese ||
			GameControler_Script.currentLanugage==language.Korean)
		{
			myTransform.Find ("Text").GetComponent<UILabel>().font=cjkFont;
			myTransform.Find ("Text").transform.localScale=new Vector3(1.5f,1.5f,1.0f) * ExitGame_Script.fontScaling;
		}
		
		// The exit description comes from ExitDesc and is written whatever the font branch.
		myTransform.Find ("Text").GetComponent<UILabel>().text=menuStrings[(int)menuKeys.ExitDesc];
	}
	
	/// <summary>
	/// Sets fonts on a dialog's message label and its three button labels. It assigns no text and
	/// no transforms.
	/// </summary>
	public void ChangeDialogBoxText(Transform myTransform)
	{
		if(GameControler_Script.currentLanugage==language.English || GameControler_Script.currentLanugage==language.French ||
			GameControler_Script.currentLanugage==language.German || GameControler_Script.currentLanugage==language.Spanish)
		{
			myTransform.Find ("Text").GetComponent<UILabel>().font=romanFont;
			
			myTransform.Find ("button1/Visual_Group/text").GetComponent<UILabel>().font=romanFont;
			myTransform.Find ("button2/Visual_Group/text").GetComponent<UILabel>().font=romanFont;
			myTransform.Find ("button3/Visual_Group/text").GetComponent<UILabel>().font=romanFont;
		}
		else if(GameControler_Script.currentLanugage==language.Chinese || GameControler_Script.currentLanugage==language.Japanese ||
			GameControler_Script.currentLanugage==language.Korean)
		{
			myTransform.Find ("Text").GetComponent<UILabel>().font=cjkFont;
			
			myTransform.Find ("button1/Visual_Group/text").GetComponent<UILabel>().font=cjkFont;
			myTransform.Find ("button2/Visual_Group/text").GetComponent<UILabel>().font=cjkFont;
			myTransform.Find ("button3/Visual_Group/text").GetComponent<UILabel>().font=cjkFont;
		}
	}
	
}
