/*
 * Plays the zone-unlocked screen as a small state machine driven by the static startingStatus,
 * then loads the newly unlocked zone. Nothing runs at 0, the value Start sets; 10 places and hides
 * the parts, 15 waits briefly, 20 runs a one-second reveal, 30 holds for three seconds and calls
 * LoadLevel, and 40 matches no branch, so the screen then stays put. The reveal scales the zone
 * art in, drops the text into place and fades the background in while fading out the level number,
 * titles and filled stars on the parent screens.
 */
using UnityEngine;

public class GoingToNextZone_Script : MonoBehaviour {
    public Material[] zoneMaterials;

    public static int startingStatus = 0;

    public AnimationCurve easeInOutElastic;
    public AnimationCurve sinCurve;
    public AnimationCurve scaleCurve;

    public static int zoneNumberUnlocked = 1;
    float lerpVal;
    float sinLerpVal;
    Vector3 textStartingPos;

    void Start() {
        startingStatus = 0;
        textStartingPos = transform.Find("Text_Group").localPosition;
    }

    void Update() {
        if (startingStatus == 0)
            return;

        StartingShashka();
    }

    void SetZoneMaterial() {
        // Materials are indexed from zone 2: unlocking zone 2 uses element 0, zone 3 element 1.
        transform.Find("UnlockedZone_Group/UnlockedZone").GetComponent<Renderer>().material = zoneMaterials[zoneNumberUnlocked - 2];
    }

    void StartingShashka() {

        if (startingStatus == 10) {
            SetZoneMaterial();

            // Sets the start values the reveal lerps from: z -30, zone art at zero scale, text 150
            // up and background alpha 0.
            transform.localPosition = new Vector3(0f, 0f, -30f);
            transform.Find("UnlockedZone_Group").localScale = new Vector3(0f, 0f, 0f);
            transform.Find("Text_Group").localPosition = textStartingPos + new Vector3(0f, 150f, 0f);
            transform.Find("BG").GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, 0f));

            startingStatus = 15;
        }

        else if (startingStatus == 15) {
            lerpVal += Time.deltaTime;
            // Below 100 frames per second one frame's time already exceeds 0.01, so this step then
            // lasts a single frame.
            if (lerpVal > 0.01f) {
                lerpVal = 0f;
                startingStatus = 20;
            }
        }

        else if (startingStatus == 20) {
            lerpVal += Time.deltaTime * 1f;

            // The scale curve is read only over 0.4 to 1.0: lerpVal 0 reads at 0.4, 0.5 at 0.7 and
            // 1 at 1.0.
            sinLerpVal = scaleCurve.Evaluate(0.4f + lerpVal * 0.6f);
            transform.Find("UnlockedZone_Group").localScale = openVector3Lerp(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), sinLerpVal);
            transform.Find("Text_Group").localPosition = openVector3Lerp(textStartingPos + new Vector3(0f, 150f, 0f), textStartingPos, sinLerpVal);

            sinLerpVal = sinCurve.Evaluate(lerpVal);
            transform.Find("BG").GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, sinLerpVal * 0.9f));

            Color tempLightBlue = transform.parent.Find("LevelNumber/Visual").GetComponent<UILabel>().color;
            // Level-number alpha runs from 1 at curve value 0 down to 0.1 at 1; the titles below
            // and the stars reach 0 already at curve value 0.5.
            transform.parent.Find("LevelNumber/Visual").GetComponent<UILabel>().color = new Color(tempLightBlue.r, tempLightBlue.g, tempLightBlue.b, 0.1f + 0.9f * (1f - sinLerpVal));
            transform.parent.parent.Find("Success_Title_Group/Title").GetComponent<UILabel>().color = new Color(tempLightBlue.r, tempLightBlue.g, tempLightBlue.b, 1f - sinLerpVal * 2f);
            transform.parent.parent.Find("PauseScreen/Title").GetComponent<UILabel>().color = new Color(tempLightBlue.r, tempLightBlue.g, tempLightBlue.b, 1f - sinLerpVal * 2f);


            transform.parent.Find("Stars_Group/Star_Group_1/filled").GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, 1f - sinLerpVal * 2f));
            transform.parent.Find("Stars_Group/Star_Group_2/filled").GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, 1f - sinLerpVal * 2f));
            transform.parent.Find("Stars_Group/Star_Group_3/filled").GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, 1f - sinLerpVal * 2f));

            // After one second the exact end values are written, removing whatever overshoot or
            // shortfall the curves left on the last frame.
            if (lerpVal > 1f) {
                transform.Find("UnlockedZone_Group").localScale = new Vector3(1f, 1f, 1f);
                transform.Find("BG").GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, 0.9f));
                transform.Find("Text_Group").localPosition = textStartingPos;
                transform.parent.Find("Stars_Group/Star_Group_1/filled").GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, 0f));
                transform.parent.Find("Stars_Group/Star_Group_2/filled").GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, 0f));
                transform.parent.Find("Stars_Group/Star_Group_3/filled").GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, 0f));
                lerpVal = 0f;
                startingStatus = 30;
            }
        }

        else if (startingStatus == 30) {
            lerpVal += Time.deltaTime;

            if (lerpVal > 3) {
                lerpVal = 0f;

                Camera_Script.cameraInitialZoomFlag = 1;
				StartCoroutine(GameControler_Script.instance.LoadLevel(zoneNumberUnlocked, 1));

                startingStatus = 40;
            }
        }
    }

    /// <summary>
    /// An unclamped lerp: unlike Vector3.Lerp, a t of 1.2 moves 20% past the end, so curve values
    /// outside 0..1 show as overshoot.
    /// </summary>
    Vector3 openVector3Lerp(Vector3 startVector, Vector3 endVector3, float t) {
        return new Vector3(startVector.x + (endVector3.x - startVector.x) * t,
                            startVector.y + (endVector3.y - startVector.y) * t,
                            startVector.z + (endVector3.z - startVector.z) * t);
    }
}
