/*
 * Keeps two audio sources alive across scenes: track 1 plays musicList[0] and track 2 plays
 * musicList[1]. ChangeMusic restarts the chosen source, and Update then crossfades the two over
 * about half a second. Update also follows GameControler_Script.musicEnabled, muting or resuming,
 * and runs a timed duck of musicList[1] started by MakeMusicLow.
 */
using UnityEngine;

public class Music_Manager_Script : MonoBehaviour {

	public AudioSource[] musicList;
    public static Music_Manager_Script instance;

    /// <summary>
    /// Set even while music is disabled, so StartAllMusic resumes the last requested track.
    /// </summary>
    private int currentMusic = 1;

	void Start(){

		DontDestroyOnLoad(gameObject);
        instance = this;

        musicList[0].volume = 0.5f;
        musicList[1].volume = 0f;

        musicList[0].Play();
        musicList[1].Stop();

	}

    /// <summary>
    /// Nonzero only while a crossfade toward that track is running.
    /// </summary>
    private int changeMusic;
	private float lerpValue = 0;

    /// <summary>
    /// Positive means seconds left ducked, negative means time left restoring, zero means idle.
    /// </summary>
    private float musicFadeStartTime;

    private bool musicStatus = true;

    void Update(){

        if(changeMusic != 0)
        {
            ChangingMusic();
        }

        if(musicStatus != GameControler_Script.musicEnabled)
        {
            if(GameControler_Script.musicEnabled){
                StartAllMusic();
            }
            else{
                StopAllMusic();
            }
            musicStatus = GameControler_Script.musicEnabled;
        }

        // MakeMusicLow(1) eases musicList[1] toward 0.15 for one second, then -2 gives two seconds
        // easing it back toward 0.5.
        if(musicFadeStartTime>0)
        {
            musicList[1].volume = Mathf.Lerp(musicList[1].volume,0.15f,Time.deltaTime*4f);
            musicFadeStartTime -= Time.deltaTime;
            if(musicFadeStartTime <= 0){
                musicFadeStartTime = -2;
            }
        }
        if(musicFadeStartTime < 0)
        {
            musicList[1].volume = Mathf.Lerp(musicList[1].volume,0.5f,Time.deltaTime*4f);
            musicFadeStartTime += Time.deltaTime;
            if(musicFadeStartTime >= 0){
                musicFadeStartTime = 0;
            }
        }
    }

	public void ChangeMusic(int musicNumber)
	{
        currentMusic = musicNumber;

        if(!GameControler_Script.musicEnabled){
            return;
        }

		changeMusic = musicNumber;

		lerpValue = 0;

        if(changeMusic == 1)
        {
            musicList[0].Stop();
            musicList[0].Play();
        }
        else if(changeMusic == 2)
        {
            musicList[1].Stop();
            musicList[1].Play();
        }
	}

	private void ChangingMusic()
	{
		// lerpValue grows by 2 per second, so volumes move between 0 and 0.5 and the fade ends
		// after about half a second.
		lerpValue += Time.deltaTime*2f;

        if(changeMusic == 1)
        {
            musicList[0].volume = lerpValue/2;
            musicList[1].volume = 0.5f - lerpValue/2;

            if(lerpValue>1)
            {
                musicList[0].volume = 0.5f;
                musicList[1].volume = 0;

                musicList[1].Stop();

                changeMusic = 0;
            }
        }
        else if(changeMusic == 2)
        {
            musicList[0].volume = 0.5f - lerpValue/2;
            musicList[1].volume = lerpValue/2;

            if(lerpValue>1)
            {
                musicList[0].volume = 0;
                musicList[1].volume = 0.5f;

                musicList[0].Stop();

                changeMusic = 0;
            }
        }
	}

    public void StopAllMusic()
    {
        print("StopAllMusic");
        // Mutes by volume instead of stopping. It also cancels any duck and crossfade so a
        // pending restore or fade cannot raise the volume again.
        musicList[0].volume = 0;
        musicList[1].volume = 0;
        musicFadeStartTime = 0;
        changeMusic = 0;
    }

    public void StartAllMusic()
    {
        print("StartAllMusic");
        // Only the requested source is played; the other is left silent.
        if(currentMusic == 1)
        {
            musicList[0].volume = 0.5f;
            musicList[1].volume = 0;

            musicList[0].Play();
        }
        else if(currentMusic == 2)
        {
            musicList[0].volume = 0;
            musicList[1].volume = 0.5f;

            musicList[1].Play();
        }
        
        musicFadeStartTime = 0;
    }

    /// <summary>
    /// Ignored while music is disabled, so no duck is queued.
    /// </summary>
    public void MakeMusicLow(float secondsToLow)
    {

        if(!GameControler_Script.musicEnabled){
            return;
        }

        musicFadeStartTime = secondsToLow;
    }
}
