/*
 * Opens a two-part end gate as the boy and girl reach their own marks, and ends the level when
 * both stand at them together. FixedUpdate compares each character's centerPosition child with
 * this gate's matching mark, sets the static boyNear and girlNear flags and cross-fades each head
 * between its idle and open clips. Once both flags are true on the same step, any balloon ride is
 * ended, confetti is spawned and the success coroutine starts.
 */
using UnityEngine;

public class Final_Gate_Script : MonoBehaviour {
    Transform myCenterPositionForBoyTransform;
    Transform myCenterPositionForGirlTransform;
    Transform boyCenter;
    Transform girlCenter;

    public static bool boyNear;
    public static bool girlNear = false;

    Animation boyAnim;
    Animation girlAnim;
    Animation gateAnim;

    public GameObject successConfettiParticles;

    void Start() {
        // The flags are static, so they outlive this instance; clearing them here keeps a value
        // left by an earlier gate from counting.
        girlNear = false;
        boyNear = false;

        boyCenter = GameObject.Find("Boy/centerPosition").transform;
        girlCenter = GameObject.Find("Girl/centerPosition").transform;

        boyAnim = transform.Find("Finalgate/FinalGate_boylHead").GetComponent<Animation>();
        girlAnim = transform.Find("Finalgate/FinalGate_girlHead").GetComponent<Animation>();
        gateAnim = transform.Find("Finalgate/FinalGate_main").GetComponent<Animation>();

        myCenterPositionForBoyTransform = transform.Find("centerPositionForBoy");
        myCenterPositionForGirlTransform = transform.Find("centerPositionForGirl");

        // At one hundredth speed the idle clips barely move.
        boyAnim["idle"].speed = 0.01f;
        girlAnim["idle"].speed = 0.01f;
        gateAnim["idle"].speed = 0.01f;
    }

    void FixedUpdate() {
        if (InGame_Script.levelSuccess || InGame_Script.gamePaused)
            return;

        // A box test: a boy 1.5 units off in x and 3.0 in y counts as near, while one 2.0 off in x
        // does not, whatever y is.
        if ((Mathf.Abs(boyCenter.position.x - myCenterPositionForBoyTransform.position.x) < 1.9f) &&
            (Mathf.Abs(boyCenter.position.y - myCenterPositionForBoyTransform.position.y) < 3.5f)) {
            boyNear = true;
            if (!boyAnim.IsPlaying("open"))
                boyAnim.CrossFade("open");
        }
        else {
            boyNear = false;
            if (!boyAnim.IsPlaying("idle"))
                boyAnim.CrossFade("idle");
        }

        if ((Mathf.Abs(girlCenter.position.x - myCenterPositionForGirlTransform.position.x) < 1.9f) &&
            (Mathf.Abs(girlCenter.position.y - myCenterPositionForGirlTransform.position.y) < 3.5f)) {
            girlNear = true;
            if (!girlAnim.IsPlaying("open"))
                girlAnim.CrossFade("open");
        }
        else {
            girlNear = false;
            if (!girlAnim.IsPlaying("idle"))
                girlAnim.CrossFade("idle");
        }

        if (boyNear && girlNear) {
            if (GameObject.Find("Boy").transform.GetComponent<CharacterMovement_Script>().balloonRiding)
                GameObject.Find("Boy").transform.GetComponent<CharacterMovement_Script>().StopRidingBalloon();

            if (GameObject.Find("Girl").transform.GetComponent<CharacterMovement_Script>().balloonRiding)
                GameObject.Find("Girl").transform.GetComponent<CharacterMovement_Script>().StopRidingBalloon();

            Instantiate(successConfettiParticles, transform.Find("centerPosition").position + new Vector3(0f, 2f, 0f), Quaternion.identity);
            // The levelSuccess check at the top of FixedUpdate stops this block repeating on later
            // steps once that flag is set.
            StartCoroutine(InGame_Script.instance.StartSuccess());
        }
    }

    public void PlayGateAnim() {
        gateAnim.Play("open");
    }

    public void PlayGateAnimReverse() {
        // The speed is left at -1 on the clip, so a later PlayGateAnim also runs it backwards.
        gateAnim["open"].speed = -1f;
        gateAnim.Play("open");
    }
}
