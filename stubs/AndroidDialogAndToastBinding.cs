// Stands in for the Android dialog and toast plugin on the "AndroidManager" object. A dialog is
// kept as shown until its user (a test or a run) presses one of its buttons by its label, which
// raises the matching event with the dialog's tag. Images go to a gallery folder on disk.
using System;
using System.IO;
using UnityEngine;

public class AndroidDialogAndToastBinding : MonoBehaviour
{
	public static AndroidDialogAndToastBinding instance;

	public static event Action<string> pressedPositiveEvent;
	public static event Action<string> pressedNegativeEvent;
	public static event Action<string> pressedNeutralEvent;

	// The gallery folder: GAME_GALLERY, or ~/.game/gallery.
	public static string galleryPath = Environment.GetEnvironmentVariable("GAME_GALLERY") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game", "gallery");

	// The dialog on screen; a button left null is not shown.
	public bool dialogShown;
	public string title;
	public string message;
	public string positiveButton;
	public string negativeButton;
	public string neutralButton;
	public string icon;
	public string dialogTag;

	void Awake()
	{
		instance = this;
	}

	public void dialogBoxWithOneButton(string title, string message, string positiveButton, string icon, string tag)
	{
		ShowDialog(title, message, positiveButton, null, null, icon, tag);
	}

	public void dialogBoxWithTwoButtons(string title, string message, string positiveButton, string negativeButton, string icon, string tag)
	{
		ShowDialog(title, message, positiveButton, negativeButton, null, icon, tag);
	}

	public void dialogBoxWithThreeButtons(string title, string message, string positiveButton, string negativeButton, string neutralButton, string icon, string tag)
	{
		ShowDialog(title, message, positiveButton, negativeButton, neutralButton, icon, tag);
	}

	void ShowDialog(string title, string message, string positiveButton, string negativeButton, string neutralButton, string icon, string tag)
	{
		Debug.Log("Dialog shown: " + title + " / " + message + " [" + tag + "]");
		dialogShown = true;
		this.title = title;
		this.message = message;
		this.positiveButton = positiveButton;
		this.negativeButton = negativeButton;
		this.neutralButton = neutralButton;
		this.icon = icon;
		dialogTag = tag;
	}

	// The user's press of the button with this label: it closes the dialog and reports its tag.
	public void Press(string label)
	{
		Action<string> pressedEvent = label == positiveButton ? pressedPositiveEvent : label == negativeButton ? pressedNegativeEvent : label == neutralButton ? pressedNeutralEvent : null;
		dialogShown = false;
		if (pressedEvent != null)
			pressedEvent(dialogTag);
	}

	public void StoreImageToGallery(byte[] bytes, string folder, string file)
	{
		string dir = Path.Combine(galleryPath, folder);
		Directory.CreateDirectory(dir);
		File.WriteAllBytes(Path.Combine(dir, file), bytes);
		Debug.Log("Image stored to " + Path.Combine(dir, file));
	}
}
