/*
 * Mirror of GateOne: entering this trigger during the levelStartTutScaleWait camera state moves
 * the object onto GateOne's visual, keeping its z. Before moving it, this sets GateOne's
 * isTriggeredWhenPortal flag so the arrival there is ignored, and GateOne's exit clears it again;
 * this gate's own flag is set the same way by GateOne. Only Boy, Girl, Crate and
 * Balloon_Group(Clone) are moved; other colliders only print.
 */
using UnityEngine;

public class GateTwo_Script : MonoBehaviour {
    public bool doNotApplyForce;

    Transform transformGateOne;

    bool isTriggeredWhenPortal = false;

    GateOne_Script gateOneScriptHandler;

    void Start() {
        // Finds the partner by fixed names under the grandparent; if either object is absent, the
        // lookup fails here in Start.
        transformGateOne = transform.parent.parent.Find("GateOne/GateOneVisual").transform;
        gateOneScriptHandler = transformGateOne.parent.Find("GateOneCollider").GetComponent<GateOne_Script>();
    }

    void OnTriggerEnter(Collider other) {
        if (Camera_Script.cameraState != cameraStates.levelStartTutScaleWait)
            return;
        
        if ((other.name.Equals("Boy")) || (other.name.Equals("Girl"))) {
            // Balloon riders are skipped, so they cross the portal without a jump.
            if (other.transform.GetComponent<CharacterMovement_Script>().balloonRiding)
                return;
        }

        print("GateTwo OnTriggerEnter " + other.name);

        // Marks GateOne first, so the object arriving there is not sent back. Only an object set
        // down on it marks it; a crate put 2 units past it never enters it to clear the mark.
        if (isTriggeredWhenPortal == false && (other.name.Equals("Boy") || other.name.Equals("Girl") || (other.name.Equals("Crate") && doNotApplyForce) || other.name.Equals("Balloon_Group(Clone)")))
            gateOneScriptHandler.setIsTriggeredWhenPortal(true);

        // With the flag set, the object has just arrived from GateOne and stays where it is.
        if (isTriggeredWhenPortal == false) {
            if (other.name.Equals("Boy")) {
                other.transform.position = new Vector3(transformGateOne.position.x, transformGateOne.position.y, other.transform.position.z);
            }

            else if (other.name.Equals("Girl")) {
                other.transform.position = new Vector3(transformGateOne.position.x, transformGateOne.position.y, other.transform.position.z);
            }

            else if (other.name.Equals("Crate")) {
                if (doNotApplyForce) {
                    if (other.gameObject.transform.position.x < transform.position.x)
                        other.gameObject.transform.position = new Vector3(transformGateOne.position.x, transformGateOne.position.y, other.gameObject.transform.position.z);
                    else
                        other.gameObject.transform.position = new Vector3(transformGateOne.position.x, transformGateOne.position.y, other.gameObject.transform.position.z);
                }
                else {
                    // Offsets by 2 in the direction of travel: a crate coming from the left of
                    // this gate lands at GateOne's x plus 2, one from the right at x minus 2.
                    if (other.gameObject.transform.position.x < transform.position.x)
                        other.gameObject.transform.position = new Vector3(transformGateOne.position.x + 2, transformGateOne.position.y, other.gameObject.transform.position.z);
                    else
                        other.gameObject.transform.position = new Vector3(transformGateOne.position.x - 2, transformGateOne.position.y, other.gameObject.transform.position.z);
                }
            }

            else if(other.name.Equals("Balloon_Group(Clone)")) {
                other.gameObject.transform.position = new Vector3(transformGateOne.position.x, transformGateOne.position.y, other.gameObject.transform.position.z);
            }
        }

        else {
            print(other.name.Equals("Crate").ToString());
        }
    }

    public void setIsTriggeredWhenPortal(bool IsTriggeredWhenPortal) {
        isTriggeredWhenPortal = IsTriggeredWhenPortal;
    }

    void OnTriggerExit(Collider other) {
        print("GateTwo OnTriggerExit ");
        if (Camera_Script.cameraState != cameraStates.levelStartTutScaleWait)
            return;
        
        // Clearing on exit rearms the gate for the next entry.
        isTriggeredWhenPortal = false;
    }

    void FixedUpdate() {
        if (Camera_Script.cameraState != cameraStates.levelStartTutScaleWait)
            return;
        //rotate portal
        transform.parent.Rotate(Vector3.forward * Time.deltaTime * 40);
    }
}
