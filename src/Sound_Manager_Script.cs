/*
 * Drives the looping footstep and crate-push sounds from game state each frame, and exposes a
 * static instance that other scripts use to play sounds by soundsList value. Each soundsList
 * value, cast to int, indexes soundAudioSources, so the array order in the Inspector must match
 * the enum. Update calls SetFlags first. Pausing, level success or a camera that is not zoomed in
 * stops both loops and skips the rest of the frame. The playing flags make Play and Stop run only
 * when a loop starts or ends.
 */
using UnityEngine;

public class Sound_Manager_Script : MonoBehaviour {

	const int CAMERAZOOMEDIN = 10;

	InGame_Script ingamescriptHandle;
	public AudioSource[] soundAudioSources;

	public static Sound_Manager_Script instance = null;

	static public bool stopAllSoundsFlag;
	static bool stopZoomedInSounds;
	
	bool playFootsteps;
	bool footstepsPlaying;
	
	bool playCratePush;
	bool cratePushPlaying;
	
	
	void Start () {

		// The instance is assigned only here, so callers that run before this Start see null.
		instance = this;

		ingamescriptHandle = GameObject.Find("Main_Controller").GetComponent<InGame_Script>();
	
	}
	
	void Update () {

		SetFlags();		

		if(stopAllSoundsFlag){
			StopAllSounds();	
			return;
		}
		
		if(stopZoomedInSounds){
			StopZoomedInSounds();	
			return;
		}
		
		
		if(playFootsteps){
		
			// Pitch follows movement speed. A speed of 12 gives pitch 1, and 6 gives 0.5. It is
			// updated every frame while running, even when the clip is already playing.
			soundAudioSources[(int)soundsList.footsteps].pitch = ingamescriptHandle.currentCharacterMovementScript.currentMovementSpeed / 12f;

			// Calling Play again would restart the clip, so it runs only on the first frame of
			// running.
			if(!footstepsPlaying){
				PlaySound(soundsList.footsteps);
				footstepsPlaying = true;	
			}
		}
		else{
		
			if(footstepsPlaying){	
				StopSound(soundsList.footsteps);	
				footstepsPlaying = false;
			}
		}
		
		if(playCratePush){
		
			if(!cratePushPlaying){
				PlaySound(soundsList.cratePush);
				cratePushPlaying = true;
			}
		}
		else{

			if(cratePushPlaying){
				StopSound(soundsList.cratePush);
				cratePushPlaying = false;
			}
		}
		
	}
	
	public void PlaySound(soundsList soundType){
		// With sound disabled nothing plays, but Update still marks the loop as playing, so the
		// later Stop does no harm.
		if(GameControler_Script.soundEnabled){
			soundAudioSources[(int)soundType].Play();
		}
	}
	
	
	public void StopSound(soundsList soundType){
		soundAudioSources[(int)soundType].Stop();
	}
	
	public void SetJumpPitch(float pitchValue){
		
		soundAudioSources[(int)soundsList.jump].pitch = pitchValue;
	}
	
	void SetFlags(){
		
		if(InGame_Script.gamePaused | InGame_Script.levelSuccess){
			stopAllSoundsFlag = true;
		}
		else{
			stopAllSoundsFlag = false;
		}
		
		// Any camera state other than 10 counts as not zoomed in.
		if(Camera_Script.cameraState != CAMERAZOOMEDIN){
			stopZoomedInSounds = true;
		}
		else{
			stopZoomedInSounds = false;
		}
		
		if(ingamescriptHandle.currentCharacterMovementScript.running){
			playFootsteps = true;
		}
		else{
			playFootsteps = false;
		}
		
		if(ingamescriptHandle.currentCharacterMovementScript.crateMoving){
			playCratePush = true;
		}
		else{
			playCratePush = false;
		}
	}
	
	/// <summary>
	/// Pausing stops only the two loops; other sources keep playing.
	/// </summary>
	void StopAllSounds(){
		StopZoomedInSounds();	
	}
	
	void StopZoomedInSounds(){
		if(footstepsPlaying){
			soundAudioSources[(int)soundsList.footsteps].Stop();	
			footstepsPlaying = false;
		}
		
		if(cratePushPlaying){
			soundAudioSources[(int)soundsList.cratePush].Stop();	
			cratePushPlaying = false;
		}
	}
}
