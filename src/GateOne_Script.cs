/*
 * One end of a portal pair: while the camera is in its levelStartTutScaleWait state, an object
 * entering this trigger is moved onto the partner gate's visual, keeping its own z. Each gate
 * holds a flag that the partner sets before moving something over, so the arrival does not bounce
 * back, and OnTriggerExit clears it. Trace: the boy enters here, GateTwo's flag goes true, he
 * lands in GateTwo, whose enter sees the flag and only prints, and leaving GateTwo clears it.
 * FixedUpdate spins the portal.
 */
using UnityEngine;

public class GateOne_Script : MonoBehaviour {
    public bool doNotApplyForce;

    Transform transformGateTwo;
    
    bool isTriggeredWhenPortal = false;

    GateTwo_Script gateTwoScriptHandler;

    void Start() {
        // Walks two levels up to the shared parent and finds the partner's visual and collider by
        // name, so both gates have to sit under it with these names.
        transformGateTwo = transform.parent.parent.Find("GateTwo/GateTwoVisual").transform;
        gateTwoScriptHandler = transformGateTwo.parent.Find("GateTwoCollider").GetComponent<GateTwo_Script>();
    }

    void OnTriggerEnter(Collider other) {
        if (Camera_Script.cameraState != cameraStates.levelStartTutScaleWait)
            return;
        
        if ((other.name.Equals("Boy")) || (other.name.Equals("Girl"))) {
            // A character riding a balloon passes through without being moved.
            if (other.transform.GetComponent<CharacterMovement_Script>().balloonRiding)
                return;
        }

        print("GateOne OnTriggerEnter " + other.name);

        // Marks the far gate first, so the object arriving there is not sent straight back. Only
        // an object set down on it marks it; a crate put 2 units past it never enters it to clear
        // the mark.
        if (isTriggeredWhenPortal == false && (other.name.Equals("Boy") || other.name.Equals("Girl") || (other.name.Equals("Crate") && doNotApplyForce) || other.name.Equals("Balloon_Group(Clone)")))
            gateTwoScriptHandler.setIsTriggeredWhenPortal(true);

        if (isTriggeredWhenPortal == false) {
            if (other.name.Equals("Boy")) {
                other.transform.position = new Vector3(transformGateTwo.position.x, transformGateTwo.position.y, other.transform.position.z);
            }

            else if (other.name.Equals("Girl")) {
                other.transform.position = new Vector3(transformGateTwo.position.x, transformGateTwo.position.y, other.transform.position.z);
            }

            else if (other.name.Equals("Crate")) {
                if (doNotApplyForce) {
                    if (other.gameObject.transform.position.x < transform.position.x)
                        other.gameObject.transform.position = new Vector3(transformGateTwo.position.x, transformGateTwo.position.y, other.gameObject.transform.position.z);
                    else
                        other.gameObject.transform.position = new Vector3(transformGateTwo.position.x, transformGateTwo.position.y, other.gameObject.transform.position.z);
                }
                else {
                    // Crates keep travelling the way they came: one at x 4 entering a gate at x 5
                    // lands at the partner's x plus 2, one entering from the right at x minus 2.
                    if (other.gameObject.transform.position.x < transform.position.x)
                        other.gameObject.transform.position = new Vector3(transformGateTwo.position.x + 2, transformGateTwo.position.y, other.gameObject.transform.position.z);
                    else
                        other.gameObject.transform.position = new Vector3(transformGateTwo.position.x - 2, transformGateTwo.position.y, other.gameObject.transform.position.z);
                }
            }

            else if(other.name.Equals("Balloon_Group(Clone)")) {
                other.gameObject.transform.position = new Vector3(transformGateTwo.position.x, transformGateTwo.position.y, other.gameObject.transform.position.z);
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
        print("GateOne OnTriggerExit ");
        if (Camera_Script.cameraState != cameraStates.levelStartTutScaleWait)
            return;
        
        // Any collider leaving during that camera state clears the flag, whether or not it was the
        // one that set it.
        isTriggeredWhenPortal = false;
    }

    void FixedUpdate() {
        if (Camera_Script.cameraState != cameraStates.levelStartTutScaleWait)
            return;
        //rotate portal
        transform.parent.Rotate(Vector3.forward * Time.deltaTime * 40);
    }
}
