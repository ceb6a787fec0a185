/*
 * Shows help slides one at a time by shifting this group 360 units left per step, advancing on a
 * click, Enter or Space. After the last slide, or at once if there are none, it destroys itself,
 * sets helpImagesDone and unpauses the game.
 */
using UnityEngine;

public class Help_Script : MonoBehaviour {
    public static bool helpImagesDone = false;
    int numSlides;
    float slidesGroupIncrement = -360f;
    int currentSlide = 1;

    void Start() {
        numSlides = transform.childCount;

        Vector3 childPos;
        foreach(Transform child in transform) {
            childPos = child.localPosition;
            // Spaces slides 360 units apart by the last digit of their name, so slide 3 sits at x
            // 720, where the group's shift brings it.
            childPos.x = (GetSlideNumber(child.name) - 1) * -slidesGroupIncrement;
            child.localPosition = childPos;
        }

        if (numSlides == 0) {
            HelpImagesDone();
            return;
        }

        currentSlide = 1;
        SetHelpGroupPosition();
    }

    void Update() {
        //valid to next slide
        if (Input.GetMouseButtonUp(0) || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Space)) {
            currentSlide++;
            // With 3 slides, the fourth press makes currentSlide 4 and ends the help.
            if (currentSlide > numSlides) {
                HelpImagesDone();
                return;
            }

            SetHelpGroupPosition();

        }
    }

    void SetHelpGroupPosition() {
        transform.localPosition = new Vector3((currentSlide - 1) * slidesGroupIncrement, transform.localPosition.y, transform.localPosition.z);
    }

    void HelpImagesDone() {
        this.enabled = false;
        Destroy(this.gameObject);
        helpImagesDone = true;

        InGame_Script.gamePaused = false;
    }

    /// <summary>
    /// Reads only the last character: a name ending in 12 gives 2, and one ending in a non-digit
    /// gives 0, placing that slide at x -360.
    /// </summary>
    int GetSlideNumber(string transformName) {
        string lastChar = transformName.Substring((transformName.Length - 1), 1);
        int num = 0;
        int.TryParse(lastChar, out num);
        return num;
    }
}
