using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on "Objects_Group", which holds the level's crates, balloons and fans. From the start of a
/// zoom out until the zoom in is complete they stand under the parts containing them, so they
/// slide with the parts.
/// </summary>
public class Objects_Script : MonoBehaviour {
	
	/// <summary>
	/// Bodies GamePausing made kinematic, with the motion they had, given back by GameUnpausing.
	/// </summary>
	private List<Rigidbody> pausedBodies = new List<Rigidbody>();
	private List<Vector3> pausedVelocities = new List<Vector3>();
	private List<Vector3> pausedAngularVelocities = new List<Vector3>();
	
	/// <summary>
	/// Each object goes under the part containing it first, because its
	/// SetInitialVariablesForCameraZoomOut clamps the target inside its parent.
	/// </summary>
	public void ZoomingOut () {
		Shuffle_Script shuffleScriptHandle = GameObject.Find("Level_Parts_Group").GetComponent<Shuffle_Script>();
		
		foreach (Crate_Script crate in ReturnObjects<Crate_Script>(false)) {
			crate.transform.parent = shuffleScriptHandle.ReturnTransfromContainingPoint(crate.transform.position);
			crate.SetInitialVariablesForCameraZoomOut();
		}
		
		foreach (Balloon_Script balloon in ReturnObjects<Balloon_Script>(false)) {
			balloon.transform.parent = shuffleScriptHandle.ReturnTransfromContainingPoint(balloon.transform.position);
			balloon.SetInitialVariablesForCameraZoomOut();
		}
		
		foreach (Fan_Script fan in ReturnObjects<Fan_Script>(false)) {
			fan.transform.parent = shuffleScriptHandle.ReturnTransfromContainingPoint(fan.transform.position);
			fan.SetInitialVariablesForCameraZoomOut();
		}
	}
	
	public void MoveCrates (float lerpValue) {
		foreach (Crate_Script crate in ReturnObjects<Crate_Script>(true)) {
			crate.MoveCrateWhenCameraZoomingOut(lerpValue);
		}
	}
	
	public void MoveBalloons (float lerpValue) {
		foreach (Balloon_Script balloon in ReturnObjects<Balloon_Script>(true)) {
			balloon.MoveBalloonWhenCameraZoomingOut(lerpValue);
		}
	}
	
	public void MoveFans (float lerpValue) {
		foreach (Fan_Script fan in ReturnObjects<Fan_Script>(true)) {
			fan.MovefanWhenCameraZoomingOut(lerpValue);
		}
	}
	
	/// <summary>
	/// The balloons get back the physics their zoom out took away.
	/// </summary>
	public void ZoomingIn () {
		foreach (Crate_Script crate in ReturnObjects<Crate_Script>(true)) {
			crate.transform.parent = transform;
		}
		
		foreach (Balloon_Script balloon in ReturnObjects<Balloon_Script>(true)) {
			balloon.transform.parent = transform;
			balloon.WakeUpRigidBody();
		}
		
		foreach (Fan_Script fan in ReturnObjects<Fan_Script>(true)) {
			fan.transform.parent = transform;
		}
	}
	
	/// <summary>
	/// Bodies already kinematic, the balloons of a zoom and a sinking crate, are left as they are.
	/// </summary>
	public void GamePausing () {
		List<MonoBehaviour> objects = new List<MonoBehaviour>();
		objects.AddRange(ReturnObjects<Crate_Script>(false));
		objects.AddRange(ReturnObjects<Crate_Script>(true));
		objects.AddRange(ReturnObjects<Balloon_Script>(false));
		objects.AddRange(ReturnObjects<Balloon_Script>(true));
		
		foreach (MonoBehaviour obj in objects) {
			Rigidbody body = obj.GetComponent<Rigidbody>();
			
			if (!body.isKinematic) {
				pausedBodies.Add(body);
				pausedVelocities.Add(body.velocity);
				pausedAngularVelocities.Add(body.angularVelocity);
				body.isKinematic = true;
			}
		}
	}
	
	public void GameUnpausing () {
		for (int i = 0; i < pausedBodies.Count; i++) {
			pausedBodies[i].isKinematic = false;
			pausedBodies[i].velocity = pausedVelocities[i];
			pausedBodies[i].angularVelocity = pausedAngularVelocities[i];
			pausedBodies[i].WakeUp();
		}
		
		pausedBodies.Clear();
		pausedVelocities.Clear();
		pausedAngularVelocities.Clear();
	}
	
	/// <summary>
	/// The objects of one kind among the children of Objects_Group, or of the parts while the
	/// camera is zoomed out. DestroyBalloon disables a popped balloon's script, so a balloon
	/// waiting to be destroyed is left out.
	/// </summary>
	List<T> ReturnObjects<T> (bool inParts) where T : MonoBehaviour {
		List<Transform> holders = new List<Transform>();
		List<T> objects = new List<T>();
		
		if (inParts) {
			foreach (Transform part in GameObject.Find("Level_Parts_Group").transform) {
				holders.Add(part);
			}
		} else {
			holders.Add(transform);
		}
		
		// Collected before anyone is reparented, so no transform is changed while it is walked.
		foreach (Transform holder in holders) {
			foreach (Transform child in holder) {
				T obj = child.GetComponent<T>();
				
				if (obj != null && obj.enabled) {
					objects.Add(obj);
				}
			}
		}
		
		return objects;
	}
}
